/*
 * A label's text and its language, both held as settable strings.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("E9093AD6-610C-3B2A-B3A2-B648E905F847")]
    public interface Label
    {
        string Value
        {
            get;
            set;
        }
    
        string Language
        {
            get;
            set;
        }
    }
}
