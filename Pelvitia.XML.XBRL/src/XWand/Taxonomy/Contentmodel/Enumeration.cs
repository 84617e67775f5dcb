namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The enumeration facet.
	/// </summary>
	public interface Enumeration : Facet
	{
	}
}
