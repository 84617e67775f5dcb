namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The fractionDigits facet.
	/// </summary>
	public interface FractionDigits : Facet
	{
	}
}
