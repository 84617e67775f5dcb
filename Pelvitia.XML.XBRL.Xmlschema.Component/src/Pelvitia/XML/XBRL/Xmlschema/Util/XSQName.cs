namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
	using System;

	/// <summary>
	/// A value in its lexical (qualified) form together with the namespace its prefix stood for
	/// where the value was read. Values of types other than QName simply carry their text.
	/// </summary>
	[Serializable]
	public sealed class XSQName
	{
		private readonly string m_qualifiedName;
		private readonly string m_namespace;
		private readonly string m_prefix;
		private readonly string m_localName;

		private XSQName(string qualifiedName, string namespaceURI)
		{
			m_qualifiedName = qualifiedName;
			m_namespace = namespaceURI;
			if (qualifiedName != null)
			{
				int colon = qualifiedName.IndexOf(':');
				m_prefix = colon < 0 ? null : qualifiedName.Substring(0, colon);
				m_localName = colon < 0 ? qualifiedName : qualifiedName.Substring(colon + 1);
			}
		}

		/// <summary>
		/// Reads str as a qualified name. The prefix (or, without one, the default namespace) is
		/// looked up in nspm; an unprefixed name with no default namespace is in no namespace
		/// (""), an undeclared prefix leaves the namespace null.
		/// </summary>
		public static XSQName valueOf(string str, NamespacePrefixMap nspm)
		{
			if (str == null)
			{
				return new XSQName(null, null);
			}
			int colon = str.IndexOf(':');
			string prefix = colon < 0 ? "" : str.Substring(0, colon);
			string uri = (nspm == null) ? null : nspm.getNamespaceURI(prefix);
			if (uri == null && prefix.Length == 0)
			{
				uri = "";
			}
			return new XSQName(str, uri);
		}

		public string QualifiedName
		{
			get { return m_qualifiedName; }
		}

		/// <summary>The namespace the prefix stands for; "" for none, null when undeclared.</summary>
		public string Namespace
		{
			get { return m_namespace; }
		}

		public string NamespaceURI
		{
			get { return (m_namespace == null || m_namespace.Length == 0) ? null : m_namespace; }
		}

		public string LocalName
		{
			get { return m_localName; }
		}

		/// <summary>The local part of the name (same as LocalName).</summary>
		public string LocalPart
		{
			get { return m_localName; }
		}

		public string Prefix
		{
			get { return m_prefix; }
		}

		public string getLocalName()
		{
			return m_localName;
		}

		public override bool Equals(object obj)
		{
			XSQName other = obj as XSQName;
			if (other == null)
			{
				return false;
			}
			if (m_prefix == null && other.m_prefix == null && NamespaceURI == null && other.NamespaceURI == null)
			{
				return string.Equals(m_qualifiedName, other.m_qualifiedName);
			}
			return string.Equals(NamespaceURI, other.NamespaceURI) && string.Equals(m_localName, other.m_localName);
		}

		public override int GetHashCode()
		{
			return m_localName == null ? 0 : m_localName.GetHashCode();
		}

		public override string ToString()
		{
			return m_qualifiedName;
		}
	}
}
