/*
 * Implements fn:root, returning the root of the node given as the argument or, with no argument,
 * of the context item.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2
{
namespace Fn
{
	// fn:root() [as per the 2004/3/5 version of the spec]
	internal class RootFunction : XPathFunction
	{
		internal RootFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
		                      SchemaCorpus corpus)
			: base("root", baseNamespacePrefixMap, m_callSpec, 0, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new RootFunctionExpr((args.Length > 0) ? args[0].makeItemIteratorExpr() : null);
		}

		private static string[] m_callSpec = new string[] { "node()?" };

		private class RootFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal RootFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				Node node;
				ItemIterator iter;
				if (ise != null)
				{
					iter = ise.eval(item, context);
				}
				else
				{
					// Without an argument the context item is used; when there is none, the result
					// is the empty sequence.
					if (item == null)
					{
						return NullItemIterator.Instance;
					}
					// The context item is wrapped in a NodeIterator, together with the context,
					// before its node is read.
					iter = new NodeIterator(item.toItemIterator(), context);
				}

				// Only the first item is examined. A node without a root, like an empty argument,
				// yields the empty sequence.
				if ((node = (Node)iter.next()) != null)
				{
					var root = node.Root;
					if (root != null)
					{
						return root.toItemIterator();
					}
				}
				return NullItemIterator.Instance;
			}
		}
	}
}
}
