/*
 * Declares a receiver for parse problems at three levels: warning, error and fatal error.
 */
using System.Xml;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
    public interface XmlSaxErrorHandler
    {
        void error(XmlException exception);
        void fatalError(XmlException exception);
        void warning(XmlException exception);
    }
}
