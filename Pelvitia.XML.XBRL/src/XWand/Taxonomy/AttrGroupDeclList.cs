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
		/// <summary>The element at the index, as get gives it.</summary>
		AttrGroupDecl get_Renamed(int index) => get(index);
		AttrGroupDecl this[int index] { get { return get(index); } }
	}
}
