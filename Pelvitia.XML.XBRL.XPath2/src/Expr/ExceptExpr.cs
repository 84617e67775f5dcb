/*
 * Evaluates "foo except bar". Both operands are converted to node iterators and sorted into
 * document order, then merged so that nodes of the left sequence that also occur in the right are
 * dropped.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using Pelvitia.XML.XBRL.XPath2.Util;

	/// <summary> This represents "except" expression "foo except bar". </summary>
	internal class ExceptExpr : ConvertibleItemIteratorExpr
	{
		/// <summary>
		/// Merge walk over two sorted node sequences. A left node earlier than the right head is
		/// emitted, equal heads cancel, and a later left node advances the right side.
		/// </summary>
		private class ExceptNodeIterator : ItemIterator
		{
			private readonly ItemIterator m_iter1;
			private readonly ItemIterator m_iter2;
			private Node node1;
			private Node node2;

			internal ExceptNodeIterator(ItemIterator iter1, ItemIterator iter2, ExprContext context)
			{
				m_iter1 = iter1;
				m_iter2 = iter2;
				node1 = (Node) m_iter1.next();
				node2 = (Node) m_iter2.next();
			}
			public virtual Item next()
			{
				while (node1 != null && node2 != null)
				{
					int result = node1.compareTo(node2);
					if (result == 0)
					{
						node1 = (Node) m_iter1.next();
						node2 = (Node) m_iter2.next();
					}
					else if (result < 0)
					{
						Node ret = node1;
						node1 = (Node) m_iter1.next();
						return ret;
					}
					else
					{
						// result > 0
						node2 = (Node) m_iter2.next();
					}
				}
				// Once the right side is exhausted, the remaining left nodes are returned one per
				// call; the while acts as an if because its body returns.
				while (node1 != null)
				{
					Node ret = node1;
					node1 = (Node) m_iter1.next();
					return ret;
				}
				return null;
			}
		}
		private readonly ItemIteratorExpr expr1;
	    private readonly ItemIteratorExpr expr2;

		internal ExceptExpr(ItemIteratorExpr expr1, ItemIteratorExpr expr2)
		{
			this.expr1 = expr1;
			this.expr2 = expr2;
		}

		public override ItemIterator eval(Item node, ExprContext context)
		{
			ItemIterator iter1 = NodeListSorter.sort(new NodeIterator(expr1.eval(node, context), context), new DocumentOrderComparator());
            ItemIterator iter2 = NodeListSorter.sort(new NodeIterator(expr2.eval(node, context), context), new DocumentOrderComparator());
			return new ExceptNodeIterator(iter1, iter2, context);
		}
	}
}
