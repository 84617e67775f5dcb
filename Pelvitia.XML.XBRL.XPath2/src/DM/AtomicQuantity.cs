/*
 * Declares scalar quantities that can be multiplied by a numeric value, divided by another
 * quantity, and tested for zero.
 */
#pragma warning disable 108



namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface AtomicQuantity : AtomicScalar
    {
        AtomicQuantity multiply(AtomicNumericValue numericValue);
        AtomicQuantity divide(AtomicQuantity quantity);
        bool isZero();
    }
}
