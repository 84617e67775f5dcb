/*
 * Evaluates instance of by passing the operand's whole result sequence to the sequence type's
 * matcher. It returns the shared TRUE or FALSE constant.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal class InstanceOfExpr:ConvertibleBooleanExpr
    {
        
        internal InstanceOfExpr(ItemIteratorExpr expr, SequenceType sequenceType)
        {
            this.expr = expr;
            this.sequenceType = sequenceType;
        }
        
        public override AtomicBooleanValue eval(Item item, ExprContext context)
        {
            return (sequenceType.matches(expr.eval(item, context), context))?AtomicBooleanValue.TRUE:AtomicBooleanValue.FALSE;
        }
        
        private ItemIteratorExpr expr;
        private SequenceType sequenceType;
    }
}
