/*
 * Holds a value's specified text as a string, with ValueType telling numeric from non-numeric.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("08134213-ED44-3249-93EC-4767F022FDF7")]
    public interface Value
    {
        string Specified
        {
            get;
            set;
        }
    
        XBRLValueType ValueType
        {
            get;
        }
    }
}
