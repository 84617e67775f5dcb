/*
 * Holds a constant QName value and returns it as a one-item sequence on every evaluation,
 * regardless of node or context.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal sealed class LiteralQNameExpr : ConvertibleItemIteratorExpr
    {
        internal LiteralQNameExpr(AtomicQNameValue literal)
        {
            m_literal = literal;
        }
        
        public override ItemIterator eval(Item node, ExprContext context)
        {
            return (m_literal.toItemIterator());
        }
        
        private readonly AtomicQNameValue m_literal;
    }
    
}
