/*
 * Gives false() as a boolean on a copy of the incoming context, leaving that context unchanged.
 */
using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// false().
	/// </summary>
	internal class FuncFalse : ExprFunctionCall
	{
		//Attributes
		//##########
		public override short ResultType
		{
			get{return Expression.TYPE_BOOLEAN;}
		}

		//Constructors
		//############
		internal FuncFalse()
		{
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			// The copy keeps the root, here and origin values, so later steps can still reach
			// them.
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_bool=false;
			return ec1;
		}
	}
}
