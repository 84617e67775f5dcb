/*
 * Gives count(): the number of locations in the argument's result, stored back on that result's
 * context.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// count(location-set).
	/// </summary>
	internal class FuncCount : ExprFunctionCall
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
		internal FuncCount(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			// ContextSize is 0 for a result that is not a set, so that case gives 0 rather than an
			// error.
			ec1.Result_double=ec1.ContextSize;
			return ec1;
		}
	}
}
