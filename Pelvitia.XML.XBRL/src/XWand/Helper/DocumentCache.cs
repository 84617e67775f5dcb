namespace Pelvitia.XML.XBRL.XWand.Helper
{
	using System.Collections;
	using System.IO;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;

	/// <summary>
	/// Keeps the text of the documents read during one load, so that a document met several
	/// times is read from its location only once. A source can be read only once, so the text
	/// is kept and every get returns a new source over it.
	/// </summary>
	public class DocumentCache
	{
		private readonly Transformer m_transformer;
		private readonly Hashtable m_texts = new Hashtable();

		public DocumentCache(Transformer transformer)
		{
			m_transformer = transformer != null ? transformer : new Transformer();
		}

		/// <summary>
		/// Documents are keyed by system id; a document without one by its namespace.
		/// </summary>
		private static string key(string namespaceURI, string systemId)
		{
			return systemId != null ? "S:" + systemId : "N:" + namespaceURI;
		}

		public virtual bool contains(string namespaceURI, string systemId)
		{
			lock (m_texts) { return m_texts.Contains(key(namespaceURI, systemId)); }
		}

		public virtual Source get(string namespaceURI, string systemId)
		{
			byte[] text;
			lock (m_texts) { text = (byte[]) m_texts[key(namespaceURI, systemId)]; }
			if (text == null)
				return null;
			return new StreamSource(new MemoryStream(text, false), systemId);
		}

		/// <summary>
		/// Reads the source to its end and keeps its text.
		/// </summary>
		public virtual void put(string namespaceURI, string systemId, Source source)
		{
			MemoryStream stream = new MemoryStream();
			StreamResult result = new StreamResult(systemId, stream);
			m_transformer.transform(source, result);
			lock (m_texts) { m_texts[key(namespaceURI, systemId)] = stream.ToArray(); }
		}

		public virtual void clear()
		{
			lock (m_texts) { m_texts.Clear(); }
		}
	}
}
