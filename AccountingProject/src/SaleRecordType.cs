/*
 * Three record kinds: Invoice 0, Purchase 1, Quote 2, by declaration order.
 */
namespace AccountingProject
{
	public enum SaleRecordType
	{
		Invoice,
		Purchase,
		Quote
	}
}
