/*
 * Concrete xs:string value that keeps its text in m_str and returns it as Value, which the base
 * class's StringValue reads. The constructors that take a corpus reject any type whose primitive
 * id is not STRING_STRING, while the one-argument constructor uses the default string type.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to <c>xs:string</c> type.
	/// </summary>
	internal class AtomicSheerStringValue : AtomicStringValue
	{
		/// <summary>Empty string value. Immutable.</summary>
		public static readonly AtomicSheerStringValue EMPTY = new AtomicSheerStringValue("");

		private readonly string m_str;

		public AtomicSheerStringValue(SchemaCorpus corpus, int type, string str)
			: base(corpus, type, str)
		{
			if (m_xpathPrimTypeId != STRING_STRING)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a string type.");
			}
			m_str = str;
		}

		public AtomicSheerStringValue(string str, SchemaCorpus corpus, int type)
			: base(str, corpus, type)
		{
			if (m_xpathPrimTypeId != STRING_STRING)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a string type.");
			}
			m_str = str;
		}

		/// <summary>
		/// Skips the primitive check, because passing STRING_STRING makes the base choose the
		/// default string type.
		/// </summary>
		public AtomicSheerStringValue(string str)
			: base(STRING_STRING, str)
		{
			m_str = str;
		}

		public override object Value
		{
			get
			{
				return m_str;
			}
		}
	}
}
