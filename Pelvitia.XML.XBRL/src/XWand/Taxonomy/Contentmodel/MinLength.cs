namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// The minLength facet.
	/// </summary>
	public interface MinLength : Facet
	{
	}
}
