using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The constant false, as fn:false() gives it.
	/// </summary>
	internal sealed class BooleanFalseExpr : ConvertibleBooleanExpr
	{
		public override AtomicBooleanValue eval(Item item, ExprContext context)
		{
			return AtomicBooleanValue.FALSE;
		}
	}
}
