namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of attribute declarations.
	/// </summary>
	public interface AttrDeclList
	{
		bool contains(AttrDecl ld);
		AttrDecl get(int index);
		int size();
	}
}
