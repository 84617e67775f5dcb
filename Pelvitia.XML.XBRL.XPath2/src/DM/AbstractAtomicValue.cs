/*
 * Declares atomic-value items that report whether they are numeric or quantities.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface AbstractAtomicValue : Item
    {
        bool IsNumeric();
        bool IsQuantity();
    }
}
