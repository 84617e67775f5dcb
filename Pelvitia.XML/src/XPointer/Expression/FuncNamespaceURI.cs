using System;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// namespace-uri(location-set?): the namespace URI of the name of the first location.
	/// </summary>
	internal class FuncNamespaceURI : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		public override short ResultType
		{
			get{return Expression.TYPE_STRING;}
		}

		//Constructors
		//############
		internal FuncNamespaceURI(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			Location l=firstLocation(arg, ec);
			ExpressionContext ec1=new ExpressionContext(ec);
			string uri=FuncName.isNamed(l)? l.NamespaceURI: null;
			ec1.Result_String=(uri==null)? "": uri;
			return ec1;
		}
	}
}
