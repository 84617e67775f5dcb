using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The constant true, as fn:true() gives it.
	/// </summary>
	internal sealed class BooleanTrueExpr : ConvertibleBooleanExpr
	{
		public override AtomicBooleanValue eval(Item item, ExprContext context)
		{
			return AtomicBooleanValue.TRUE;
		}
	}
}
