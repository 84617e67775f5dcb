namespace Pelvitia.XML.XBRL.LRR
{
	/// <summary>
	/// A definition entry of a registered role or arcrole.
	/// </summary>
	public interface LRRDefinition : LRRDocumentationTypeData
	{
	}
}
