/*
 * Yields the nodes of the first sequence that do not appear in the second by walking both in step
 * and comparing the current heads with compareTo. It gives the right result only when both inputs
 * ascend under compareTo.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This class defines an iterator for difference nodes.</summary>
	/// <seealso cref="DifferenceFunction">
	/// </seealso>
	internal sealed class DifferenceNodeIterator : ItemIterator
	{
        private NodeIterator m_iter1;
        private NodeIterator m_iter2;
        private Node node1;
        private Node node2;

		public DifferenceNodeIterator(ItemIterator iter1, ItemIterator iter2, ExprContext context)
		{
			m_iter1 = new NodeIterator(iter1, context);
			m_iter2 = new NodeIterator(iter2, context);
			node1 = m_iter1.nextNode();
			node2 = m_iter2.nextNode();
		}
		
		public Item next()
		{
			while (node1 != null)
			{
				if (node2 == null)
				{
					Node ret = node1;
					node1 = m_iter1.nextNode();
					return ret;
				}
				// Example: with first a, b, c and second b, a is emitted, b and b cancel, then the
				// second side is empty so c is emitted.
				int result = node1.compareTo(node2);
				if (result < 0)
				{
					Node ret = node1;
					node1 = m_iter1.nextNode();
					return ret;
				}
				else if (result == 0)
				{
					node1 = m_iter1.nextNode();
					node2 = m_iter2.nextNode();
				}
				else
				{
					// result > 0
					node2 = m_iter2.nextNode();
				}
			}
			return null;
		}
	}
}
