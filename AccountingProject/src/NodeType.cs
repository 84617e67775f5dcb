/*
 * Ten node kinds; Group is 0 and so the default value.
 */
namespace AccountingProject
{
	public enum NodeType
	{
		Group,
		Supplier,
		Customer,
		Employee,
		Personal,
		Account,
		ChequeAccount,
		Product,
		Invoices,
		Purchases
	}
}
