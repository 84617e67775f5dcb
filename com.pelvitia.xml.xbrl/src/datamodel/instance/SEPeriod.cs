/*
 * Describes a period by a start date and an end date, both kept as plain strings. PeriodType is
 * redeclared with new, which hides the inherited getter.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("C82146EA-8513-3561-AA6A-5F14C5AD436A")]
    public interface SEPeriod : Period
    {
        string StartDate
        {
            get;
            set;
        }
    
        string EndDate
        {
            get;
            set;
        }

        new XBRLPeriodType PeriodType
        {
            get;
        }
    }
}
