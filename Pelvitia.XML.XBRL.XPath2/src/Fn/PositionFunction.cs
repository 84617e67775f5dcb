/*
 * Implements fn:position. It takes no arguments, and eval returns the current position from the
 * ExprContext as a one-item xs:integer sequence.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Example "fn:position() as xs:integer"
    /// </summary>
    internal class PositionFunction : XPathFunction
    {
        /// <summary>
        /// Both the minimum and maximum argument counts are 0, which matches the empty m_callSpec
        /// below.
        /// </summary>
        internal PositionFunction(
            ExprNamespacePrefixMap baseNamespacePrefixMap,
            SchemaCorpus corpus)
            : base(
                "position",
                baseNamespacePrefixMap,
                m_callSpec,
                0,
                0,
                corpus)
        {
        }

        private class PositionFunctionExpr : ConvertibleItemIteratorExpr
        {
            public override ItemIterator eval(Item node, ExprContext context)
            {
                // The position is read from the evaluation context, not from the item passed in,
                // and it is widened to long for AtomicIntegerValue.valueOf.
                return
                    AtomicIntegerValue.valueOf((long)context.Position).
                        toItemIterator();
            }
        }

        protected internal override ConvertibleExpr makeCallExpr(
                    ConvertibleExpr[] args, Item exprItem)
        {
            return new PositionFunctionExpr();
        }

        private static string[] m_callSpec =
        {
        };
    }
}
