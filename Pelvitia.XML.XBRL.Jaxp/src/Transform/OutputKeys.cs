using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Jaxp.Transform
{
	/// <summary>
	/// The output properties of a Transformer (javax.xml.transform.OutputKeys names with the
	/// property set they key). Names are matched without regard to case; the constants give the
	/// standard names.
	/// </summary>
	[Serializable]
	public class OutputKeys
	{
		public const string VERSION = "version";
		public const string ENCODING = "encoding";
		public const string OMIT_XML_DECLARATION = "omit-xml-declaration";
		public const string STANDALONE = "standalone";
		public const string INDENT = "indent";
		public const string INDENT_AMOUNT = "indent-amount";

		private readonly Hashtable m_properties = new Hashtable(StringComparer.OrdinalIgnoreCase);

		public OutputKeys()
		{
		}

		public OutputKeys(OutputKeys keys)
		{
			if (keys != null)
			{
				foreach (DictionaryEntry entry in keys.m_properties)
					m_properties[entry.Key] = entry.Value;
			}
		}

		/// <summary>
		/// The Xalan form "{http://xml.apache.org/xslt}indent-amount" is the same as
		/// "indent-amount".
		/// </summary>
		private static string normalize(string name)
		{
			int brace = name.IndexOf('}');
			return name.StartsWith("{") && brace > 0 ? name.Substring(brace + 1) : name;
		}

		public virtual void setProperty(string name, string value)
		{
			m_properties[normalize(name)] = value;
		}

		/// <summary>
		/// The value, or null when the property is not set.
		/// </summary>
		public virtual string getProperty(string name)
		{
			return (string) m_properties[normalize(name)];
		}

		public virtual ICollection Names
		{
			get
			{
				return m_properties.Keys;
			}
		}
	}
}
