/*
 * Two register directions: Spend is 0 and the default, Receive is 1.
 */
namespace AccountingProject
{
	public enum RegisterType
	{
		Spend,
		Receive
	}
}
