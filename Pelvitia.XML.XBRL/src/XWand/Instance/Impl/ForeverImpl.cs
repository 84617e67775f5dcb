/*
 * Represents the forever period, which carries no dates and equals any non-null period of the
 * forever type.
 */
using System;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public sealed class ForeverImpl : PeriodImpl, Forever
	{

		public override PeriodType PeriodType
		{
			get
			{
				return PeriodType.PERIOD_TYPE_FOREVER;
			}
		}

		public override bool s_equals(Period period)
		{
			return period != null && period.PeriodType == PeriodType.PERIOD_TYPE_FOREVER;
		}
	}
}
