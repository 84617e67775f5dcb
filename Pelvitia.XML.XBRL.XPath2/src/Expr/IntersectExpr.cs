using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    /// <summary>
    /// intersect: nodes found in both operands, in document order without duplicates.
    /// </summary>
    internal class IntersectExpr:ConvertibleItemIteratorExpr
    {
        
        internal IntersectExpr(ItemIteratorExpr expr1, ItemIteratorExpr expr2)
        {
            this.expr1 = expr1;
            this.expr2 = expr2;
        }
        
        public override ItemIterator eval(Item node, ExprContext context)
        {
            // Both sides are sorted into document order first, because the merge below needs
            // ascending input to advance the right side.
            ItemIterator iter1 = NodeListSorter.sort(new NodeIterator(expr1.eval(node, context), context), new DocumentOrderComparator());
            ItemIterator iter2 = NodeListSorter.sort(new NodeIterator(expr2.eval(node, context), context), new DocumentOrderComparator());
            return new IntersectionNodeIterator(iter1, iter2, context);
        }
        
        // Node iterator that intersects expr1 and expr2:
        //
        // node1 is the current node of expr1
        // node2 is the current node of expr2
        //
        // if node1 is greater than node2
        //		advance node2
        // if node1 is less than node2
        //		advance node1
        // if node1 == node2
        //		return node1 (advancing both)
        // repeat until either expr1 or expr2 is empty
        class IntersectionNodeIterator:ItemIterator
        {
            public IntersectionNodeIterator(ItemIterator iter1, ItemIterator iter2, ExprContext context)
            {
                m_iter1 = iter1;
                m_iter2 = iter2;
                
                // Reads one node ahead from each side; the constructor already consumes the first
                // item of each.
                node1 = (Node) m_iter1.next();
                node2 = (Node) m_iter2.next();
            }
            
            public virtual Item next()
            {
                while (node1 != null && node2 != null)
                {
                    int comp = node1.compareTo(node2);
                    if (comp == 0)
                    {
                        // both current nodes are the same
                        Node retNode = node1;
                        // Both sides advance after a match, so a node is returned only once,
                        // provided the sorted inputs hold no duplicates.
                        node1 = (Node) m_iter1.next();
                        node2 = (Node) m_iter2.next();
                        return retNode;
                    }
                    
                    if (comp < 0)
                    {
                        // node1 is less than node2
                        node1 = (Node) m_iter1.next();
                    }
                    else
                    {
                        // node1 is greater than node2
                        node2 = (Node) m_iter2.next();
                    }
                }
                
                // no more nodes
                return null;
            }
            
            private ItemIterator m_iter1;
            private ItemIterator m_iter2;
            private Node node1;
            private Node node2;
        } // IntersectionNodeIterator
        
        private ItemIteratorExpr expr1, expr2;
    }
    
}
