/*
 * Four component values, numbered 0 to 3 in declaration order.
 */
namespace AccountingProject
{
	public enum OfficeComponent
	{
		Word,
		Excel,
		PowerPoint,
		Outlook
	}
}
