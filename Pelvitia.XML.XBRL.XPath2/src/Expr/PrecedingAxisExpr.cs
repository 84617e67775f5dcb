/*
 * Yields the preceding axis of a node, nearest node first. For each node produced by the
 * ancestors-or-self iterator, LeftExpr takes that node's preceding siblings, nearest first.
 * ReverseSubtreeExpr then expands each sibling into its whole subtree, visiting children
 * last-to-first and placing the subtree root after its descendants. AppendNodeIterator supplies
 * that root-last step, and SequenceComposeNodeIterator chains the stages lazily, except that a
 * node with exactly one child is expanded at once by direct recursion. Ancestors are never emitted
 * themselves, only their siblings and those siblings' subtrees.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator;
	
	internal class PrecedingAxisExpr:ReverseAxisExpr
	{
		public override ItemIterator eval(Item item, ExprContext context)
		{
			if (!item.IsNode())
			{
				// A non-node context item is reported through the context, and the axis then
				// yields an empty sequence instead of throwing.
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new System.String[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			
			return new SequenceComposeNodeIterator( new AncestorsOrSelfNodeIterator((Node) item), new LeftExpr(), context);
		}
		
		public PrecedingAxisExpr()
		{
		}
		/// <summary>
		/// Emits every item of the wrapped iterator and then the extra node exactly once. After
		/// that the node field is null, so further calls return whatever the wrapped iterator
		/// gives.
		/// </summary>
		internal class AppendNodeIterator:ItemIterator
		{
			internal AppendNodeIterator(ItemIterator iter, Node node)
			{
				this.iter = iter;
				this.node = node;
			}
			public virtual Item next()
			{
				Item item = iter.next();
				if (item == null)
				{
					item = node;
					node = null;
				}
				return item;
			}
			private readonly ItemIterator iter;
			private Node node;
		}
		
		internal class ReverseSubtreeExpr:ItemIteratorExpr
		{
			
			public virtual Pelvitia.XML.XBRL.XPath2.DM.ItemIterator eval(Item item, ExprContext context)
			{
				XPathExprException e;
				if (!item.IsNode())
				{
					e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new System.String[]{item.StringValue}, item.toItemIterator(), null);
					e.report(context);
					return NullItemIterator.Instance;
				}
				
				Node node = (Node) item;
				Pelvitia.XML.XBRL.XPath2.DM.ItemIterator childIter = node.Children;
				Node child1 = (Node) childIter.next();
				if (child1 == null)
				{
					return node.toItemIterator();
				}
				Node child2 = (Node) childIter.next();
				if (child2 == null)
				{
					// With a single child, the child's reversed subtree is built by immediate
					// recursion, and the parent follows it.
					return new AppendNodeIterator(eval(child1, context), node);
				}
				// Children are stored from the end of the array backwards, so reading from
				// nodesIndex to the end yields them last-first. With children a, b, c the array
				// goes from {b, a} to {null, c, b, a}, and nodesIndex ends at 1.
				Node[] nodes = new Node[]{child2, child1};
				int nodesIndex = 0;
				Node child = (Node) childIter.next();
				while (child != null)
				{
					// When the front slot is used up, the array doubles and the old contents move
					// to its upper half, leaving the lower half free for earlier children.
					if (nodesIndex == 0)
					{
						Node[] oldNodes = nodes;
						nodes = new Node[oldNodes.Length * 2];
						Array.Copy(oldNodes, 0, nodes, oldNodes.Length, oldNodes.Length);
						nodesIndex = oldNodes.Length;
					}
					nodes[--nodesIndex] = child;
					child = (Node) childIter.next();
				}
				
				return new AppendNodeIterator(new SequenceComposeNodeIterator(new ArrayItemIterator(nodes, nodesIndex, nodes.Length), new ReverseSubtreeExpr(), context), node);
			}
		}
		
		internal class LeftExpr:ItemIteratorExpr
		{
			
			public virtual Pelvitia.XML.XBRL.XPath2.DM.ItemIterator eval(Item item, ExprContext context)
			{
				if (!item.IsNode())
				{
					XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new System.String[]{item.StringValue}, item.toItemIterator(), null);
					e.report(context);
					return NullItemIterator.Instance;
				}
				return new SequenceComposeNodeIterator(PrecedingSiblingAxisExpr.precedingSiblings((Node) item), new ReverseSubtreeExpr(), context);
			}
		}
	}
}
