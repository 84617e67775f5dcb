/*
 * Wraps an XmlNode, with an optional system identifier, as a Source that callers fill through a
 * constructor or the settable properties.
 */
using System.Xml;
using ValvoVel.Dradatix.Xbrl.Metadata;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
    public class DOMSource : Source
    {
        /// <summary>
        /// Node and SystemId stay null until assigned.
        /// </summary>
        public DOMSource()
        {
        }

        public DOMSource(XmlNode node)
        {
            Node = node;
        }

        public DOMSource(XmlNode node, string systemId)
        {
            Node = node;
            SystemId = systemId;
        }

        public XmlNode Node { get; set; }

        public string SystemId { get; set; }
    }
}
