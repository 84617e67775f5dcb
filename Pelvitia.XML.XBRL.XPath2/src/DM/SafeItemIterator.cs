/*
 * Declares an item iterator whose next() hides the inherited declaration with its own.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface SafeItemIterator : ItemIterator
    {
        new Item next();
    }
}
