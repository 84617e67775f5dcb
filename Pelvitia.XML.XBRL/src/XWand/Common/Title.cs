/*
 * A title element with a qualified name and content that can be read or set in three forms: a
 * fragment and two string forms.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;
    [Guid("BD071E0C-D96A-459f-827C-C50D04217B5F")]
    public interface Title
    {
        /// <summary>
        /// NamespaceURI and LocalName have no setters, so through this interface the name changes
        /// only here, with both parts at once.
        /// </summary>
        void setName(string namespaceURI, string localName);
        string NamespaceURI { get; }
        string LocalName { get; }
        string Language { get; set; }
        XmlDocumentFragment TitleElements { get; set; }
        string TitleElementsAsString { get; set; }
        string TitleElementsAsXmlText { get; set; }
    }
}
