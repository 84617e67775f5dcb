/*
 * Provides the item() sequence type, whose per-item match accepts any item and returns it as a
 * one-item iterator.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    sealed class ItemSequenceType:SequenceType
    {
        internal ItemSequenceType(short cardinality):base(cardinality)
        {
        }
        
        internal override ItemIterator matches(Item item, ExprContext context)
        {
            return (item.toItemIterator());
        }
        
        internal static ItemSequenceType ZERO_OR_ONE;
        internal static ItemSequenceType ONE_OR_MORE;
        internal static ItemSequenceType EXACTLY_ONE;
        static ItemSequenceType()
        {
            // The three shared instances differ only in the cardinality code given to the base
            // constructor.
            ZERO_OR_ONE = new ItemSequenceType(2);
            ONE_OR_MORE = new ItemSequenceType(4);
            EXACTLY_ONE = new ItemSequenceType(1);
        }
    }
    
}
