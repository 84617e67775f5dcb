/*
 * Gives position(): the incoming context's 1-based position, as a number on a copy of that
 * context.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// position(): the context position.
	/// </summary>
	internal class FuncPosition : ExprFunctionCall
	{
		//Attributes
		//##########
		public override short ResultType
		{
			get{return Expression.TYPE_NUMBER;}
		}

		//Constructors
		//############
		internal FuncPosition()
		{
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=new ExpressionContext(ec);
			// Setting a number result keeps the copied position but drops the location-set.
			ec1.Result_double=ec.ContextPosition;
			return ec1;
		}
	}
}
