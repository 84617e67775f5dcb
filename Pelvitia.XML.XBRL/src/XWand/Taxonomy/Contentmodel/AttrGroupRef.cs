namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A reference to an attribute group.
	/// </summary>
	public interface AttrGroupRef
	{
		AttrGroupDecl AttrGroupDecl {get;set;}
	}
}
