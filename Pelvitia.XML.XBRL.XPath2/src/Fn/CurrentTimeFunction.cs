/*
 * Implements current-time(). It takes no arguments and reads the context's current dateTime. That
 * value is cast to xs:time against the built-in schema corpus and returned as a single item.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class CurrentTimeFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] {};

		internal CurrentTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("current-time", baseNamespacePrefixMap, m_callSpec, 0, 0, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new CurrentTimeFunctionExpr();
		}

		private class CurrentTimeFunctionExpr : ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				AtomicDateTimeValue cxt = context.CurrentDateTime;
				// The cast result is held as AtomicDateTimeValue, the same class used for the
				// dateTime source.
				AtomicDateTimeValue res = (AtomicDateTimeValue) 
					cxt.cast(VanillaSchema.TIME_TYPE, VanillaSchema.SchemaCorpus);
				return res.toItemIterator();
			}
		}
	}
}
