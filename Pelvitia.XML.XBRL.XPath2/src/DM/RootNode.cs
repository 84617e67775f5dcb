/*
 * Declares a document root node with a settable document index and its root element.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface RootNode : Node
    {
        int DocumentIndex { get; set; }
        Node RootElem { get; }
    }
}
