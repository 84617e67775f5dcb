/*
 * An Anchor that carries a Resource and can also be read as an XmlElement. It has a
 * DefinitionLocator that can be set, and a read-only bool, DefinitionLocatorRegistered.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;
    [Guid("5E0A72FD-976B-4f40-9B91-58AE02E34D98")]
    public interface ResourceAnchor : Anchor
    {
        /// <summary>
        /// The method takes removeNsDecl as a bool; the ResourceAsElement property takes no
        /// argument.
        /// </summary>
        XmlElement getResourceAsElement(bool removeNsDecl);
        Resource Resource { get; set; }
        XmlElement ResourceAsElement { get; }
        Locator DefinitionLocator { get; set; }
        bool DefinitionLocatorRegistered { get; }
        XBRLDocument OwnerDocument { get; }
    }
}
