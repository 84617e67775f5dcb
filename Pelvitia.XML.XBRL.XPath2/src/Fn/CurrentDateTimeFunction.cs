/*
 * Implements current-dateTime(). It takes no arguments and returns the context's CurrentDateTime
 * unchanged as a one-item sequence. current-date and current-time derive their values from the
 * same property by casting.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class CurrentDateTimeFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] {};

		internal CurrentDateTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("current-dateTime", baseNamespacePrefixMap, m_callSpec, 0, 0, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			// args is not read because the arity is fixed at zero.
			return new CurrentDateTimeFunctionExpr();
		}

		private class CurrentDateTimeFunctionExpr : ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				return context.CurrentDateTime.toItemIterator();
			}
		}
	}
}
