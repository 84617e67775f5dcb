/*
 * A read-only view of locators: the count, lookup by position, and a membership test.
 */
namespace Pelvitia.XML.XLink.Dataset
{
	public interface LocatorList
	{
		int Length { get; }
		Locator item(int index);
		bool contains(Locator loc);
	}
}
