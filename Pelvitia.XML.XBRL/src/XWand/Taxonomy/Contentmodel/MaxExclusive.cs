namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The maxExclusive facet.
	/// </summary>
	public interface MaxExclusive : Facet
	{
	}
}
