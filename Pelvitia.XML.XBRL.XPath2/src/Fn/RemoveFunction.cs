/*
 * Implements fn:remove. eval evaluates the position argument first and converts it to an int. If
 * the position is below 1, the target sequence is returned unchanged. Otherwise remove copies
 * every item except the one at that 1-based position into a chain of concatenated iterators.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Example "fn:remove($target as item()*, $position as xs:integer) as item()*"
	/// </summary>
	internal class RemoveFunction : XPathFunction
	{
		private class RemoveFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal RemoveFunctionExpr(ItemIteratorExpr ise, NumberExpr ne)
			{
				this.ise = ise;
				this.ne = ne;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// The number result is cast to AtomicIntegerValue, and a null value makes the
				// whole call return the empty sequence.
				var atomicIntegerValue = (AtomicIntegerValue)this.ne.eval(item, context);
				if (atomicIntegerValue == null) {
					return NullItemIterator.Instance;
				}
				ItemIterator itemIterator = this.ise.eval(item, context);
				int num = atomicIntegerValue.toInt();
				// A position of 0 or less matches no item, so the target iterator is returned
				// without being copied.
				if (num < 1) {
					return itemIterator;
				}

				return RemoveFunction.remove(itemIterator, num);
			}

			private readonly ItemIteratorExpr ise;
			
			private readonly NumberExpr ne;
		}

		internal RemoveFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus):base("remove", baseNamespacePrefixMap, m_callSpec, 2, 2, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new RemoveFunction.RemoveFunctionExpr(args[0].makeItemIteratorExpr(), args[1].makeNumberExpr());
		}

		/// <summary>
		/// This method reads the whole input and counts positions from 1. For example, items (a, b,
		/// c) with pos 2 give (a, c), and pos 5 keeps all three items.
		/// </summary>
		private static ItemIterator remove(ItemIterator iter, int pos)
		{
			ItemIterator itemIterator = NullItemIterator.Instance;
			int num = 1;
			Item item;
			while ((item = iter.next()) != null) {
				// Each item that is kept is appended by wrapping the result so far in a new
				// ConcatenatedItemIterator, which preserves the input order.
				if (num != pos) {
					itemIterator = new ConcatenatedItemIterator(itemIterator, item.toItemIterator());
				}
				num++;
			}

			return itemIterator;
		}

		private static string[] m_callSpec = new string[]
		{
			"item()*",
			"xs:integer"
		};
	}
}
