/*
 * Declares a resolver that turns an entity's public and system identifiers into an input source.
 */
namespace Pelvitia.XML.XBRL.XPath2.Sax
{
    public interface XmlSaxEntityResolver
    {
        XmlInputSource resolveEntity(string publicId, string systemId);
    }
}
