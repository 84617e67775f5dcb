using System;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// DRADATIXForeverPeriod is an DRADATIXPeriod that represents a fact that is forever valid. It has no dates.
	/// </summary>
	public interface DRADATIXForeverPeriod : DRADATIXPeriod
	{
	}
}
