using System;
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Jaxp.Transform.Sax
{
	/// <summary>
	/// SAX events as transformation input (port of javax.xml.transform.sax.SAXSource): the
	/// transformer sets its own handlers on the XMLReader and calls its parse; without a reader
	/// the InputSource is read.
	/// </summary>
	public class SAXSource : Source
	{
		public SAXSource(XMLReader reader)
		{
			XMLReader = reader;
		}

		public virtual XMLReader XMLReader { get; set; }

		/// <summary>
		/// The document to read when there is no XMLReader.
		/// </summary>
		public virtual InputSource InputSource { get; set; }

		public virtual string SystemId { get; set; }
	}

	/// <summary>
	/// The result of a transformation for a SAX consumer (port of
	/// javax.xml.transform.sax.SAXResult). With no content handler in this port, the result is
	/// written as XML to the file at SystemId.
	/// </summary>
	public class SAXResult : Result
	{
		public SAXResult(string systemId)
		{
			SystemId = systemId;
		}

		public virtual string SystemId { get; set; }
	}
}
