/*
 * Matches a node when the wrapped pattern matches it or any of its ancestors, walking Parent links
 * up to the root. Non-node items never match.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal class InheritPattern:Pattern
    {
        internal InheritPattern(Pattern p)
        {
            this.p = p;
        }
        
        public virtual AtomicBooleanValue matches(Item item, ExprContext context)
        {
            if (!item.IsNode())
            {
                return AtomicBooleanValue.FALSE;
            }
            
            Node node = (Node) item;
            do
            {
                // The first match ends the walk, so a node is tested before its ancestors.
                if (p.matches(node, context).booleanValue())
                    return AtomicBooleanValue.TRUE;
                
                node = node.Parent;
            }
            while (node != null);
            
            return AtomicBooleanValue.FALSE;
        }
        
        private Pattern p;
    }
    
}
