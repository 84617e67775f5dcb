using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// string(object?): the argument, or the context location, as a string.
	/// </summary>
	internal class FuncString : ExprFunctionCall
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
		internal FuncString(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_String=stringArgument(arg, ec);
			return ec1;
		}
	}
}
