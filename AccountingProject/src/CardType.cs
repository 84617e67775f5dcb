/*
 * Card categories numbered 0 to 4; All is its own value, not a combination of the others.
 */
using System.Diagnostics.CodeAnalysis;

namespace AccountingProject
{
	[SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Some enums do not need flags.")]
	public enum CardType
	{
		Customer,
		Supplier,
		Employee,
		Personal,
		All
	}
}
