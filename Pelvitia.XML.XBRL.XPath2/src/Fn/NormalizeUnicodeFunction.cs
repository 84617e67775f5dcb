/*
 * Registers fn:normalize-unicode with one or two arguments. makeCallExpr turns the first argument
 * into a string expression, and the second too when it is present. eval returns the first
 * argument's evaluated string as a one-item sequence. When that evaluation gives null, eval
 * returns a zero-length string instead.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Example "fn:normalize-unicode
    /// ($arg as xs:string?) as xs:string" 
    /// or
    /// "fn:normalize-unicode
    /// ($arg as xs:string?, $normalizationForm as xs:string) as xs:string" 
    /// </summary>
    internal class NormalizeUnicodeFunction : XPathFunction
    {
        internal NormalizeUnicodeFunction(
            ExprNamespacePrefixMap baseNamespacePrefixMap,
            SchemaCorpus corpus)
            : base(
                "normalize-unicode",
                baseNamespacePrefixMap,
                m_callSpec,
                1,
                2,
                corpus)
        {
        }

        private class NormalizeUnicodeFunctionExpr : ConvertibleItemIteratorExpr
        {
            /// <summary>
            /// This holds the first argument's string expression, the only argument eval reads.
            /// </summary>
            private readonly StringExpr se1;

            internal NormalizeUnicodeFunctionExpr(
                    StringExpr se1, StringExpr se2)
            {
                this.se1 = se1;
            }

            public override ItemIterator eval(
                        Item item, ExprContext context)
            {
                AtomicStringValue asv = se1.eval(item, context);
                // A null string result, such as from an empty argument, becomes a zero-length
                // string, so the sequence always holds one item.
                if (asv != null)
                {
                    return asv.toItemIterator();
                }
                else
                {
                    return AtomicStringValue.getEmpty(XPathPrimitiveType.STRING).
                            toItemIterator();
                }
            }
        }

        protected internal override ConvertibleExpr makeCallExpr(
                ConvertibleExpr[] args, Item item)
        {
            // The second argument is optional, and null is passed when only one argument was
            // given.
            return new NormalizeUnicodeFunctionExpr(
                    args[0].makeStringExpr(),
                    (args.Length > 1) ?
                            args[1].makeStringExpr() : null);
        }

        private static string[] m_callSpec =
        {
            "xs:string?", "xs:string"
        };
    }
}
