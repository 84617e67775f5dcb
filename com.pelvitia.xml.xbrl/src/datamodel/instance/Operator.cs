/*
 * Declares a unit composed from two other units, First and Second, joined by a named operation, so
 * compound units can nest as a small tree of Unit values.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("CFE5BFA1-B5B8-3F87-ACE5-C72D49B47443")]
    public interface Operator : Unit
    {
        string Name
        {
            get;
            set;
        }
    
        Unit First
        {
            get;
            set;
        }
    
        Unit Second
        {
            get;
            set;
        }
        
        XBRLUnitType UnitType
        {
            get;
        }
    }
}
