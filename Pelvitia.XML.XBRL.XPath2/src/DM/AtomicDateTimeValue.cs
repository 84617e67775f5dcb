using System;
using XSDateTime = Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime;
using XSDuration = Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration;
using ISO8601DateFormat = Pelvitia.XML.XBRL.Xmlschema.Helpers.ISO8601DateFormat;
using OrderRelationException = Pelvitia.XML.XBRL.Xmlschema.Component.OrderRelationException;
using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to the date and time types: <c>xs:dateTime</c>, <c>xs:date</c>,
	/// <c>xs:time</c> and the Gregorian <c>xs:gYearMonth</c>, <c>xs:gMonthDay</c>,
	/// <c>xs:gYear</c>, <c>xs:gMonth</c>, <c>xs:gDay</c>.
	/// The kind numbers taken by the constructors are 1 dateTime, 2 date, 3 time, 4 gYearMonth,
	/// 5 gMonthDay, 6 gYear, 7 gMonth and 8 gDay.
	/// </summary>
	public sealed class AtomicDateTimeValue : AtomicValue, AtomicScalar
	{
		/// <summary>
		/// The XPath primitive serial of each kind; index 0 is unused.
		/// </summary>
		private static readonly int[] KIND_SERIALS = { -1, XPathPrimitiveType.DATE_TIME, XPathPrimitiveType.DATE,
			XPathPrimitiveType.TIME, XPathPrimitiveType.G_YEAR_MONTH, XPathPrimitiveType.G_MONTH_DAY,
			XPathPrimitiveType.G_YEAR, XPathPrimitiveType.G_MONTH, XPathPrimitiveType.G_DAY };

		// Field identifiers of XSDateTime.
		private const int YEAR = 0;
		private const int MONTH = 1;
		private const int MINUTE = 4;
		private const int SECOND = 5;
		private const int DAY_OF_MONTH = 7;
		private const int HOUR = 9;

		private readonly XSDateTime m_value;

		internal AtomicDateTimeValue(int kind, XSDateTime value)
			: this(value, m_vanillaCorpus, m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, KIND_SERIALS[kind]))
		{
		}

		/// <summary>
		/// Parses the text in the lexical form of the kind.
		/// </summary>
		internal AtomicDateTimeValue(int kind, string text)
			: this(kind, parse(kind, text))
		{
		}

		internal AtomicDateTimeValue(XSDateTime value, SchemaCorpus corpus, int type)
			: base(corpus, type)
		{
			if (Array.IndexOf(KIND_SERIALS, m_xpathPrimTypeId, 1) < 0)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a date or time type.");
			}
			m_value = value;
		}

		private static XSDateTime parse(int kind, string text)
		{
			switch (kind)
			{
				case 1: return ISO8601DateFormat.parseDateTime(text);
				case 2: return ISO8601DateFormat.parseDate(text);
				case 3: return ISO8601DateFormat.parseTime(text);
				case 4: return ISO8601DateFormat.parseYearMonth(text);
				case 5: return ISO8601DateFormat.parseMonthDay(text);
				case 6: return ISO8601DateFormat.parseYear(text);
				case 7: return ISO8601DateFormat.parseMonth(text);
				case 8: return ISO8601DateFormat.parseDay(text);
				default: throw new XPathRuntimeException("Unknown date or time kind " + kind + ".");
			}
		}

		public int Year
		{
			get
			{
				return m_value.Year;
			}
		}

		public int Month
		{
			get
			{
				return m_value.Month;
			}
		}

		public int Day
		{
			get
			{
				return m_value.Day;
			}
		}

		public int Hour
		{
			get
			{
				return m_value.Hour;
			}
		}

		public int Minute
		{
			get
			{
				return m_value.Minute;
			}
		}

		public decimal Second
		{
			get
			{
				return m_value.Second;
			}
		}

		public override string StringValue
		{
			get
			{
				return m_value.ToString();
			}
		}

		internal override object ValidatableObject
		{
			get
			{
				return m_value;
			}
		}

		public override object Value
		{
			get
			{
				return m_value;
			}
		}

		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicDateTimeValue(m_value, corpus, ancestorType);
		}

		/// <summary>
		/// The timezone as a day-time duration, or null when the value has none.
		/// </summary>
		public AtomicDayTimeDurationValue getTimeZone()
		{
			if (!m_value.isSetTimeSpan())
				return null;
			return AtomicDayTimeDurationValue.valueOf(m_value.TimeSpan);
		}

		/// <summary>
		/// A null timezone removes the timezone. Otherwise a value without a timezone gets the
		/// timezone as it is, and a value with one is moved to the same instant in the new
		/// timezone. A timezone outside -PT14H..PT14H or with seconds gives error 17 (FODT0003).
		/// </summary>
		public AtomicDateTimeValue adjustTimeZone(AtomicDayTimeDurationValue timezone)
		{
			XSDateTime result = new XSDateTime(m_value);
			if (timezone == null)
			{
				result.unsetTimeSpan();
				return new AtomicDateTimeValue(result, m_corpus, m_stype);
			}
			TimeSpan newZone = timezone.toTimeSpan();
			if (timezone.Seconds != 0 || timezone.Days != 0 || Math.Abs(newZone.TotalMinutes) > 14 * 60)
			{
				throw new XPathDataModelException(XPathDataModelException.INVALID_TIMEZONE_VALUE,
					new string[] { timezone.StringValue }, timezone.toItemIterator(), null);
			}
			if (m_value.isSetTimeSpan())
			{
				int delta = (int) (newZone.TotalMinutes - m_value.TimeSpan.TotalMinutes);
				if (delta != 0)
				{
					int abs = Math.Abs(delta);
					result = result.addDuration(new XSDuration(delta < 0, 0, 0, 0, abs / 60, abs % 60));
				}
			}
			result.setTimeSpan(newZone);
			return new AtomicDateTimeValue(result, m_corpus, m_stype);
		}

		/// <summary>
		/// Compares by instant. A value without a timezone takes the fallback timezone, given in
		/// minutes. An order that cannot be decided gives error 12.
		/// </summary>
		public int compareTo(AtomicDateTimeValue other, int fallbackTimeZone)
		{
			try
			{
				// XSDateTime normalizes both operands in place, so copies are compared.
				return XSDateTime.dateTimeCompare(new XSDateTime(m_value), new XSDateTime(other.m_value),
					fallbackTimeZone * 60 * 1000);
			}
			catch (OrderRelationException e)
			{
				throw new XPathDataModelException(XPathDataModelException.DATETIME_ORDER_EQUIVOCAL,
					new string[] { StringValue, other.StringValue }, new ArrayItemIterator(new Item[] { this, other }), e);
			}
		}

		/// <summary>
		/// The starting instant of a Gregorian value as an xs:dateTime, its missing fields taken
		/// from the reference dateTime 1972-12-31T00:00:00, so that two gDay or gMonth values
		/// compare by their instants.
		/// </summary>
		public AtomicDateTimeValue StartingInstantForValueCompare
		{
			get
			{
				XSDateTime dt = complete(m_value);
				if (m_value.isSetTimeSpan())
					dt.setTimeSpan(m_value.TimeSpan);
				return new AtomicDateTimeValue(1, dt);
			}
		}

		/// <summary>
		/// A copy with every missing field taken from 1972-12-31T00:00:00, without timezone.
		/// </summary>
		private static XSDateTime complete(XSDateTime v)
		{
			XSDateTime dt = new XSDateTime();
			dt.set(YEAR, v.isSet(YEAR) ? v.Year : 1972);
			dt.set(MONTH, v.isSet(MONTH) ? v.Month : 12);
			dt.set(DAY_OF_MONTH, v.isSet(DAY_OF_MONTH) ? v.Day : 31);
			dt.set(HOUR, v.isSet(HOUR) ? v.Hour : 0);
			dt.set(MINUTE, v.isSet(MINUTE) ? v.Minute : 0);
			dt.setSec(v.isSet(SECOND) ? v.Second : 0m);
			return dt;
		}

		/// <summary>
		/// Seconds since 0001-01-01T00:00:00Z; the fallback timezone (minutes) is used when the
		/// value has none.
		/// </summary>
		private static decimal utcSeconds(XSDateTime v, int fallbackTimeZone)
		{
			XSDateTime c = complete(v);
			DateTime dt = new DateTime(c.Year, c.Month, 1, c.Hour, c.Minute, 0).AddDays(c.Day - 1);
			decimal seconds = dt.Ticks / (decimal) TimeSpan.TicksPerSecond + c.Second;
			TimeSpan zone = v.isSetTimeSpan() ? v.TimeSpan : TimeSpan.FromMinutes(fallbackTimeZone);
			return seconds - (decimal) zone.TotalSeconds;
		}

		// protocol for AtomicScalar

		/// <summary>
		/// A dateTime, date or time plus a duration; year-month durations do not apply to a time.
		/// </summary>
		public AtomicScalar add(AtomicQuantity quantity)
		{
			if (!quantity.IsNumeric() && quantity is AtomicDurationValue)
			{
				int kind = m_xpathPrimTypeId;
				AtomicDurationValue duration = (AtomicDurationValue) quantity;
				bool yearMonth = duration.DurationType == 3;
				if (kind == XPathPrimitiveType.DATE_TIME || kind == XPathPrimitiveType.DATE
					|| (kind == XPathPrimitiveType.TIME && !yearMonth))
				{
					return new AtomicDateTimeValue(addDuration(m_value, duration), m_corpus, m_stype);
				}
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null,
				new ArrayItemIterator(new Item[] { this, quantity }), null);
		}

		/// <summary>
		/// Two values of the same kind (dateTime, date or time) give their difference as a
		/// day-time duration; a duration is subtracted as the negated duration is added.
		/// </summary>
		public AtomicScalar subtract(AtomicScalar scalar, int fallbackTimeZone)
		{
			if (scalar is AtomicDateTimeValue)
			{
				AtomicDateTimeValue other = (AtomicDateTimeValue) scalar;
				int kind = m_xpathPrimTypeId;
				if (other.m_xpathPrimTypeId == kind && (kind == XPathPrimitiveType.DATE_TIME
					|| kind == XPathPrimitiveType.DATE || kind == XPathPrimitiveType.TIME))
				{
					decimal seconds = utcSeconds(m_value, fallbackTimeZone) - utcSeconds(other.m_value, fallbackTimeZone);
					return AtomicDayTimeDurationValue.valueOf(new TimeSpan((long) (seconds * TimeSpan.TicksPerSecond)));
				}
			}
			else if (scalar is AtomicDurationValue)
			{
				AtomicDurationValue duration = (AtomicDurationValue) scalar;
				int kind = m_xpathPrimTypeId;
				if (kind == XPathPrimitiveType.DATE_TIME || kind == XPathPrimitiveType.DATE
					|| (kind == XPathPrimitiveType.TIME && duration.DurationType != 3))
				{
					XSDuration negated = ((XSDuration) duration.Value).negate();
					return new AtomicDateTimeValue(new XSDateTime(m_value).addDuration(negated), m_corpus, m_stype);
				}
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null,
				new ArrayItemIterator(new Item[] { this, scalar }), null);
		}

		private static XSDateTime addDuration(XSDateTime value, AtomicDurationValue duration)
		{
			return new XSDateTime(value).addDuration((XSDuration) duration.Value);
		}
	}
}
