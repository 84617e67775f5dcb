/*
 * Holds a constant string expression. The value is converted once at construction and returned
 * unchanged by eval, which ignores the node and context.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    public class LiteralExpr:ConvertibleStringExpr
    {
        public static readonly LiteralExpr EMPTY = new LiteralExpr(AtomicStringValue.getEmpty(2));
        
        public LiteralExpr(System.String literal):this(AtomicStringValue.stringValueOf(literal))
        {
        }
        
        private LiteralExpr(AtomicStringValue literal)
        {
            m_literal = literal;
        }
        
        public override AtomicStringValue eval(Item node, ExprContext context)
        {
            return m_literal;
        }
        
        /// <summary>
        /// constantValue exposes the same value, so callers can read it without evaluating.
        /// </summary>
        public override AtomicStringValue constantValue()
        {
            return m_literal;
        }
        
        private readonly AtomicStringValue m_literal;
    }
    
}
