using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	/// <summary>
	/// Walks a sibling chain from the given node; an empty chain is signalled by passing null.
	/// </summary>
	internal class AtomicValueIteratorImpl : SafeItemIterator
	{
		private NodeImpl nextNode;

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="nextNode">
		/// The top of the children node. 
		/// </param>
		internal AtomicValueIteratorImpl(NodeImpl nextNode) : base()
		{
			this.nextNode = nextNode;
		}

		/// <summary>
		/// Returns items of sequence.
		/// </summary>
		/// <returns>
		/// The item(a Node instance or null). 
		/// </returns>
		virtual public Item next()
		{
			NodeImpl item;
			item = nextNode;
			if (item != null)
			{
				// Advances before returning, so each node is returned once and null ends the
				// sequence.
				nextNode = item.nextSibling;
			}
			return item;
		}
	}
}
