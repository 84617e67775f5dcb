/*
 * Two context kinds with explicit numbers, so reordering the members does not change 0 and 1.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("9468E8E7-BE74-34B6-9F1A-8F4AAF8BB871")]
    public enum XBRLContextType
    {
        CONTEXT_TYPE_NUMERIC                = 0,
        CONTEXT_TYPE_NON_NUMERIC            = 1,
    }
}
