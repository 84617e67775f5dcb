/*
 * Implements fn:nilled. The one argument becomes an item-iterator expression, and eval asks the
 * first node for its nilled state, returning it as a one-item boolean sequence or returning the
 * empty sequence.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Example "fn:nilled($arg as node()?) as xs:boolean?"
	/// </summary>
	internal class NilledFunction : XPathFunction
	{
		private class NilledFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal NilledFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator itemIterator = ise.eval(item, context);
				// The first item is cast to Node, so a non-node item makes the cast throw.
				var node = (Node)itemIterator.next();
				if (node != null) {
					AtomicBooleanValue atomicBooleanValue = node.isNilled();
					// isNilled can give null, and that case returns the empty sequence, the same
					// as an empty argument.
					if(atomicBooleanValue != null) {
						return atomicBooleanValue.toItemIterator();
					}
				}

				return NullItemIterator.Instance;
			}

			private readonly ItemIteratorExpr ise;
		}

		internal NilledFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus):base("nilled", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new NilledFunction.NilledFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = new string[]
		{
			"node()?"
		};
	}
}
