namespace ValvoVel.Dradatix.Xbrl.Metadata
{

	/// <summary>
	/// This interface is used for user-defined attributes attached to an DRADATIXElement. They can be accessed through the element's UserDefinedAttributes property, which returns a list of these objects. Each object has a namespace URI, name and value.
	/// </summary>
	public interface DRADATIXUserDefinedAttribute
	{
		/// <summary>
		/// The namespace URI and name together identify the attribute, as used by
		/// GetUserDefinedAttributeValue.
		/// </summary>
		string Name{get;}
		string NamespaceURI{get;}
		string Value{get;}
	}
}
