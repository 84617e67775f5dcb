using System;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// DRADATIXInstantPeriod is an DRADATIXPeriod that represents the instance requirement of an instant period (i.e. is a certain point in time). As such it has a single instant (datetime) associated with it.
	/// </summary>
	public interface DRADATIXInstantPeriod : DRADATIXPeriod
	{
		/// <summary>
		/// The string form and the DateTime form read the same instant.
		/// </summary>
		string Instant{get;}
		DateTime InstantAsDateObject {get;}
	}
}
