namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using System.Collections;
	using System.IO;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.Sax;
	using Pelvitia.XML.XBRL.XWand.Helper.Files;
	using Pelvitia.XML.XBRL.XWand.Util;
	using Pelvitia.XML.XBRL.Xsc;

	/// <summary>
	/// An entity resolver for the schema compiler that serves schemas from their text as saved
	/// from the data model, so that a taxonomy set changed in memory is compiled as it is now.
	/// Schemas not held are taken from the embedded base schemas, then from the XBRL entity
	/// resolver.
	/// </summary>
	public class SchemaTextCache : EntityResolverEx, EntityResolver
	{
		private readonly XBRLEntityResolver m_entResolver;
		private readonly string m_specVersion;
		private readonly Hashtable m_texts = new Hashtable();

		public SchemaTextCache(XBRLEntityResolver entResolver, string specVersion)
		{
			m_entResolver = entResolver;
			m_specVersion = specVersion != null ? specVersion : XBRLPropertiesImpl.SPEC_VERSION_LATEST;
		}

		public virtual void putEntity(string systemId, sbyte[] text)
		{
			m_texts[Utils.toEscapedAbsoluteURIString(systemId)] = Pelvitia.XML.XBRL.Support.Support.ToByteArray(text);
		}

		/// <summary>
		/// The held text of the schema, else the embedded base schema of the namespace or system
		/// id; null when neither is there.
		/// </summary>
		public virtual InputSource resolveEntity(string publicId, string systemId, string namespaceURI)
		{
			if (systemId != null)
			{
				byte[] text = (byte[]) m_texts[Utils.toEscapedAbsoluteURIString(systemId)];
				if (text != null)
				{
					InputSource input = new InputSource(new MemoryStream(text, false));
					input.setSystemId(systemId);
					return input;
				}
			}
			InputSource std = XBRLFiles.getSchemaInputSource(namespaceURI, systemId, m_specVersion);
			if (std == null)
				std = XBRLFilesNC.getSchemaInputSource(namespaceURI, systemId, m_specVersion);
			return std;
		}

		public virtual InputSource resolveEntity(string publicId, string systemId)
		{
			InputSource input = resolveEntity(publicId, systemId, null);
			if (input == null && m_entResolver != null && systemId != null)
			{
				Source source = m_entResolver.resolveInputEntity(null, systemId);
				if (source != null)
					input = XMLUtils.sourceToInputSource(source);
			}
			return input;
		}
	}
}
