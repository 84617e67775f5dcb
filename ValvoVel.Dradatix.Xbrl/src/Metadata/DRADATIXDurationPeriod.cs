using System;
namespace ValvoVel.Dradatix.Xbrl.Metadata
{

	/// <summary>
	/// DRADATIXDurationPeriod represents the instance requirement of a duration period - from one point in time to another in the future. As such it has a start and end time.
	/// </summary>
	public interface DRADATIXDurationPeriod : DRADATIXPeriod
	{
		/// <summary>
		/// The string form and the DateTime form read the same stored bound.
		/// </summary>
		string DurationStart {get;}
		DateTime DurationStartAsDateObject{get;}
		string DurationEnd {get;}
		DateTime DurationEndAsDateObject{get;}
	}
}
