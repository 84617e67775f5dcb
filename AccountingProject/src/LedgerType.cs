/*
 * All is 0 and the two-letter codes take 1 to 11 in order.
 */
using System.Diagnostics.CodeAnalysis;

namespace AccountingProject
{
	[SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Some enums do not need flags.")]
	public enum LedgerType
	{
		All,
		RT,
		IV,
		CN,
		GL,
		CR,
		PM,
		PO,
		RM,
		SM,
		PR,
		TR,
		/// <summary>
		/// Alias with All's value 0, so both names compare equal.
		/// </summary>
		ALL = All
	}
}
