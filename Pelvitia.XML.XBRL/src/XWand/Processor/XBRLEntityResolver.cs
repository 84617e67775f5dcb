namespace Pelvitia.XML.XBRL.XWand.Processor
{
	using Pelvitia.XML.XBRL.Jaxp.Transform;

	/// <summary>
	/// Maps the documents the processor reads and writes to their sources and results. A null
	/// answer lets the processor use the system id itself.
	/// </summary>
	public interface XBRLEntityResolver
	{
		Source resolveInputEntity(string namespace_Renamed, string sysId);
		Result resolveOutputEntity(string namespace_Renamed, string sysId);
	}
}
