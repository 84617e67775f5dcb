using System;
using System.IO;

namespace Pelvitia.XML.XBRL.Jaxp.Transform.Stream
{
	/// <summary>
	/// XML read from a stream (port of javax.xml.transform.stream.StreamSource): the Reader,
	/// else the InputStream, else the document at SystemId.
	/// </summary>
	public class StreamSource : Source
	{
		public StreamSource()
		{
		}

		public StreamSource(string systemId)
		{
			SystemId = systemId;
		}

		public StreamSource(System.IO.Stream inputStream)
		{
			InputStream = inputStream;
		}

		public StreamSource(System.IO.Stream inputStream, string systemId)
		{
			InputStream = inputStream;
			SystemId = systemId;
		}

		public virtual System.IO.Stream InputStream { get; set; }

		public virtual TextReader Reader { get; set; }

		public virtual string PublicId { get; set; }

		public virtual string SystemId { get; set; }
	}

	/// <summary>
	/// XML written to a stream (port of javax.xml.transform.stream.StreamResult): the Writer,
	/// else the OutputStream, else the file at SystemId.
	/// </summary>
	public class StreamResult : Result
	{
		public StreamResult(string systemId)
		{
			SystemId = systemId;
		}

		public StreamResult(System.IO.Stream outputStream)
		{
			OutputStream = outputStream;
		}

		public StreamResult(string systemId, System.IO.Stream outputStream)
		{
			SystemId = systemId;
			OutputStream = outputStream;
		}

		public virtual System.IO.Stream OutputStream { get; set; }

		public virtual TextWriter Writer { get; set; }

		public virtual string SystemId { get; set; }
	}
}
