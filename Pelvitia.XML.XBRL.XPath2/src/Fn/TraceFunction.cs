using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	using XMLChar = System.Char;

	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'trace' function.
	/// </summary>
	internal class TraceFunction : XPathFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TraceFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
												SchemaCorpus corpus)
				: base("trace", baseNamespacePrefixMap, m_callSpec, 2, 2, corpus) { }

		/// <summary>
		/// The method override to return the 'trace' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item item)
		{
			return new TraceFunctionExpr(args[0].makeItemIteratorExpr(),
										 args[1].makeStringExpr());
		}

		private static string[] m_callSpec = {"item()*", "xs:string"};

		private class TraceFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr itemIterExpr;
			private readonly StringExpr stringExpr;

			/// <summary>
			/// Constructor.
			/// </summary>
			internal TraceFunctionExpr(ItemIteratorExpr itemIterExpr, StringExpr stringExpr)
			{
				this.itemIterExpr = itemIterExpr;
				this.stringExpr = stringExpr;
			}

			/// <summary>
			/// Send a debug information and reproduce the item iterator.
			/// </summary>
			public override ItemIterator eval(Item item, ExprContext context)
			{
				// The sequence is made cloneable so the trace sink can read a copy while the
				// caller still gets every item.
				CloneableItemIterator cloneIter
					= CloneableItemIterator.ensureCloneable(itemIterExpr.eval(item, context));
				AtomicStringValue asv = stringExpr.eval(item, context);
				if (asv == null) asv = AtomicStringValue.getEmpty(2);

				// When there is no context or no sink, nothing is reported, but the items still
				// pass through unchanged.
				if (context != null)
				{
					TraceSink sink = context.TraceSink;
					// The sink receives a clone, so reading it does not advance the iterator
					// returned below.
					if (sink != null) sink.reportTrace(asv, cloneIter.makeClone());
				}
				return cloneIter;
			}
		}
	}
}
