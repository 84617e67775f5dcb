using System.Xml;
using ValvoVel.Dradatix.Xbrl.Document;
namespace ValvoVel.Dradatix.Xbrl.Metadata
{

	/// <summary>
	/// DRADATIXContext represents a context commonly found in an XBRL instance. A context tells you about a single fact - including its period and entity. A context can also have an associated segment containing one or more dimensions and a scenario.
	/// </summary>
	public interface DRADATIXContext
	{
		#region Properties
		/// <summary>
		/// Segment and Scenario can be set; id, entity and period are fixed once the context
		/// exists.
		/// </summary>
		DRADATIXContextSegment Segment {get; set;}
		XmlDocumentFragment Scenario {get; set;}
		#endregion
		#region Get Only Properties
		/// <summary>
		/// The id is the key used by the document's ContextsMap and ElementsByContextId.
		/// </summary>
		string Id {get;}
		string EntityIdentifier {get;}
		string EntityScheme {get;}
		DRADATIXPeriod Period {get;}
		#endregion
	}
}
