/*
 * Separates numeric (0) from non-numeric (1) values. A default field reads as numeric.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("09DCEFE2-2D98-34AA-A833-C68E55ED583D")]
    public enum XBRLValueType
    {
        VALUE_TYPE_NUMERIC                  = 0,
        VALUE_TYPE_NON_NUMERIC              = 1,
    }
}
