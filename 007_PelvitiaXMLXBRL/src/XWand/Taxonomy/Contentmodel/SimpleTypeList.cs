namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of simple type definitions.
	/// </summary>
	public interface SimpleTypeList
	{
		bool contains(SimpleType ld);
		SimpleType get(int index);
		int size();
	}
}
