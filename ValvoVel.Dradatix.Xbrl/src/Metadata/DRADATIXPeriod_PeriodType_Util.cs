/*
 * Turns a DRADATIXPeriod_PeriodType value into its enum member name in lower case.
 */
using System;
using ValvoVel.Dradatix.Xbrl.Metadata;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	public abstract class DRADATIXPeriod_PeriodType_Util
	{

		public static String PeriodTypeToString(DRADATIXPeriod_PeriodType periodType)
		{
			return periodType.ToString().ToLower();
		}
	}
} // end of namespace valvovel.dradatix.xbrl.metadata
