namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// DRADATIXDimensionDomain represents a dimension together with its domain.
	/// </summary>
	public interface DRADATIXDimensionDomain
	{
		/// <summary>
		/// A dimension is always paired with a single domain.
		/// </summary>
		string Dimension {get;}
		string Domain {get;}
	}
}
