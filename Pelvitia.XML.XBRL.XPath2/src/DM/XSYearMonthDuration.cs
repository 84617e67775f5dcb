/*
 * Represents a year-month duration on top of XSDuration. The text constructor reads an optional
 * minus, P, then years and months into the base fields, and throws INVALID_YEARMONTH_DURARION for
 * any other form. The getters fold every 12 months into a year, and ToString prints the folded
 * values.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
    internal sealed class XSYearMonthDuration : XSDuration
    {
        private const long serialVersionUID = - 7155338235819011563L;
        /// <summary>
        /// Example: a stored 1 year and 14 months reads as Years 1 + 14 / 12 = 2 and Months 14 % 12
        /// = 2, which prints as "P2Y2M".
        /// </summary>
        public override int Years
        {
            get
            {
                return base.Years + base.Months / 12;
            }
        }
        public override int Months
        {
            get
            {
                return base.Months % 12;
            }

        }
        public XSYearMonthDuration(bool isNegative, int years, int months):base(isNegative, years, months)
        {
		}
		
		public XSYearMonthDuration(System.String text)
		{
			
			int start = 1;
			int year = 2;
			int month = 3;
			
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
							
							case 'Y': 
								// 'Y' needs digits before it and no earlier Y or M, and its number
								// must be numeric type 1 to pass the cast to AtomicIntegerValue.
								if(status >= year || offset >= i)
								{
									stop = true;
									break;
								}
								status = year;
								value = AtomicNumericValue.numericValueOf(text.Substring(offset, (i) - (offset)));
								if(value.NumericType != 1)
								{
									stop = true;
									break;
								}
								m_years = ((AtomicIntegerValue) value).toInt();
								offset = i + 1;
								break;
							
							
							// Unlike in the day-time parser, M here means months and is allowed
							// straight after P or Y, as long as digits precede it.
							case 'M': 
								if(status >= month || offset == i)
								{
									stop = true;
									break;
								}
								status = month;
								value = AtomicNumericValue.numericValueOf(text.Substring(offset, (i) - (offset)));
								if(value.NumericType != 1)
								{
									stop = true;
									break;
								}
								m_months = ((AtomicIntegerValue) value).toInt();
								offset = i + 1;
								break;

                            // A dot passes like a digit here, which leaves the number to the
                            // numeric-type check at Y or M.
                            case '.':
                            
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
			
			// At least one Y or M must have been read and every character consumed, so "P", empty
			// text and "P1Y2" all fail.
			if(i < length || status < year)
			{
				int code = XPathDataModelException.INVALID_YEARMONTH_DURARION;
				string[] strings = new String[1];
				strings[0] = text;
				throw new XPathDataModelException(code, strings, null, null);
			}
		}
		
		/// <summary>
		/// Zero parts are left out, and a duration with nothing positive prints "P0M". The sign
		/// comes straight from m_sign.
		/// </summary>
		public override System.String ToString()
		{
			int year = Years;
			int month = Months;
			
			
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			if(m_sign)
			{
				builder.Append('-');
			}
			builder.Append('P');
			int start = builder.Length;
			if(year > 0)
			{
				builder.Append((System.Convert.ToString(year) + 'Y'));
			}
			
			if(month > 0)
			{
				builder.Append((System.Convert.ToString(month) + 'M'));
			}
			if(start == builder.Length)
			{
				builder.Append("0M");
			}
			return builder.ToString();
		}
	}
}
