/*
 * Declares a map from prefixes to namespaces that belongs to a name table and expands qualified
 * attribute and element-type names. Its bind and unbind calls each return a NamespacePrefixMap,
 * and its bindings can be read by index below Size or looked up by prefix or by namespace.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface NamespacePrefixMap
    {
        NameTable NameTable { get; }
        string DefaultNamespace { get; }
        int Size { get; }

        Name expandAttributeName(string qName);
        Name expandElementTypeName(string qName);
        NamespacePrefixMap bind(string prefix, string namespaceName);
        NamespacePrefixMap bindDefault(string namespaceName);
        NamespacePrefixMap unbindDefault();
        NamespacePrefixMap unbind(string prefix);
        string getPrefix(int i);
        string getNamespace(int i);
        string getPrefix(string namespaceName);
        string getNamespace(string prefix);
    }
}
