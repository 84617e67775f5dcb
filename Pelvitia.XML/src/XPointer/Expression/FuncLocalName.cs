using System;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// local-name(location-set?): the local part of the name of the first location.
	/// </summary>
	internal class FuncLocalName : ExprFunctionCall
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
		internal FuncLocalName(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			Location l=firstLocation(arg, ec);
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_String=FuncName.isNamed(l)? l.LocalPart: "";
			return ec1;
		}
	}
}
