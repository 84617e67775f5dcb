/*
 * Returns the preceding siblings of a node, nearest first, both as an axis step and through the
 * static helper that the preceding axis reuses. The helper reads the parent's children from the
 * start up to the node itself. It stacks them into an array from its end, so iterating the array
 * reverses their order.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator;
	
	internal class PrecedingSiblingAxisExpr:ReverseAxisExpr
	{
		internal override int OptimizeFlags
		{
			get
			{
				return 2;
			}
			
		}
		
		public override Pelvitia.XML.XBRL.XPath2.DM.ItemIterator eval(Item item, ExprContext context)
		{
			if (!item.IsNode())
			{
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new System.String[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			return precedingSiblings((Node) item);
		}
		
		internal static Pelvitia.XML.XBRL.XPath2.DM.ItemIterator precedingSiblings(Node node)
		{
			// Attributes and parentless nodes have no siblings on this axis, and a node that is
			// its parent's first child has none either.
			if (node.Type == Node_Fields.ATTRIBUTE)
			{
				return NullItemIterator.Instance;
			}
			Node parent = node.Parent;
			if (parent == null)
			{
				return NullItemIterator.Instance;
			}
			Pelvitia.XML.XBRL.XPath2.DM.ItemIterator childs = parent.Children;
			// The variable parent is reused from here on to hold each child in turn.
			parent = (Node) childs.next();
			if (parent.isSameAs(node))
			{
				return NullItemIterator.Instance;
			}
			
			// This uses the same backwards-filling array as ReverseSubtreeExpr. With children a,
			// b, c before the node, the array goes {a}, {b, a}, {null, c, b, a}, and the iterator
			// reads c, b, a starting at index 1.
			Node[] siblings = new Node[1];
			int siblingsIndex = siblings.Length - 1;
			siblings[siblingsIndex] = parent;
			
			parent = (Node) childs.next();
			while (!parent.isSameAs(node))
			{
				if (siblingsIndex == 0)
				{
					Node[] oldSiblings = siblings;
					siblings = new Node[oldSiblings.Length * 2];
					Array.Copy(oldSiblings, 0, siblings, oldSiblings.Length, oldSiblings.Length);
					siblingsIndex = oldSiblings.Length;
				}
				siblings[--siblingsIndex] = parent;
				parent = (Node) childs.next();
			}
			
			return new ArrayItemIterator(siblings, siblingsIndex, siblings.Length);
		}
	}
}
