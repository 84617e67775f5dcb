/*
 * Lists document kinds numbered 1 to 3. No member is 0, so default(XBRLDocumentType) is an unnamed
 * value.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("6E4E9DCE-1DA5-4145-87C4-3CD3B895FF6A")]
    public enum XBRLDocumentType
    {
        DOCUMENT_TYPE_INSTANCE = 0x1,
        DOCUMENT_TYPE_LINKBASE = 0x3,
        DOCUMENT_TYPE_XML_SCHEMA = 0x2,
    }
}
