using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// "expr castable as type": true when the cast succeeds.
	/// </summary>
	internal sealed class CastableExpr : ConvertibleBooleanExpr
	{
		private readonly CastExpr m_castExpr;

		internal CastableExpr(CastExpr castExpr)
		{
			m_castExpr = castExpr;
		}

		public override AtomicBooleanValue eval(Item item, ExprContext context)
		{
			try
			{
				m_castExpr.eval(item, context);
				return AtomicBooleanValue.TRUE;
			}
			catch (XPathException)
			{
				return AtomicBooleanValue.FALSE;
			}
		}
	}
}
