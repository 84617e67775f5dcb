namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// An arc of a presentation link.
	/// </summary>
	public interface PresentationArc : Arc
	{
		string PreferredLabel {get;set;}
	}
}
