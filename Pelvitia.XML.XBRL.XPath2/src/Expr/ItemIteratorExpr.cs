/*
 * Declares an expression that evaluates to an item iterator for an item and a context.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface ItemIteratorExpr
    {
        ItemIterator eval(Item item, ExprContext context);
    }
}
