namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// DRADATIXPeriod represents the instance requirement to specify a period - or time in which the fact described by the instance applies. More specifically, this provides the base type of the period for the XBRL context which represent the period, entity, scenario and segment applicable to the fact.<br/>
    /// <para>It has the following three subtypes:</para>
   	/// <br/>
   	/// <ul>
   	/// <li>DRADATIXInstantPeriod - an instant in time</li>
   	/// <li>DRADATIXDurationPeriod - starts at one instant in time and ends at another in the future; and</li>
   	/// <li>DRADATIXForeverPeriod - the fact is forever valid</li>
   	/// </ul>
   	///       
	/// </summary>
	public interface DRADATIXPeriod{
		/// <summary>
		/// Lets callers pick the subtype without type tests: INSTANT, DURATION or FOREVER.
		/// </summary>
		DRADATIXPeriod_PeriodType PeriodType {get;}
	}

    /// <summary>
    /// Adding a value here also requires a matching DRADATIXPeriod subtype and a factory method in
    /// DRADATIXDocument.
    /// </summary>
    public enum DRADATIXPeriod_PeriodType{INSTANT, DURATION, FOREVER};
}
