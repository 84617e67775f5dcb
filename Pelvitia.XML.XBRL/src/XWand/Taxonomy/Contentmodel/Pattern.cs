namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The pattern facet.
	/// </summary>
	public interface Pattern : Facet
	{
	}
}
