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
		/// <summary>The element at the index, as get gives it.</summary>
		ElementDecl get_Renamed(int index) => get(index);
		ElementDecl this[int index] { get { return get(index); } }
	}
}
