/*
 * Holds an XML Schema duration as separate year, month, day, hour, minute and decimal-second
 * fields, plus a flag that is true for a negative duration. A value is built either from field
 * values or by parsing a lexical string such as "-P1Y2MT3.5S". setValue parses in one
 * left-to-right scan and keeps the last designator seen as an ordered state number, so designators
 * must come in Y, M, D, T, H, M, S order. getValue writes every component, while ToString leaves
 * out the ones that are not positive. compareTo and Equals(object) add both durations to four
 * XSDateTime reference points and give an answer only when all four comparisons agree.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Component;

namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
	[Serializable()]
	public class XSDuration
	{
		// fields
		protected internal int m_years;
		protected internal int m_months;
		protected internal int m_days;
		protected internal int m_hours;
		protected internal int m_minutes;
		protected internal decimal m_seconds;
		protected internal bool m_sign;
		/// <summary>The duration kind of a day-time duration (xs:dayTimeDuration).</summary>
		public const int DAY_TIME = 2;

		// const values of internal state control
		private const int INITIAL_STATE_CONTROL = 0;
		/// <summary>
		/// The states are numbered in the order their designators appear in the lexical form, and
		/// setValue relies on that order in its &gt;= and &lt; tests. 0 means no designator has
		/// been seen yet, and 7 means S has been seen.
		/// </summary>
		private const int YEAR_DESIGNAT_STATE_CONTROL = 1;
		private const int MONTH_DESIGNAT_STATE_CONTROL = 2;
		private const int DAY_DESIGNAT_STATE_CONTROL = 3;
		private const int TIME_DESIGNAT_STATE_CONTROL = 4;
		private const int HOUR_DESIGNAT_STATE_CONTROL = 5;
		private const int MINUTE_DESIGNAT_STATE_CONTROL = 6;
		private const int SECOND_DESIGNAT_STATE_CONTROL = 7;

		public XSDuration()
		{
		}

		/// <summary>
		/// The field constructors store values exactly as given, with no range or sign checks. Any
		/// component that is not passed stays 0.
		/// </summary>
		public XSDuration(bool isNegative, int years)
		{
			m_sign = isNegative;
			m_years = years;
		}

		public XSDuration(bool isNegative, int years, int months)
		{
			m_sign = isNegative;
			m_years = years;
			m_months = months;
		}

		public XSDuration(bool isNegative, int years, int months, int days)
		{
			m_sign = isNegative;
			m_years = years;
			m_months = months;
			m_days = days;
		}

		public XSDuration(bool isNegative, int years, int months, int days, int hours)
		{
			m_sign = isNegative;
			m_years = years;
			m_months = months;
			m_days = days;
			m_hours = hours;
		}

		public XSDuration(bool isNegative, int years, int months, int days, int hours, int minutes)
		{
			m_sign = isNegative;
			m_years = years;
			m_months = months;
			m_days = days;
			m_hours = hours;
			m_minutes = minutes;
		}

		public XSDuration(bool isNegative, int years, int months, int days, int hours, int minutes, decimal seconds)
		{
			m_sign = isNegative;
			m_years = years;
			m_months = months;
			m_days = days;
			m_hours = hours;
			m_minutes = minutes;
			m_seconds = seconds;
		}

		/// <summary>
		/// Parses the string through setValue, and any XMLSchemaException it raises reaches the
		/// caller.
		/// </summary>
		public XSDuration(string str)
		{
			try
			{
				setValue(str);
			}
			catch (XMLSchemaException e)
			{
				throw e;
			}
		}



		/// <summary>
		/// Returns a new instance with the sign flipped and leaves this one unchanged. Negating a
		/// zero duration sets the sign flag, and ToString then writes "-PT0S".
		/// </summary>
		public XSDuration negate()
		{
			return new XSDuration(!m_sign, m_years, m_months, m_days, m_hours, m_minutes, m_seconds);
		}

		public bool isNegative()
		{
			return m_sign;
		}

		public virtual int Years
		{
			get	{return m_years;}
		}

		public virtual int Months
		{
			get	{return m_months;}
		}

		public virtual int Days
		{
			get	{return m_days;}
		}

		public virtual int Hours
		{
			get	{return m_hours;}
		}

		public virtual int Minutes
		{
			get	{return m_minutes;}
		}

		public virtual decimal Seconds
		{
			get	{return m_seconds;}
		}

		/// <summary>
		/// Writes every component, zeros included. For example, a positive duration of one year
		/// gives "P1Y0M0DT0H0M0S".
		/// </summary>
		public virtual string getValue()
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			if (m_sign)
			{
				buffer.Append("-");
			}
			buffer.Append("P");
			buffer.Append(System.Convert.ToString(m_years));
			buffer.Append("Y");
			buffer.Append(System.Convert.ToString(m_months));
			buffer.Append("M");
			buffer.Append(System.Convert.ToString(m_days));
			buffer.Append("D");
			buffer.Append("T");
			buffer.Append(System.Convert.ToString(m_hours));
			buffer.Append("H");
			buffer.Append(System.Convert.ToString(m_minutes));
			buffer.Append("M");
			printSecondPart(decimal.ToDouble(m_seconds), buffer);
			return buffer.ToString();
		}


		// value
		public virtual void setValue(string value_Renamed)
		{
			// Every call rebuilds all fields from the string. If parsing fails part way, the
			// fields set by designators read before the failure keep their new values.
			string str = value_Renamed.Trim();
			int rIndex = 0;
			int strLen = str.Length;
			int startIndex = 0;
			int state = INITIAL_STATE_CONTROL;
			bool isFractionUsed = false;
			m_sign = false;
			m_years = m_months = m_days = m_hours = m_minutes = 0;
			m_seconds = 0;

			if (strLen <= 0)
			{
				throw new XMLSchemaException(5992);
			}

			// A '-' is accepted only at the very start. A '-' anywhere later falls to the default
			// case, and a leading '+' is rejected.
			if (str[rIndex] == '-')
			{
				m_sign = true;
				rIndex++;
			}
			else
			{
				if (str[rIndex] == '+')
				{
					throw new XMLSchemaException(5994);
				}
			}
			// startIndex marks where the digits of the next component begin. It moves past each
			// designator as that designator is read.
			if (rIndex >= strLen || str[rIndex] != 'P')
			{
				throw new XMLSchemaException(5993);
			}
			else
			{
				startIndex = rIndex + 1;
				state = INITIAL_STATE_CONTROL;
				rIndex++;
			}

			// Digits and '.' are only skipped here. A component's text is parsed when its
			// designator letter is reached, as the substring from startIndex up to that letter.
			while (rIndex < strLen)
			{
				switch (str[rIndex])
				{
					// Example trace of "P1D1Y": reading 'D' sets the state to 3, so 'Y' then fails
					// the state >= 1 test and throws 5991.
					case 'Y':
						// cannot set '.' 
						if (isFractionUsed)
						{
							throw new XMLSchemaException(5994);
						}
						if (state >= YEAR_DESIGNAT_STATE_CONTROL)
						{
							throw new XMLSchemaException(5991);
						}
						else
						{
							// A designator with no digits before it, as in "PY", is rejected.
							// Error 5995 always carries the untrimmed input string as its
							// argument.
							if (startIndex == rIndex)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
							try
							{
								m_years = int.Parse(str.Substring(startIndex, (rIndex) - (startIndex)));
							}
							catch (FormatException)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
							catch (OverflowException)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
						state = YEAR_DESIGNAT_STATE_CONTROL;
						}
						startIndex = rIndex+1;
						break;
					case 'M':
						// cannot set '.' 
						if (isFractionUsed)
						{
							throw new XMLSchemaException(5994);
						}
						// 'M' stands for months before the 'T' and for minutes after it, and the
						// state tells the two apart. For example, in "P2M" the state is below 4 so
						// the value is months, and in "PT2M" the state is 4 so the value is
						// minutes.
						if (state < TIME_DESIGNAT_STATE_CONTROL)
						{
							if (state >= MONTH_DESIGNAT_STATE_CONTROL)
							{
								throw new XMLSchemaException(5989);
							}
							else
							{
								if (startIndex == rIndex)
								{
									string[] args = {value_Renamed};
									throw new XMLSchemaException(5995, args);
								}
								try
								{
									m_months = int.Parse(str.Substring(startIndex, (rIndex) - (startIndex)));
								}
								catch (FormatException)
								{
									string[] args = {value_Renamed};
									throw new XMLSchemaException(5995, args);
								}
								catch (OverflowException)
								{
									string[] args = {value_Renamed};
									throw new XMLSchemaException(5995, args);
								}
							state = MONTH_DESIGNAT_STATE_CONTROL;
							}
						}
						else
						{
							if (state >= MINUTE_DESIGNAT_STATE_CONTROL)
							{
								throw new XMLSchemaException(5988);
							}
							else
							{
								if (startIndex == rIndex)
								{
									string[] args = {value_Renamed};
									throw new XMLSchemaException(5995, args);
								}
								try
								{
									m_minutes = int.Parse(str.Substring(startIndex, (rIndex) - (startIndex)));
								}
								catch (FormatException)
								{
									string[] args = {value_Renamed};
									throw new XMLSchemaException(5995, args);
								}
								catch (OverflowException)
								{
									string[] args = {value_Renamed};
									throw new XMLSchemaException(5995, args);
								}
							state = MINUTE_DESIGNAT_STATE_CONTROL;
							}
						}
						startIndex = rIndex+1;
						break;
					case 'D':
						// cannot set '.' 
						if (isFractionUsed)
						{
							throw new XMLSchemaException(5994);
						}
						if (state >= DAY_DESIGNAT_STATE_CONTROL)
						{
							throw new XMLSchemaException(5986);
						}
						else
						{
							if (startIndex == rIndex)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
							try
							{
								m_days = int.Parse(str.Substring(startIndex, (rIndex) - (startIndex)));
							}
							catch (FormatException)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
							catch (OverflowException)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
						state = DAY_DESIGNAT_STATE_CONTROL;
						}
						startIndex = rIndex+1;
						break;
					// 'T' must come directly after a designator or after 'P'. If digits are
					// waiting, startIndex differs from rIndex and the input is rejected, as with
					// "P1T".
					case 'T':
						if (isFractionUsed)
						{
							throw new XMLSchemaException(5994);
						}
						if (state >= TIME_DESIGNAT_STATE_CONTROL)
						{
							throw new XMLSchemaException(5990);
						}
						else
						{
							if (startIndex != rIndex)
							{
								throw new XMLSchemaException(5994);
							}
						startIndex = rIndex+1;
						state = TIME_DESIGNAT_STATE_CONTROL;
						}
						break;
					case 'H':
						if (isFractionUsed)
						{
							throw new XMLSchemaException(5994);
						}
						// An hour needs a preceding 'T' (state at least 4) and must not already
						// follow an H, M or S in the time part.
						if (state >= HOUR_DESIGNAT_STATE_CONTROL || state < TIME_DESIGNAT_STATE_CONTROL)
						{
							throw new XMLSchemaException(5987);
						}
						else
						{
							if (startIndex == rIndex)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
							try
							{
								m_hours = int.Parse(str.Substring(startIndex, (rIndex) - (startIndex)));
							}
							catch (FormatException)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
							catch (OverflowException)
							{
								string[] args = {value_Renamed};
								throw new XMLSchemaException(5995, args);
							}
						startIndex = rIndex+1;
						state = HOUR_DESIGNAT_STATE_CONTROL;
						}
						break;
					// 'S' is the only designator that does not check isFractionUsed, so once a '.'
					// appears only seconds can follow. For example, "PT3.5S" gives the substring
					// "3.5", which decimal.Parse reads with the invariant culture. A second dot,
					// as in "1.2.3", fails to parse and throws 5995.
					case 'S':
						if (state >= SECOND_DESIGNAT_STATE_CONTROL || state < TIME_DESIGNAT_STATE_CONTROL)
						{
							throw new  XMLSchemaException(5988);
						}
						if (startIndex == rIndex)
						{
							string[] args = {value_Renamed};
							throw new XMLSchemaException(5995, args);
						}
						try
						{
							m_seconds = decimal.Parse(str.Substring(startIndex, (rIndex) - (startIndex)),System.Globalization.NumberStyles.Any,System.Globalization.NumberFormatInfo.InvariantInfo);
						}
						catch (FormatException)
						{
							string[] args = {value_Renamed};
							throw new XMLSchemaException(5995, args);
						}
						catch (OverflowException)
						{
							string[] args = {value_Renamed};
							throw new XMLSchemaException(5995, args);
						}
						startIndex = rIndex+1;
						state = SECOND_DESIGNAT_STATE_CONTROL;
						break;
					// This only records that a fraction has been seen. Whether the number itself
					// is valid is left to decimal.Parse at 'S'.
					case '.':
						isFractionUsed = true;
						break;
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						break;
					// Any other character, such as a space, a letter or a later '-', is rejected.
					default:
						throw new XMLSchemaException(5994);
				}
				rIndex++;
			}
			// State 0 means nothing follows 'P', as in "P". A startIndex short of the string's end
			// means digits are left without a designator, as in "P1Y2".
			if (state == INITIAL_STATE_CONTROL || startIndex != strLen)
			{
				string[] args = {value_Renamed};
				throw new XMLSchemaException(5995, args);
			}
			else
			{
				// A 'T' with no time component after it, as in "P1DT", is rejected.
				if (state == TIME_DESIGNAT_STATE_CONTROL)
				{
					throw new XMLSchemaException(5985);
				}
			}
		}

		/// <summary>
		/// Equality here comes from the ordering in compareTo, not from the stored fields. When
		/// compareTo throws OrderRelationException because the durations cannot be ordered, the
		/// result is false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ((obj != null) && (obj is XSDuration))
			{
				try
				{
					return compareTo((XSDuration)obj) == 0;
				}
				catch (OrderRelationException)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Both durations are added to the same four XSDateTime reference values, and the four
		/// pairs of resulting date-times are then compared.
		/// </summary>
		public virtual int compareTo(XSDuration d)
		{
			XSDateTime yearComparator = XSDateTime.DATETIME01.addDuration(this);
			XSDateTime monthComparator = XSDateTime.DATETIME01.addDuration(d);

			XSDateTime yearComparator2 = XSDateTime.DATETIME02.addDuration(this);
			XSDateTime monthComparator2 = XSDateTime.DATETIME02.addDuration(d);

			XSDateTime yearComparator3 = XSDateTime.DATETIME03.addDuration(this);
			XSDateTime monthComparator3 = XSDateTime.DATETIME03.addDuration(d);

			XSDateTime yearComparator4 = XSDateTime.DATETIME04.addDuration(this);
			XSDateTime monthComparator4 = XSDateTime.DATETIME04.addDuration(d);

			// The result is -1 only if this duration ends earlier at all four reference points,
			// and 1 only if it ends later at all four. It is 0 only if the two end at the same
			// point every time.
			if ((yearComparator.compareTo(monthComparator) == -1) && 
				(yearComparator2.compareTo(monthComparator2) == -1) &&
				(yearComparator3.compareTo(monthComparator3) == -1) &&
				(yearComparator4.compareTo(monthComparator4) == -1))
			{
				return -1;
			}
			else if ((monthComparator.compareTo(yearComparator) == -1) &&
					 (monthComparator2.compareTo(yearComparator2)== -1) &&
					 (monthComparator3.compareTo(yearComparator3)== -1) &&
					 (monthComparator4.compareTo(yearComparator4)== -1) )
			{
				return 1;
			}
			else if ((yearComparator.compareTo(monthComparator) == 0) &&
					 (yearComparator2.compareTo(monthComparator2) == 0) &&
					 (yearComparator3.compareTo(monthComparator3) == 0) &&
					 (yearComparator4.compareTo(monthComparator4) == 0))
			{
				return 0;
			}

			// Mixed results, such as earlier at one reference point and equal at another, leave no
			// order, so an exception is thrown instead.
			throw new OrderRelationException();
		}

		/// <summary>
		/// This overload compares the fields one by one, sign included. C# picks it whenever the
		/// argument's static type is XSDuration, so the result can differ from Equals(object),
		/// which uses compareTo.
		/// </summary>
		public virtual bool Equals(XSDuration duration)
		{
			if (m_years == duration.m_years &&
				m_months == duration.m_months &&
				m_days == duration.m_days &&
				m_hours == duration.m_hours &&
				m_minutes == duration.m_minutes &&
				m_seconds.Equals(duration.m_seconds) &&
				m_sign == duration.m_sign)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only components above zero are written, and 'T' appears only if some hour, minute or
		/// second value is positive. For example, 1 day and 30 minutes gives "P1DT30M".
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder strBuf = new System.Text.StringBuilder();;
			if (m_sign)
			{
				strBuf.Append('-');
			}
			strBuf.Append('P');
			int bufLength = strBuf.Length;
			if (m_years > 0)
			{
				strBuf.Append(m_years.ToString() + 'Y');
			}
			if (m_months > 0)
			{
				strBuf.Append(m_months.ToString() + 'M');
			}
			if (m_days > 0)
			{
				strBuf.Append(m_days.ToString() + 'D');
			}
			if ((m_hours > 0) || (m_minutes > 0) || (m_seconds > 0))
			{
				strBuf.Append('T');
				if (m_hours > 0)
				{
					strBuf.Append(m_hours.ToString() + 'H');
				}
				if (m_minutes > 0)
				{
					strBuf.Append(m_minutes.ToString() + 'M');
				}
				if (m_seconds > 0)
				{
					printSecondPart(decimal.ToDouble(m_seconds), strBuf);
				}
			}
			// If nothing was appended after 'P', the zero form "T0S" is added, giving "PT0S".
			if (bufLength == strBuf.Length)
			{
				strBuf.Append("T0S");
			}
			return strBuf.ToString();
		}

		protected static void printSecondPart(double sec, System.Text.StringBuilder strBuf)
		{
			// If the invariant text of the double contains no '.', the pattern "0" prints a whole
			// number. Otherwise the pattern prints at least one and at most 16 fraction digits.
			// For example, 12 becomes "12S" and 3.5 becomes "3.5S".
			string val = sec.ToString(System.Globalization.CultureInfo.InvariantCulture).IndexOf('.') < 0 ? "0" : "0.0##############";
			strBuf.Append(sec.ToString(val, System.Globalization.CultureInfo.InvariantCulture));
			strBuf.Append("S");
		}
	}
}
