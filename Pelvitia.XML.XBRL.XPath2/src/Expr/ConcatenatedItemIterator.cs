namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This class defines an iterator that iterates over two iterators.</summary>
	public class ConcatenatedItemIterator : ItemIterator
	{
        private ItemIterator iter1;
        private ItemIterator iter2;
        private Item node1;
        private Item node2;

        /// <summary> A delayed exception thrown by constructor.</summary>
        private XPathException m_delayedException;

		/// <summary> Returns a reference to the iterator.
		/// 
		/// </summary>
		/// <param name="iter1">the first iterator
		/// </param>
		/// <param name="iter2">the second iterator
		/// </param>
		public ConcatenatedItemIterator(ItemIterator iter1, ItemIterator iter2)
		{
			this.iter1 = iter1;
			this.iter2 = iter2;

            try
            {
                // Both iterators are read one item ahead here. An XPathException at this point is
                // held and raised on the first call to next, so construction itself never throws
                // it.
                this.node1 = iter1 != null ? iter1.next() : null;
                this.node2 = iter2 != null ? iter2.next() : null;
            }
            catch (XPathException e)
            {
                m_delayedException = e;
            }
		}

        /// <summary> Returns the next node in this iterator.
		/// 
		/// </summary>
		/// <returns> reference to the next node in this iterator
		/// </returns>
		public virtual Item next()
		{
		    if (m_delayedException != null)
		        throw m_delayedException;

            // Returns every item of the first iterator, then every item of the second, with no
            // reordering and no removal of duplicates. A null iterator counts as empty.
            Item cur;
            if (node1 != null)
            {
                cur = node1;
                node1 = iter1.next();
                return cur;
            }
            if (node2 != null)
            {
                cur = node2;
                node2 = iter2.next();
                return cur;
            }
            return null;
		}
	}
}
