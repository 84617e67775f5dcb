/*
 * Declares an expression that evaluates to a Variant for an item and a context.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface VariantExpr
    {
        Variant eval(Item node, ExprContext context);
    }
}
