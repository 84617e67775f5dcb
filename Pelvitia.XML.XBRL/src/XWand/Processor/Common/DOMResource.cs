using System.Xml;

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
    /// <summary>
    /// XBRL resource class. Class that combines document with identifier.
    /// </summary>
    /// <remarks>
    /// Public identifier is optional and instance with null value reference may return.
    /// </remarks>
    public sealed class DOMResource
    {
        /// <summary>
        /// Return XML document.
        /// </summary>
        /// <value>
        /// <blockquote>
        /// Object expressing XML document.
        /// </blockquote>
        /// </value>

        public XmlDocument Document
        {
            get { return doc; }
            set { doc = value; }
        }
        private XmlDocument doc;

        /// <summary>
        /// Return public identifier.
        /// </summary>
        /// <value>
        /// <blockquote>
        /// Public identifier corresponding to XML document. null: undefined.
        /// </blockquote>
        /// </value>

        public string PublicId
        {
            get { return pubId; }
            set { pubId = value; }
        }
        private string pubId;

        /// <summary>
        /// Return system identifier.
        /// </summary>
        /// <value>
        /// <blockquote>
        /// System identifier corresponding to XML document. null: undefined.
        /// </blockquote>
        /// </value>

        public string SystemId
        {
            get { return sysId; }
            set { sysId = value; }
        }
        private string sysId;

        /// <summary>
        /// Constructs an instance of this class.
        /// </summary>

        public DOMResource()
        {
        }

        /// <summary>
        /// Construct an instance of this class to hold the set XML document.
        /// </summary>
        /// <param name="doc">Set XML document.
        /// </param>
        /// <param name="pubId">Public identifier corresponding to set XML document.
        /// </param>
        /// <param name="sysId">System identifier corresponding to set XML document.
        /// </param>

        public DOMResource(XmlDocument doc, string pubId, string sysId)
        {
            // The document is stored by reference, so changes made by the caller afterwards show
            // through.
            this.doc = doc;
            this.pubId = pubId;
            this.sysId = sysId;
        }
    }
}
