/*
 * Declares an expression that yields a string value, with a constantValue accessor alongside
 * evaluation.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface StringExpr
    {
        AtomicStringValue eval(Item node, ExprContext context);
        AtomicStringValue constantValue();
    }
}
