namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// DRADATIXMeasure represents a measure of a unit, identified by its namespace URI and local name.
	/// </summary>
	public interface DRADATIXMeasure
	{
		/// <summary>
		/// The namespace URI and local name together identify the measure.
		/// </summary>
		string LocalName {get;}
		string NamespaceURI {get;}
	}
}
