/*
 * Implements fn:not. The single item()* argument is turned into a boolean expression by
 * makeBooleanExpr, and eval returns the negation of that expression's value.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Example "fn:not($arg as item()*) as xs:boolean".
    /// </summary>
    internal class NotFunction : XPathFunction
    {
        internal NotFunction(
            ExprNamespacePrefixMap baseNamespacePrefixMap,
            SchemaCorpus corpus)
            : base(
                "not",
                baseNamespacePrefixMap,
                m_callSpec,
                1,
                1,
                corpus)
        {
        }

        private class NotFunctionExpr : ConvertibleBooleanExpr
        {
            private readonly BooleanExpr be;

            internal NotFunctionExpr(BooleanExpr be)
            {
                this.be = be;
            }

            public override AtomicBooleanValue eval(
                Item node, ExprContext context)
            {
                // The argument's boolean value is taken from the BooleanExpr built by
                // makeBooleanExpr and then negated. That value must not be null here, since negate
                // is called on it directly.
                return be.eval(node, context).negate();
            }
        }

        protected internal override ConvertibleExpr makeCallExpr(
                ConvertibleExpr[] args, Item exprItem)
        {
            // makeBooleanExpr converts the item()* argument into the boolean form that eval
            // negates.
            return new NotFunctionExpr(args[0].makeBooleanExpr());
        }

        private static string[] m_callSpec =
        {
            "item()*"
        };
    }
}
