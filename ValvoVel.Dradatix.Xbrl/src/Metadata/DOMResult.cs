/*
 * Pairs an XmlDocument with a system identifier string as a Result; the constructor sets both, and
 * either can be replaced later through its public setter.
 */
using System.Xml;
namespace ValvoVel.Dradatix.Xbrl.Metadata
{
    public class DOMResult: Result
    {
        public DOMResult(XmlDocument doc,string sysId)
        {
            Document = doc;
            SystemId = sysId;
        }

        public XmlDocument Document
        {
            get; set;
        }

        public string SystemId
        {
            get; set;
        }
    }
}
