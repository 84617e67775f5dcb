using System.Collections;

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	/// <summary>
	/// The property values of a processor, by property name URI. Also names the versions of the
	/// XBRL specification whose base schemas the processor carries; a version names the set of
	/// embedded base schema files ("_2003_12_31.xbrl-instance-...").
	/// </summary>
	public sealed class XBRLPropertiesImpl
	{
		/// <summary>XBRL 2.1 Recommendation of 2003-12-31.</summary>
		public const string SPEC_VERSION_2003_12_31 = "2003-12-31";
		public const string SPEC_VERSION_LATEST = SPEC_VERSION_2003_12_31;
		public static readonly string[] ALL_SPEC_VERSIONS = new string[] { SPEC_VERSION_2003_12_31 };

		private readonly Hashtable m_props = new Hashtable();

		public XBRLPropertiesImpl()
		{
		}

		/// <summary>The value last set under the name, or null.</summary>
		public object getProperty(string name)
		{
			return m_props[name];
		}

		public void setProperty(string name, object value)
		{
			m_props[name] = value;
		}
	}
}
