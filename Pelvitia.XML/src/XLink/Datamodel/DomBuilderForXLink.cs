using System;
using System.Xml;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XLink.Processor;

namespace Pelvitia.XML.XLink.Datamodel
{
	/// <summary>
	/// Loads the documents that links point at, with the DocumentBuilder of the "parser"
	/// property when one is set.
	/// </summary>
	public class DomBuilderForXLink
	{
		internal const string PARSER_PROPERTY = "http://www.pelvitia.com/xml/xlink/parser";

		private XLinkProperties properties;

		public DomBuilderForXLink(XLinkProperties properties)
		{
			this.properties = properties;
		}

		public virtual XLinkProperties Properties
		{
			get { return properties; }
			set { properties = value; }
		}

		/// <summary>
		/// The document at the URI. A document that cannot be read or parsed throws an
		/// XLinkException (8197).
		/// </summary>
		public virtual XmlDocument build(string uri)
		{
			DocumentBuilder parser = (properties == null) ? null : properties.get(PARSER_PROPERTY) as DocumentBuilder;
			try
			{
				if (parser != null)
				{
					return parser.parse(uri);
				}
				XmlDocument doc = new XmlDocument();
				doc.Load(uri);
				return doc;
			}
			catch (Exception e) when (e is XmlException || e is System.IO.IOException || e is UriFormatException
				|| e is UnauthorizedAccessException || e is System.Net.WebException || e is NotSupportedException)
			{
				throw new XLinkException(2, 8197);
			}
		}
	}
}
