/*
 * Base for every unit, where UnitType separates a plain measure from an Operator compound.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("C31F075F-A3D7-36C7-95D1-15632BD6324D")]
    public interface Unit
    {
        XBRLUnitType UnitType
        {
            get;
        }
    }
}
