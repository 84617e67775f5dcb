namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// An arc of a label link.
	/// </summary>
	public interface LabelArc : Arc
	{
	}
}
