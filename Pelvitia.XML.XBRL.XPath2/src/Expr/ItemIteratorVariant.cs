/*
 * Wraps an item iterator as a variant, so a sequence result can be read as an iterator, a string,
 * a boolean or a number. Each conversion works from the same stored iterator.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public class ItemIteratorVariant:VariantBase
    {
        internal static ItemIteratorVariant NullItemIteratorVariant
        {
            get
            {
                // A single shared empty variant, built once in the static constructor around
                // NullItemIterator.Instance.
                return m_nullItemIteratorVariant;
            }
            
        }
        public override bool ItemIterator
        {
            get
            {
                return true;
            }
            
        }
        
        public ItemIteratorVariant(ItemIterator iter)
        {
            m_iter = iter;
        }
        
        public override ItemIterator convertToItemIterator()
        {
            return m_iter;
        }
        
        public override AtomicStringValue convertToString()
        {
            return XPathDataModelHelper.stringValueOf(m_iter);
        }
        
        public override AtomicBooleanValue convertToBoolean(ExprContext context)
        {
            // The boolean conversion uses the effective boolean value of the sequence; the context
            // argument is not used.
            return AtomicBooleanValue.effectiveValueOf(m_iter);
        }
        
        public override AtomicNumericValue convertToNumber()
        {
            return XPathDataModelHelper.numericValueOf(m_iter);
        }
        
        public override Variant makePermanent()
        {
            // The permanent form wraps the iterator in a PermanentNodeSetVariant.
            return new PermanentNodeSetVariant(m_iter);
        }
        
        private readonly ItemIterator m_iter;
        private static ItemIteratorVariant m_nullItemIteratorVariant;
        static ItemIteratorVariant()
        {
            m_nullItemIteratorVariant = new ItemIteratorVariant(NullItemIterator.Instance);
        }
    }
    
}
