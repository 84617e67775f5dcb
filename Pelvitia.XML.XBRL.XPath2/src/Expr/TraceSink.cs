/*
 * Declares a receiver for trace output, given as a label and an iterator of items.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface TraceSink
    {
        void reportTrace(AtomicStringValue label, ItemIterator itemIterator);
    }
}
