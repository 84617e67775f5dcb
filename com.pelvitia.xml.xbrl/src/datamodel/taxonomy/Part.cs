/*
 * One piece of a Reference, named by namespace URI and local name, with its text in Value, all as
 * free strings.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("86618D2E-DBD4-3215-BE2D-514CFD251FFA")]
    public interface Part
    {
        string NamespaceURI
        {
            get;
            set;
        }
    
        string LocalName
        {
            get;
            set;
        }
    
        string Value
        {
            get;
            set;
        }
    }
}
