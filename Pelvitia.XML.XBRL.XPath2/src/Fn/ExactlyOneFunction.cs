/*
 * Implements exactly-one by wrapping the argument's items in a CheckedItemIterator set to
 * EXACTLY_ONE and returning the first item through SubsequenceFunction.subsequence. If an
 * XPathExprException with code 7 or 8 is raised there, it is reported through the context as an
 * EXACTLY_ONE_ERROR that wraps the original, and the call then yields the empty iterator. Any
 * other code is rethrown unchanged.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class ExactlyOneFunction : XPathFunction
	{
		private static string[] m_callSpec = {
												 "item()*"
											 };

		internal ExactlyOneFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("exactly-one", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new ExactlyOneFunctionExpr(
				args[0].makeItemIteratorExpr());
		}

		private class ExactlyOneFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal ExactlyOneFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator iter = ise.eval(item, context);
				iter = new CheckedItemIterator(iter,
					ItemSequenceType.EXACTLY_ONE, context, true);
				try
				{
					return SubsequenceFunction.subsequence(iter, 1, 1);
				}
				catch (XPathExprException xee)
				{
					switch (xee.Code)
					{
						// 3.1.2 NOTE It is a dynamic error if the argument of
						// exactly-one does not have exactly one item.
						case 7:	// dynamic error
						case 8:	// dynamic error
							XPathFuncException e =
								new XPathFuncException(XPathExprException.EXACTLY_ONE_ERROR, null, xee, xee);
							e.report(context);
							break;
						default:
							throw xee;
					}
				}
				// Reached only after a reported error, because the try block returns in every
				// other case.
				return NullItemIterator.Instance;
			}
		}
	}
}
