namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The maxLength facet.
	/// </summary>
	public interface MaxLength : Facet
	{
	}
}
