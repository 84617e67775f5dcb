namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// A part (one child element) of a reference resource.
	/// </summary>
	public interface Part
	{
		string LocalName {get;}
		string NamespaceURI {get;}
		void setName(string namespaceURI, string localName);
		string Value {get;set;}
	}
}
