namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// The label extended link of a linkbase.
	/// </summary>
	public interface LabelLink : ResourceLink
	{
	}
}
