namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Read-only list of attribute group references.
	/// </summary>
	public interface AttrGroupRefList
	{
		AttrGroupRef get(int index);
		int size();
	}
}
