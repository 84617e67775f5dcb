using System;
using System.IO;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
    /// <summary>
    /// <para>Acts as a holder for an XML StreamSource, i.e. a combination of InputStream or Reader,
    /// SystemId or PublicId.</para>
    /// </summary>
    public class StreamSource : Source
    {
        /// <summary>Sets the SystemId for this Source.</summary>
        /// <param name="systemId">The system identifier as a URL string.</param>
        public StreamSource(String systemId)
        {
            SystemId = systemId;
        }

        /// <summary>Sets the byte stream for this Source.</summary>
        /// <param name="inStream">A valid System.IO.Stream that the XML parser
        /// will read from.</param>
        public StreamSource(System.IO.Stream inStream)
        {
            // SystemId stays null unless set afterwards.
            InputStream = inStream;
        }

        /// <summary>Sets both the byte stream and the systemId for this Source.</summary>
        /// <param name="inStream">A valid System.IO.Stream that the XML parser
        /// will read from.</param>
        /// <param name="systemId"> The system identifier as a URL string.</param>
        public StreamSource(System.IO.Stream inStream, String systemId)
        {
            InputStream = inStream;
            SystemId = systemId;
        }

        /// <summary>
        /// A stream containing the XML document.
        /// </summary>
        public System.IO.Stream InputStream { get; set; }

        /// <summary>
        /// The public identifier for this input source.
        /// </summary>
        public String PublicId { get; set; }

        /// <summary>
        /// A reader containing the XML document.
        /// </summary>
        public System.IO.StreamReader Reader { get; set; }

        /// <summary>
        /// The system identifier as a URI string.
        /// </summary>
        public String SystemId { get; set; }
    }
}
