/*
 * Gives ceiling(number): the argument's result, converted to a number and rounded up, stored on
 * the context the argument returned.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// ceiling(number).
	/// </summary>
	internal class FuncCeiling : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		public override short ResultType
		{
			get{return Expression.TYPE_NUMBER;}
		}

		//Constructors
		//############
		internal FuncCeiling(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			// A string that is not a number gives NaN, which Math.Ceiling keeps; e.g. -1.5 becomes
			// -1.
			ec1.Result_double=Math.Ceiling(ec1.ResultAsNumber);
			return ec1;
		}
	}
}
