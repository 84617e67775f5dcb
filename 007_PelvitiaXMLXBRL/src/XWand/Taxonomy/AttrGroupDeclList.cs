namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Read-only list of attribute group declarations.
	/// </summary>
	public interface AttrGroupDeclList
	{
		bool contains(AttrGroupDecl ld);
		AttrGroupDecl @get(int index);
		int size();
	}
}
