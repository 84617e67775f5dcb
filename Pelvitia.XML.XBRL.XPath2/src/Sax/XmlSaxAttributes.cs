using System.Collections;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	/// <summary>
	/// The attribute list of a start-element event: for each attribute its namespace URI
	/// ("" for none), qualified name and value, in document order.
	/// </summary>
	public class XmlSaxAttributes
	{
		private readonly ArrayList m_attributes = new ArrayList();

		private sealed class Attribute
		{
			internal string uri;
			internal string qName;
			internal string value;
		}

		public virtual void Add(string uri, string localName, string qName, string type, string value)
		{
			Attribute a = new Attribute();
			a.uri = uri;
			a.qName = qName;
			a.value = value;
			m_attributes.Add(a);
		}

		public virtual void Clear()
		{
			m_attributes.Clear();
		}

		public virtual void RemoveAttribute(int index)
		{
			m_attributes.RemoveAt(index);
		}

		public virtual int GetLength()
		{
			return m_attributes.Count;
		}

		public virtual string GetURI(int index)
		{
			return ((Attribute) m_attributes[index]).uri;
		}

		public virtual string GetFullName(int index)
		{
			return ((Attribute) m_attributes[index]).qName;
		}

		public virtual string GetValue(int index)
		{
			return ((Attribute) m_attributes[index]).value;
		}
	}
}
