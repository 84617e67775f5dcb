namespace Pelvitia.XML.XBRL.LRR
{
	/// <summary>
	/// A validation entry of a registered role or arcrole.
	/// </summary>
	public interface LRRValidation : LRRDocumentationTypeData
	{
	}
}
