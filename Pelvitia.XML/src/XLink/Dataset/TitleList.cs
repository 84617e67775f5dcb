/*
 * A read-only view of titles, given by count and index.
 */
namespace Pelvitia.XML.XLink.Dataset
{
	public interface TitleList
	{
		int Length { get; }
		Title item(int index);
	}
}
