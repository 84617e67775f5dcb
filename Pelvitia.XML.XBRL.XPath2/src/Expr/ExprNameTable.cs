/*
 * Declares a name factory for expressions that exposes an empty expression prefix map.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface ExprNameTable : NameFactory
    {
        ExprNamespacePrefixMap EmptyExprNamespacePrefixMap { get; }
    }
}
