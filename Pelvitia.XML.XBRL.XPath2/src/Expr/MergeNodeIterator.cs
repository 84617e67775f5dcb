namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary>
	/// Merges several node iterators, each in document order, into one iteration in document
	/// order. A node found in more than one iterator is returned once.
	/// </summary>
	internal sealed class MergeNodeIterator : ItemIterator
	{
		private readonly NodeIterator[] m_iters;
		private readonly Node[] m_heads;

		internal MergeNodeIterator(ItemIterator[] iters, int iterCount, ExprContext context)
		{
			m_iters = new NodeIterator[iterCount];
			m_heads = new Node[iterCount];
			for (int i = 0; i < iterCount; i++)
			{
				m_iters[i] = new NodeIterator(iters[i], context);
				m_heads[i] = m_iters[i].nextNode();
			}
		}

		public Item next()
		{
			Node min = null;
			for (int i = 0; i < m_heads.Length; i++)
			{
				if (m_heads[i] != null && (min == null || m_heads[i].compareTo(min) < 0))
				{
					min = m_heads[i];
				}
			}
			if (min != null)
			{
				// Every iterator standing at the same node moves on.
				for (int i = 0; i < m_heads.Length; i++)
				{
					if (m_heads[i] != null && m_heads[i].compareTo(min) == 0)
					{
						m_heads[i] = m_iters[i].nextNode();
					}
				}
			}
			return min;
		}
	}
}
