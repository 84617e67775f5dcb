/*
 * Represents an XPath year-month duration and its arithmetic. The arithmetic works on a signed
 * month count from TotalMonths and turns results back into years and months, either through
 * toXSDuration or by splitting the rounded count by 12. Multiplying or dividing by a number rounds
 * the month count half away from zero. Dividing by another year-month duration gives a decimal
 * ratio, and adding or subtracting accepts only another year-month duration. Duration results of
 * arithmetic use the default corpus and year-month type, whose id is resolved once in a static
 * field.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to {xdt:yearMonthDuration} type.
	/// </summary>
	public sealed class AtomicYearMonthDurationValue : AtomicDurationValue, AtomicQuantity, AtomicScalar, AbstractAtomicValue, Item
	{
		/// <summary>
		/// Declared before ZERO because static fields initialize in textual order and ZERO's
		/// constructor needs this type id.
		/// </summary>
		private static readonly int m_vanillaYearMonthDuration = m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, XPathPrimitiveType.YEAR_MONTH_DURATION);
		private static readonly AtomicYearMonthDurationValue ZERO = new AtomicYearMonthDurationValue(new XSYearMonthDuration(false, 0, 0), m_vanillaCorpus, m_vanillaYearMonthDuration);

		internal AtomicYearMonthDurationValue(XSYearMonthDuration val)
			: this(m_vanillaCorpus, m_vanillaYearMonthDuration, val)
		{
		}

		internal AtomicYearMonthDurationValue(SchemaCorpus corpus, int type, XSYearMonthDuration val)
			: base(corpus, type, val, 3)
		{
			if (m_xpathPrimTypeId != 47)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a xdt:yearMonthDuration type.");
			}
		}

		internal AtomicYearMonthDurationValue(XSYearMonthDuration val, SchemaCorpus corpus, int type)
			: base(val, corpus, type, 3)
		{
			if (m_xpathPrimTypeId != 47)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a xdt:yearMonthDuration type.");
			}
		}

		private static XSYearMonthDuration toXSDuration(int totalMonths)
		{
			// Splits the magnitude and keeps the sign apart, so -14 gives a negative duration of 1
			// year 2 months.
			bool negative = false;
			if (totalMonths < 0)
			{
				negative = true;
				totalMonths = -totalMonths;
			}
			int y = totalMonths / 12;
			int m = totalMonths % 12;
			return new XSYearMonthDuration(negative, y, m);
		}

		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			int xpath2PrimType = corpus.getXPath2PrimitiveTypeOfAtomicSimpleType(ancestorType);
			int serial = corpus.getSerialOfType(xpath2PrimType);
			switch (serial)
			{
				case 7:
					// When the ancestor's primitive has serial 7, the value becomes a general
					// AtomicDurationValue; otherwise it stays a year-month duration, rebound to
					// the ancestor type.
					return new AtomicDurationValue(m_duration, corpus, ancestorType);
	
				default:
					return new AtomicYearMonthDurationValue((XSYearMonthDuration)m_duration, corpus, ancestorType);
			}
		}

		public AtomicQuantity multiply(AtomicNumericValue numericValue)
		{
			double multiplier = numericValue.toDouble();
			// A zero multiplier returns the shared zero before the infinity and NaN checks run.
			if (multiplier == 0)
			{
				return ZERO;
			}
			if (double.IsInfinity(multiplier))
			{
				throw new XPathDataModelException(XPathDataModelException.OVERFLOW_UNDERFLOW_IN_DURATION_OPERATION, null, new ArrayItemIterator(new Item[] { this, numericValue }), null);
			}
			if (double.IsNaN(multiplier))
			{
				throw new XPathDataModelException(XPathDataModelException.NaN_OPERAND, null, numericValue.toItemIterator(), null);
			}
			// Works on magnitudes and tracks the sign apart, so rounding is symmetric: 13 months
			// times 1.5 is 19.5, rounded to 20, giving 1 year 8 months, and -13 months gives the
			// negative of that.
			long l = TotalMonths;
			bool neg = false;
			if (l < 0)
			{
				neg = true;
				l = -l;
			}
			if (multiplier < 0)
			{
				neg = !neg;
				multiplier = -multiplier;
			}
			multiplier *= l;
			l = (long)multiplier;
			if ((multiplier -= l) >= 0.5)
			{
				++l;
			}
			// The rounded month count is split by 12 into years and the remaining months.
			int n = (int)(l / 12);
			int m = (int)(l % 12);
			return new AtomicYearMonthDurationValue(new XSYearMonthDuration(neg, n, m), m_vanillaCorpus, m_vanillaYearMonthDuration);
		}

		public AtomicQuantity divide(AtomicQuantity quantity)
		{
			if (quantity.IsNumeric())
			{
				double mm = ((AtomicNumericValue)quantity).toDouble();
				if (double.IsNaN(mm))
				{
					throw new XPathDataModelException(XPathDataModelException.NaN_OPERAND, null, ((AtomicNumericValue)quantity).toItemIterator(), null);
				}
				if (mm == 0)
				{
					throw new XPathDataModelException(XPathDataModelException.OVERFLOW_UNDERFLOW_IN_DURATION_OPERATION, null, new ArrayItemIterator(new Item[] { this, quantity }), null);
				}
				int i = TotalMonths;
				// A zero or NaN divisor is reported above, before the division.
				double r = i / mm;
				bool negative = false;
				if (r < 0)
				{
					negative = true;
					r = -r;
				}
				// Rounds half away from zero: 12 months divided by 5 is 2.4, giving 2 months, and
				// 12 months divided by 8 is 1.5, also giving 2.
				int n = (int)(r);
				if (r - n >= 0.5)
				{
					n++;
				}
				if (negative)
				{
					n = -n;
				}
				return new AtomicYearMonthDurationValue(toXSDuration(n), m_vanillaCorpus, m_vanillaYearMonthDuration);
			}
			// A non-numeric quantity is cast as a duration, and only a year-month duration is
			// accepted; for example, 12 months over 6 months yields the decimal ratio 12/6 from
			// AtomicDecimalValue.divide.
			var theOther = (AtomicDurationValue)quantity;
			if (theOther.DurationType == 3)
			{
				var ymd = (AtomicYearMonthDurationValue)theOther;
				var n = AtomicDecimalValue.valueOf(new decimal(TotalMonths));
				var d = AtomicDecimalValue.valueOf(new decimal(ymd.TotalMonths));
				return n.divide(d);
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, new ArrayItemIterator(new Item[] { this, quantity }), null);
		}

		public AtomicScalar add(AtomicQuantity quantity)
		{
			// Only a year-month duration can be added; a number or any other kind of duration
			// reaches the INVALID_OPERAND error.
			if (!quantity.IsNumeric())
			{
				var theOther = (AtomicDurationValue)quantity;
				if (theOther.DurationType == 3)
				{
					var ymd = (AtomicYearMonthDurationValue)theOther;
					int n = TotalMonths + ymd.TotalMonths;
					return new AtomicYearMonthDurationValue(toXSDuration(n));
				}
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, new ArrayItemIterator(new Item[] { this, quantity }), null);
		}

		public AtomicScalar subtract(AtomicScalar scalar, int fallbackTimeZone)
		{
			// fallbackTimeZone takes no part in subtracting durations.
			return _subtract(scalar);
		}

		private AtomicScalar _subtract(AtomicScalar scalar)
		{
			if (scalar.IsQuantity() && !scalar.IsNumeric())
			{
				var theOther = (AtomicDurationValue)scalar;
				if (theOther.DurationType == 3)
				{
					var ymd = (AtomicYearMonthDurationValue)theOther;
					int n = TotalMonths - ymd.TotalMonths;
					return new AtomicYearMonthDurationValue(toXSDuration(n));
				}
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, new ArrayItemIterator(new Item[] { this, scalar }), null);
		}

		public bool isZero()
		{
			return TotalMonths == 0;
		}

		public override AtomicDayTimeDurationValue toDayTimeDuration()
		{
			// Produces a zero day-time duration in this value's schema, whatever the year-month
			// amount is.
			int atomicType = m_corpus.getTypeOfSchema(m_schema, XPathPrimitiveType.DAY_TIME_DURATION);
			return new AtomicDayTimeDurationValue(new XSDayTimeDuration(false, 0, 0, 0, 0), m_corpus, atomicType);
		}

		public override AtomicYearMonthDurationValue toYearMonthDuration()
		{
			return this;
		}

		public override bool vEquals(AtomicDurationValue durationValue)
		{
			// Comparisons with other kinds of duration go to the base implementation.
			if (durationValue.DurationType != 3)
			{
				return base.vEquals(durationValue);
			}
			var val = (AtomicYearMonthDurationValue)durationValue;
			return compareTo(val) == 0;
		}

		public int compareTo(AtomicYearMonthDurationValue yearMonthDuration)
		{
			// The result is the month difference, not just its sign: 1 year against 6 months gives
			// 6.
			var result = (AtomicYearMonthDurationValue)_subtract(yearMonthDuration);
			return result.TotalMonths;
		}

		/// <summary>
		/// Years and Months each carry the duration's sign, so a negative 1 year 2 months gives -1
		/// and -2.
		/// </summary>
		public int Years
		{
			get
			{
				int y = m_duration.Years;
				if (!m_duration.isNegative())
				{
					return y;
				}
				return -y;
			}
		}

		public int Months
		{
			get
			{
				int i = m_duration.Months;
				if (!m_duration.isNegative())
				{
					return i;
				}
				return -i;
			}
		}

		private int TotalMonths
		{
			get
			{
				// For example, a negative 1 year 2 months gives -(12 + 2) = -14.
				int i = 12 * m_duration.Years + m_duration.Months;
				if (!m_duration.isNegative())
				{
					return i;
				}
				return -i;
			}
		}
	}
}
