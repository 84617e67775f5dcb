/*
 * Declares a named function with an arity range that builds a checked call expression from
 * argument expressions.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface Function
    {
        Name Name { get; }
        int MinArity { get; }
        int MaxArity { get; }
        ConvertibleExpr makeCheckedCallExpr(ConvertibleExpr[] args, Item item, ExprContext context);
    }
}
