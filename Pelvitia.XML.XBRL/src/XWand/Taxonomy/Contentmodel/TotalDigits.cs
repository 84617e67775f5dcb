namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The totalDigits facet.
	/// </summary>
	public interface TotalDigits : Facet
	{
	}
}
