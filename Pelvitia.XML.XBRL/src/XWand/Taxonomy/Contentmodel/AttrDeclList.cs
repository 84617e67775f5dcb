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
		/// <summary>The element at the index, as get gives it.</summary>
		AttrDecl get_Renamed(int index) => get(index);
		AttrDecl this[int index] { get { return get(index); } }
	}
}
