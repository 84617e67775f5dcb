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
		/// <summary>The element at the index, as get gives it.</summary>
		GroupDecl get_Renamed(int index) => get(index);
		GroupDecl this[int index] { get { return get(index); } }
	}
}
