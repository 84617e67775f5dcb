/*
 * Declares pull-style iteration over items, one item per next() call.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface ItemIterator
    {
        Item next();
    }
}
