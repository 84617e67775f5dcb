using Pelvitia.XML.XBRL.XWand.Common;

namespace Pelvitia.XML.XBRL.Dimension.Util
{
	/// <summary>
	/// Iterates over the child link models that RelationLinkCache.getLinkModels selects.
	/// </summary>
	public interface LinkModelIterator
	{
		bool hasNext();

		LinkModel next();
	}
}
