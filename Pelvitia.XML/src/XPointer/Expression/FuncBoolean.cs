/*
 * Gives boolean(object) by converting the argument's result in place, on the context the argument
 * returned, so ec stays untouched.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// boolean(object).
	/// </summary>
	internal class FuncBoolean : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		public override short ResultType
		{
			get{return Expression.TYPE_BOOLEAN;}
		}

		//Constructors
		//############
		internal FuncBoolean(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			// An empty set, 0, NaN and "" become false; anything else becomes true.
			ec1.Result_bool=ec1.ResultAsBoolean;
			return ec1;
		}
	}
}
