using System;
using System.IO;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
    /// <summary>
    /// <para>Acts as a holder for an XML StreamResult, i.e. a combination of an OutputStream or Writer
    /// and a SystemId.</para>
    /// </summary>
    public class StreamResult : Result
    {
        /// <summary>Sets the SystemId for this Result.</summary>
        /// <param name="id">The system identifier as a URL string.</param>
        public StreamResult(String id)
        {
            SystemId = id;
        }

        /// <summary>Sets the byte stream for this Result.</summary>
        /// <param name="stream">A valid System.IO.Stream that the XML output processor
        /// will write to.</param>
        public StreamResult(System.IO.Stream stream)
        {
            // SystemId stays null unless set afterwards.
            OutputStream = stream;
        }

        /// <summary>Sets both the byte stream and the systemId for this Result.</summary>
        /// <param name="stream">A valid System.IO.Stream that the XML output processor
        /// will write to.</param>
        /// <param name="id"> The system identifier as a URL string.</param>
        public StreamResult(String id, System.IO.Stream stream)
        {
            SystemId = id;
            OutputStream = stream;
        }

        /// <summary>
        /// A stream for the XML document.
        /// </summary>
        public System.IO.Stream OutputStream { get; set; }

        /// <summary>
        /// The system identifier as a URI string.
        /// </summary>
        public String SystemId { get; set; }

        /// <summary>
        /// A writer for the XML document.
        /// </summary>
        public System.IO.TextWriter Writer { get; set; }
    }

}
