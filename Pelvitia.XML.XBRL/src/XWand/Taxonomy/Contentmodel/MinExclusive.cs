namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The minExclusive facet.
	/// </summary>
	public interface MinExclusive : Facet
	{
	}
}
