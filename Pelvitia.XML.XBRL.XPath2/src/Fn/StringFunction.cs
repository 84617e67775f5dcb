/*
 * Implements the string function, which returns the string value of its argument or, with no
 * argument, of the context item. makeCallExpr passes null for the iterator when called with zero
 * arguments, and eval uses that null to choose the context item. A node yields its StringValue,
 * and an atomic value is cast to xs:string through the vanilla schema corpus. An empty sequence
 * yields the empty string rather than the empty sequence.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Implementation of the <code>string</code> function.
    /// </summary>
    internal class StringFunction : XPathFunction
    {
        /// <summary>
        /// Creates a new <code>StringFunction</code>.
        /// </summary>
        internal StringFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("string", baseNamespacePrefixMap, StringFunction.m_callSpec, 0, 1, corpus) { }

        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
        {
            // A null ise is the signal to eval that the context item must be used.
            return new StringFunction.StringFunctionExpr(args.Length != 0 ? args[0].makeItemIteratorExpr() : null);
        }

        private static string[] m_callSpec = new string[]
        {
            "item()?"
        };

        private class StringFunctionExpr : ConvertibleItemIteratorExpr
        {
            internal StringFunctionExpr(ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            public override ItemIterator eval(Item item, ExprContext context)
            {
                ItemIterator iter;
                if (this.ise != null)
                {
                    iter = this.ise.eval(item, context);
                }
                else if (item == null)
                {
                    // With no argument and no context item, the error is reported to the context;
                    // if report returns, evaluation continues with an empty iterator and so
                    // produces the empty string.
                    new XPathFuncException(XPathExprException.CONTEXT_ITEM_UNDEFINED, null, null, null).report(context);
                    iter = NullItemIterator.Instance;
                }
                else
                {
                    // The context item is turned into a one-item sequence so that both branches
                    // share the code below.
                    iter = item.toItemIterator();
                }

                Item item2;
                // Only the first item is read; the call spec limits the argument to zero or one
                // item.
                if ((item2 = iter.next()) != null)
                {
                    if (item2.IsNode())
                    {
                        string stringValue;
                        // A node whose StringValue is null falls through to the empty sequence at
                        // the end instead of producing an empty string.
                        if ((stringValue = item2.StringValue) != null)
                        {
                            return AtomicStringValue.stringValueOf(stringValue).toItemIterator();
                        }
                    }
                    else
                    {
                        AtomicValue iv2 = (AtomicValue)item2;
                        // Atomic values go through the general cast to xs:string, using
                        // VanillaSchema's corpus rather than the one given to the constructor.
                        return iv2.cast(VanillaSchema.STRING_TYPE, VanillaSchema.SchemaCorpus).toItemIterator();
                    }
                }
                else
                {
                    // An empty input gives a zero-length string; for example, string(()) is "".
                    return AtomicStringValue.getEmpty(2).toItemIterator();
                }
                return NullItemIterator.Instance;
            }

            private readonly ItemIteratorExpr ise;
        }
    }
}
