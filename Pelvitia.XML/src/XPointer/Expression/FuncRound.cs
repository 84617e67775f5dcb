using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// round(number): the nearest integer, halves rounded up.
	/// </summary>
	internal class FuncRound : ExprFunctionCall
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
		internal FuncRound(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			ec1.Result_double=round(ec1.ResultAsNumber);
			return ec1;
		}

		/// <summary>
		/// XPath rounding: halves go towards positive infinity; NaN and infinities are kept.
		/// </summary>
		internal static double round(double d)
		{
			if(Double.IsNaN(d) || Double.IsInfinity(d))
				return d;
			return Math.Floor(d+0.5);
		}
	}
}
