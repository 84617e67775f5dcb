/*
 * A schema import given as a namespace plus the location to load it from, both settable strings.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("2C47D837-7E0A-3DA8-8A15-61AB2BD13674")]
    public interface SchemaImport
    {
        string Namespace
        {
            get;
            set;
        }
    
        string SchemaLocation
        {
            get;
            set;
        }
    }
}
