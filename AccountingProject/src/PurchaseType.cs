/*
 * Purchase categories numbered 0 to 3, with All as the last value.
 */
namespace AccountingProject
{
	public enum PurchaseType
	{
		Open,
		Closed,
		Credit,
		All
	}
}
