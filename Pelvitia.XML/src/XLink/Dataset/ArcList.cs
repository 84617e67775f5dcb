/*
 * Exposes how many arcs a link holds and each arc by index.
 */
namespace Pelvitia.XML.XLink.Dataset
{
	public interface ArcList
	{
		int Length { get; }
		Arc item(int index);
	}
}
