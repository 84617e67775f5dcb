/*
 * Repeat cycles; None is 0, so an unset field defaults to no cycle.
 */
namespace AccountingProject
{
	public enum CycleType
	{
		None,
		Weekly,
		Fortnightly,
		Monthly
	}
}
