/*
 * Describes a reporting entity by identifier and scheme strings. Its Segment property can be
 * assigned directly, and createSegment also returns a Segment.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("5537AF2B-BB2F-3085-8967-4E30C738DDE7")]
    public interface XBRLEntity
    {
        string Identifier
        {
            get;
            set;
        }
    
        string Scheme
        {
            get;
            set;
        }
    
        Segment Segment
        {
            get;
            set;
        }
    
        Segment createSegment();
    }
}
