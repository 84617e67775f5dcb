/*
 * Declares extension functions for one namespace: an availability check by name and arity,
 * function lookup, and calls that take argument expressions.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface ExtensionContext
    {
        bool available(string name, int arity);
        Function getFunction(string name, int arity);
        Variant call(string name, Item currentNode, ExprContext context, ConvertibleExpr[] args);
    }
}
