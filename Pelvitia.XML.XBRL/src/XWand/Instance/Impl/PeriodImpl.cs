/*
 * Base for period kinds, with a shared DateTime equality helper under which two MinValue dates are
 * equal.
 */
using System;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public abstract class PeriodImpl : Period
	{

		public abstract PeriodType PeriodType {get;}

		public abstract bool s_equals(Period period);

		protected internal bool s_equals(ref DateTime date1, ref DateTime date2)
		{
			if (date1 == date2)
			{
				return true;
			}
			return date1.Equals(date2);
		}
	}
}
