/*
 * Implements the following-sibling axis by returning the node's own FollowingSiblings iterator.
 * Non-node items are reported as ITEM_NOT_A_NODE and yield an empty sequence.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    internal class FollowingSiblingAxisExpr:AxisExpr
    {
        internal override int OptimizeFlags
        {
            get
            {
                // A fixed flag value of 2, independent of any inner expression.
                return 2;
            }
            
        }
        public FollowingSiblingAxisExpr()
        {
            InitBlock();
        }
        private void  InitBlock()
        {
        }
        public override ItemIterator eval(Item item, ExprContext context)
        {
            if (!item.IsNode())
            {
                new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new System.String[]{item.StringValue}, item.toItemIterator(), null).report(context);
                return NullItemIterator.Instance;
            }
            
            return ((Node) item).FollowingSiblings;
        }
    }
    
}
