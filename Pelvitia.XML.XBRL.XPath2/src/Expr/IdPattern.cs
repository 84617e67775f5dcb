/*
 * Matches a node whose matchesId call accepts the stored id. MatchNodeType admits every node type,
 * so that call alone decides for nodes, and any non-node item gives false.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    internal class IdPattern:PathPatternBase
    {
        internal override byte MatchNodeType
        {
            get
            {
                return Node_Fields.ALLTYPES;
            }
            
        }
        private void  InitBlock()
        {
        }
        internal IdPattern(System.String id)
        {
            InitBlock();
            this.id = id;
        }
        
        public override AtomicBooleanValue matches(Item item, ExprContext context)
        {
            return AtomicBooleanValue.valueOf(item.IsNode() && ((Node) item).matchesId(id));
        }
        
        private System.String id;
    }
    
}
