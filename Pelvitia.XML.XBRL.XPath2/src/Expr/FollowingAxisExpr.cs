/*
 * Implements the following axis: every node after the context node in document order, excluding
 * its descendants. eval rejects non-node items with a reported ITEM_NOT_A_NODE error and an empty
 * result. Otherwise FollowingNodeIterator walks the tree lazily in preorder.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    internal class FollowingAxisExpr:AxisExpr
    {
        public override ItemIterator eval(Item item, ExprContext context)
        {
            if (!item.IsNode())
            {
                new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new System.String[]{item.StringValue}, item.toItemIterator(), null).report(context);
                return NullItemIterator.Instance;
            }
            
            return (new FollowingNodeIterator((Node) item));
        }
    }
    
    internal sealed class FollowingNodeIterator : ItemIterator
    {
        public FollowingNodeIterator(Node node)
        {
            // An attribute has no siblings, so the walk starts with its owner element's children,
            // which follow the attribute in document order.
            if (node.Type == Node_Fields.ATTRIBUTE)
            {
                parent = node.Parent;
                iter = parent.Children;
                return;
            }
            
            parent = node.Parent;
            
            // A node without a parent uses itself as the climb point, so next() ends once its
            // siblings are exhausted.
            if (parent == null)
                parent = node;
            iter = node.FollowingSiblings;
        }
        
        public Item next()
        {
            while (true)
            {
                Node node = (Node) iter.next();
                if (node != null)
                {
                    // Each returned node becomes the new parent, so its children are visited right
                    // after it.
                    parent = node;
                    iter = node.Children;
                    return node;
                }
                
                // When a level is exhausted, the walk moves to the parent's following siblings and
                // climbs one level. Starting at B in A(B(C), D(E)) yields D, then E, and skips C.
                iter = parent.FollowingSiblings;
                node = parent.Parent;
                if (node == null)
                    break;
                
                parent = node;
            }
            
            return null;
        }
        
        private ItemIterator iter;
        private Node parent;
    }
    
}
