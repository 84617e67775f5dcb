using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Sax
{
	/// <summary>
	/// The attributes of an element (the port of org.xml.sax.Attributes with the copy constructor
	/// and addAttribute of org.xml.sax.helpers.AttributesImpl). Attributes are held in the order they were added;
	/// the index-based getters give null for an index out of range, as in SAX.
	/// </summary>
	[Serializable]
	public class Attributes
	{
		[Serializable]
		private class Attribute
		{
			internal string uri;
			internal string localName;
			internal string qName;
			internal string type;
			internal string value;
		}

		private readonly ArrayList list = new ArrayList();

		public Attributes()
		{
		}

		/// <summary>
		/// A copy of the given attributes.
		/// </summary>
		public Attributes(Attributes atts)
		{
			int length = atts.getLength();
			for (int i = 0; i < length; i++)
				addAttribute(atts.getURI(i), atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
		}

		private Attribute at(int index)
		{
			return index >= 0 && index < list.Count ? (Attribute) list[index] : null;
		}

		public virtual int getLength()
		{
			return list.Count;
		}

		public virtual string getURI(int index)
		{
			Attribute a = at(index);
			return a != null ? a.uri : null;
		}

		public virtual string getLocalName(int index)
		{
			Attribute a = at(index);
			return a != null ? a.localName : null;
		}

		public virtual string getQName(int index)
		{
			Attribute a = at(index);
			return a != null ? a.qName : null;
		}

		public virtual string getType(int index)
		{
			Attribute a = at(index);
			return a != null ? a.type : null;
		}

		public virtual string getValue(int index)
		{
			Attribute a = at(index);
			return a != null ? a.value : null;
		}

		/// <summary>
		/// Index of the attribute with the namespace URI ("" for none) and local name, or -1.
		/// </summary>
		public virtual int getIndex(string uri, string localName)
		{
			for (int i = 0; i < list.Count; i++)
			{
				Attribute a = (Attribute) list[i];
				if (a.uri == uri && a.localName == localName)
					return i;
			}
			return -1;
		}

		public virtual string getValue(string uri, string localName)
		{
			return getValue(getIndex(uri, localName));
		}

		public virtual void addAttribute(string uri, string localName, string qName, string type, string value)
		{
			Attribute a = new Attribute();
			a.uri = uri;
			a.localName = localName;
			a.qName = qName;
			a.type = type;
			a.value = value;
			list.Add(a);
		}
	}
}
