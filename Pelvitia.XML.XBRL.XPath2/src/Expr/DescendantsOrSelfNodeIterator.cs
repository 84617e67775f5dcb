namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This class defines an iterator for descendant (or self) axis.</summary>
	/// <seealso cref="DescendantOrSelfAxisExpr">
	/// 
	/// </seealso>
	/// <seealso cref="SubtreeExpr">
	/// 
	/// </seealso>
	internal class DescendantsOrSelfNodeIterator : ItemIterator
	{
        private int depth;
        private ItemIterator iter;
        private Node cur;

		/// <summary> Returns an iterator over descendant nodes of the node.
		/// 
		/// </summary>
		/// <param name="node">the node
		/// </param>
		/// <returns> reference to an iterator over all modes that are descendant of the node
		/// </returns>
		public DescendantsOrSelfNodeIterator(Node node)
		{
			// Depth 0 is the start node. The walk never climbs above it, so only that subtree is
			// visited.
			depth = 0;
			cur = node;
			iter = cur.Children;
		}

        /// <summary> Returns the next node in this iterator.
		/// 
		/// </summary>
		/// <returns> reference to the next node in this iterator
		/// </returns>
		public virtual Item next()
		{
			// Pre-order walk. The node returned now was found on the previous call, and the walk
			// moves on to the next one. When an iterator runs out, the walk goes back to the
			// parent and continues with that node's following siblings.
			Node retNode = cur;
			while (true)
			{
				Node next = (Node) iter.next();
				if (next != null)
				{
					depth++;
					cur = next;
					iter = next.Children;
					return retNode;
				}
				else if (depth == 0)
				{
					break;
				}
				depth--;
				iter = cur.FollowingSiblings;
				cur = cur.Parent;
			}
			// After the walk ends, cur is null and the next call returns null.
			cur = null;
			return retNode;
		}
	}
}
