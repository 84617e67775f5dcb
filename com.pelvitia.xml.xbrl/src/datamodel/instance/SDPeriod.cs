/*
 * Describes a period by a start date and a duration, both kept as plain strings. PeriodType is
 * redeclared with new, which hides the inherited getter.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("665D6FE5-D575-3050-A540-A3D208DF97D7")]
    public interface SDPeriod : Period
    {
        string StartDate
        {
            get;
            set;
        }
    
        string Duration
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
