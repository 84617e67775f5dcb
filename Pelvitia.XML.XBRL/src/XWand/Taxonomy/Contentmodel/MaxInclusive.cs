namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The maxInclusive facet.
	/// </summary>
	public interface MaxInclusive : Facet
	{
	}
}
