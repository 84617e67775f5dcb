/*
 * Applies a predicate lazily to the items of another expression. FilterExpr.eval wraps the inner
 * iterator in a FilterNodeIterator, which also serves as the expression context passed to the
 * predicate. The predicate therefore sees this iterator's position and last position for the item
 * being tested.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal class FilterExpr:ConvertibleItemIteratorExpr
    {
        internal override int OptimizeFlags
        {
            get
            {
                // Optimization flags pass through unchanged from the inner expression.
                return expr.OptimizeFlags;
            }
            
        }
        
        internal FilterExpr(ConvertibleItemIteratorExpr expr, BooleanExpr predicate)
        {
            this.expr = expr;
            this.predicate = predicate;
        }
        
        public override ItemIterator eval(Item node, ExprContext context)
        {
            return new FilterNodeIterator(expr.eval(node, context), context, predicate);
        }
        
        private ConvertibleItemIteratorExpr expr;
        private BooleanExpr predicate;
    }
    
    // Item filter iterator:
    class FilterNodeIterator : DelegateExprContext, ItemIterator
    {
        private int pos = 0;
        private int lastPos = 0; // lastPos==0 is not yet counted
        private ItemIterator iter;
        private BooleanExpr predicate;
        
        public override int Position
        {
            get
            {
                return pos;
            }
            
        }
        public override int LastPosition
        {
            get
            {
                // If the count comes out as 0, lastPos stays 0 and the count is repeated on the
                // next call.
                if (lastPos == 0)
                {
                    // clone -> count -> reset
                    CloneableItemIterator cloneableIt;
                    if (iter is CloneableItemIterator)
                        cloneableIt = (CloneableItemIterator) iter;
                    else
                        cloneableIt = new CloneableItemIterator(iter);
                    // The count runs on a clone so the real iteration point is undisturbed.
                    // Afterwards iter is left as the cloneable wrapper, which continues from where
                    // next() stopped.
                    iter = cloneableIt.makeClone();
                    
                    int pos_bak = pos;
                    try
                    {
                        // Counting starts from the current pos, so the total includes items
                        // already read: after two items with three remaining, lastPos becomes 5.
                        while (iter.next() != null)
                            ++pos;
                        lastPos = pos;
                    }
                    finally
                    {
                        pos = pos_bak;
                        iter = cloneableIt;
                    }
                }
                return lastPos;
            }
            
        }
        
        internal FilterNodeIterator(ItemIterator iter, ExprContext origContext, BooleanExpr predicate):base(origContext)
        {
            this.iter = iter;
            this.predicate = predicate;
        }
        
        public virtual Item next()
        {
            Item item;
            while ((item = iter.next()) != null)
            {
                // pos counts every input item, including those the predicate rejects, so Position
                // is the index in the unfiltered sequence.
                ++pos;
                if (predicate.eval(item, this).BooleanValue)
                {
                    return item;
                }
            }
            
            return null;
        }
    } // FilterNodeIterator
}
