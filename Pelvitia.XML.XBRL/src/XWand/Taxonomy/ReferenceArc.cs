namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// An arc of a reference link.
	/// </summary>
	public interface ReferenceArc : Arc
	{
	}
}
