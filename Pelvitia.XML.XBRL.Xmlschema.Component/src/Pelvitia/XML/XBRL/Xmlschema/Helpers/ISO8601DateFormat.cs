using System;
using System.Globalization;


using Pelvitia.XML.XBRL.Xmlschema.Component;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Helpers
{
	/// <summary>
	/// A class for ISO8601 date time format. <br/>
	///
	/// This class is capable to parse the following 10 types date time format. <br/>
	/// <br/>
	/// Type	time format<br/>
	/// date *1)	"CCYY-MM-DD" + ( (StTimeZone) / (TimeZone) )<br/>
	/// time *1)	"hh:mm:ss.sss" + ( (StTimeZone) / (TimeZone) )<br/>
	/// dataTime 	"CCYY-MM-DDThh:mm:ss.sss" + ( (StTimeZone) / (TimeZone) )<br/>
	/// gYear 	"CCYY" + ( (StTimeZone) / (TimeZone) ) <br/>
	/// gMonth 	"--MM" + (TimeZone) " + ( (StTimeZone) / (TimeZone) )<br/>
	/// gDay 	"---DD" + ( (StTimeZone) / (TimeZone) ) <br/>
	/// gYearMonth 	"CCYY-MM" + ( (StTimeZone) / (TimeZone) ) <br/>
	/// gMonthDay 	"--MM-DD" + ( (StTimeZone) / (TimeZone) )<br/>
	/// Duration 	"PnYnMnDTnHnMnS" *1) <br/>
	///
	/// Note:
	/// *1) *StTimeZone parsingonly* <br/>
	///
	/// When specific date time format is used for constructor, "parse****" method should be
	/// invoked. Otherwise, "parseDateTime" method can be invoked, which can parse any types of
	/// time format shown aboved. <br/>
	/// </summary>
	public class ISO8601DateFormat
	{
		/// <summary>
		/// Constant value to indicate that the parameter parsing msec part does not exist. <br/>
		/// </summary>
		internal const int NO_MSEC = - 1;

		/// <summary>
		/// Field numbers of XSDateTime. <br/>
		/// </summary>
		private const int FIELD_YEAR = 0;
		private const int FIELD_MONTH = 1;
		private const int FIELD_MINUTE = 4;
		private const int FIELD_DATE = 7;
		private const int FIELD_HOUR_OF_DAY = 9;

		/// <summary>
		/// Error codes. <br/>
		/// </summary>
		private const short MESSAGE_ILLEGAL_DAY = 5971;
		private const short MESSAGE_DATATYPE_HOUR24 = 5972;
		private const short MESSAGE_ILLEGAL_MINUTE = 5973;
		private const short MESSAGE_ILLEGAL_MONTH = 5974;
		private const short MESSAGE_ILLEGAL_SECOND = 5975;
		private const short MESSAGE_ILLEGAL_TIMEZONE = 5976;
		private const short MESSAGE_ILLEGAL_TIMEZONE_SIGN = 5977;
		private const short MESSAGE_ILLEGAL_DATETIME = 5978;
		private const short MESSAGE_ILLEGAL_DATATYPE_4 = 5979;
		private const short MESSAGE_ILLEGAL_DATATYPE_5 = 5980;
		private const short MESSAGE_ILLEGAL_YEAR = 5981;
		private const short MESSAGE_ILLEGAL_DATATYPE_1 = 6043;
		private const short MESSAGE_ILLEGAL_DATATYPE_3 = 6044;
		private const short MESSAGE_ILLEGAL_DATATYPE_2 = 6045;

		/// <summary>
		/// The source date time format string<br/>
		/// </summary>
		private string m_src;

		/// <summary>
		/// The position to be parsed in source string. <br/>
		/// </summary>
		private int m_pos;

		/// <summary>
		/// The length of source string<br/>
		/// </summary>
		private int m_len;

		/// <summary>
		/// Flag<br/>
		/// true if it has time zone
		/// </summary>
		private bool m_isSetTimeZone;

		/// <summary>
		/// Flag accessor <br/>
		/// </summary>
		/// <value>true if it has time zone</value>
		private bool TimeZone
		{
			set
			{
				m_isSetTimeZone = value;
			}
			get
			{
				return m_isSetTimeZone;
			}
		}

		/// <summary>
		/// Constractor which creates an instance of ISO8601Format object from the specified ISO8601,
		/// W3C date time format string. <br/>
		/// </summary>
		/// <param name="dateString">The source date time format string </param>
		public ISO8601DateFormat(string dateString)
		{
			this.m_src = dateString;
			this.m_pos = 0;
			this.m_len = this.m_src.Length;
		}

		/// <summary>
		/// Constractor which parses the specified ISO8601, W3C date time format string from the
		/// specified position and creates instance of ISO8601Format object. <br/>
		/// </summary>
		/// <param name="dateString">The source date time format string </param>
		/// <param name="startPos">the position to start parsing</param>
		public ISO8601DateFormat(string dateString, int startPos)
		{
			this.m_src = dateString;
			this.m_pos = startPos;
			this.m_len = this.m_src.Length;
		}

		/// <summary>
		/// Parses the specified ISO8601, W3C dateTime format string and creates an instance
		/// of XSDateTime class. <br/>
		/// </summary>
		/// <param name="src">source datetime string</param>
		/// <returns > An instance of XSDateTime object representing the specified dateTime string </returns>
		/// <exception cref="XMLSchemaException">When the src string is not valid ISO8601 dateTimestring </exception>
		public static XSDateTime parseDateTime(string src)
		{
			XSDateTime dt = new XSDateTime();
			ISO8601DateFormat date = new ISO8601DateFormat(src);

			setYearToDateTime(dt, date.getYear());

			dt.set(FIELD_MONTH, date.getMonth());
			dt.set(FIELD_DATE, date.getDay());

			int hour = date.getHour();
			int min = date.getMin();
			decimal sec = date.getSec();

			// Hour 24 is accepted only as exactly 24:00:00, which becomes midnight of the same
			// date plus a 24-hour duration, so 2001-03-31T24:00:00 rolls to the next day.
			if (hour != 24)
			{
				dt.set(FIELD_HOUR_OF_DAY, hour);
				dt.set(FIELD_MINUTE, min);
				dt.setSec(sec);
			}
			else if (min == 0 && sec.Equals(System.Decimal.Zero))
			{
				dt.set(FIELD_HOUR_OF_DAY, 0);
				dt.set(FIELD_MINUTE, 0);
				dt.setSec(System.Decimal.Zero);
				// The 24-hour duration is added after the time zone has been read and applied.
			}
			else
			{
				throw new XMLSchemaException(MESSAGE_DATATYPE_HOUR24);
			}

			// The zone is applied only when one was present; TimeZone stays false when parsing has
			// reached the end of the string.
			TimeSpan zone = date.getTimeZone();
			if (date.TimeZone)
			{
				dt.setTimeSpan(zone);
			}
			if (hour == 24)
			{
				return dt.addDuration(new XSDuration(false, 0, 0, 0, 24));
			}
			return dt;
		}
		/// <summary>
		/// Parses the specified ISO8601, W3C date format string and creates an instance
		/// of XSDateTime class. <br/>
		/// </summary>
		/// <param name="src">The source date string </param>
		/// <returns> An instance of XSDateTime object representing the specified date string </returns>
		/// <exception cref="XMLSchemaException">when the passed string is invalid date string </exception>
		public static XSDateTime parseDate(string src)
		{
			XSDateTime dt = new XSDateTime();
			ISO8601DateFormat date = new ISO8601DateFormat(src);

			setYearToDateTime(dt, date.getYear());

			dt.set(FIELD_MONTH, date.getMonth());
			dt.set(FIELD_DATE, date.getDay());

			TimeSpan zone = date.getTimeZone();
			if (date.TimeZone)
			{
				dt.setTimeSpan(zone);
			}

			return dt;
		}
		/// <summary>
		/// Parses the specified ISO8601, W3C time format string and creates an instance
		/// of XSDateTime class. <br/>
		/// </summary>
		/// <param name="src">The source time string </param>
		/// <returns> An instance of XSDateTime object representing the specified time string </returns>
		/// <exception cref="XMLSchemaException">when the passed string is invalid time string </exception>
		public static XSDateTime parseTime(string src)
		{
			XSDateTime dt = new XSDateTime();

			ISO8601DateFormat date = new ISO8601DateFormat(src);

			int hour = date.getHour();
			int min = date.getMin();
			decimal sec = date.getSec();

			// Here hour 24 wraps to 0 with no check on minutes or seconds and no day carry, since
			// there is no date part.
			dt.set(FIELD_HOUR_OF_DAY, hour % 24);
			dt.set(FIELD_MINUTE, min);
			dt.setSec(sec);

			TimeSpan zone = date.getTimeZone();
			if (date.TimeZone)
			{
				dt.setTimeSpan(zone);
			}
			return dt;
		}
		/// <summary>
		/// Parses the specified ISO8601, W3C year month format string and creates an instance
		/// of XSDateTime class. <br/>
		/// </summary>
		/// <param name="src">The source year string </param>
		/// <returns> An instance of XSDateTime object representing the specified time string </returns>
		/// <exception cref="XMLSchemaException">when the passed string is invalid year month string </exception>
		public static XSDateTime parseYearMonth(string src)
		{
			XSDateTime dt = new XSDateTime();

			ISO8601DateFormat date = new ISO8601DateFormat(src);

			setYearToDateTime(dt, date.getYear());
			dt.set(FIELD_MONTH, date.getMonth());

			TimeSpan zone = date.getTimeZone();
			if (date.TimeZone)
			{
				dt.setTimeSpan(zone);
			}

			return dt;
		}
		/// <summary>
		/// Parses the specified ISO8601, W3C Gregorian Year format string and creates an instance
		/// of XSDateTime class. <br/>
		/// </summary>
		/// <param name="src">The source Gregorian year string </param>
		/// <returns> An instance of XSDateTime object representing the specified time string </returns>
		/// <exception cref="XMLSchemaException">when the passed string is invalid year string </exception>
		public static XSDateTime parseYear(string src)
		{
			XSDateTime dt = new XSDateTime();

			ISO8601DateFormat date = new ISO8601DateFormat(src);

			setYearToDateTime(dt, date.getYear());

			TimeSpan zone = date.getTimeZone();
			if (date.TimeZone)
			{
				dt.setTimeSpan(zone);
			}

			return dt;
		}
		/// <summary>
		/// Parses the specified ISO8601, W3C Gregorian Month and Day format string and creates an instance
		/// of XSDateTime class. <br/>
		/// </summary>
		/// <param name="src">The source Gregorian month day string </param>
		/// <returns>An instance of XSDateTime object representing the specified time string </returns>
		/// <exception cref="XMLSchemaException">when the passed string is invalid month day string </exception>
		public static XSDateTime parseMonthDay(string src)
		{
			XSDateTime dt = new XSDateTime();

			// The leading "--" and a non-dash third character are checked here because getMonth
			// would also skip a lone '-', which would let "---DD" through as a month.
			if (!src.StartsWith("--"))
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_2);
			}
			//CR-796
			if (src.Length < 3)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_2);
			}
			// Also rejects the gDay form "---DD" being read as a month-day.
			if (src[2] == '-')
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_2);
			}

			// Parsing starts after "--"; getMonth and getDay each skip one leading '-', so
			// "--12-25" yields 12 and 25.
			ISO8601DateFormat date = new ISO8601DateFormat(src, 2);

			dt.set(FIELD_MONTH, date.getMonth());
			dt.set(FIELD_DATE, date.getDay());

			TimeSpan zone = date.getTimeZone();
			if (date.TimeZone)
			{
				dt.setTimeSpan(zone);
			}

			return dt;
		}
		/// <summary>
		/// Parses the specified ISO8601, W3C Gregorian Day format string and creates an instance
		/// of XSDateTime class. <br/>
		/// </summary>
		/// <param name="src">The source Gregorian day string </param>
		/// <returns>An instance of XSDateTime object representing the specified time string </returns>
		/// <exception cref="XMLSchemaException">when the passed string is invalid day string </exception>
		public static XSDateTime parseDay(string src)
		{
			XSDateTime dt = new XSDateTime();

			if (!src.StartsWith("---"))
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_1);
			}

			//CR-796
			if (src.Length < 4)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_1);
			}
			if (src[3] == '-')
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_1);
			}

			ISO8601DateFormat date = new ISO8601DateFormat(src, 3);

			dt.set(FIELD_DATE, date.getDay());

			TimeSpan zone = date.getTimeZone();
			if (date.TimeZone)
			{
				dt.setTimeSpan(zone);
			}

			return dt;
		}
		/// <summary>
		/// Parses the specified ISO8601, W3C Gregorian month format string and creates an instance
		/// of XSDateTime class. <br/>
		/// </summary>
		/// <param name="src">The source Gregorian month string </param>
		/// <returns> An instance of XSDateTime object representing the specified time string </returns>
		/// <exception cref="XMLSchemaException">when the passed string is invalid month string </exception>
		public static XSDateTime parseMonth(string src)
		{
			XSDateTime dt = new XSDateTime();

			if (!src.StartsWith("--"))
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_3);
			}

			//CR-796
			if (src.Length < 4)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_1);
			}

			if (src[2] == '-')
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_3);
			}
			ISO8601DateFormat date = new ISO8601DateFormat(src, 2);

			dt.set(FIELD_MONTH, date.getMonth());
			//CR-796
			if (src.Length > 4)
			{
				ISO8601DateFormat date2 = new ISO8601DateFormat(src, 4);
				TimeSpan zone = date2.getTimeZone();
				if (date2.TimeZone)
				{
					dt.setTimeSpan(zone);
				}
			}

			return dt;
		}
		/// <summary>
		/// Obtain year part. <br/>
		/// Year should be more than 4 digits unless the number is less than 999.
		/// In that case, they must be 4 digis.
		/// </summary>
		/// <returns> int the year number</returns>
		/// <exception cref="XMLSchemaException">When year part is invalid format. </exception>
		private int getYear()
		{
			if (this.m_len == this.m_pos)
			{
				string[] args;
				args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			int sign = 1;
			// A leading '-' marks a negative year; a leading '+' is rejected outright.
			if (this.m_src[this.m_pos] == '-')
			{
				sign = - 1;
				this.m_pos++;
			}
			else if (this.m_src[this.m_pos] == '+')
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			int year = 0;
			int sidx = this.m_pos;
			bool bSep = false;
			bool bZero = false;
			// Remembered so that a year longer than four digits may not start with zero.
			if (this.m_src[sidx] == '0')
			{
				bZero = true;
			}
			while (this.m_pos < this.m_len)
			{
				char c = this.m_src[this.m_pos];
				if (c != 'Z' && c != '+' && c != '-' && !isArabicDigit(c))
				{
					string[] args = new string[]{this.m_src};
					throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
				}
				// The year ends at 'Z', '+' or '-'; the separator is left at m_pos for the next
				// getter.
				if (c == 'Z' || c == '+' || c == '-' || bSep)
				{
					bSep = true;
					break;
				}
				this.m_pos++;
			}
			try
			{
				year = System.Int32.Parse(this.m_src.Substring(sidx, (this.m_pos) - (sidx)));
			}
			catch (System.FormatException nfe)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}
			catch (System.OverflowException me)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			// At least four digits are required; "0999" is valid but "999" is not, and "01999"
			// fails the leading-zero rule below.
			if (this.m_pos - sidx < 4)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_4);
			}
			if (this.m_pos - sidx > 4)
			{
				if (bZero)
				{
					throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_5);
				}
			}

			// Year zero is rejected, both as "0000" and as "-0000".
			if (year <= 0)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_YEAR);
			}


			return year * sign;
		}

		/// <summary>
		/// Obtain lunar Month part. <br/>
		/// </summary>
		/// <returns> int the month number</returns>
		/// <exception cref="XMLSchemaException">When month part is invalid format. </exception>
		private int getMonth()
		{
			if (this.m_len == this.m_pos)
			{
				string[] args;
				args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}
			// Skips the '-' separating it from the previous field, if present.
			if (this.m_src[this.m_pos] == '-')
			{
				this.m_pos++;
			}

			int lMonth = 0;
			int sidx = this.m_pos;
			bool bSep = false;
			while (this.m_pos < this.m_len)
			{
				char c = this.m_src[this.m_pos];
				if (c != 'Z' && c != '+' && c != '-' && !isArabicDigit(c))
				{
					string[] args = new string[]{this.m_src};
					throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
				}
				if (c == 'Z' || c == '+' || c == '-' || bSep)
				{
					bSep = true;
					break;
				}
				this.m_pos++;
			}
			try
			{
				lMonth = System.Int32.Parse(this.m_src.Substring(sidx, (this.m_pos) - (sidx)));
			}
			catch (System.FormatException nfe)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}
			catch (System.OverflowException me)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			// Exactly two digits, so "1" and "001" are rejected even though they parse.
			if (this.m_pos - sidx != 2)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_4);
			}
			if (lMonth < 1 || lMonth > 12)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_MONTH);
			}
			return lMonth;
		}

		/// <summary>
		/// Obtain day part from the specified string. <br/>
		/// </summary>
		/// <returns> int the day number</returns>
		/// <exception cref="XMLSchemaException">When day part is invalid format. </exception>
		private int getDay()
		{
			if (this.m_len == this.m_pos)
			{
				string[] args;
				args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			if (this.m_src[this.m_pos] == '-')
			{
				this.m_pos++;
			}

			int day = 0;
			int sidx = this.m_pos;
			bool bSep = false;
			while (this.m_pos < this.m_len)
			{
				char ch = this.m_src[this.m_pos];
				// 'T' also ends the day so the time part of a dateTime can follow.
				if (ch != 'Z' && ch != 'T' && ch != '+' && ch != '-' && !isArabicDigit(ch))
				{
					string[] args = new string[]{this.m_src};
					throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
				}
				if (ch == 'Z' || ch == 'T' || ch == '+' || ch == '-' || bSep)
				{
					bSep = true;
					break;
				}
				this.m_pos++;
			}
			try
			{
				day = System.Int32.Parse(this.m_src.Substring(sidx, (this.m_pos) - (sidx)));
			}
			catch (System.FormatException nfe)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}
			catch (System.OverflowException me)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			if (this.m_pos - sidx != 2)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_4);
			}
			// Only the range 1 to 31 is checked; the day is not validated against the month or
			// year.
			if (day < 1 || day > 31)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DAY);
			}
			return day;
		}

		/// <summary>
		/// Obtain Hour part. <br/>
		/// </summary>
		/// <returns> int the Hour number</returns>
		/// <exception cref="XMLSchemaException">When Hour part is invalid format. </exception>
		private int getHour()
		{
			if (this.m_len == this.m_pos)
			{
				string[] args;
				args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			// Skips the 'T' of a dateTime; when called from getTimeZone the hour starts right
			// after the sign instead.
			if (this.m_src[this.m_pos] == 'T')
			{
				this.m_pos++;
			}

			int hour = 0;
			int sidx = this.m_pos;
			bool bSep = false;
			// Only digits and ':' are accepted, so an hour immediately followed by 'Z' or a sign
			// is rejected.
			while (this.m_pos < this.m_len)
			{
				char ch = this.m_src[this.m_pos];
				switch (ch)
				{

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

					case ':':
						bSep = true;
						break;

					default :
						string[] args = new string[]{this.m_src};
						throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);

				}
				if (bSep)
				{
					break;
				}
				this.m_pos++;
			}
			try
			{
				hour = System.Int32.Parse(this.m_src.Substring(sidx, (this.m_pos) - (sidx)));
			}
			catch (System.FormatException nfe)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}
			catch (System.OverflowException me)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			if (this.m_pos - sidx != 2)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_4);
			}
			// 24 is let through here; callers decide whether it is allowed.
			if (hour < 0 || hour > 24)
			{
				throw new XMLSchemaException(MESSAGE_DATATYPE_HOUR24);
			}

			return hour;
		}
		/// <summary>
		/// Obtain min part. <br/>
		/// </summary>
		/// <returns> int the min number</returns>
		/// <exception cref="XMLSchemaException">When minute part is invalid format. </exception>
		private int getMin()
		{
			if (this.m_len == this.m_pos)
			{
				string[] args;
				args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			if (this.m_src[this.m_pos] == ':')
			{
				this.m_pos++;
			}

			int min = 0;
			int sidx = this.m_pos;
			bool bSep = false;
			// A minute in a zone offset ends at the end of the string, since this loop accepts no
			// other terminator.
			while (this.m_pos < this.m_len)
			{
				char ch = this.m_src[this.m_pos];
				switch (ch)
				{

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

					case ':':
						bSep = true;
						break;

					default :
						string[] args = new string[]{this.m_src};
						throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);

				}
				if (bSep)
				{
					break;
				}
				this.m_pos++;
			}
			try
			{
				min = System.Int32.Parse(this.m_src.Substring(sidx, (this.m_pos) - (sidx)));
			}
			catch (System.FormatException nfe)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}
			catch (System.OverflowException me)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			if (this.m_pos - sidx != 2)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_4);
			}
			if (min < 0 || min > 59)
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_MINUTE);
			}
			return min;
		}

		/// <summary>
		/// Obtain seconds part. <br/>
		/// </summary>
		/// <returns> decimal the seconds in decimal value</returns>
		/// <exception cref="XMLSchemaException">When Second part is invalid format. </exception>
		private decimal getSec()
		{
			if (this.m_len == this.m_pos)
			{
				string[] args;
				args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}
			if (this.m_src[this.m_pos] == ':')
			{
				this.m_pos++;
			}

			int sidx = this.m_pos;
			bool bSep = false;
			bool bZero = false;
			// Used to require two integer digits: without a leading zero, any value below 10 such
			// as "5" or "9.5" is rejected.
			if (this.m_src[this.m_pos] == '0')
			{
				bZero = true;
			}

			while (this.m_pos < this.m_len)
			{
				char c = this.m_src[this.m_pos];
				// '.' is accepted anywhere within the seconds; Decimal.Parse then decides whether
				// the text is a valid number.
				if (c != 'Z' && c != '+' && c != '-' && c != '.' && !isArabicDigit(c))
				{
					string[] args = new string[]{this.m_src};
					throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
				}
				if (c == 'Z' || c == '+' || c == '-' || bSep)
				{
					bSep = true;
					break;
				}
				this.m_pos++;
			}
			decimal sec = System.Decimal.Zero;
			try
			{
				// Invariant culture so that '.' is always the decimal point whatever the user's
				// locale.
				sec = System.Decimal.Parse(this.m_src.Substring(sidx, (this.m_pos) - (sidx)), NumberStyles.Any, NumberFormatInfo.InvariantInfo);
			}
			catch (System.FormatException nfe)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}
			catch (System.OverflowException me)
			{
				string[] args = new string[]{this.m_src};
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATETIME, args);
			}

			if (! bZero && sec < new decimal(10))
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_DATATYPE_4);
			}

			// Seconds must be in [0, 60); leap second 60 is rejected.
			if (sec < System.Decimal.Zero || sec >= new decimal(60) )
			{
				throw new XMLSchemaException(MESSAGE_ILLEGAL_SECOND);
			}
			return sec;
		}

		/// <summary>
		/// Parses from m_pos in the source date picked up from the time zone
		/// and creates TimeZone class. <br/>
		/// </summary>
		public TimeSpan getTimeZone()
		{
			try
			{
				// No text left means no zone; the zero returned must not be applied, and TimeZone
				// stays false.
				if (this.m_len <= this.m_pos)
				{
					return TimeSpan.Zero;
				}

				if (this.m_src[this.m_pos] == 'Z')
				{
					// 'Z' must be the last character.
					if (this.m_len != (this.m_pos + 1))
					{
						throw new XMLSchemaException(MESSAGE_ILLEGAL_TIMEZONE);
					}
					TimeZone = true;
					return XSDateTime.UTC;
				}
				int sign = 1;
				switch (this.m_src[this.m_pos])
				{

					case '-':
						sign = - 1;
						this.m_pos++;
						break;

					case '+':
						this.m_pos++;
						break;

					default :
						throw new XMLSchemaException(MESSAGE_ILLEGAL_TIMEZONE_SIGN);

				}
				// Both hour and minute take the sign, so "-05:30" gives -5h -30m. getHour allows
				// 24 here as well.
				TimeSpan tz = new TimeSpan(sign * getHour(), sign * getMin(), 0);
				TimeZone = true;
				return tz;
			}
			catch (System.IndexOutOfRangeException e)
			{
				throw new XMLSchemaException(e);
			}
		}

		/// <summary>
		/// Determine if the passed character is ArabicDigit. <br/>
		/// </summary>
		/// <param name="c">character to be tested.</param>
		/// <returns>true if character is Arabic digit.</returns>
		internal static bool isArabicDigit(char c)
		{
			if ('0' <= c && c <= '9' )
			{
				return true;
			}
			return false;
		}

		internal static void setYearToDateTime(XSDateTime dateTime, int year)
		{
			dateTime.set(FIELD_YEAR, year);
		}
	}
}
