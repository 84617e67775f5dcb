/*
 * Declares an expression that evaluates to a numeric value for an item and a context.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface NumberExpr
    {
        AtomicNumericValue eval(Item item, ExprContext context);
    }
}
