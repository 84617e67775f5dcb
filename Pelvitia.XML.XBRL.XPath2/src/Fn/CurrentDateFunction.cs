/*
 * Implements current-date(). It takes no arguments and derives its value from the context's
 * current dateTime. That value is cast to xs:date against the built-in schema corpus and returned
 * as a single item.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class CurrentDateFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] {};

		internal CurrentDateFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("current-date", baseNamespacePrefixMap, m_callSpec, 0, 0, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new CurrentDateFunctionExpr();
		}

		private class CurrentDateFunctionExpr : ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				AtomicDateTimeValue cxt = context.CurrentDateTime;
				// The cast result is held as AtomicDateTimeValue, the same class used for the
				// dateTime source.
				AtomicDateTimeValue res = (AtomicDateTimeValue) 
					cxt.cast(VanillaSchema.DATE_TYPE, VanillaSchema.SchemaCorpus);
				return res.toItemIterator();
			}
		}
	}
}
