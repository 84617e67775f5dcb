/*
 * Declares a locator that reports the current line, column, public identifier and system
 * identifier.
 */
namespace Pelvitia.XML.XBRL.XPath2.Sax
{
    public interface XmlSaxLocator
    {
        int getColumnNumber();
        int getLineNumber();
        string getPublicId();
        string getSystemId();
    }
}
