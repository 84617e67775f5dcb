/*
 * Implements seconds-from-duration: it takes zero or one xs:dayTimeDuration and returns that
 * duration's seconds component as an xs:decimal. makeCallExpr wraps the single argument as an
 * item-iterator expression. The nested expression class evaluates it, reads only the first item
 * and converts its Seconds to a decimal. An empty argument yields the empty sequence.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Defines the <code>seconds-from-duration</code> function.
    /// </summary>
    internal class SecondsFromDurationFunction : XPathFunction
    {
        internal SecondsFromDurationFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("seconds-from-duration", baseNamespacePrefixMap, SecondsFromDurationFunction.m_callSpec, 1, 1, corpus) { }

        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
        {
            return new SecondsFromDurationFunction.SecondsFromDurationFunctionExpr(args[0].makeItemIteratorExpr());
        }

        /// <summary>
        /// One optional dayTimeDuration parameter; the constructor pins arity to exactly one.
        /// </summary>
        private static string[] m_callSpec = { "xs:dayTimeDuration?" };

        /* ================================================================================= */

        /// <summary>
        /// Implements <code>SecondsFromDurationFunction</code> as an <code>ItemIteratorExpr</code>.
        /// </summary>
        private class SecondsFromDurationFunctionExpr : ConvertibleItemIteratorExpr
        {
            internal SecondsFromDurationFunctionExpr(ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            public override ItemIterator eval(Item theItem, ExprContext context)
            {
                ItemIterator iter = this.ise.eval(theItem, context);

                Item i0;
                if ((i0 = iter.next()) != null)
                {
                    // Seconds goes through new decimal(...) before valueOf, so the item produced
                    // is always a decimal value; only the first item of the argument is inspected.
                    return AtomicDecimalValue.valueOf(new decimal(((AtomicDayTimeDurationValue)i0).Seconds)).toItemIterator();
                }
                return NullItemIterator.Instance;
            }

            private readonly ItemIteratorExpr ise;
        }
    }
}
