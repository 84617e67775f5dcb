/*
 * Holds an instant period's date in two forms, a string and a DateTime, and treats one form as
 * current at a time. Each setter clears the other form, and each getter fills its own form lazily
 * from the other while locking on the instance. DateTime.MinValue marks "no DateTime yet".
 * Equality compares the raw strings when both are ten characters long and otherwise compares the
 * DateTime forms.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Taxonomy;


namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	[Serializable()]
	public sealed class InstantImpl:PeriodImpl, Instant
	{

		String date;
		System.DateTime m_dateObj;
		XBRLValidator m_validator;
		XBRLDataProperties m_xdProps;


		public String Date
		{
			get
			{
				lock (this)
				{
					// Formats from the DateTime only when no string is held; if the DateTime is
					// still MinValue there is nothing to format, so the getter returns null.
					if (date == null && m_dateObj != System.DateTime.MinValue)
					{
						date = Utils.formatToDateTime(m_dateObj, false);
					}
				}
				return date;
			}
			set
			{
				String date1 = value;
				if (m_validator != null)
				{
					String normDate = m_validator.validate(date1, XBRLValidator.XBRL_INSTANCE_NS_URI, "dateUnion");
					// The validator's normalized form replaces the input only when normalization
					// is enabled in the data properties; otherwise the value is stored as given.
					if (normDate != null && m_xdProps.NormalizeValueEnabled)
					{
						date1 = String.Intern(normDate);
					}
				}
				date = date1;
				// Resetting the DateTime makes the next DateAsDateObject read parse this new
				// string instead of returning a stale value.
				m_dateObj = System.DateTime.MinValue;
			}
		}
		public override PeriodType PeriodType
		{
			get
			{
				return PeriodType.PERIOD_TYPE_INSTANT;
			}
		}
		public System.DateTime DateAsDateObject
		{
			get
			{
				lock (this)
				{
					if (m_dateObj == System.DateTime.MinValue && date != null)
					{
						m_dateObj = Utils.parseFromDateTime(date, true);
					}
				}
				return m_dateObj;
			}
			set
			{
				System.DateTime d = value;
				date = null;
				m_dateObj = d;
			}
		}

		public InstantImpl(XBRLValidator validator, XBRLDataProperties xdProps)
		{
			m_validator = validator;
			m_xdProps = xdProps;
			m_dateObj = System.DateTime.MinValue;
		}

		public override bool s_equals(Period period)
		{
			if (period == null || period.PeriodType != PeriodType.PERIOD_TYPE_INSTANT)
			{
				return false;
			}
			InstantImpl o1 = (InstantImpl)period;
			bool equals_renamed;
			if (o1.date != null && date != null && o1.date.Length == 10 && date.Length == 10)
			{
				equals_renamed = o1.date.Equals(date);
			}
			else
			{
				System.DateTime d1 = o1.DateAsDateObject;
				System.DateTime d2 = DateAsDateObject;
				equals_renamed = s_equals(ref d1, ref d2);
			}
			return equals_renamed;
		}

	}
}
