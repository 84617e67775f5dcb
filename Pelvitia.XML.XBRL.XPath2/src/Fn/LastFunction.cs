/*
 * Registers fn:last with no arguments and returns the context's LastPosition as a single
 * xs:integer. Nothing is counted here; the value is whatever the enclosing evaluation stored in
 * the context.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:last(): the size of the sequence being processed, from the context.
	/// </summary>
	internal class LastFunction : XPathFunction
	{
		internal LastFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("last", baseNamespacePrefixMap, m_callSpec, 0, 0, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new LastFunctionExpr();
		}

		private static string[] m_callSpec = {};

		private class LastFunctionExpr : ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item node, ExprContext context)
			{
				// LastPosition is cast to long to build the integer value.
				return AtomicIntegerValue.valueOf((long) context.LastPosition).toItemIterator();
			}
		}
	}
}
