/*
 * Concatenates the string values of two string expressions, evaluating the left one first and
 * appending the right one to it.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	class AppendExpr:ConvertibleStringExpr
	{
		
		internal AppendExpr(StringExpr expr1, StringExpr expr2)
		{
			this.expr1 = expr1;
			this.expr2 = expr2;
		}
		private StringExpr expr1;
		private StringExpr expr2;
		
		public override AtomicStringValue eval(Item node, ExprContext context)
		{
			return AtomicStringValue.stringValueOf(expr1.eval(node, context).StringValue + expr2.eval(node, context).StringValue);
		}
	}
}
