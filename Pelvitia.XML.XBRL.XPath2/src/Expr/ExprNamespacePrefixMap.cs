/*
 * Declares the expression-side prefix map, which expands attribute and element-type names, binds
 * and unbinds prefixes and the default namespace, and reads bindings by index or by name. It also
 * adds a function default namespace, with its own expansion, bind and unbind calls, kept separate
 * from the element default.
 */
#pragma warning disable 108


using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface ExprNamespacePrefixMap
    {
        ExprNameTable NameTable { get; }
        string DefaultNamespace { get; }
        int Size { get; }
        string FunctionDefaultNamespace { get; }

        Name expandAttributeName(string qName);
        Name expandElementTypeName(string qName);
        ExprNamespacePrefixMap bind(string prefix, string namespaceName);
        ExprNamespacePrefixMap bindDefault(string namespaceName);
        ExprNamespacePrefixMap unbindDefault();
        ExprNamespacePrefixMap unbind(string prefix);
        string getPrefix(int i);
        string getNamespace(int i);
        string getPrefix(string namespaceName);
        string getNamespace(string prefix);

        Name expandFunctionName(string qName);
        ExprNamespacePrefixMap bindFunctionDefault(string namespaceName);
        ExprNamespacePrefixMap unbindFunctionDefault();
    }
}
