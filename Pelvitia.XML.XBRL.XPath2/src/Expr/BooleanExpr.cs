/*
 * Declares an expression that evaluates to a boolean value for an item within a context.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface BooleanExpr
    {
        AtomicBooleanValue eval(Item node, ExprContext context);
    }
}
