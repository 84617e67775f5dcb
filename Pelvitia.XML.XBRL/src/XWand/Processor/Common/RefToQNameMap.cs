namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using System.Collections;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

	/// <summary>
	/// The element references, group references and attribute group references met while the
	/// schemas are read, each with the namespace URI and local name it refers to. They are
	/// resolved once all schemas are loaded.
	/// </summary>
	public class RefToQNameMap
	{
		private readonly Hashtable m_namespaces = new Hashtable();
		private readonly Hashtable m_localNames = new Hashtable();
		private readonly ArrayList m_elementRefs = new ArrayList();
		private readonly ArrayList m_groupRefs = new ArrayList();
		private readonly ArrayList m_attrGroupRefs = new ArrayList();

		public virtual void putQName(ElementRef elemRef, string namespaceURI, string localName)
		{
			put(elemRef, namespaceURI, localName, m_elementRefs);
		}

		public virtual void putQName(GroupRef groupRef, string namespaceURI, string localName)
		{
			put(groupRef, namespaceURI, localName, m_groupRefs);
		}

		public virtual void putQName(AttrGroupRef attrGroupRef, string namespaceURI, string localName)
		{
			put(attrGroupRef, namespaceURI, localName, m_attrGroupRefs);
		}

		private void put(object reference, string namespaceURI, string localName, ArrayList list)
		{
			if (!m_localNames.Contains(reference))
				list.Add(reference);
			m_namespaces[reference] = namespaceURI;
			m_localNames[reference] = localName;
		}

		public virtual string getNamespaceURI(object reference)
		{
			return (string) m_namespaces[reference];
		}

		public virtual string getLocalName(object reference)
		{
			return (string) m_localNames[reference];
		}

		public virtual IEnumerator ElementRefs
		{
			get { return m_elementRefs.GetEnumerator(); }
		}

		public virtual IEnumerator GroupRefs
		{
			get { return m_groupRefs.GetEnumerator(); }
		}

		public virtual IEnumerator AttrGroupRefs
		{
			get { return m_attrGroupRefs.GetEnumerator(); }
		}
	}
}
