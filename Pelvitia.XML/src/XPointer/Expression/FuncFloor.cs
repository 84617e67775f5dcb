/*
 * Gives floor(number) on the context the argument returned, after converting its result to a
 * number.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// floor(number).
	/// </summary>
	internal class FuncFloor : ExprFunctionCall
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
		internal FuncFloor(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			// NaN and infinities pass through Math.Floor unchanged; e.g. -1.5 becomes -2.
			ec1.Result_double=Math.Floor(ec1.ResultAsNumber);
			return ec1;
		}
	}
}
