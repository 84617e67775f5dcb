/*
 * Gives last(): the size of the incoming context, as a number on a copy of that context.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// last(): the context size.
	/// </summary>
	internal class FuncLast : ExprFunctionCall
	{
		//Attributes
		//##########
		public override short ResultType
		{
			get{return Expression.TYPE_NUMBER;}
		}

		//Constructors
		//############
		internal FuncLast()
		{
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1=new ExpressionContext(ec);
			// The size is read from ec, since there is no argument; a context that is not a set
			// gives 0.
			ec1.Result_double=ec.ContextSize;
			return ec1;
		}
	}
}
