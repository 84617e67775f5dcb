/*
 * Lists six banks as plain enum values numbered 0 to 5 by declaration order, not combinable flags.
 */
using System.Diagnostics.CodeAnalysis;

namespace AccountingProject
{
	[SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Some enums do not need flags.")]
	public enum BankName
	{
		ANZ,
		Bankwest,
		NAB,
		CBA,
		Westpac,
		StGeorge
	}
}
