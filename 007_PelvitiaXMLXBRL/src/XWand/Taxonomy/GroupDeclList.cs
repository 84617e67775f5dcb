namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Read-only list of model group declarations.
	/// </summary>
	public interface GroupDeclList
	{
		bool contains(GroupDecl ld);
		GroupDecl get(int index);
		int size();
	}
}
