/*
 * Applies an arithmetic operator to the sequences that one or two operand expressions produce for
 * the current item.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	class ArithmeticExpr:ConvertibleItemIteratorExpr
	{
		private readonly ArithmeticOperator op;
		private readonly ItemIteratorExpr expr1;
		private readonly ItemIteratorExpr expr2;
		
		/// <summary>
		/// The unary form supplies an empty-sequence expression as the second operand, so calc
		/// still receives two operands.
		/// </summary>
		internal ArithmeticExpr(ArithmeticOperator op, ItemIteratorExpr expr1):this(op, expr1, NullItemSequenceExpr.Instance)
		{
		}
		
		internal ArithmeticExpr(ArithmeticOperator op, ItemIteratorExpr expr1, ItemIteratorExpr expr2)
		{
			this.op = op;
			this.expr1 = expr1;
			this.expr2 = expr2;
		}
		
		public override ItemIterator eval(Item item, ExprContext context)
		{
			// Both operands are evaluated, left first, before the operator sees either of them.
			return op.calc(expr1.eval(item, context), expr2.eval(item, context), context);
		}
	}
}
