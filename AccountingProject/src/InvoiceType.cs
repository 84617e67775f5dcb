/*
 * Invoice categories numbered 0 to 4; Quote follows All, so All is not last.
 */
namespace AccountingProject
{
	public enum InvoiceType
	{
		Open,
		Closed,
		Credit,
		All,
		Quote
	}
}
