/*
 * Holds a duration period's start and end dates, each kept as a string, a parsed DateTime, or
 * both, where DateTime.MinValue marks a date that is unset or not yet parsed. String getters
 * format lazily from the DateTime, and DateTime getters parse lazily from the string, caching the
 * result under a lock on the instance. Every setter checks that start is not after end, throwing
 * 4182, before storing, and string setters first pass the value through the optional validator as
 * a dateUnion. Equality compares strings when both sides are 10 characters long and falls back to
 * DateTime comparison otherwise.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;
using System;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public sealed class DurationImpl : PeriodImpl, Duration
	{

		private String startDate;
		private String endDate;

		private DateTime m_startDateObj;
		private DateTime m_endDateObj;

		private XBRLValidator m_validator;
		private XBRLDataProperties m_xdProps;


		public DurationImpl(XBRLValidator validator, XBRLDataProperties xdProps)
		{
			m_validator = validator;
			m_xdProps = xdProps;
			m_startDateObj = DateTime.MinValue;
			m_endDateObj = DateTime.MinValue;
		}

		public String StartDate
		{
			get
			{
				lock (this)
				{
					if (startDate == null && m_startDateObj != DateTime.MinValue)
					{
						startDate = Utils.formatToDateTime(m_startDateObj, false);
					}
					return startDate;
				}
			}
			set
			{
				// The validator's result replaces the raw value only when it is non-null and
				// normalization is enabled in the data properties, and the result is interned.
				String normalizedValue = value;
				if (m_validator != null)
				{
					String normalizedValue2 = m_validator.validate(normalizedValue, XBRLValidator.XBRL_INSTANCE_NS_URI, "dateUnion");
					if (normalizedValue2 != null && m_xdProps.NormalizeValueEnabled)
					{
						normalizedValue = String.Intern(normalizedValue2);
					}
				}
				// When both dates are 10 characters, as in 2020-01-31, they are compared as text,
				// and the DateTime cache is cleared so it is reparsed on demand; for yyyy-mm-dd
				// text, text order matches date order. Otherwise, if an end date exists, the value
				// is parsed and compared as a DateTime. With no end date, nothing is checked.
				if (normalizedValue != null && endDate != null && normalizedValue.Length == 10 && endDate.Length == 10)
				{
					check(normalizedValue, endDate);
					startDate = normalizedValue;
					m_startDateObj = DateTime.MinValue;
				}
				else if (normalizedValue != null && EndDateAsDateObject != DateTime.MinValue)
				{
					DateTime date = Utils.parseFromDateTime(normalizedValue);
					DateTime ed = EndDateAsDateObject;
					check(date, ed);
					startDate = normalizedValue;
					m_startDateObj = date;
				}
				else
				{
					startDate = normalizedValue;
					m_startDateObj = DateTime.MinValue;
				}
			}
		}

		public String EndDate
		{
			get
			{
				lock (this)
				{
					if (endDate == null && m_endDateObj != DateTime.MinValue)
					{
						endDate = Utils.formatToDateTime(m_endDateObj, false);
					}
					return endDate;
				}
			}
			set
			{
				String normalizedValue = value;
				if (m_validator != null)
				{
					String normalizedValue2 = m_validator.validate(normalizedValue, XBRLValidator.XBRL_INSTANCE_NS_URI, "dateUnion");
					if (normalizedValue2 != null && m_xdProps.NormalizeValueEnabled)
					{
						normalizedValue = String.Intern(normalizedValue2);
					}
				}
				// Same order of checks as the start setter, but end dates are parsed with the true
				// flag of Utils.parseFromDateTime, as in EndDateAsDateObject.
				if (startDate != null && normalizedValue != null && startDate.Length == 10 && normalizedValue.Length == 10)
				{
					check(startDate, normalizedValue);
					endDate = normalizedValue;
					m_endDateObj = DateTime.MinValue;
				}
				else if (normalizedValue != null && StartDateAsDateObject != DateTime.MinValue)
				{
					DateTime sd = StartDateAsDateObject;
					DateTime date = Utils.parseFromDateTime(normalizedValue, true);
					check(sd, date);
					endDate = normalizedValue;
					m_endDateObj = date;
				}
				else
				{
					endDate = normalizedValue;
					m_endDateObj = DateTime.MinValue;
				}
			}
		}

		public override PeriodType PeriodType
		{
			get
			{
				return PeriodType.PERIOD_TYPE_DURATION;
			}
		}

		public DateTime StartDateAsDateObject
		{
			get
			{
				lock (this)
				{
					if (m_startDateObj == DateTime.MinValue && startDate != null)
					{
						m_startDateObj = Utils.parseFromDateTime(startDate);
					}
					return m_startDateObj;
				}
			}
			// Setting a DateTime clears the stored string, so StartDate later formats it from this
			// value. MinValue clears the date and skips the check.
			set
			{
				DateTime date = value;
				if (date != DateTime.MinValue && EndDateAsDateObject != DateTime.MinValue)
				{
					check(date, EndDateAsDateObject);
				}
				startDate = null;
				m_startDateObj = date;
			}
		}

		public DateTime EndDateAsDateObject
		{
			get
			{
				lock (this)
				{
					if (m_endDateObj == DateTime.MinValue && endDate != null)
					{
						m_endDateObj = Utils.parseFromDateTime(endDate, true);
					}
					return m_endDateObj;
				}
			}
			set
			{
				DateTime date = value;
				if (date != DateTime.MinValue && StartDateAsDateObject != DateTime.MinValue)
				{
					check(StartDateAsDateObject, date);
				}
				endDate = null;
				m_endDateObj = date;
			}
		}


		/// <summary>
		/// Assumes any period reporting the duration type is a DurationImpl. Start dates are
		/// compared first, and a mismatch returns false before end dates are read. Mixed forms,
		/// such as a 10-character string on one side and a longer one on the other, are compared
		/// through the parsed DateTime values.
		/// </summary>
		public override bool s_equals(Period period)
		{
			if (period == null || period.PeriodType != PeriodType.PERIOD_TYPE_DURATION)
			{
				return false;
			}
			DurationImpl duration = (DurationImpl) period;

			bool isEqual;
			if (duration.startDate != null && startDate != null && duration.startDate.Length == 10 && startDate.Length == 10)
			{
				isEqual = duration.startDate.Equals(startDate);
			}
			else
			{
				DateTime date1 = duration.StartDateAsDateObject;
				DateTime date2 = this.StartDateAsDateObject;
				isEqual = s_equals(ref date1, ref date2);
			}
			if (!isEqual)
			{
				return false;
			}

			bool isEqual2;
			if (duration.endDate != null && endDate != null && duration.endDate.Length == 10 && endDate.Length == 10)
			{
				isEqual2 = duration.endDate.Equals(endDate);
			}
			else
			{
				DateTime date1 = duration.EndDateAsDateObject;
				DateTime date2 = this.EndDateAsDateObject;
				isEqual2 = s_equals(ref date1, ref date2);
			}
			if (!isEqual2)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Both check overloads skip the test when either side is unset, and report the offending
		/// pair as strings with error 4182.
		/// </summary>
		private void check(DateTime sd, DateTime ed)
		{
			if (sd != DateTime.MinValue && ed != DateTime.MinValue)
			{
				if (sd > ed)
				{
					String[] args = new String[]{Utils.formatToDateTime(sd, false), Utils.formatToDateTime(ed, false)};
					throw new XBRLDataException(4182, args, null);
				}
			}
		}
		private void check(String sd, String ed)
		{
			if (sd != null && ed != null)
			{
				if (sd.CompareTo(ed) > 0)
				{
					String[] args = new String[]{sd, ed};
					throw new XBRLDataException(4182, args, null);
				}
			}
		}
	}
}
