namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

	/// <summary>
	/// Operations on an attribute declaration that only the data model uses.
	/// </summary>
	public interface AttrDeclInt : AttrDecl
	{
		string validate(string str, Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap nsPrefixMap);
	}
}
