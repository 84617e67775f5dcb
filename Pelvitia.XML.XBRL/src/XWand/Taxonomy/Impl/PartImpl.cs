using System;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// A part of a reference: the name of a child element of link:reference and its text.
	/// </summary>
	[Serializable]
	public sealed class PartImpl : Part
	{
		private readonly TaxonomySet m_taxonomySet;
		private string m_namespaceURI;
		private string m_localName;
		private string m_value;

		public PartImpl(TaxonomySet taxonomySet)
		{
			m_taxonomySet = taxonomySet;
		}

		public string NamespaceURI
		{
			get { return m_namespaceURI; }
		}

		public string LocalName
		{
			get { return m_localName; }
		}

		public void setName(string namespaceURI, string localName)
		{
			if (localName == null)
				throw new NullReferenceException();
			m_namespaceURI = namespaceURI;
			m_localName = localName;
		}

		public string Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		public override string ToString()
		{
			return "{" + m_namespaceURI + "}" + m_localName + "=" + m_value;
		}
	}
}
