/*
 * An indexed list of Parts with a Language. Parts are read by index alongside PartCount, added
 * with addPart or placed relative to an existing part with insertPart, and tested or dropped with
 * containsPart and removePart.
 */
namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("472683BE-3C79-3D61-830E-62A6F3E16232")]
    public interface Reference
    {
        int PartCount
        {
            get;
        }
    
        string Language
        {
            get;
            set;
        }
    
        Part getPart(int index);
        
        void addPart(Part part);
        
        void insertPart(Part part, Part partRef);
        
        bool removePart(Part part);
        
        bool containsPart(Part part);
        
        /// <summary>
        /// createPart returns a new Part. Adding it to this reference is a separate addPart or
        /// insertPart call.
        /// </summary>
        Part createPart();
    }
}
