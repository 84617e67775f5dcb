/*
 * Implements fn:prefix-from-QName: makeCallExpr wraps the single argument's iterator expression in
 * a nested expression, whose eval reads the first item and returns its prefix as a one-item string
 * sequence. An empty argument and a QName with no prefix both give the empty sequence. Only one
 * item is pulled from the argument iterator.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Example "fn:prefix-from-QName($arg as xs:QName?) as xs:NCName?"
    /// </summary>
    internal class PrefixFromQNameFunction : XPathFunction
    {
        private class PrefixFromQNameFunctionExpr : ConvertibleItemIteratorExpr
        {
            internal PrefixFromQNameFunctionExpr(ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            public override ItemIterator eval(Item item, ExprContext context)
            {
                ItemIterator itemIterator = ise.eval(item, context);
                // The cast relies on the xs:QName? call spec.
                var item2 = (AtomicQNameValue)itemIterator.next();
                // An empty argument arrives as null from next and yields the empty sequence.
                if (item2 == null) {
                    return NullItemIterator.Instance;
                }
                string prefix = item2.Prefix;
                // An unprefixed QName gives an empty sequence, unlike namespace-uri-from-QName,
                // which returns a zero-length string.
                if (prefix == null) {
                    return NullItemIterator.Instance;
                }

                // A prefix such as "xbrli" from xbrli:context is returned as a one-item string
                // sequence.
                return AtomicStringValue.stringValueOf(prefix).toItemIterator();
            }

            private readonly ItemIteratorExpr ise;
        }

        internal PrefixFromQNameFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus):base("prefix-from-QName", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
        {
        }

        /// <summary>
        /// The base constructor sets both minimum and maximum arity to one, so args[0] is the only
        /// argument.
        /// </summary>
        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
        {
            return new PrefixFromQNameFunction.PrefixFromQNameFunctionExpr(args[0].makeItemIteratorExpr());
        }

        /// <summary>
        /// This one entry gives the type the base class expects for the single argument.
        /// </summary>
        private static string[] m_callSpec = new string[]
        {
            "xs:QName?"
        };
    }
}
