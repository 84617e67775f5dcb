/*
 * Implements fn:namespace-uri-from-QName. makeCallExpr turns the single argument into an
 * item-iterator expression and wraps it in the nested expression. That expression's eval reads the
 * first item as a QName and returns its namespace as a one-item string sequence.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Example "fn:namespace-uri-from-QName($arg as xs:QName?) as xs:string?"
	/// </summary>
	internal class NamespaceUriFromQNameFunction : XPathFunction
	{
		private class NamespaceUriFromQNameFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal NamespaceUriFromQNameFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator itemIterator = ise.eval(item, context);
				// Only the first item is read, and it is cast to AtomicQNameValue, so an item of
				// any other type makes the cast throw.
				var item2 = (AtomicQNameValue)itemIterator.next();
				// An empty argument yields the empty sequence, while a QName with no namespace
				// yields a zero-length string below.
				if (item2 == null) {
					return NullItemIterator.Instance;
				}
                string ns = item2.Namespace;
                if (ns == null)
                {
                    // Return zero-length string if there is no namespace.
                    return AtomicStringValue.getEmpty(XPathPrimitiveType.STRING).toItemIterator();
                }

				return AtomicStringValue.stringValueOf(ns).toItemIterator();
			}

			private readonly ItemIteratorExpr ise;
		}

		/// <summary>
		/// Arity is fixed: the minimum and maximum argument counts are both 1.
		/// </summary>
		internal NamespaceUriFromQNameFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus):base("namespace-uri-from-QName", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new NamespaceUriFromQNameFunction.NamespaceUriFromQNameFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = new string[]
		{
			"xs:QName?"
		};
	}
}
