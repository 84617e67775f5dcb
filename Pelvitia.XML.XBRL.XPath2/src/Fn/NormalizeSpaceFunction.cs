/*
 * Implements fn:normalize-space with zero or one argument. makeCallExpr passes null when there is
 * no argument, which makes eval read the context item. eval takes the first item's string value
 * and rebuilds it through normalize, which splits it into tokens and joins them with single
 * spaces. An empty argument gives a zero-length string, and a missing context item is reported as
 * an error.
 */
using System.Text;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Example "fn:normalize-space($arg as xs:string?) as xs:string".
    /// </summary>
    internal class NormalizeSpaceFunction : XPathFunction
    {
        /// <summary>
        /// Arity ranges from 0 to 1, and the zero-argument form works on the context item.
        /// </summary>
        internal NormalizeSpaceFunction(
            ExprNamespacePrefixMap baseNamespacePrefixMap,
            SchemaCorpus corpus)
            : base(
                "normalize-space",
                baseNamespacePrefixMap,
                m_callSpec,
                0,
                1,
                corpus)
        {
        }

        private class NormalizeSpaceFunctionExpr : ConvertibleStringExpr
        {
            private readonly ItemIteratorExpr ise;

            internal NormalizeSpaceFunctionExpr(ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            public override AtomicStringValue eval(
                Item theItem, ExprContext context)
            {
                XPathFuncException ex;

                ItemIterator iterator;
                // There are three cases: an explicit argument, the context item when no argument
                // was given, or an error when neither exists.
                if (ise != null)
                {
                    iterator = ise.eval(theItem, context);
                }
                else if (theItem != null)
                {
                    iterator = theItem.toItemIterator();
                }
                else
                {
                    // With no argument and no context item, CONTEXT_ITEM_UNDEFINED is reported
                    // through the context and null is returned in place of a string.
                    ex = new XPathFuncException(
                        XPathExprException.CONTEXT_ITEM_UNDEFINED, null, null, null);
                    ex.report(context);
                    return null;
                }

                Item item = iterator.next();
                // An empty sequence gives a zero-length string, not an empty sequence, so the
                // result always has a value when evaluation succeeds.
                if (item != null)
                {
                    iterator.next();

                    string s = item.StringValue;
                    return AtomicStringValue.stringValueOf(
                        NormalizeSpaceFunction.normalize(s));
                }
                else
                {
                    return AtomicStringValue.getEmpty(XPathPrimitiveType.STRING);
                }
            }
        }

        /// <summary>
        /// Tokens from Support.Tokenizer are joined with one space, and a space is added only
        /// before the second and later tokens. For example, tokens "a", "b" and "c" give "a b c",
        /// and no tokens at all give "".
        /// </summary>
        private static string normalize(string s)
        {
            // Collapse any internal whitespace
            StringBuilder buf = new StringBuilder();
            Support.Tokenizer st = new Support.Tokenizer(s);
            while (st.HasMoreTokens())
            {
                if (buf.Length > 0) buf.Append(' ');
                buf.Append(st.NextToken());
            }

            return buf.ToString();
        }

        protected internal override ConvertibleExpr makeCallExpr(
                ConvertibleExpr[] args, Item exprItem)
        {
            // A zero-argument call builds the expression with null, which selects the context-item
            // branch in eval.
            if (args.Length == 0)
            {
                return new NormalizeSpaceFunctionExpr(null);
            }
            else
            {
                ItemIteratorExpr ise = args[0].makeItemIteratorExpr();
                return new NormalizeSpaceFunctionExpr(ise);
            }
        }

        private static string[] m_callSpec = { "xs:string?" };
    }
}
