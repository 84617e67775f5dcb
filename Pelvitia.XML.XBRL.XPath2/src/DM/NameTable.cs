/*
 * Declares a name factory that also exposes an empty namespace prefix map and the XsiNil name.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface NameTable : NameFactory
    {
        NamespacePrefixMap EmptyNamespacePrefixMap { get; }
        Name XsiNil { get; }
    }
}
