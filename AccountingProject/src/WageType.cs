/*
 * Wage bases as plain values, not flags; None is 0, so an unset value means none.
 */
using System.Diagnostics.CodeAnalysis;

namespace AccountingProject
{
	[SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Some enums do not need flags.")]
	public enum WageType
	{
		None,
		Yearly,
		Weekly,
		Daily,
		Hourly
	}
}
