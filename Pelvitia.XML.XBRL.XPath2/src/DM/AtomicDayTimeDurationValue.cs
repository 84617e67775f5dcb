using XSDuration = Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration;
using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;
using TimeSpan = System.TimeSpan;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	
	/// <summary>   
	/// An implementation for atomic values of type xdt:dayTimeDuration value.
	/// </summary>
	/// <since>1.5</since>
	public sealed class AtomicDayTimeDurationValue : AtomicDurationValue, AtomicQuantity
	{
	    // Fields.
		
	    // This field holds the type of the conventional xdt:dayTimeDuration value.
		private static readonly int m_vanillaDayTimeDuration = AtomicValue.m_vanillaCorpus.getTypeOfSchema(AtomicValue.m_vanillaSchema, XPathPrimitiveType.DAY_TIME_DURATION);
		
		// Factor and Divider.
	    private static readonly decimal SECONDS_A_DAY = new decimal(60 * 60 * 24);
	    /// <summary>
	    /// One hour is 3600 seconds; toXSDuration(decimal) uses this as the divisor between the day
	    /// and minute steps.
	    /// </summary>
	    private static readonly decimal SECONDS_A_HOUR = new decimal(60 * 60);
	    /// <summary>
	    /// Sixty seconds to the minute, the last unit split off before the fractional seconds
	    /// remain.
	    /// </summary>
	    private static readonly decimal SECONDS_A_MINUTE = new decimal(60);

	    // The zero day time duration.
	    private static readonly AtomicDayTimeDurationValue ZERO = new AtomicDayTimeDurationValue(new XSDayTimeDuration(false, 0, 0, 0, AtomicDecimalValue.ZERO.toDecimal()), AtomicValue.m_vanillaCorpus, m_vanillaDayTimeDuration);
	
	    // The components of the day time duration.
	    /// <since>1.5</since>
	    public int Days
	    {
	        get 
	        {
	            // The components are stored as magnitudes, so the sign is applied here from the
	            // duration's negative flag.
	            int days = m_duration.Days;
	            return m_duration.isNegative() ? -days : days;
	        }
	    }
	
	    /// <since>1.5</since>
	    public int Hours
	    {
	        get 
	        {
	            int hours = m_duration.Hours;
	            return m_duration.isNegative() ? -hours : hours;
	        }
	    }
	 
	    /// <since>1.5</since>
	    public int Minutes
	    {
	        get 
	        {
	            int minutes = m_duration.Minutes;
	            return m_duration.isNegative() ? -minutes : minutes;
	        } 
	    }
	
	    /// <since>1.5</since>
	    public double Seconds
	    {
	        get 
	        {
	            // Converting the decimal seconds to double can lose digits beyond double
	            // precision.
	            double seconds = decimal.ToDouble(m_duration.Seconds);
	            return m_duration.isNegative() ? -seconds : seconds; 
	        } 
	    }
	

		/// <summary>   
		/// Get a decimal of total seconds of this day time duration.
		/// </summary>
		/// <since>1.5</since>
		private decimal TotalSeconds
		{
			get 
			{
				// Summing all components into seconds gives one scale on which durations can be
				// added, compared and divided.
				int days = m_duration.Days;
				int hours = m_duration.Hours;
				int minutes = m_duration.Minutes;
				decimal seconds = m_duration.Seconds;
				// The 24L literal widens the product to long, so a large day count does not
				// overflow int before it becomes a decimal.
				seconds = decimal.Add(seconds, new decimal(days * 24L * 60 * 60));
				seconds = decimal.Add(seconds, new decimal(hours * 60L * 60));
				seconds = decimal.Add(seconds, new decimal(minutes * 60L));
				// The sign is applied once to the whole sum, matching how the components are
				// stored as magnitudes.
				return m_duration.isNegative() ? decimal.Negate(seconds) : seconds; 
			}
		}

        // Conversion.
	
        /// <summary>   
        /// Create an atomic value of xdt:daytTimeDuration type based on the given characters.
        /// </summary>
        /// <param name="corpus">       schema corpus. </param>
        /// <param name="type">         schema type ID of this atomic value. </param>
        /// <param name="val">          a value. </param>
        /// <since>1.5</since>
        internal AtomicDayTimeDurationValue(SchemaCorpus corpus, int type, XSDayTimeDuration val) 
			: base(corpus, type, val, XSDuration.DAY_TIME) 
		{
		    // Each constructor checks that the given type has xdt:dayTimeDuration as its primitive
		    // type; any other type is rejected with a runtime exception.
		    if(m_xpathPrimTypeId != XPathPrimitiveType.DAY_TIME_DURATION)
		        throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a xdt:dayTimeDuration type.");
		}

        /// <summary>   
        /// Conversion from a decimal to a period/duration.
        /// </summary>
        /// <param name="val">          a value </param>
        /// <param name="corpus">       schema corpus. </param>
        /// <param name="type">         schema type ID of this atomic value. </param>
        internal AtomicDayTimeDurationValue(XSDayTimeDuration val, SchemaCorpus corpus, int type) : base(val, corpus, type, XSDuration.DAY_TIME)
		{
		    if(m_xpathPrimTypeId != XPathPrimitiveType.DAY_TIME_DURATION)
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a xdt:dayTimeDuration type.");
 		}

        /// <summary>   
        /// Create an atomic value of xdt:dagTimeDuration based on the given characters.
        /// </summary>
        /// <param name="val">          a value </param>
        /// <since>1.5</since>
        internal AtomicDayTimeDurationValue(XSDayTimeDuration val) 
		    : this(m_vanillaCorpus, m_vanillaDayTimeDuration, val) {}
	
		/// <summary>   
		/// Get an atomic value of day time duration type, filled by the given value. 
		/// </summary>
		/// <returns>   a day time duration </returns>
		/// <since>1.3</since>
		internal static AtomicDayTimeDurationValue valueOf(TimeSpan val)
		{
		    // Null is returned, not thrown, when the conversion raises an XPathException; callers
		    // must check for null.
		    AtomicDayTimeDurationValue ret = null;
		    try {
		        ret = new AtomicDayTimeDurationValue(val);
		    } catch(XPathException) {}
		    return ret;
		}
		
		/// <summary>   
		/// Get an atomic value of day time duration type, filled by the given value. 
		/// </summary>
		/// <returns>day time duration</returns>
		/// <since>1.5</since>
		public static AtomicDayTimeDurationValue valueOf(long milliSeconds)
		{
		    AtomicDayTimeDurationValue val = null;
		    try
		    {
		        // A millisecond is 10000 ticks, so 1500 ms becomes 15000000 ticks, then 1.5
		        // seconds.
		        val = new AtomicDayTimeDurationValue(milliSeconds);
		    }
		    catch(XPathException) {}
		    return val;
		}
	
		/// <summary>   a private constructor. </summary>
		/// <param name="val"> a time span </param>
		private AtomicDayTimeDurationValue(TimeSpan val) : this(toXSDuration(val)) {}
	
		/// <summary>   a private constructor. </summary>
		/// <param name="milliSeconds"> a time span </param>
		private AtomicDayTimeDurationValue(long milliSeconds) : this(toXSDuration(milliSeconds*10000)) {}
		
		/// <param name="timeSpan">     time span.
		/// </param>
		/// <since>1.10</since>
		private static XSDayTimeDuration toXSDuration(TimeSpan timeSpan)
		{
			return toXSDuration(timeSpan.Ticks);
		}
		
		/// <summary>   Converter from a time span to the atomic period object.
		/// This procedure owes a lot to DOT.NET's TimeSpan.ToString() method.
		/// </summary>
		/// <param name="ticks">        ticks.
		/// </param>
		/// <since>1.7</since>
		private static XSDayTimeDuration toXSDuration(long ticks)
		{
			// The sign is split off first so the divisions and remainders below work on a
			// non-negative tick count.
			bool isNegative = (ticks < 0L);
			if (isNegative)
				ticks = -ticks;
			// 864000000000 ticks make one day and 36000000000 ticks make one hour, so 90000000000
			// ticks give 2 hours, 30 minutes, 0 seconds, and 25 hours gives 1 day and 1 hour.
			int days = (int)(ticks/864000000000L);
			ticks %= 864000000000L;
			int hours = (int)(ticks/36000000000L);
			ticks %= 36000000000L;
			// 600000000 ticks make one minute; what is left, divided by 10000000, gives seconds
			// with a fraction.
			int minutes = (int)(ticks/600000000L);
			ticks %= 600000000L;
			return new XSDayTimeDuration(isNegative,  days, hours, minutes, decimal.Divide(ticks, 10000000));
		}
	
		/// <summary>   Converter from a sum of seconds to the atomic period object.
		/// </summary>
		/// <param name="decimalSeconds">      seconds.
		/// </param>
		/// <since>1.7</since>
		private static XSDayTimeDuration toXSDuration(decimal decimalSeconds)
		{
			bool isNegative;
			// The comparison is true only when the input is below zero; zero itself counts as
			// non-negative.
			if (isNegative = AtomicDecimalValue.ZERO.toDecimal().CompareTo(decimalSeconds) > 0)
				decimalSeconds = decimal.Negate(decimalSeconds);
	
			// Carefully take off Days, Hours, Minutes.
			decimal divisor;
			decimal dividend = new decimal(0);
	
			// Only the whole seconds are split into units, so the fraction stays in the final
			// seconds value. Example: 90061.5 gives 1 day, 1 hour, 1 minute, 1.5 seconds.
			decimal d = decimal.Floor(decimalSeconds);
			decimal days = decimal.Floor(decimal.Divide(d, SECONDS_A_DAY));
			divisor = decimal.Multiply(SECONDS_A_DAY, days);
			d = decimal.Subtract(d, divisor);
			// dividend collects the seconds taken off as days, hours and minutes, and is
			// subtracted from the full value at the end.
			dividend = decimal.Add(dividend, divisor);
			decimal hours = decimal.Floor(decimal.Divide(d, SECONDS_A_HOUR));
			divisor = decimal.Multiply(SECONDS_A_HOUR, hours);
			d = decimal.Subtract(d, divisor); 
			dividend = decimal.Add(dividend, divisor);
			decimal minutes = decimal.Floor(decimal.Divide(d, SECONDS_A_MINUTE)); 
			divisor = decimal.Multiply(SECONDS_A_MINUTE, minutes);
			dividend = decimal.Add(dividend, divisor);
			// Pow(10, 0) is 1, so this divides the accumulated seconds by one before subtracting
			// them.
			decimalSeconds = decimal.Subtract(decimalSeconds, decimal.Divide(dividend, (decimal) System.Math.Pow(10, 0))); 
			return new XSDayTimeDuration(isNegative,  decimal.ToInt32(days), decimal.ToInt32(hours), decimal.ToInt32(minutes), decimalSeconds);
		}
	
		
		/// <summary>   internal _makeGeneralized method for the XPath functions. </summary>
		/// <param name="corpus">       schema corpus.
		/// </param>
		/// <param name="ancestorType">		a type whose is an ancestor of this atomic value type. </param>
		/// <returns>		a general atomic value.
		/// </returns>
		/// <since>1.7</since>
		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			// The target is compared by its XPath primitive type: an xs:duration ancestor gets the
			// general duration class, and any other ancestor keeps the day-time class.
			int toEngulf = corpus.getXPath2PrimitiveTypeOfAtomicSimpleType(ancestorType);
			int toEngulfId = corpus.getSerialOfType(toEngulf);
			if(toEngulfId == XPathPrimitiveType.DURATION)
				return new AtomicDurationValue(m_duration, corpus, ancestorType);
			else
				return new AtomicDayTimeDurationValue((XSDayTimeDuration) m_duration, corpus, ancestorType);
		}

	    // Operators for the duration value.
		
		/// <summary>   
		/// Multiply the specified number to this duration.
		/// </summary>
		/// <param name="numericValue">an numeric value
		/// </param>
		/// <returns>an multiple of this duration
		/// </returns>
		/// <since>1.5</since>
		public AtomicQuantity multiply(AtomicNumericValue numericValue)
		{
			double val;
			// A zero factor returns the shared ZERO instance before the infinity and NaN checks.
			if((val = numericValue.toDouble()) == 0)
				return ZERO;
			// An infinite factor raises error 16 and a NaN factor raises error 15; both are tested
			// before toDecimal, which could not represent them.
			if(double.IsInfinity(val))
				throw new XPathDataModelException(XPathDataModelException.OVERFLOW_UNDERFLOW_IN_DURATION_OPERATION, null, new ArrayItemIterator(new Item[]{this, numericValue}));
			if(double.IsNaN(val))
				throw new XPathDataModelException(XPathDataModelException.NaN_OPERAND, null, numericValue.toItemIterator());
			decimal totalSeconds = TotalSeconds;
			// The product is taken in decimal seconds and then split back into days, hours,
			// minutes and seconds.
			totalSeconds = decimal.Multiply(totalSeconds, numericValue.toDecimal());
			return new AtomicDayTimeDurationValue(toXSDuration(totalSeconds));
		}
	
		/// <summary>   
		/// Divide this duration by the specified quantity.
		/// </summary>
        /// <param name="quantity">a quantity.
        /// </param>
		/// <exception cref="XPathDataModelException">
		///          thrown when the quantity is a period
		/// </exception>
		///  <returns>an result of division
		/// </returns>
		/// <since>1.5</since>
		public AtomicQuantity divide(AtomicQuantity quantity)
		{
			// Division 1. day-time-duration div numeric.
			if(quantity.IsNumeric())
			{
				AtomicNumericValue numericValue = (AtomicNumericValue) (object) quantity;
				// The quotient is computed on total seconds, so the result is normalized; a zero
				// divisor raises FOAR0001 from AtomicDecimalValue.divide.
				AtomicDecimalValue totalSeconds = AtomicDecimalValue.valueOf(TotalSeconds);
				AtomicDecimalValue result = (AtomicDecimalValue) totalSeconds.divide(AtomicDecimalValue.valueOf(numericValue.toDecimal()));
				return new AtomicDayTimeDurationValue(toXSDuration(result.toDecimal()));
			}

			// Division 2. day-time-duration div day-time-duration.
			AtomicDurationValue durationValue = (AtomicDurationValue) (object) quantity; 
			// Dividing by another day-time duration gives a plain xs:decimal ratio of the two
			// totals, not a duration.
			if(durationValue.DurationType == XSDuration.DAY_TIME)
			{
				return AtomicDecimalValue.valueOf(TotalSeconds).divide(AtomicDecimalValue.valueOf(((AtomicDayTimeDurationValue) (object) durationValue).TotalSeconds));
			}
			
			// Otherwise, it is illegal.
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null,
	        					new ArrayItemIterator(new Item[]{this, quantity}));
		}
	
		/// <summary>   
		/// Add the specified period to this period.
		/// The specified period cannot be a year-month-duration, except for a sub-type of year-month-duration.
		/// </summary>
		/// <param name="quantity">a quantity
		/// </param>
		/// <exception cref="XPathDataModelException">
		///          thrown when the quantity is a period
		/// </exception>
		/// <returns>		a result of addition
		/// </returns>
		/// <since>1.5</since>
		public AtomicScalar add(AtomicQuantity quantity)
		{
			AtomicDurationValue durationValue;
			if(!quantity.IsNumeric())
			{
				durationValue = (AtomicDurationValue) (object) quantity;

				// Only another day-time duration can be added; a numeric or any other duration
				// kind falls through to error 14.
				if(durationValue.DurationType == XSDuration.DAY_TIME)
				{
					AtomicDayTimeDurationValue dayTimeDuration = (AtomicDayTimeDurationValue) (object) durationValue;
					return new AtomicDayTimeDurationValue(toXSDuration(decimal.Add(TotalSeconds, dayTimeDuration.TotalSeconds)));
				}
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null,
											new ArrayItemIterator(new Item[]{this, quantity}));
		}
	
		/// <summary>   
		/// Subtract the specified period from this period.
		/// The specified period cannot be a year-month-duration, except for a sub-type of year-month-duration.
		/// </summary>
		/// <param name="scalar">		a scalar
		/// </param>
		/// <param name="fallbackTimeZone">      workd around for the DOT.NET system.
		/// </param>
		/// <exception cref="XPathDataModelException">
		///     thrown when the quantity is a period
		/// </exception>
		/// <returns>		a result of subtraction
		/// </returns>
		/// <since>1.7</since>
		public AtomicScalar subtract(AtomicScalar scalar, int fallbackTimeZone)
		{
			// The time zone argument is not used for durations.
			return _subtract(scalar);
		}

		private AtomicScalar _subtract(AtomicScalar scalar)
		{
			AtomicDurationValue durationValue;
			// The operand must be a non-numeric quantity, i.e. a duration, and of the day-time
			// kind; anything else raises error 14.
			if(scalar.IsQuantity() && !scalar.IsNumeric())
			{
				durationValue = (AtomicDurationValue) (object) scalar;
				if(durationValue.DurationType == XSDuration.DAY_TIME)
				{
					AtomicDayTimeDurationValue dayTimeDuration = (AtomicDayTimeDurationValue) (object) durationValue;
					return new AtomicDayTimeDurationValue(toXSDuration(decimal.Subtract(TotalSeconds, dayTimeDuration.TotalSeconds)));
				}
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null,
				new ArrayItemIterator(new Item[]{this, scalar}));
		}

		/// <summary>   
		/// Determine whether  this duration value is zero.
		/// </summary>
		/// <returns>   true when zero occurs
		/// </returns>
		/// <since>1.5</since>
		public bool isZero()
		{
		    // Comparing the total makes a zero duration count as zero whatever its sign flag.
		    return TotalSeconds == new decimal(0);
		}

		/// <summary>   
		/// Convert into an atomic value of day time duration type.
		/// </summary>
		/// <returns>   an atomic value of day time duration.
		/// </returns>
		/// <since>1.5</since>
		public override AtomicDayTimeDurationValue toDayTimeDuration()
		{
			return this;
		}

		/// <summary>   
		/// Convert to an atomic value of year month duration type.
		/// </summary>
		/// <returns>   a year month duration
		/// </returns>
		/// <since>1.5</since>
		public override AtomicYearMonthDurationValue toYearMonthDuration()
		{
			// The year-month result is always zero, with no years and no months.
			int duration = m_corpus.getTypeOfSchema(m_schema, XPathPrimitiveType.YEAR_MONTH_DURATION);
			return new AtomicYearMonthDurationValue(new XSYearMonthDuration(false, 0, 0), m_corpus, duration);
		}
		
		/// <summary>   
		/// Get the result of this daytime duration in the form of DOT.NET System.TimeSpan.
		/// </summary>
		/// <returns>   .NET TimeSpan of equivalent to this dayTimeDuration.
		/// </returns>
		/// <since>1.7</since>
		internal TimeSpan toTimeSpan()
		{
			// All components, as total seconds, are carried into the TimeSpan.
			return new TimeSpan(decimal.ToInt64(decimal.Multiply(TotalSeconds, 10000000m)));
		}
		

		/// <summary>   
		/// Compare this duration against the given duration.
		/// </summary>
		/// <param name="durationValue">a duration
		/// </param>
		/// <returns>	true when the durations are equal.
		/// </returns>
		/// <since>1.5</since>
		public override bool vEquals(AtomicDurationValue durationValue)
		{
			// Day-time durations are compared by total seconds; other duration kinds use the base
			// comparison.
			if(durationValue.DurationType == XSDuration.DAY_TIME)
				return compareTo((AtomicDayTimeDurationValue) (object) durationValue) == 0;
			return base.vEquals(durationValue);
		}

		/// <summary>   
		/// Compare the specified values and return -1 as "less", 0 as "same", and 1 as "more" respectively.
		/// </summary>
		/// <param name="dayTimeDuration">a day time duration to be compared
		/// </param>
		/// <exception cref="XPathDataModelException">
		///          thrown when the specified day time duration is illegal </exception>
		///  <returns>the result of comparison </returns>
		/// <since>1.9</since>
		public int compareTo(AtomicDayTimeDurationValue dayTimeDuration)
		{
			// The sign of the difference is the result: -1, 0 or 1. A non-day-time operand throws
			// error 14 from _subtract.
			return System.Math.Sign(((AtomicDayTimeDurationValue)_subtract(dayTimeDuration)).TotalSeconds);
		}
		
	} // end of AtomicDayTimeDurationValue
}
