namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Read-only list of element declarations.
	/// </summary>
	public interface ElementDeclList
	{
		bool contains(ElementDecl ld);
		ElementDecl get(int index);
		int size();
	}
}
