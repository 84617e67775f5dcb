/*
 * Evaluates the comma operator by evaluating the left and then the right operand, yielding all
 * items of the first followed by all items of the second.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This represents the comma expression "foo,bar" in XPath.</summary>
	internal class ExprListExpr : ConvertibleItemIteratorExpr
	{
        private readonly ConvertibleItemIteratorExpr expr1;
        private readonly ConvertibleItemIteratorExpr expr2;

        internal ExprListExpr(ConvertibleItemIteratorExpr expr1, ConvertibleItemIteratorExpr expr2)
		{
			this.expr1 = expr1;
			this.expr2 = expr2;
		}
		
		public override ItemIterator eval(Item node, ExprContext context)
		{
			return new ConcatenatedItemIterator(expr1.eval(node, context), expr2.eval(node, context));
		}
	}
}
