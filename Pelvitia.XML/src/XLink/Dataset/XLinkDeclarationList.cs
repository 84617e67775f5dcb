/*
 * A read-only list of links indexed by position, with Length giving the count.
 */
namespace Pelvitia.XML.XLink.Dataset
{
	public interface XLinkDeclarationList
	{
		int Length { get; }
		XLinkDeclaration item(int index);
	}
}
