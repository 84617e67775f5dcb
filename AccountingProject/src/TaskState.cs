/*
 * Task states numbered 0 to 2; NONE shares New's value 0, so both are identical.
 */
using System.Diagnostics.CodeAnalysis;

namespace AccountingProject
{
	[SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Some enums do not need flags.")]
	public enum TaskState
	{
		New,
		Open,
		Closed,
		NONE = New
	}
}
