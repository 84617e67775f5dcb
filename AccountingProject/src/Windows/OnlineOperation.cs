/*
 * Transfer direction: Upload is 0 and the default, Download is 1.
 */
namespace AccountingProject.Windows
{
	public enum OnlineOperation
	{
		Upload,
		Download
	}
}
