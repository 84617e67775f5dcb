/*
 * Implements fn:node-name. The one argument becomes an item-iterator expression, and eval wraps
 * the first node's Name in an AtomicQNameValue. An empty argument or an unnamed node gives the
 * empty sequence.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Example "fn:node-name($arg as node()?) as xs:QName?"
	/// </summary>
	internal class NodeNameFunction : XPathFunction
	{
		private class NodeNameFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal NodeNameFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator itemIterator = ise.eval(item, context);
				// The item is cast to Node, so a non-node item throws here.
				var node = (Node)itemIterator.next();
				if (node != null) {
					Name name = node.Name;
					// Nodes without a name produce the empty sequence instead of a QName.
					if (name != null) {
						return new AtomicQNameValue(name).toItemIterator();
					}
				}

				return NullItemIterator.Instance;
			}

			private readonly ItemIteratorExpr ise;
		}

		internal NodeNameFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus):base("node-name", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new NodeNameFunction.NodeNameFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = new string[]
		{
			"node()?"
		};
	}
}
