/*
 * Implements dateTime(). It combines the first item of a date sequence and the first item of a
 * time sequence into one dateTime value. If either sequence is empty, the result is the empty
 * sequence. Timezones are reconciled first, then the fields are copied into an XSDateTime that is
 * wrapped as the result.
 */
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class DateTimeFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] { "xs:date?", "xs:time?" };

		internal DateTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("dateTime", baseNamespacePrefixMap, m_callSpec, 2, 2, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new DateTimeFunctionExpr(args[0].makeItemIteratorExpr(), args[1].makeItemIteratorExpr());
		}

		private class DateTimeFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise1;
			private readonly ItemIteratorExpr ise2;
			
			internal DateTimeFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator localIter = ise1.eval(item, context);
				AtomicDateTimeValue date;
				if( (date=(AtomicDateTimeValue)localIter.next()) == null )
				{
					return NullItemIterator.Instance;
				}
			
				// The time argument is evaluated only after a date item was found.
				localIter = ise2.eval(item, context);
				AtomicDateTimeValue time;
				if( (time=(AtomicDateTimeValue)localIter.next()) == null )
				{
					return NullItemIterator.Instance;
				}

				AtomicDayTimeDurationValue timezone1 = date.getTimeZone();
				AtomicDayTimeDurationValue timezone2 = time.getTimeZone();
				// If both timezones are present and differ, the conflict is reported and the
				// result gets no timezone. If only the time has one, that one is used. If only the
				// date has one, timezone1 already holds it.
				if( timezone1 != null && timezone2 != null )
				{
					if( ! timezone1.vEquals(timezone2) )
					{
						XPathFuncException xpException = new XPathFuncException(XPathExprException.TIMEZONE_CONFLICT, null, new ArrayItemIterator(new Item[]{date, time}), null);
						xpException.report(context);
						timezone1 = null;
					}
				}
				else if( timezone2 != null )
				{
					timezone1 = timezone2;
				}
			
				// Date fields are copied from date and clock fields from time. The date's clock
				// parts and the time's date parts are not used.
				XSDateTime dt = new XSDateTime();
				dt.set(0, date.Year);
				dt.set(1, date.Month);
				dt.set(7, date.Day);
			
				dt.set(9, time.Hour);
				dt.set(4, time.Minute);
				dt.setSec(time.Second);
			
				if( timezone1 != null )
				{
					dt.setTimeSpan(timezone1.toTimeSpan());
				}
			
				AtomicDateTimeValue result = new AtomicDateTimeValue(1, dt);
				return result.toItemIterator();
			}
		}
	}
}
