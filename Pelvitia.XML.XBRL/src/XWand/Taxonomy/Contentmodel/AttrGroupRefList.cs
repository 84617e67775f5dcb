namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of attribute group references.
	/// </summary>
	public interface AttrGroupRefList
	{
		AttrGroupRef get(int index);
		int size();
		bool contains(AttrGroupRef ld);
		/// <summary>The element at the index, as get gives it.</summary>
		AttrGroupRef get_Renamed(int index) => get(index);
		AttrGroupRef this[int index] { get { return get(index); } }
	}
}
