namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The length facet.
	/// </summary>
	public interface Length : Facet
	{
	}
}
