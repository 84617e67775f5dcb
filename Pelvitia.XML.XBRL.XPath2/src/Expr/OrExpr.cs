using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// "a or b"; the second operand is evaluated only when the first is false.
	/// </summary>
	class OrExpr : ConvertibleBooleanExpr
	{
		private readonly BooleanExpr expr1;
		private readonly BooleanExpr expr2;

		internal OrExpr(BooleanExpr expr1, BooleanExpr expr2)
		{
			this.expr1 = expr1;
			this.expr2 = expr2;
		}

		public override AtomicBooleanValue eval(Item node, ExprContext context)
		{
			return AtomicBooleanValue.valueOf(expr1.eval(node, context).booleanValue() || expr2.eval(node, context).booleanValue());
		}
	}
}
