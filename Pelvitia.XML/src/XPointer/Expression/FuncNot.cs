/*
 * Gives not(): the argument's result converted to a boolean and negated, on the context the
 * argument returned.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// not(boolean).
	/// </summary>
	internal class FuncNot : ExprFunctionCall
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
		internal FuncNot(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=arg.evaluate(ec);
			// E.g. an empty location-set, 0 or "" gives true.
			ec1.Result_bool=!ec1.ResultAsBoolean;
			return ec1;
		}
	}
}
