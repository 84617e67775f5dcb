namespace Pelvitia.XML.XBRL.LRR
{
	/// <summary>
	/// A requirement entry of a registered role or arcrole.
	/// </summary>
	public interface LRRRequirement : LRRDocumentationTypeData
	{
	}
}
