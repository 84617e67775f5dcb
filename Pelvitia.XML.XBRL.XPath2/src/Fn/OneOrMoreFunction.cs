/*
 * Implements fn:one-or-more. eval wraps the argument's iterator in a CheckedItemIterator that
 * enforces ONE_OR_MORE cardinality. It then passes the wrapped iterator through
 * SubsequenceFunction.subsequence from position 1. When subsequence throws an XPathExprException
 * with code 8, the exception is reported as ONE_OR_MORE_ERROR and the empty sequence is returned.
 */
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Example "fn:one-or-more($arg as item()*) as item()+" 
    /// </summary>
    internal class OneOrMoreFunction : XPathFunction
    {
        internal OneOrMoreFunction(
            ExprNamespacePrefixMap baseNamespacePrefixMap,
            SchemaCorpus corpus)
            : base(
                "one-or-more",
                baseNamespacePrefixMap,
                m_callSpec,
                1,
                1,
                corpus)
        {
        }

        private class OneOrMoreFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly ItemIteratorExpr ise;

            internal OneOrMoreFunctionExpr(
                ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            public override ItemIterator eval(
                Item item, ExprContext context)
            {
                // The cardinality check is wrapped around the iterator before any item is read, so
                // every item passes through it.
                ItemIterator iter = ise.eval(item, context);
                // Check cardinality
                iter = new CheckedItemIterator(
                        iter, ItemSequenceType.ONE_OR_MORE, context, true);

                XPathFuncException ex;
                try
                {
                    // Starting at position 1 with length int.MaxValue keeps every item. A
                    // cardinality exception raised by the check is caught below.
                    return SubsequenceFunction.subsequence(iter, 1, int.MaxValue);
                }
                catch (XPathExprException e)
                {
                    // Only code 8 is turned into a reported ONE_OR_MORE_ERROR, with the original
                    // exception attached, followed by an empty result. Any other exception code is
                    // rethrown.
                    if (e.Code == 8)
                    {
                        ex = new XPathFuncException(
                                XPathExprException.ONE_OR_MORE_ERROR,
                                null,
                                NullItemIterator.Instance,
                                e);
                        ex.report(context);
                        return NullItemIterator.Instance;
                    }
                    else
                    {
                        throw e;
                    }
                }
            }
        }

        protected internal override ConvertibleExpr makeCallExpr(
                ConvertibleExpr[] args, Item exprItem)
        {
            return new OneOrMoreFunctionExpr(args[0].makeItemIteratorExpr());
        }

        private static string[] m_callSpec =
        {
            "item()*"
        };
    }
}
