/*
 * Undefined is -1, so Ok is 0 and is what an unset value holds.
 */
namespace AccountingProject
{
	public enum KpiStatus
	{
		Undefined = -1,
		Ok,
		Warning,
		Error
	}
}
