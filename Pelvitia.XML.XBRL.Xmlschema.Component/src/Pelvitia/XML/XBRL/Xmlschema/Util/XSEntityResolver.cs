namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
	using InputSource = Pelvitia.XML.XBRL.Sax.InputSource;

	/// <summary>
	/// An entity resolver that is also told the namespace of the schema being imported, so it can
	/// find a schema from its namespace when there is no schemaLocation.
	/// </summary>
	public interface XSEntityResolver
	{
		InputSource resolveEntity(string publicId, string systemId, string namespaceURI);
	}
}
