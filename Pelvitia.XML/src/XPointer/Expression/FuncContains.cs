/*
 * Gives contains(): whether the first argument's string holds the second's, compared character by
 * character.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// contains(string, string).
	/// </summary>
	internal class FuncContains : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg1;
		private Expression arg2;
		public override short ResultType
		{
			get{return Expression.TYPE_BOOLEAN;}
		}

		//Constructors
		//############
		internal FuncContains(Expression arg1, Expression arg2)
		{
			this.arg1=arg1;
			this.arg2=arg2;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg1.evaluate(ec);
			string str=ec1.ResultAsString;
			// The second argument is evaluated against ec, not ec1, so both arguments see the same
			// context.
			string part=arg2.evaluate(ec).ResultAsString;
			// An empty second string gives true, because IndexOf then returns 0.
			ec1.Result_bool=str.IndexOf(part, StringComparison.Ordinal)>=0;
			return ec1;
		}
	}
}
