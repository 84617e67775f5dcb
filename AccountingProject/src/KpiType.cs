/*
 * Nine measure kinds, numbered 0 to 8 in declaration order.
 */
namespace AccountingProject
{
	public enum KpiType
	{
		AccountBalance,
		CustomerOutstanding,
		SupplierOutstanding,
		YTDSalary,
		CardExpenses,
		CardDeposits,
		YTDItemSales,
		InvoiceDueDate,
		PurchaseDueDate
	}
}
