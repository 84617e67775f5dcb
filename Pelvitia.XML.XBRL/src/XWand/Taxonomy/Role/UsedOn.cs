namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// A link:usedOn element of a role or arcrole type.
	/// </summary>
	public interface UsedOn
	{
		string LocalName {get;}
		string NamespaceURI {get;}
		void setValue(string namespaceURI, string localName);
		string Value {get;set;}
	}
}
