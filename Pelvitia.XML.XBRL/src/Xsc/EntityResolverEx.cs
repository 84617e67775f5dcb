/*
 * Extends EntityResolver with a resolveEntity overload that also receives the namespace URI and
 * returns an InputSource; XMLSchemaPool stores one as its caller resolver.
 */
using System;

using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// 
    /// XBRLで利用できるEntityResolver。
    /// デフォルトのEntityResolverを元に、XBRLで使用しない引数を取り払ったもの。
    /// XBRL用途のみを重視化し、不具合に対応する。
    /// 
    /// </summary>
    public interface EntityResolverEx : EntityResolver
    {
        InputSource resolveEntity(String publicId, String systemId, String namespaceURI);
    }
}
