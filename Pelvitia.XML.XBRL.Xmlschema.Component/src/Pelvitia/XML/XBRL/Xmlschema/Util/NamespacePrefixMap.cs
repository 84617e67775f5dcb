namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
	using System;
	using System.Collections;

	/// <summary>
	/// The namespace declarations in scope at one place of a schema document: prefix to namespace
	/// name; the empty prefix stands for the default namespace.
	/// </summary>
	[Serializable]
	public class NamespacePrefixMap
	{
		private readonly Hashtable m_map = new Hashtable();

		public NamespacePrefixMap()
		{
			m_map["xml"] = "http://www.w3.org/XML/1998/namespace";
		}

		public virtual void put(string prefix, string namespaceURI)
		{
			m_map[prefix == null ? "" : prefix] = namespaceURI;
		}

		/// <summary>Returns the namespace bound to prefix, or null when none is.</summary>
		public virtual string getNamespaceURI(string prefix)
		{
			string uri = (string) m_map[prefix == null ? "" : prefix];
			return (uri == null || (uri.Length == 0 && prefix != null && prefix.Length != 0)) ? null : uri;
		}
	}
}
