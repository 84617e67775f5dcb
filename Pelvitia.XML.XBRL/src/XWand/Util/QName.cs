/*
 * Holds an immutable namespace URI and local name, and compares both parts ordinally. A null part
 * equals only another null.
 */
using System;

namespace Pelvitia.XML.XBRL.XWand.Util
{
	/// <summary>An expanded name: namespace URI and local name.</summary>
	[Serializable]
	public sealed class QName
	{
		private readonly string m_namespaceURI;
		private readonly string m_localName;

		public QName(string namespaceURI, string localName)
		{
			m_namespaceURI = namespaceURI;
			m_localName = localName;
		}

		public string NamespaceURI
		{
			get { return m_namespaceURI; }
		}

		public string LocalName
		{
			get { return m_localName; }
		}

		public override bool Equals(object obj)
		{
			QName other = obj as QName;
			return other != null && string.Equals(m_namespaceURI, other.m_namespaceURI) && string.Equals(m_localName, other.m_localName);
		}

		public override int GetHashCode()
		{
			// Null parts hash as the empty string, so null and empty names share a hash but still
			// compare unequal. The XOR also gives {a}b and {b}a the same hash.
			return (m_namespaceURI ?? "").GetHashCode() ^ (m_localName ?? "").GetHashCode();
		}

		public override string ToString()
		{
			return "{" + m_namespaceURI + "}" + m_localName;
		}
	}
}
