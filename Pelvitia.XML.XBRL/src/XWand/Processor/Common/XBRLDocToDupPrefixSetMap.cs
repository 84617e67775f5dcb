namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using System.Collections;
	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// For each XBRL document, the namespace prefixes of its source that clash with prefixes
	/// already registered and therefore have to be renamed in QName values.
	/// </summary>
	public class XBRLDocToDupPrefixSetMap
	{
		private readonly IDictionary m_map = new Hashtable();

		public virtual SetSupport get(XBRLDocument xbrlDoc)
		{
			return (SetSupport) m_map[xbrlDoc];
		}

		public virtual bool containsKey(XBRLDocument xbrlDoc)
		{
			return m_map.Contains(xbrlDoc);
		}

		/// <summary>
		/// Adds the prefixes to those already held for the document.
		/// </summary>
		public virtual void addAll(XBRLDocument xbrlDoc, SetSupport dupPrefixSet)
		{
			SetSupport set = (SetSupport) m_map[xbrlDoc];
			if (set == null)
			{
				set = new HashSetSupport();
				m_map[xbrlDoc] = set;
			}
			if (dupPrefixSet != null)
			{
				foreach (object prefix in dupPrefixSet)
					set.Add(prefix);
			}
		}
	}
}
