/*
 * Groups contexts by period through the base class's comparator grouping: PeriodComparator orders
 * contexts by the ordinal order of their period labels, so contexts with equal labels share one
 * group, and getLabel gives that group the same label.
 */
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	using Context = Pelvitia.XML.XBRL.XWand.Instance.Context;

	/// <summary>
	/// Groups contexts by their period: the instant date, the start and end dates, "forever",
	/// or "no period".
	/// </summary>
	public class PeriodContextSetListCreator : ComparatorContextSetListCreator
	{
		private static IComparer COMPARATOR = new PeriodComparator();

		public PeriodContextSetListCreator() : base(COMPARATOR)
		{
		}

		protected override string getLabel(Context c)
		{
			return periodLabel(c.Period);
		}

		private static string periodLabel(Period p)
		{
			if (p is Instant)
			{
				return ((Instant)p).Date;
			}
			if (p is Duration)
			{
				return ((Duration)p).StartDate + " - " + ((Duration)p).EndDate;
			}
			if (p is Forever)
			{
				return "forever";
			}
			// A null period fails every type test and also lands here.
			return "no period";
		}

		private class PeriodComparator : IComparer
		{
			public int Compare(object arg0, object arg1)
			{
				// Two Forever periods both give "forever", so they compare equal and fall in one
				// group.
				return string.CompareOrdinal(
					periodLabel(((Context)arg0).Period), periodLabel(((Context)arg1).Period));
			}
		}
	}
}
