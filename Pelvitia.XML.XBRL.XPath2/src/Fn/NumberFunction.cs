/*
 * Implements fn:number with zero or one argument. The argument, or the context item when there is
 * none, becomes an item iterator. XPathDataModelHelper.numericValueOf turns it into a numeric
 * value, which is converted with toNumber. When no numeric value results, eval returns NaN
 * instead.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Example "fn:number($arg as xs:anyAtomicType?) as xs:double"
    /// </summary>
    internal class NumberFunction : XPathFunction
    {
        internal NumberFunction(
            ExprNamespacePrefixMap baseNamespacePrefixMap,
            SchemaCorpus corpus)
            : base(
                "number",
                baseNamespacePrefixMap,
                m_callSpec,
                0,
                1,
                corpus)
        {
        }

        private class NumberFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly ItemIteratorExpr ise;

            internal NumberFunctionExpr(ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            public override ItemIterator eval(Item theItem, ExprContext context)
            {
                ItemIterator iterator;
                // A null expression means the call had no argument, so the context item is
                // converted instead.
                if (ise != null)
                {
                    iterator = ise.eval(theItem, context);
                }
                else
                {
                    iterator = theItem.toItemIterator();
                }
                // numericValueOf takes the whole iterator and the context, and it gives null when
                // it yields no numeric value.
                AtomicNumericValue item =
                    XPathDataModelHelper.numericValueOf(
                        iterator, context);
                // A null numeric value maps to NaN, never to an empty sequence, so the result
                // always has one item.
                if (item == null)
                {
                    return AtomicDoubleValue.NaN.toItemIterator();
                }
                else
                {
                    // toNumber turns the numeric value into the function's result value.
                    return item.toNumber().toItemIterator();
                }
            }
        }

        protected internal override ConvertibleExpr makeCallExpr(
                ConvertibleExpr[] args, Item item)
        {
            // Without an argument the expression gets null, which selects the context-item branch
            // in eval.
            return new NumberFunctionExpr(args.Length > 0 ?
                                args[0].makeItemIteratorExpr() : null);
        }

        private static string[] m_callSpec =
        {
            "xs:anyAtomicType?"
        };
    }
}
