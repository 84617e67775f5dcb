namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The whiteSpace facet.
	/// </summary>
	public interface WhiteSpace : Facet
	{
	}
}
