namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
  using System;
  using System.Text;

  /// <summary>
  /// XML Date and Time wrapper class.
  /// </summary>
  [Serializable]
  public class XSDateTime
  {
    /// <summary> This value represents the field is not set.</summary>
    public const int NOT_SPECIFIED = System.Int32.MinValue;
    // Format declaration
    /// <summary>Number of a year must be 0000</summary>
    private const System.String m_yearFormat = "0000";
    /// <summary> Nubmer of a month must be 00</summary>
    private const System.String m_monthFormat = "00";
    /// <summary> Nubmer of a day must be 00</summary>
    private const System.String m_dayFormat = "00";
    /// <summary> Nubmer of a hour must be 00</summary>
    private const System.String m_hourFormat = "00";
    /// <summary> Nubmer of a minute must be 00</summary>
    private const System.String m_minFormat = "00";

    // Field identifiers
    private const int YEAR = 0;
    private const int MONTH = 1;
    private const int MINUTE = 4;
    private const int SECOND = 5;
    private const int DAY_OF_MONTH = 7;
    private const int HOUR = 9;

    /// <summary> XML Date and Time
    /// 
    /// </summary>
    private int m_year;
    private int m_month;
    private int m_day;
    private int m_hour;
    private int m_minutes;
    private System.Decimal m_seconds;
    private bool m_isSetTimeSpan;
    private System.TimeSpan m_timeSpan = System.TimeSpan.Zero;
    public static readonly System.TimeSpan UTC = System.TimeSpan.Zero; // UTC time zone
    internal static readonly XSDateTime DATETIME01 = new XSDateTime(1696, 09, 01, 0, 0, 0, UTC);
    internal static readonly XSDateTime DATETIME02 = new XSDateTime(1697, 02, 01, 0, 0, 0, UTC);
    internal static readonly XSDateTime DATETIME03 = new XSDateTime(1903, 03, 01, 0, 0, 0, UTC);
    internal static readonly XSDateTime DATETIME04 = new XSDateTime(1903, 07, 01, 0, 0, 0, UTC);

    /// <summary>
    /// Marks every field as not specified.
    /// </summary>
    private void InitBlock()
    {
      m_year = NOT_SPECIFIED;
      m_month = NOT_SPECIFIED;
      m_day = NOT_SPECIFIED;
      m_hour = NOT_SPECIFIED;
      m_minutes = NOT_SPECIFIED;
      // Seconds use Decimal.MinValue as their unset marker, not NOT_SPECIFIED. isSet and the
      // formatting code test for that value.
      m_seconds = System.Decimal.MinValue;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public XSDateTime()
    {
      InitBlock();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="Y"> Year.</param>
    /// <param name="M"> Month.</param>
    /// <param name="D"> Day.</param>
    /// <param name="hh"> Hour.</param>
    /// <param name="mm"> Minute.</param>
    /// <param name="ss"> Second.</param>
    /// <param name="ts"> Time Span.</param>
    private XSDateTime(int Y, int M, int D, int hh, int mm, System.Decimal ss, System.TimeSpan ts)
    {
      InitBlock();

      m_year = Y;
      m_month = M;
      m_day = D;
      m_hour = hh;
      m_minutes = mm;
      m_seconds = ss;
      m_timeSpan = ts;
      // Values built by this constructor always have a zone, including the UTC constants below.
      m_isSetTimeSpan = true;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dateTime">Object of XSDatetime.</param>
    public XSDateTime(XSDateTime dateTime)
    {
      InitBlock();

      m_year = dateTime.m_year;
      m_month = dateTime.m_month;
      m_day = dateTime.m_day;
      m_hour = dateTime.m_hour;
      m_minutes = dateTime.m_minutes;
      m_seconds = dateTime.m_seconds;
      m_timeSpan = dateTime.m_timeSpan;
      m_isSetTimeSpan = dateTime.m_isSetTimeSpan;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dateTime"> Date and time</param>
    /// <param name="timeSpan"> Time Zone</param>
    public XSDateTime(System.DateTime dateTime, System.TimeSpan timeSpan)
    {
      set(YEAR, dateTime.Year);
      set(MONTH, dateTime.Month);
      set(DAY_OF_MONTH, dateTime.Day);
      set(HOUR, dateTime.Hour);
      set(MINUTE, dateTime.Minute);

      // Milliseconds become a decimal fraction of the second. For example, 12 seconds and 345
      // milliseconds give 12.345.
      setSec(new System.Decimal(dateTime.Second + dateTime.Millisecond / 1000d));
      setTimeSpan(timeSpan);
    }

    /// <summary>
    /// Get time and time zone.
    /// </summary>
    /// <returns> Time and Time Zone.</returns>
    public static XSDateTime getCurrentDateTime()
    {
      // Get current time
      return new XSDateTime(System.DateTime.UtcNow, UTC);
    }

    /// <summary> Check whether Year is negatvie value.
    /// When it is negative value, this object is ocurred before 
    /// AD 0001/1/1
    /// 
    /// </summary>
    public bool isNegative()
    {
      // NOT_SPECIFIED is itself negative, so it must be excluded to keep an unset year from
      // counting as a year before AD 1.
      return m_year < 0 && m_year != NOT_SPECIFIED;
    }

    /// <summary>
    /// Year
    /// 
    /// </summary>
    public int Year
    {
      get { return m_year; }
    }

    /// <summary>
    /// Month
    /// 
    /// </summary>
    public int Month
    {
      get { return m_month; }
    }

    /// <summary>
    /// Day
    /// 
    /// </summary>
    public int Day
    {
      get { return m_day; }
    }

    /// <summary>
    /// Hour
    /// 
    /// </summary>
    public int Hour
    {
      get { return m_hour; }
    }

    /// <summary>
    /// Minute
    /// 
    /// </summary>
    public int Minute
    {
      get { return m_minutes; }
    }

    /// <summary>
    /// Second,
    /// 
    /// </summary>
    public System.Decimal Second
    {
      get { return m_seconds; }
    }

    /// <summary>
    /// Set field.
    /// 
    /// if fvalue is one of the followings, 
    /// Year,Month,DayOfMonth,Hour and Minutes.
    /// Otherwise, ArgumentException will be thrown.
    /// </summary>
    /// <param name="field"> Field YEAR,MONTH etc.</param>
    /// <param name="fvalue"> the value.</param>
    public void set(int field, int fvalue)
    {
      // Only these five identifiers are accepted. SECOND is rejected here and must be set through
      // setSec.
      switch (field)
      {
        case YEAR:
          m_year = fvalue;
          break;
        case MONTH:
          m_month = fvalue;
          break;
        case DAY_OF_MONTH:
          m_day = fvalue;
          break;
        case HOUR:
          m_hour = fvalue;
          break;
        case MINUTE:
          m_minutes = fvalue;
          break;
        default:
          throw new System.ArgumentException();
      }
    }

    /// <summary>
    /// Set Second.
    /// </summary>
    /// <param name="seconds">Second</param>
    public void setSec(System.Decimal seconds)
    {
      m_seconds = seconds;
    }
    /// <summary>
    /// Check whether field is set.
    /// 
    /// if fvalue is one of the followings, 
    /// Year,Month,DayOfMonth,Hour,Minutes and Second.
    /// Otherwise, ArgumentException will be thrown.
    /// </summary>
    /// <param name="field"> Field YEAR,MONTH etc.</param>
    /// <returns>true: when the field is already set.</returns>
    public bool isSet(int field)
    {
      switch (field)
      {
        case YEAR:
          return m_year != NOT_SPECIFIED;
        case MONTH:
          return m_month != NOT_SPECIFIED;
        case DAY_OF_MONTH:
          return m_day != NOT_SPECIFIED;
        case HOUR:
          return m_hour != NOT_SPECIFIED;
        case MINUTE:
          return m_minutes != NOT_SPECIFIED;
        case SECOND:
          return !m_seconds.Equals(System.Decimal.MinValue);
        default:
          throw new System.ArgumentException();
      }
    }

    /// <summary>
    /// Check wherher Time Span is set or not.
    /// </summary>
    /// <returns> true if TimeSpan is already set.</returns>
    public bool isSetTimeSpan()
    {
	    return m_isSetTimeSpan;
	  }

    /// <summary>
    /// get TimeSpan
    /// </summary>
    /// <returns>TimeSpan for Local Time</returns>
    public System.TimeSpan TimeSpan
    {
      get { return m_timeSpan; }
    }

    /// <summary>
    /// Set time span.
    /// </summary>
    /// <param name="ts"> time span.</param>
    public void setTimeSpan(System.TimeSpan ts)
    {
      m_timeSpan = ts;
      m_isSetTimeSpan = true;
    }

    /// <summary>
    /// Unset for time span.
    /// </summary>
    public void unsetTimeSpan()
    {
      // The offset is reset to zero so that a later setTimeSpan is the only way to give this value
      // a zone.
      m_timeSpan = System.TimeSpan.Zero;
      m_isSetTimeSpan = false;
    }

    /// <summary>
    /// Convert to Time string defined in XML Schema Part2.
    /// ie, &lt;aSecond&gt;.&lt;SecondFraction&gt;
    /// ie, &lt;Hour&gt;:&lt;Minute&gt;:&lt;S&gt;.&lt;T&gt;
    /// </summary>
    /// <returns> Time String defined in XML Schema.</returns>
    internal System.Text.StringBuilder toTimeString()
    {
      System.Text.StringBuilder buf = new System.Text.StringBuilder();
      // The time is written only when hour, minute and second are all set. Otherwise the result is
      // empty.
      if (m_hour != NOT_SPECIFIED && m_minutes != NOT_SPECIFIED && !m_seconds.Equals(Decimal.MinValue))
      {
        buf.Append(m_hour.ToString(m_hourFormat));
        buf.Append(':');
        buf.Append(m_minutes.ToString(m_minFormat));
        buf.Append(':');

        // The default decimal text decides the format. A value with a fractional part keeps up to
        // 16 fraction digits, so 5.50 prints as "05.5". A whole value prints as "05".
        String seconds = m_seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
        String format = ((seconds.IndexOf(".") < 0) ? "00" : "00.0##############");
        buf.Append(m_seconds.ToString(format, System.Globalization.CultureInfo.InvariantCulture));
      }
      return buf;
    }

    /// <summary>
    /// Convert to Time Zone string defined in XML Schema Part2.
    /// ie, "Z", or "+00:00" or "-00:00"
    /// </summary>
    /// <returns> Time Zone String defined in XML Schema</returns>
    internal System.Text.StringBuilder toTimeZoneString()
    {
      System.Text.StringBuilder buf = new System.Text.StringBuilder();
      if (m_isSetTimeSpan)
      {
        // A zero offset is always written as "Z" and never as "+00:00".
        if (m_timeSpan.Equals(UTC))
        {
          buf.Append('Z');
        }
        else
        {
          // Ticks divided by 10000 give milliseconds. The sign is written separately, and hours
          // and minutes come from the absolute value. For example, -5.5 hours is written as
          // "-05:30".
          long tempTs = m_timeSpan.Ticks / 10000L;
          buf.Append((tempTs >= 0) ? '+' : '-');

          tempTs = System.Math.Abs(tempTs);
          buf.Append((tempTs / 3600000L).ToString("00"));
          buf.Append(':');
          buf.Append(((tempTs / 60000L) % 60).ToString("00"));
        }
      }
      return buf;
    }

    /// <summary>
    /// Conver to String.
    /// </summary>
    /// <returns> String.</returns>
    public override System.String ToString()
    {
      System.Text.StringBuilder buf = new System.Text.StringBuilder();
      if (m_year != NOT_SPECIFIED)
      {
        buf.Append(m_year.ToString("0000"));
        if (m_month != NOT_SPECIFIED)
        {
          buf.Append('-');
          buf.Append(m_month.ToString("00"));
          if (m_day != NOT_SPECIFIED)
          {
            buf.Append('-');
            buf.Append(m_day.ToString("00"));
            System.Text.StringBuilder timeBuf = toTimeString();
            // When the time is missing, only the date and its zone are written.
            if (timeBuf.Length > 0)
            {
              buf.Append('T');
              buf.Append(timeBuf.ToString());
              buf.Append(toTimeZoneString().ToString());
              return buf.ToString();
            }
            else
            {
              buf.Append(toTimeZoneString().ToString());
              return buf.ToString();
            }
          }
          else
          {
            buf.Append(toTimeZoneString().ToString());
            return buf.ToString();
          }
        }
        else
        {
          buf.Append(toTimeZoneString().ToString());
          return buf.ToString();
        }
      }
      else
      {
        // Without a year, the output takes the schema's truncated forms. A month and day give
        // "--MM-DD", and a day alone gives "---DD".
        buf.Append("-");
        if (m_month != NOT_SPECIFIED)
        {
          buf.Append('-');
          buf.Append(m_month.ToString("00"));
          if (m_day != NOT_SPECIFIED)
          {
            buf.Append('-');
            buf.Append(m_day.ToString("00"));
            buf.Append(toTimeZoneString().ToString());
            return buf.ToString();
          }
          else
          {
            buf.Append(toTimeZoneString().ToString());
            return buf.ToString();
          }
        }
        else
        {
          buf.Append('-');
          if (m_day != NOT_SPECIFIED)
          {
            buf.Append('-');
            buf.Append(m_day.ToString("00"));
            buf.Append(toTimeZoneString().ToString());
            return buf.ToString();
          }
          else
          {
            // This clears the leading dashes, so that a value with no date parts prints only its
            // time and zone.
            buf.Length = 0;
            buf.Append(toTimeString().ToString());
            buf.Append(toTimeZoneString().ToString());
            return buf.ToString();
          }
        }
      }
    }

    /// <summary>
    /// Convert this value to UTC when a non-UTC time zone is set.
    /// </summary>
    public void normalizeToUTC()
    {
      // A set offset is applied in reverse to reach UTC. For example, 2000-01-01T05:00+09:00
      // becomes 1999-12-31T20:00Z, and 05:00-05:30 becomes 10:30Z. Unset or already-UTC zones
      // leave the value untouched.
      if (m_isSetTimeSpan && !m_timeSpan.Equals(UTC))
      {
        // Ticks divided by 10000 give milliseconds. Only whole hours and minutes of the offset are
        // kept, so any seconds in the offset are dropped.
        long offsetMillis = m_timeSpan.Ticks / 10000L;
        long absMillis = (offsetMillis < 0) ? -offsetMillis : offsetMillis;
        bool isNegativeOffset = offsetMillis < 0;
        int offsetHours = (int)(absMillis / 3600000L);
        int offsetMinutes = (int)((absMillis / 60000L) % 60L);
        // The zone must be UTC before addDuration runs, because addDuration copies this object's
        // zone onto its result. The shifted value therefore comes back marked "Z".
        setTimeSpan(UTC);
        // addDuration negates the duration when its sign flag is set. A positive offset therefore
        // passes true and is subtracted, while a negative offset is added.
        XSDateTime normalized = addDuration(new XSDuration(!isNegativeOffset, 0, 0, 0, offsetHours, offsetMinutes));
        m_year = normalized.m_year;
        m_month = normalized.m_month;
        m_day = normalized.m_day;
        m_hour = normalized.m_hour;
        m_minutes = normalized.m_minutes;
        m_seconds = normalized.m_seconds;
        m_timeSpan = normalized.m_timeSpan;
      }
    }

    /// <summary>
    /// Equality by comparison; false when the order is indeterminate.
    /// </summary>
    /// <param name="obj">Object to compare.</param>
    /// <returns>true when both values are equal.</returns>
    public override bool Equals(object obj)
    {
      if (obj != null && obj is XSDateTime)
      {
        try
        {
          // compareTo reports an undecidable order by throwing. Here that case counts as not
          // equal.
          return compareTo((XSDateTime)obj) == 0;
        }
        catch (Pelvitia.XML.XBRL.Xmlschema.Component.OrderRelationException)
        {
          return false;
        }
      }
      return false;
    }

    /// <summary>
    /// Compare using time zone
    /// </summary>
    /// <param name="dateTime1">dateTime1 in Datatype</param>
    /// <param name="dateTime2">dateTime2 in Datatype</param>
    /// <param name="fallbackTimeZone">Time zone in milliseconds used when one is missing</param>
    /// <returns> -1,0,1</returns>
    public static int dateTimeCompare(XSDateTime dateTime1, XSDateTime dateTime2, int fallbackTimeZone)
    {
      // Missing zones are filled only on copies, so the caller's objects keep their unset zone. A
      // value that already has a zone keeps its own.
      if (!dateTime1.m_isSetTimeSpan || !dateTime2.m_isSetTimeSpan)
      {
        // Time zone is used only one of p and q has got Time zone
        System.TimeSpan timeSpan = new System.TimeSpan(fallbackTimeZone * TimeSpan.TicksPerMillisecond);
        if (!dateTime1.m_isSetTimeSpan)
        {
          dateTime1 = new XSDateTime(dateTime1);
          dateTime1.setTimeSpan(timeSpan);
        }
        if (!dateTime2.m_isSetTimeSpan)
        {
          dateTime2 = new XSDateTime(dateTime2);
          dateTime2.setTimeSpan(timeSpan);
        }
      }
      return dateTime1.compareTo(dateTime2);
    }

    /// <summary>
    /// Compare without time zone
    /// </summary>
    /// <param name="Q">XSDateTime</param>
    /// <returns> -1,0,1</returns>
    public int compareTo(XSDateTime Q)
    {
      const int LESS_THAN = -1;
      const int EQUAL = 0;
      const int GREATER_THAN = 1;

      XSDateTime A = new XSDateTime(this);

      A.normalizeToUTC();
      Q = new XSDateTime(Q);
      Q.normalizeToUTC();

      // Both sides are normalized by this point. If both have a zone or neither has one, the
      // fields can be compared directly. A field set on one side only yields -2, which is turned
      // into OrderRelationException.
      if ((!A.m_isSetTimeSpan && !Q.m_isSetTimeSpan) || (A.m_isSetTimeSpan && Q.m_isSetTimeSpan))
      {
        int retval;
        if ((retval = compareTo(A, Q)) == -1)
        {
          return LESS_THAN;
        }
        else if (retval == 1)
        {
          return GREATER_THAN;
        }
        else if (retval == 0)
        {
          return EQUAL;
        }
        throw new Pelvitia.XML.XBRL.Xmlschema.Component.OrderRelationException();
      }
      else if (A.m_isSetTimeSpan && !Q.m_isSetTimeSpan)
      {
        // Only one side has a zone. The zoneless value could lie anywhere within 14 hours either
        // way, so the two calls bracket it by that amount. The order is decided only when A falls
        // outside the bracket.
        XSDateTime Atmp = Q.addDuration(new XSDuration(true, 0, 0, 0, 14, 0));
        if (compareTo(A, Atmp) == -1)
        {
          return LESS_THAN;
        }

        Atmp = Q.addDuration(new XSDuration(false, 0, 0, 0, 14, 0));
        if (compareTo(A, Atmp) == 1)
        {
          return GREATER_THAN;
        }
        // A lies within 14 hours of Q, so the order depends on Q's unknown zone.
        throw new Pelvitia.XML.XBRL.Xmlschema.Component.OrderRelationException();
      }
      else if (!A.m_isSetTimeSpan && Q.m_isSetTimeSpan)
      {
        // This is the mirror of the case above, with the bracket built around the zoneless A.
        XSDateTime Qtmp = A.addDuration(new XSDuration(false, 0, 0, 0, 14, 0));
        if (compareTo(Qtmp, Q) == -1)
        {
          return LESS_THAN;
        }

        Qtmp = A.addDuration(new XSDuration(true, 0, 0, 0, 14, 0));
        if (compareTo(Qtmp, Q) == 1)
        {
          return GREATER_THAN;
        }
        throw new Pelvitia.XML.XBRL.Xmlschema.Component.OrderRelationException();
      }
      // This is reached only if none of the zone cases above matched.
      throw new Pelvitia.XML.XBRL.Xmlschema.Component.OrderRelationException();
    }
    ///<summary>
    ///Compare without time zone
    /// <returns> -1,0,1, or -2 when the order is indeterminate</returns>
    /// </summary>
    private int compareTo(XSDateTime p, XSDateTime q)
    {
      const int LESS_THAN = -1;
      const int EQUAL = 0;
      const int GREATER_THAN = 1;
      const int INDETERMINATE = -2;

      // A negative year always sorts before a non-negative one, whatever the other fields hold.
      if (p.isNegative() && !q.isNegative())
      {
        return LESS_THAN;
      }
      else if (!p.isNegative() && q.isNegative())
      {
        return GREATER_THAN;
      }

      // Fields are compared from most to least significant, year first and seconds last. The first
      // field that differs decides the result.
      double[] x = new double[] {p.m_year, p.m_month, p.m_day, p.m_hour, p.m_minutes, Decimal.ToDouble(p.m_seconds)};
      double[] y = new double[] {q.m_year, q.m_month, q.m_day, q.m_hour, q.m_minutes, Decimal.ToDouble(q.m_seconds)};
      for (int i = 0; i < x.Length; i++)
      {
        // A field missing on both sides is skipped, so two values with the same missing fields can
        // still compare equal.
        if (x[i] == XSDateTime.NOT_SPECIFIED && y[i] == XSDateTime.NOT_SPECIFIED)
        {
          continue;
        }

        // When a field is missing on only one side, no order exists, and -2 is returned.
        if (x[i] == XSDateTime.NOT_SPECIFIED || y[i] == XSDateTime.NOT_SPECIFIED)
        {
          return INDETERMINATE;
        }

        if (x[i] < y[i])
        {
          // Two negative years compare in reverse, so the value with the larger field is the
          // earlier one.
          if (!p.isNegative())
          {
            return LESS_THAN;
          }
          else
          {
            return GREATER_THAN;
          }
        }
        if (x[i] > y[i])
        {
          if (!p.isNegative())
          {
            return GREATER_THAN;
          }
          else
          {
            return LESS_THAN;
          }
        }
      }
      return EQUAL;
    }

    /// <summary> Add duration to existing XSDateTime
    /// 
    /// </summary>
    /// <param name="dur">XSDuration</param>
    /// <returns> new XSDateTime</returns>
    public XSDateTime addDuration(XSDuration dur)
    {
      /* Spec. Part2 Date/Time Arithemetic for Addition */
      double temp, tempMonth, tempDay, tempHour, tempMinute, tempSecond;

      // Information which tell whether date time includes the time zone or not
      bool hasTimeZone = m_isSetTimeSpan;

      // Use for indicate whether corresponding Year,Month,Day,Hour,Minute,Second
      // is set
      bool isSetYear = false;
      bool isSetMonth = false;
      bool isSetDay = false;
      bool isSetHour = false;
      bool isSetMinute = false;
      bool isSetSecond = false;

      // Set not-set value temporarily for calculation.
      if (m_year == NOT_SPECIFIED)
      {
        m_year = 1;
        isSetYear = true;
      }
      if (m_month == NOT_SPECIFIED)
      {
        m_month = 1;
        isSetMonth = true;
      }
      if (m_day == NOT_SPECIFIED)
      {
        m_day = 1;
        isSetDay = true;
      }
      if (m_hour == NOT_SPECIFIED)
      {
        m_hour = 0;
        isSetHour = true;
      }
      if (m_minutes == NOT_SPECIFIED)
      {
        m_minutes = 0;
        isSetMinute = true;
      }
      if (m_seconds.Equals(Decimal.MinValue))
      {
        m_seconds = Decimal.Zero;
        isSetSecond = true;
      }

      // Set XSDuration's item depend on positive/negative
      XSDuration bufDur = new XSDuration();
      if (dur.m_sign)
      {
        bufDur.m_years = -1 * dur.m_years;
        bufDur.m_months = -1 * dur.m_months;
        bufDur.m_days = -1 * dur.m_days;
        bufDur.m_hours = -1 * dur.m_hours;
        bufDur.m_minutes = -1 * dur.m_minutes;
        bufDur.m_seconds = Decimal.Negate(dur.m_seconds);
      }
      else
      {
        bufDur.m_years = dur.m_years;
        bufDur.m_months = dur.m_months;
        bufDur.m_days = dur.m_days;
        bufDur.m_hours = dur.m_hours;
        bufDur.m_minutes = dur.m_minutes;
        bufDur.m_seconds = dur.m_seconds;
      }

      // Calculate for Month.
      temp = m_month + bufDur.m_months;
      // The month is added on a 1..12 scale. For example, month 11 plus 3 gives 14, which becomes
      // month 2 with a carry of 1 year.
      tempMonth = modulo(temp, 1, 13);
      tempDay = fQuotient(temp, 1, 13);

      // Calculate for Year.
      double tempYear = m_year + bufDur.m_years + tempDay;

      // Calculate for Seconds
      temp = Decimal.ToDouble(Decimal.Add(m_seconds, bufDur.m_seconds));
      // Seconds wrap by floor division. For example, 10 minus 15 gives 55 with a borrow of 1
      // minute.
      tempSecond = modulo(temp, 60);
      tempDay = fQuotient(temp, 60);

      // Calculate for Minute
      temp = m_minutes + bufDur.m_minutes + tempDay;
      tempMinute = modulo(temp, 60);
      tempDay = fQuotient(temp, 60);

      // Calculate for Hour
      temp = m_hour + bufDur.m_hours + tempDay;
      tempHour = modulo(temp, 24);
      tempDay = fQuotient(temp, 24);

      // Calculate for day
      double tempDayInMonth;
      // The day is clamped to the target month before days are added. For example, 2001-01-31 plus
      // one month gives 2001-02-28, and in 2000 it gives 2000-02-29.
      if (m_day > maximumDayInMonthFor(tempYear, tempMonth))
      {
        tempDayInMonth = maximumDayInMonthFor(tempYear, tempMonth);
      }
      else if (m_day < 1)
      {
        tempDayInMonth = 1;
      }
      else
      {
        tempDayInMonth = m_day;
      }

      // This sum may fall below 1 or exceed the month length. The loop below borrows from or
      // carries into the month until the day fits.
      double resultDay = tempDayInMonth + bufDur.m_days + tempDay;
      while (true)
      {
        if (resultDay < 1)
        {
          // Month 0 is handled by maximumDayInMonthFor as December of the previous year. For
          // example, a day of 0 in March 2000 becomes 29 February.
          resultDay += maximumDayInMonthFor(tempYear, tempMonth - 1);
          tempDay = -1;
        }
        else if (resultDay > maximumDayInMonthFor(tempYear, tempMonth))
        {
          resultDay -= maximumDayInMonthFor(tempYear, tempMonth);
          tempDay = 1;
        }
        else
        {
          break;
        }

        // Days borrowed or carried move the month. modulo and fQuotient keep it in 1..12 and pass
        // any wrap on to the year.
        temp = tempMonth + tempDay;
        tempMonth = modulo(temp, 1, 13);
        tempYear = tempYear + fQuotient(temp, 1, 13);
      }

      // Restore the fields that were filled in only for the calculation.
      if (isSetYear) { m_year = NOT_SPECIFIED; }
      if (isSetMonth) { m_month = NOT_SPECIFIED; }
      if (isSetDay) { m_day = NOT_SPECIFIED; }
      if (isSetHour) { m_hour = NOT_SPECIFIED; }
      if (isSetMinute) { m_minutes = NOT_SPECIFIED; }
      if (isSetSecond) { m_seconds = Decimal.MinValue; }

      // Set Calculated value to XSDateTime in object.
      XSDateTime rslt = new XSDateTime();
      // Fields that were missing before the addition stay missing on the result, even if carries
      // moved them.
      if (!isSetYear)
      {
        rslt.set(YEAR, (int) tempYear);
      }
      if (!isSetMonth)
      {
        rslt.set(MONTH, (int) tempMonth);
      }

      if (!isSetDay)
      {
        rslt.set(DAY_OF_MONTH, (int) resultDay);
      }

      if (!isSetHour)
      {
        rslt.set(HOUR, (int) tempHour);
      }

      if (!isSetMinute)
      {
        rslt.set(MINUTE, (int) tempMinute);
      }

      if (!isSetSecond)
      {
        rslt.setSec((System.Decimal)tempSecond);
      }

      // The result carries a zone only when this value had one. The offset is copied unchanged.
      if (hasTimeZone)
      {
        if (TimeSpan.Equals(UTC))
        {
          rslt.setTimeSpan(UTC);
        }
        else
        {
          rslt.setTimeSpan(m_timeSpan);
        }
      }
      return rslt;
    }

    /// <summary>
    /// These helpers use floor division, so negative inputs round down. For example, fQuotient(-1,
    /// 60) is -1, and modulo(-1, 60) is 59.
    /// </summary>
    private static int fQuotient(double a, double b)
    {
      return (int) System.Math.Floor(a / b);
    }

    private static int fQuotient(double a, double low, double high)
    {
      return fQuotient(a - low, high - low);
    }

    private static double modulo(double a, double b)
    {
      return a - (fQuotient(a, b) * b);
    }

    /// <summary>
    /// This range form maps onto the range from low up to but not including high. For example,
    /// modulo(13, 1, 13) is 1, and fQuotient(13, 1, 13) is 1.
    /// </summary>
    private static double modulo(double a, double low, double high)
    {
      return modulo(a - low, high - low) + low;
    }

    /// <summary>
    /// The month may lie outside 1..12. It is wrapped first, and the year carries with it, so month
    /// 0 of 2000 is December 1999 with 31 days.
    /// </summary>
    private static int maximumDayInMonthFor(double yearValue, double monthValue)
    {
      double modMonthValue = modulo(monthValue, 1, 13);
      double carry = fQuotient(monthValue, 1, 13);
      double modYearValue = yearValue + carry;

      if (modMonthValue == 1 || modMonthValue == 3 || modMonthValue == 5 || modMonthValue == 7 || modMonthValue == 8 ||
          modMonthValue == 10 || modMonthValue == 12)
      {
        return 31;
      }
      else if (modMonthValue == 4 || modMonthValue == 6 || modMonthValue == 9 || modMonthValue == 11)
      {
        return 30;
      }
      else if (modMonthValue == 2)
      {
        // This is the Gregorian leap rule. 2000 and 2004 have 29 days in February, while 1900 has
        // 28.
        if (modulo(modYearValue, 400) == 0 || (modulo(modYearValue, 100) != 0 && modulo(modYearValue, 4) == 0))
        {
          return 29;
        }
      }
      return 28;
    }
  }
}
