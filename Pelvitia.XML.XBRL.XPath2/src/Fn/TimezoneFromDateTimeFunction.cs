using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	using XMLChar = System.Char;

	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'timezone-from-dateTime' function.
	/// </summary>
	internal class TimezoneFromDateTimeFunction : XPathFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TimezoneFromDateTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
										 SchemaCorpus corpus)
				: base("timezone-from-dateTime", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) { }

		/// <summary>
		/// Constructor. (for the sub class)
		/// </summary>
		protected internal TimezoneFromDateTimeFunction(string nameOfFunction, string[] callSpec,
									int minArity, int maxArity,
									ExprNamespacePrefixMap baseNamespacePrefixMap,
									SchemaCorpus corpus)
				: base(nameOfFunction, baseNamespacePrefixMap, callSpec, minArity, maxArity, corpus) { }

		/// <summary>
		/// The method override to return the 'timezone-from-dateTime' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item exprItem)
		{
			// Only the first item is used. Any further item is read once and discarded.
			return new TimezoneFromDateTimeFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = {"xs:dateTime?"};

		private class TimezoneFromDateTimeFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			/// <summary>
			/// Constructor.
			/// </summary>
			internal TimezoneFromDateTimeFunctionExpr(ItemIteratorExpr ise)
			{
				// This evaluator also serves the timezone-from-date and timezone-from-time
				// subclasses, which inherit makeCallExpr.
				this.ise = ise;
			}

			/// <summary>
			/// Return the timezone value of a xs:dateTime as a sequence of one
			/// xs:dayTimeDuration value.
			/// </summary>
			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator theIter = ise.eval(theItem, context);

				Item item = theIter.next();
				if (item != null)
				{
					theIter.next();  // get rid of the Expected single type error.
					// The date and time variants go through this same cast.
					AtomicDayTimeDurationValue val = ((AtomicDateTimeValue) item).getTimeZone();
					// A value without a timezone yields the empty sequence, the same as an empty
					// input.
					if (val != null) return val.toItemIterator();
				}
				return NullItemIterator.Instance;
			}
		}
	}
}
