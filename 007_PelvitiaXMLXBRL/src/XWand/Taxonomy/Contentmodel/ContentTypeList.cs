namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of complex type definitions.
	/// </summary>
	public interface ContentTypeList
	{
		bool contains(ContentType ld);
		ContentType get(int index);
		int size();
	}
}
