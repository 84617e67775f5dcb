/*
 * Implements fn:namespace-uri with zero or one argument. makeCallExpr passes null when there is no
 * argument, so eval falls back to the context item. The result is the node name's namespace as
 * xs:anyURI, or the empty anyURI in every other case.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Example "fn:namespace-uri() as xs:anyURI"
	/// </summary>
	internal class NamespaceUriFunction : XPathFunction
	{
		private class NamespaceUriFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal NamespaceUriFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				// A null expression means the call had no argument, so the context item itself is
				// the sequence examined.
				ItemIterator itemIterator = (this.ise != null) ? this.ise.eval(theItem, context) : theItem.toItemIterator();
				Item item = itemIterator.next();
				if (item != null) {
					itemIterator.next();
					// Non-node items, nodes without a name and names without a namespace all fall
					// through to the empty anyURI rather than an empty sequence.
					if (item.IsNode()) {
						Name name = ((Node)item).Name;
						if (name != null) {
							string ns = name.Namespace;
							if (ns != null) {
								return new AtomicAnyURIValue(ns).toItemIterator();
							}
						}
					}
				}

				return AtomicAnyURIValue.EMPTY.toItemIterator();
			}

			private readonly ItemIteratorExpr ise;
		}

		internal NamespaceUriFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus):base("namespace-uri", baseNamespacePrefixMap, m_callSpec, 0, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			// With no argument the nested expression gets null, which selects the context-item
			// branch in eval.
			return new NamespaceUriFunction.NamespaceUriFunctionExpr((args.Length == 0) ? null : args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = new string[]
		{
			"node()?"
		};
	}
}
