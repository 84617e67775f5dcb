/*
 * Implements hours-from-duration. The first item of the argument is cast to
 * AtomicDayTimeDurationValue, and its Hours property becomes the integer result. An empty argument
 * gives the empty iterator.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class HoursFromDurationFunction : XPathFunction
	{
		private static string[] m_callSpec = {
												 "xs:dayTimeDuration?"
											 };

		internal HoursFromDurationFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("hours-from-duration", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new HoursFromDurationFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class HoursFromDurationFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal HoursFromDurationFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator ite = ise.eval(theItem, context);
				Item item = null;
				// Only the first item is read. An item of any other type would make the cast throw
				// InvalidCastException.
				if ((item = ite.next()) != null)
				{
					return AtomicIntegerValue.valueOf(
						((AtomicDayTimeDurationValue)item).Hours).toItemIterator();
				}
				return NullItemIterator.Instance;
			}
		}
	}
}
