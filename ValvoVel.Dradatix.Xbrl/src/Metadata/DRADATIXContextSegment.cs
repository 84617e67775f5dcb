using System.Collections.Generic;
using System.Xml;
namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// DRADATIXContextSegment represents the segment of a context, consisting of its dimension domains.
	/// </summary>
	public interface DRADATIXContextSegment
	{
		/// <summary>
		/// DimensionDomains is the typed view of the segment, and Segment is its XML form.
		/// </summary>
		IList<DRADATIXDimensionDomain> DimensionDomains {get;}
		XmlDocumentFragment Segment {get;}
	}
}
