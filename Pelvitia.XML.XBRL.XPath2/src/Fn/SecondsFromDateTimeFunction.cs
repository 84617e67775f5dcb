/*
 * Implements seconds-from-dateTime, taking zero or one xs:dateTime and returning its seconds as a
 * decimal. The function object registers the name, the one-entry call spec and an arity of exactly
 * one. At compile time makeCallExpr wraps the sole argument as an item-iterator expression in the
 * nested expression class. At run time that class evaluates the argument and reads the Second of
 * its first item. The protected constructor lets subclasses reuse this evaluation under another
 * name and call spec.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.XPath2.Util;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Defines the <code>seconds-from-dateTime</code> function.
    /// </summary>
    internal class SecondsFromDateTimeFunction : XPathFunction
    {
        /// <summary>
        /// Used for seconds-from-dateTime itself; min and max arity are both 1.
        /// </summary>
        internal SecondsFromDateTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("seconds-from-dateTime", baseNamespacePrefixMap, SecondsFromDateTimeFunction.m_callSpec, 1, 1, corpus)
        {

        }

        /// <summary>
        /// Lets a subclass supply its own name, call spec and arity while still inheriting this
        /// class's makeCallExpr, so the same nested expression evaluates the argument.
        /// </summary>
        protected internal SecondsFromDateTimeFunction(string nameOfFunction, string[] callSpec, int minArity, int maxArity, ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base(nameOfFunction, baseNamespacePrefixMap, callSpec, minArity, maxArity, corpus)
        {

        }

        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
        {
            // args[0] always exists because arity is fixed at one; it is kept as an iterator so an
            // empty sequence can be detected at evaluation.
            return new SecondsFromDateTimeFunction.SecondsFromDateTimeFunctionExpr(args[0].makeItemIteratorExpr());
        }

        private static string[] m_callSpec = { "xs:dateTime?" };

        /* ================================================================================= */

        /// <summary>
        /// Implements <code>SecondsFromDateTimeFunction</code> as an <code>ItemIteratorExpr</code>.
        /// </summary>
        private class SecondsFromDateTimeFunctionExpr : ConvertibleItemIteratorExpr
        {
            internal SecondsFromDateTimeFunctionExpr(ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            public override ItemIterator eval(Item theItem, ExprContext context)
            {
                ItemIterator iter = this.ise.eval(theItem, context);

                Item i0;
                if ((i0 = iter.next()) != null)
                {
                    iter.next();
                    // The first item is cast to AtomicDateTimeValue, and its Second is wrapped as
                    // a decimal value in a one-item sequence.
                    return AtomicDecimalValue.valueOf(((AtomicDateTimeValue)i0).Second).toItemIterator();
                }
                // An empty argument gives the empty sequence, not zero.
                return NullItemIterator.Instance;
            }

            private readonly ItemIteratorExpr ise;
        }
    }
}
