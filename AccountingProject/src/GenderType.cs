/*
 * None is 0, Male 1, and Female is set explicitly to 3, leaving 2 unnamed.
 */
namespace AccountingProject
{
	public enum GenderType
	{
		None,
		Male,
		Female = 3
	}
}
