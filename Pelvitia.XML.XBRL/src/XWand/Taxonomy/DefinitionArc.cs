namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// An arc of a definition link.
	/// </summary>
	public interface DefinitionArc : Arc
	{
	}
}
