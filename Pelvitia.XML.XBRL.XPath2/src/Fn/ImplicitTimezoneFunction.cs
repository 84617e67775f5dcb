/*
 * Registers fn:implicit-timezone as taking no arguments; each evaluation reads the context's
 * fallback timezone, scales it from minutes to milliseconds and returns it as a one-item day-time
 * duration sequence.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:implicit-timezone(): the context's fallback timezone (minutes) as a
	/// xs:dayTimeDuration.
	/// </summary>
	internal class ImplicitTimezoneFunction : XPathFunction
	{
		internal ImplicitTimezoneFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("implicit-timezone", baseNamespacePrefixMap, m_callSpec, 0, 0, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new ImplicitTimezoneFunctionExpr();
		}

		private static string[] m_callSpec = {};

		private class ImplicitTimezoneFunctionExpr : ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item node, ExprContext context)
			{
				// With the fallback in minutes, the product is in milliseconds: 120 becomes 120 *
				// 60 * 1000 = 7,200,000, which is two hours.
				return AtomicDayTimeDurationValue.valueOf(context.FallbackTimeZone * 60L * 1000L).toItemIterator();
			}
		}
	}
}
