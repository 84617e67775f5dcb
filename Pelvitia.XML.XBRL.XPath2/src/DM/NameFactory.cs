/*
 * Declares a factory that builds Name objects from a qualified name with a namespace, or from a
 * local part alone.
 */
#pragma warning disable 108



namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface NameFactory
    {
        Name createName(string qName, string namespace_Renamed);
        Name createName(string localPart);
    }
}
