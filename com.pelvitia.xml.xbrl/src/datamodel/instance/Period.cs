/*
 * Common base for period kinds, where PeriodType reports which XBRLPeriodType shape a concrete
 * period has.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("8A52C056-2EE0-3DC5-ADD7-D84AC6E5D2F0")]
    public interface Period
    {
        XBRLPeriodType PeriodType
        {
            get;
        }
    }
}
