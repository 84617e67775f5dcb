namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using System;
	using System.Collections;
	using System.Xml;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Instance;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.User;
	using Pelvitia.XML.XBRL.XWand.Util;

	/// <summary>
	/// The state shared by the processors while one taxonomy set or instance is loaded: which
	/// DOM document became which schema, linkbase or instance, the documents known by system id
	/// and namespace, and the references still to be resolved once everything is read.
	/// </summary>
	public class ProcessInformation
	{
		/// <summary>key: XmlDocument of a schema, value: XMLSchema</summary>
		public OrderedHashMap docToSchemaMap = new OrderedHashMap();
		/// <summary>key: XmlDocument of a linkbase (or of a schema holding linkbases), value: Linkbase or XMLSchema</summary>
		public OrderedHashMap docToLinkbaseMap = new OrderedHashMap();
		/// <summary>key: escaped absolute system id, value: XMLSchema</summary>
		public IDictionary sysIdToSchemaMap = new Hashtable();
		/// <summary>key: escaped absolute system id, value: Linkbase</summary>
		public IDictionary sysIdToLbMap = new Hashtable();
		/// <summary>key: escaped absolute system id, value: Instance</summary>
		public IDictionary sysIdToInstanceMap = new Hashtable();
		/// <summary>key: target namespace, value: XMLSchema</summary>
		public IDictionary nsURIToSchemaMap = new Hashtable();
		/// <summary>key: namespace URI, value: (key: local name, value: ElementDecl)</summary>
		public IDictionary elemDeclMap = new Hashtable();
		/// <summary>key: element, group and attribute group references, value: the QName they refer to</summary>
		public RefToQNameMap elemRefToElemDeclIdMap = new RefToQNameMap();
		/// <summary>key: element reference, value: its xs:element element</summary>
		public IDictionary elemRefToElemRefElemMap = new Hashtable();
		/// <summary>key: XmlNode of an instance, value: UserElement</summary>
		public IDictionary nodeToUserElemMap = new Hashtable();
		/// <summary>key: a URI as written, value: the escaped absolute URI</summary>
		public IDictionary orgUriToEscapedAbsoluteUriMap = new Hashtable();
		/// <summary>System ids of documents that could not be read.</summary>
		public IList notLoadedDocSysIdList = new ArrayList();
		/// <summary>Prefixes of each document that clash with prefixes already registered.</summary>
		public XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap = new XBRLDocToDupPrefixSetMap();

		/// <summary>key: system id + "#" + id, value: UnresolvedAnchor</summary>
		private IDictionary m_unresolvedAnchorMap = new Hashtable();

		public ProcessInformation()
		{
		}

		/// <summary>
		/// The DOM document that the given schema, linkbase or instance was built from, or null.
		/// </summary>
		public virtual XmlDocument getDocument(XBRLDocument xbrlDoc)
		{
			XmlDocument doc = getDocument(docToSchemaMap, xbrlDoc);
			return doc != null ? doc : getDocument(docToLinkbaseMap, xbrlDoc);
		}

		private static XmlDocument getDocument(OrderedHashMap map, XBRLDocument xbrlDoc)
		{
			IList keys = map.keyList();
			for (int i = 0; i < keys.Count; i++)
			{
				if (object.ReferenceEquals(map.get(keys[i]), xbrlDoc))
					return (XmlDocument) keys[i];
			}
			return null;
		}

		/// <summary>
		/// Registers the schemas and linkbases of an already loaded taxonomy set, so that documents
		/// it holds are taken from it instead of being read again.
		/// </summary>
		public virtual void addInformation(TaxonomySet taxonomySet)
		{
			XBRLDocumentList schemas = taxonomySet.AllSchemas;
			for (int i = 0, n = schemas.size(); i < n; i++)
			{
				XMLSchema schema = (XMLSchema) schemas.get(i);
				string sysId = schema.SystemId;
				if (sysId != null && !sysIdToSchemaMap.Contains(Utils.toEscapedAbsoluteURIString(sysId)))
					sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(sysId)] = schema;
				string ns = schema.TargetNamespace;
				if (ns != null && !nsURIToSchemaMap.Contains(ns))
					nsURIToSchemaMap[ns] = schema;
				for (LinkType type = LinkType.LINK_TYPE_PRESENTATION; type <= LinkType.LINK_TYPE_FOOTNOTE; type++)
				{
					XBRLDocumentList linkbases = schema.getLinkbases(type);
					for (int j = 0, m = linkbases.size(); j < m; j++)
					{
						XBRLDocument lb = linkbases.get(j);
						string lbSysId = lb.SystemId;
						if (lbSysId != null && lb is Linkbase && !sysIdToLbMap.Contains(Utils.toEscapedAbsoluteURIString(lbSysId)))
							sysIdToLbMap[Utils.toEscapedAbsoluteURIString(lbSysId)] = lb;
					}
				}
			}
		}

		public virtual void putUnresolvedAnchor(string sysId, string id, UnresolvedAnchor anchor)
		{
			m_unresolvedAnchorMap[sysId + "#" + id] = anchor;
		}

		public virtual UnresolvedAnchor getUnresolvedAnchor(string sysId, string id)
		{
			return (UnresolvedAnchor) m_unresolvedAnchorMap[sysId + "#" + id];
		}
	}
}
