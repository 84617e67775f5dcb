namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The minInclusive facet.
	/// </summary>
	public interface MinInclusive : Facet
	{
	}
}
