/*
 * Enumerates period shapes: instant, forever and three two-part forms. PERIOD_TYPE_EMPTY is 0, so
 * a default-initialised field of this type reads as empty rather than as any real period.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("FC16573B-637E-3FD5-A8E0-14DA35FC4D27")]
    public enum XBRLPeriodType
    {
        PERIOD_TYPE_EMPTY               = 0,
        PERIOD_TYPE_INSTANT             = 1,
        PERIOD_TYPE_FOREVER             = 2,
        PERIOD_TYPE_START_END           = 3,
        PERIOD_TYPE_START_DURATION      = 4,
        PERIOD_TYPE_DURATION_END        = 5,
    }
}
