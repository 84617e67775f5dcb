/*
 * Separates a plain measure (0) from an Operator-built compound (1). Zero is the default value.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("0E03134A-E4ED-3896-89AC-25E8DD5EA17B")]
    public enum XBRLUnitType
    {
        UNIT_TYPE_MEASURE                   = 0,
        UNIT_TYPE_OPERATOR                  = 1,
    }
}
