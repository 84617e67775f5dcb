/*
 * Employment kinds; None is 0, so the default value means none set.
 */
namespace AccountingProject
{
	public enum EmploymentType
	{
		None,
		FullTime,
		PartTime,
		Casual,
		Temporary
	}
}
