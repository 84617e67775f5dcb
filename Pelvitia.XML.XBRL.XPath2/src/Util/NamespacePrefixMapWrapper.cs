namespace Pelvitia.XML.XBRL.XPath2.Util
{
	/// <summary>
	/// Presents the in-scope namespaces of the data model to the schema validator, which
	/// resolves the prefixes of QName values through them.
	/// </summary>
	public class NamespacePrefixMapWrapper : Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap
	{
		private readonly Pelvitia.XML.XBRL.XPath2.DM.NamespacePrefixMap m_map;

		public NamespacePrefixMapWrapper(Pelvitia.XML.XBRL.XPath2.DM.NamespacePrefixMap map)
		{
			m_map = map;
		}

		public virtual string DefaultNamespace
		{
			get
			{
				return m_map.DefaultNamespace;
			}
		}

		public virtual string getNamespace(string prefix)
		{
			return m_map.getNamespace(prefix);
		}
	}
}
