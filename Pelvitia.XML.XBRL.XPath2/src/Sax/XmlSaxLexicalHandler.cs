/*
 * Declares lexical callbacks in the SAX style: comments, plus the start and end of CDATA sections,
 * of the DTD and of entities.
 */
namespace Pelvitia.XML.XBRL.XPath2.Sax
{
    public interface XmlSaxLexicalHandler
    {
        void comment(char[] ch, int start, int length);
        void endCDATA();
        void endDTD();
        void endEntity(string name);
        void startCDATA();
        void startDTD(string name, string publicId, string systemId);
        void startEntity(string name);
    }
}
