/*
 * Plain strings that can be read and set, one per attribute of a simple link.
 * XBRLDocument.getLinkbaseRefProps returns this type for a linkbase.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("E0BBF6CE-9AAC-4850-9A41-6457A118765C")]
    public interface SimpleLinkProps
    {
        string Title { get; set; }
        string Role { get; set; }
        string Show { get; set; }
        string Actuate { get; set; }
        string Language { get; set; }
        string Arcrole { get; set; }
        string FragmentIdentifier { get; set; }
    }
}
