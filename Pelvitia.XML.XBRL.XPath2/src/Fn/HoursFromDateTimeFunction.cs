/*
 * Implements hours-from-dateTime by taking the first item of the argument, casting it to
 * AtomicDateTimeValue and returning its Hour as an integer. An empty argument yields the empty
 * iterator. The protected constructor lets a subclass register a different name, call spec and
 * arity while reusing this makeCallExpr and evaluation, as HoursFromTimeFunction does.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class HoursFromDateTimeFunction : XPathFunction
	{
		private static string[] m_callSpec = {
												 "xs:dateTime?"
											 };

		internal HoursFromDateTimeFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap,
			SchemaCorpus corpus) :
			base("hours-from-dateTime", baseNamespacePrefixMap, m_callSpec,
			1, 1, corpus)
		{
		}

		protected internal HoursFromDateTimeFunction(string nameOfFunction,
			string[] callSpec, int minArity, int maxArity,
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base(nameOfFunction, baseNamespacePrefixMap, callSpec,
			minArity, maxArity, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new HoursFromDateTimeFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class HoursFromDateTimeFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal HoursFromDateTimeFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator ite = ise.eval(theItem, context);
				Item item = null;
				if ((item = ite.next()) != null)
				{
					// A second item is requested and its result ignored, so the returned hour
					// always comes from the first item.
					ite.next();
					return AtomicIntegerValue.valueOf(
						((AtomicDateTimeValue)item).Hour).toItemIterator();
				}
				return NullItemIterator.Instance;
			}
		}
	}
}
