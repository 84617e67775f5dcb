/*
 * An internal sealed XmlException subtype whose two constructors pass the message, the inner
 * exception and, optionally, the line and column straight to XmlException.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
    using System;
    using System.Xml;
    
    // このクラスのマルチスレッド アクセスは保証されていません
    internal sealed class XSXmlException : XmlException
    {
        internal XSXmlException(string message, System.Exception exc) : base(message, exc)
        {
        }

        internal XSXmlException(string message, System.Exception exc, int line, int col) : base(message, exc, line, col)
        {
        }
    }

}
