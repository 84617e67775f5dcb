/*
 * Receive aliases Payment, both 0, so the two cannot be told apart.
 */
namespace AccountingProject
{
	public enum PayType
	{
		Payment,
		PaySupplier,
		ApplyCredit,
		Receive = Payment
	}
}
