/*
 * Evaluates a conditional by testing the boolean expression once, then evaluating only the chosen
 * branch with the same item and context.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal class IfExpr:ConvertibleItemIteratorExpr
    {
        
        public IfExpr(BooleanExpr testExpr, ItemIteratorExpr thenExpr, ItemIteratorExpr elseExpr)
        {
            m_testExpr = testExpr;
            m_thenExpr = thenExpr;
            m_elseExpr = elseExpr;
        }
        
        public override ItemIterator eval(Item item, ExprContext context)
        {
            AtomicBooleanValue test;
            if ((test = m_testExpr.eval(item, context)) != null)
            {
                ItemIteratorExpr ret = test.booleanValue() ? m_thenExpr : m_elseExpr;
                return ret.eval(item, context);
            }
            else
            {
                // A null test result yields the empty sequence, and neither branch is evaluated.
                return NullItemIterator.Instance;
            }
        }
        
        private BooleanExpr m_testExpr;
        private ItemIteratorExpr m_thenExpr;
        private ItemIteratorExpr m_elseExpr;
    }
    
}
