/*
 * Declares content callbacks in the SAX style. Document start and end bracket the stream, element
 * start and end calls nest, and prefix mappings are announced and then ended. Character data,
 * ignorable whitespace, processing instructions and skipped entities are reported as they occur,
 * and setDocumentLocator supplies a locator for positions.
 */
namespace Pelvitia.XML.XBRL.XPath2.Sax
{
    public interface XmlSaxContentHandler
    {
        void characters(char[] ch, int start, int length);
        void endDocument();
        void endElement(string namespaceURI, string localName, string qName);
        void endPrefixMapping(string prefix);
        void ignorableWhitespace(char[] Ch, int Start, int Length);
        void processingInstruction(string target, string data);
        void setDocumentLocator(XmlSaxLocator locator);
        void skippedEntity(string name);
        void startDocument();
        void startElement(string namespaceURI, string localName, string qName, XmlSaxAttributes atts);
        void startPrefixMapping(string prefix, string uri);
    }
}
