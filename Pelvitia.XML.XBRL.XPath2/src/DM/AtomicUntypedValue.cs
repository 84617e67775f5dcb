/*
 * Concrete xs:untypedAtomic value that keeps its text in m_val for Value; both constructors pass
 * STRING_UNTYPED as the type, and EMPTY is a shared empty instance.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to <c>xs:untypedAtomic</c> type.
	/// </summary>
	internal class AtomicUntypedValue : AtomicStringValue
	{
		public static readonly AtomicUntypedValue EMPTY = new AtomicUntypedValue("");

		private readonly string m_val;

		public AtomicUntypedValue(string val)
			: base(STRING_UNTYPED, val)
		{
			m_val = val;
		}

		public AtomicUntypedValue(SchemaCorpus corpus, string val)
			: base(val, corpus, STRING_UNTYPED)
		{
			m_val = val;
		}

		public override object Value
		{
			get
			{
				return m_val;
			}
		}
	}
}
