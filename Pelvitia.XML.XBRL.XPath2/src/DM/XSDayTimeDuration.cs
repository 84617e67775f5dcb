/*
 * Represents a day-time duration on top of XSDuration, with years and months fixed at zero. The
 * text constructor reads an optional minus, P, days, then T followed by hours, minutes and seconds
 * into the base fields, and rejects any other form with INVALID_DAYTIME_DURARION. The getters
 * normalise the stored parts as they are read, carrying whole seconds into minutes, minutes into
 * hours and hours into days. ToString prints that normalised form.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
    internal class XSDayTimeDuration : XSDuration {
        /// <summary>
        /// Converts hours, minutes and whole seconds to seconds and adds the whole days they make:
        /// 1 stored day with 25 hours gives 1 + 90000 / 86400 = 2. ToInt32 drops fractional seconds
        /// before the division.
        /// </summary>
        public override int Days
        {
            get
            {
                int correctedDays = 0;
                correctedDays += base.Hours * 3600;
                correctedDays += base.Minutes * 60;
                correctedDays += decimal.ToInt32(base.Seconds);
                return base.Days + correctedDays / (24 * 3600);
            }

        }
        /// <summary>
        /// Keeps what is left after carrying into days: 25 stored hours give (25 + 0) % 24 = 1, and
        /// 59 minutes with 90 seconds add 3630 / 3600 = 1 hour.
        /// </summary>
        public override int Hours
        {
            get
            {
                int correctedHours = 0;
                correctedHours += base.Minutes * 60;
                correctedHours += decimal.ToInt32(base.Seconds);
                return (base.Hours + correctedHours / 3600) % 24;
            }
        }
        /// <summary>
        /// Adds the minutes carried from whole seconds and keeps the remainder below 60: 59 minutes
        /// with 90 seconds gives (59 + 1) % 60 = 0.
        /// </summary>
        public override int Minutes
        {
            get
            {
                int correctedMinutes = 0;
                correctedMinutes += decimal.ToInt32(base.Seconds);
                return (base.Minutes + correctedMinutes / 60) % 60;
            }
        }
        /// <summary>
        /// Keeps the seconds below a minute, fraction included: 125.5 seconds gives 125.5 - 60 * 2
        /// = 5.5, since the two minutes are reported in Minutes.
        /// </summary>
        public override decimal Seconds
        {
            get
            {
                decimal seconds = base.Seconds;
                int tmpMin = (int)(seconds / 60);
                return decimal.Subtract(seconds, new decimal(60 * tmpMin));
            }
        }

        public XSDayTimeDuration(bool isNegative, int days, int hours, int minutes, decimal seconds):base(isNegative, 0, 0, days, hours, minutes, seconds)
        {
		}
		
		
		/// <summary>
		/// status records the last part read, so each designator is accepted only after the ones
		/// before it. offset marks where the current number began, and i is left at the first
		/// rejected character when the scan stops.
		/// </summary>
		public XSDayTimeDuration(System.String text)
		{
			int start = 1;
			int day = 2;
			int T = 3;
			int hour = 4;
			int min = 5;
			int sec = 6;

			text = text.Trim();
			
			int status = - 1;
			int i = 0, length;
			
			if((length = text.Length) > 0)
			{
				int offset = i;
				
				if(text[i] == '-')
				{
					m_sign = true;
					i++;
				}
				if(i < length && text[i] == 'P')
				{
					status = start;
					i++;
					offset = i;
					for(; i < length; i++)
					{
						AtomicNumericValue value;
						bool stop = false;
						char c = text[i];
						switch(c)
						{
							
							case 'D': 
								// 'D' needs digits before it and no earlier day or time part, and
								// the number must be numeric type 1, the type the following cast
								// to AtomicIntegerValue expects.
								if(status >= day || offset >= i)
								{
									stop = true;
									break;
								}
								status = day;
								value = AtomicNumericValue.numericValueOf(text.Substring(offset, (i) - (offset)));
								if(value.NumericType != 1)
								{
									stop = true;
									break;
								}
								m_days = ((AtomicIntegerValue) value).toInt();
								offset = i + 1;
								break;
							
							
							case 'T': 
								// 'T' must come directly after P or after D, with no digits
								// pending, and must not be the last character, so "PT" and "P1DT"
								// both fail.
								if(status >= T || offset < i || i == length - 1)
								{
									stop = true;
									break;
								}
								status = T;
								offset = i + 1;
								break;
							
							
							case 'H': 
								if(status < T || status >= hour || offset >= i)
								{
									stop = true;
									break;
								}
								status = hour;
								value = AtomicNumericValue.numericValueOf(text.Substring(offset, (i) - (offset)));
								if(value.NumericType != 1)
								{
									stop = true;
									break;
								}
								m_hours = ((AtomicIntegerValue) value).toInt();
								offset = i + 1;
								break;
							
							
							// Once T has been seen, M means minutes. Before T, it fails the
							// status check.
							case 'M': 
								if(status < T || status >= min || offset == i)
								{
									stop = true;
									break;
								}
								status = min;
								value = AtomicNumericValue.numericValueOf(text.Substring(offset, (i) - (offset)));
								if(value.NumericType != 1)
								{
									stop = true;
									break;
								}
								m_minutes = ((AtomicIntegerValue) value).toInt();
								offset = i + 1;
								break;
							
							
							// Seconds may be fractional, and only NaN is refused here.
							case 'S': 
								if(status < T || status >= sec || offset == i)
								{
									stop = true;
									break;
								}
								status = sec;
								value = AtomicNumericValue.numericValueOf(text.Substring(offset, (i) - (offset)));
								if(value.isNaN())
								{
									stop = true;
									break;
								}
								m_seconds = value.toDecimal();
								offset = i + 1;
								break;

                            case '.':
								// A dot may not end the text or sit right before S, so "PT1.S"
								// fails while "PT1.5S" reaches the S case with "1.5".
								stop = i == length - 1 || text[i + 1] == 'S';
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
								// Digits only advance the scan, but a digit in the last position
								// stops it with i still below length, so text with no closing
								// designator, such as "P12", fails.
								stop = i == length - 1;
								break;

							default: 
								stop = true;
								break;
						}
						if(stop)
						{
							break;
						}
					}
				}
			}
			
			// Fails unless the scan consumed every character and read at least one designator: "P"
			// alone leaves status at start, and empty or blank text leaves it at -1.
			if(i < length || status < day)
			{
				int code = XPathDataModelException.INVALID_DAYTIME_DURARION;
				string[] strings = new String[1];
				strings[0] = text;
				throw new XPathDataModelException(code, strings, null, null);
			}
		}
		
		/// <summary>
		/// Prints the normalised parts and leaves out those that are zero, so a stored P1DT25H
		/// prints "P2DT1H". When nothing is positive, "T0S" follows the P.
		/// </summary>
		public override System.String ToString()
		{
			int day = Days;
			int hour = Hours;
			int min = Minutes;
			decimal sec = Seconds;
			
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			if(isNegative())
			{
				builder.Append('-');
			}
			builder.Append('P');
			int start = builder.Length;
			if(day > 0)
			{
				builder.Append((System.Convert.ToString(day) + 'D'));
			}
			
			if(hour > 0 || min > 0 || sec > (new decimal(0)))
			{
				builder.Append('T');
				if(hour > 0)
				{
					builder.Append((System.Convert.ToString(hour) + 'H'));
				}
				if(min > 0)
				{
					builder.Append((System.Convert.ToString(min) + 'M'));
				}
				if(sec > (new decimal(0)))
				{
					XSDuration.printSecondPart(Decimal.ToDouble(sec), builder);
				}
			}
			if(start == builder.Length)
			{
				builder.Append("T0S");
			}
			return builder.ToString();
		}
	}
}
