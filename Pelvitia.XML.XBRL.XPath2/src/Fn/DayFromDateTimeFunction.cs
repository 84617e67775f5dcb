/*
 * Implements day-from-dateTime() and, through the protected constructor, subclasses such as
 * day-from-date. The first item of the argument is cast to AtomicDateTimeValue and its Day is
 * returned as an integer item. An empty argument gives the empty sequence.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class DayFromDateTimeFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] { "xs:dateTime?" };

		internal DayFromDateTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("day-from-dateTime", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{}

		/// <summary>
		/// Lets a subclass supply its own name, signature and arity while inheriting makeCallExpr
		/// and its evaluation.
		/// </summary>
		protected internal DayFromDateTimeFunction(string nameOfFunction, string[] callSpec, int minArity, int maxArity, ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
		  : base(nameOfFunction, baseNamespacePrefixMap, callSpec, minArity, maxArity, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new DayFromDateTimeFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class DayFromDateTimeFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;
			
			internal DayFromDateTimeFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator localIter = ise.eval(theItem, context);
				Item item;
				// Only the first item is read, and any further items are not examined.
				if((item=localIter.next()) != null)
				{
					return AtomicIntegerValue.valueOf(((AtomicDateTimeValue)item).Day).toItemIterator();
				}
				
				return NullItemIterator.Instance;
			}
		}
	}
}
