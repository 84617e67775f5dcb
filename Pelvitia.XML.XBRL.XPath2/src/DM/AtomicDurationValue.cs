using System;
using XSDuration = Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration;
using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to <c>xs:duration</c> type, and base of the
	/// xdt:yearMonthDuration and xdt:dayTimeDuration values. DurationType tells the three
	/// kinds apart: XSDuration.DAY_TIME for a day-time duration, 3 for a year-month duration
	/// and GENERAL for a plain xs:duration.
	/// </summary>
	public class AtomicDurationValue : AtomicValue
	{
		public const int GENERAL = 1;
		public const int YEAR_MONTH = 3;

		protected internal readonly XSDuration m_duration;
		private readonly int m_durationType;

		/// <summary>
		/// Validating constructor: the duration is checked against the type.
		/// </summary>
		protected internal AtomicDurationValue(SchemaCorpus corpus, int type, XSDuration val, int durationType)
			: base(corpus, type, val)
		{
			m_duration = val;
			m_durationType = durationType;
		}

		protected internal AtomicDurationValue(XSDuration val, SchemaCorpus corpus, int type, int durationType)
			: base(corpus, type)
		{
			m_duration = val;
			m_durationType = durationType;
		}

		internal AtomicDurationValue(XSDuration val, SchemaCorpus corpus, int type)
			: this(val, corpus, type, GENERAL)
		{
			if (m_xpathPrimTypeId != XPathPrimitiveType.DURATION)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a xs:duration type.");
			}
		}

		public virtual int DurationType
		{
			get
			{
				return m_durationType;
			}
		}

		public override string StringValue
		{
			get
			{
				return m_duration.ToString();
			}
		}

		internal override object ValidatableObject
		{
			get
			{
				return m_duration;
			}
		}

		public override object Value
		{
			get
			{
				return m_duration;
			}
		}

		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicDurationValue(m_duration, corpus, ancestorType);
		}

		/// <summary>
		/// The day-time part of this duration: days, hours, minutes and seconds, the years and
		/// months dropped.
		/// </summary>
		public virtual AtomicDayTimeDurationValue toDayTimeDuration()
		{
			int type = m_corpus.getTypeOfSchema(m_schema, XPathPrimitiveType.DAY_TIME_DURATION);
			return new AtomicDayTimeDurationValue(new XSDayTimeDuration(m_duration.isNegative(), m_duration.Days,
				m_duration.Hours, m_duration.Minutes, m_duration.Seconds), m_corpus, type);
		}

		/// <summary>
		/// The year-month part of this duration, the days and time dropped.
		/// </summary>
		public virtual AtomicYearMonthDurationValue toYearMonthDuration()
		{
			int type = m_corpus.getTypeOfSchema(m_schema, XPathPrimitiveType.YEAR_MONTH_DURATION);
			return new AtomicYearMonthDurationValue(new XSYearMonthDuration(m_duration.isNegative(), m_duration.Years,
				m_duration.Months), m_corpus, type);
		}

		/// <summary>
		/// Two durations are equal when their totals of months and of seconds are both equal,
		/// whatever their kinds; P12M equals P1Y and PT24H equals P1D.
		/// </summary>
		public virtual bool vEquals(AtomicDurationValue durationValue)
		{
			return totalMonths(m_duration) == totalMonths(durationValue.m_duration)
				&& totalSeconds(m_duration) == totalSeconds(durationValue.m_duration);
		}

		private static long totalMonths(XSDuration d)
		{
			long months = 12L * d.Years + d.Months;
			return d.isNegative() ? -months : months;
		}

		private static decimal totalSeconds(XSDuration d)
		{
			decimal seconds = d.Seconds + ((d.Days * 24L + d.Hours) * 60L + d.Minutes) * 60L;
			return d.isNegative() ? -seconds : seconds;
		}
	}
}
