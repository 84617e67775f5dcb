/*
 * Declares a set of named variables that can test whether a name is present and fetch its value
 * for an item and a context.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface VariableSet
    {
        bool Contains(Name name);
        Variant GetValue(Name name, Item item, ExprContext context);
    }
}
