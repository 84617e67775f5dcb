/*
 * Yields a node and then each successive Parent until one is null, nearest first; a null start
 * gives an empty sequence.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	sealed class AncestorsOrSelfNodeIterator:ItemIterator
	{
		private Node node;
		
		public AncestorsOrSelfNodeIterator(Node node)
		{
			this.node = node;
		}
		
		public Item next()
		{
			if (node == null)
				return null;
			
			Node ret = node;
			node = ret.Parent;
			return ret;
		}
	}
}
