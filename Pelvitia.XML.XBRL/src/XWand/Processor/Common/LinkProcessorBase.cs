/*
 * Abstract base for link processors that gather linkbase documents, pass them to an XLinkProcessor
 * and turn the locators found there into anchor objects. addDocument queues documents, skipping a
 * repeated system id and any document that isTargetDocument rejects. process then reuses or builds
 * an XLinkProcessor, reports each queued document, appends those not yet in the dataset and calls
 * the subclass's processLinks. During that call the schema, element-declaration and user-element
 * maps from ProcessInformation are held in fields, next to a new per-run anchor cache, and all
 * four are cleared afterwards.
 */
using System;
using System.Collections;
using System.Globalization;      // CultureInfo
using System.Xml;

using Pelvitia.XML.XLink.Dataset;

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using QNameResolver = Pelvitia.XML.XBRL.XWand.Common.QNameResolver;
	using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;
    using DocumentBuilder = Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder;
    using Transformer = Pelvitia.XML.XBRL.Jaxp.Transform.Transformer;
    using Anchor = Pelvitia.XML.XBRL.XWand.Common.Anchor;
    using Resource = Pelvitia.XML.XBRL.XWand.Common.Resource;
    using ResourceAnchor = Pelvitia.XML.XBRL.XWand.Common.ResourceAnchor;
    using LinkType = Pelvitia.XML.XBRL.XWand.Common.LinkType;
	using XBRLDocument = Pelvitia.XML.XBRL.XWand.Common.XBRLDocument;
	using XBRLDocumentInt = Pelvitia.XML.XBRL.XWand.Common.Internal.XBRLDocumentInt;
	using ResourceAnchorImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.ResourceAnchorImpl;
	using UserNodeImpl = Pelvitia.XML.XBRL.XWand.User.Impl.UserNodeImpl;
	using SetSupport = Pelvitia.XML.XBRL.Support.SetSupport;
    using ElementDecl = Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl;
    using XMLSchema = Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema;
    using Linkbase = Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase;
	using Instance = Pelvitia.XML.XBRL.XWand.Instance.Instance;
	using InstanceElement = Pelvitia.XML.XBRL.XWand.Instance.InstanceElement;
	using InstanceElementList = Pelvitia.XML.XBRL.XWand.Instance.InstanceElementList;
	using UserElement = Pelvitia.XML.XBRL.XWand.Instance.UserElement;
	using UnresolvedAnchor = Pelvitia.XML.XBRL.XWand.User.UnresolvedAnchor;
	using UserNode = Pelvitia.XML.XBRL.XWand.User.UserNode;
	using UserResource = Pelvitia.XML.XBRL.XWand.User.UserResource;
	using XBRLErrorHandlerUtil = Pelvitia.XML.XBRL.XWand.Helper.XBRLErrorHandlerUtil;
	using XBRLStringManager = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;
	using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
	using LinkbaseUtils = Pelvitia.XML.XBRL.XWand.Helper.LinkbaseUtils;
	using XBRLNamespaceURIs_Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;
	using XBRLWords_Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;
	using OrderedHashMap = Pelvitia.XML.XBRL.XWand.Util.OrderedHashMap;
	using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;
	using XMLUtils = Pelvitia.XML.XBRL.XWand.Util.XMLUtils;

    /// <summary>
    /// 拡張リンクプロセッサ基底実装クラス。
    /// </summary>
    /// <remarks>
    /// 拡張リンクプロセッサ基底実装クラスは、<a href="LinkProcessor.html">LinkProcessor</a>
    /// マーカ・インタフェースを実装し、すべての拡張リンクプロセッサの実装クラスの
    /// スーパー・クラスとして機能する。
    /// <p>
    /// 拡張リンクプロセッサ基底実装クラスは、<a href="ProcessorBase.html">ProcessorBase</a>
    /// 抽象クラスを継承する。
    /// </remarks>
	public abstract class LinkProcessorBase : ProcessorBase , LinkProcessor
	{
		/// <summary>
		/// Identifier strings, one per link kind; this class does not read them itself.
		/// </summary>
		public const System.String NAME_PRESENTATION = "presentation";
		public const System.String NAME_CALCULATION  = "calculation";
		public const System.String NAME_DEFINITION   = "definition";
		public const System.String NAME_LABEL        = "label";
		public const System.String NAME_REFERENCE    = "reference";
		public const System.String NAME_FOOTNOTE     = "footnote";
		public const System.String NAME_USER_DEFINED = "user-defined";

        /// <summary>
        /// Built on first use by process or by the XLinkDataSet getter. process drops it in its
        /// finally block, and clear drops it too.
        /// </summary>
        private XLinkProcessor     xlProc;          // X-Link library
        /// <summary>
        /// Queued DOMResource objects, unique by system id and limited to documents accepted by
        /// isTargetDocument; only clear empties it.
        /// </summary>
        private System.Collections.ArrayList domResList;       // array list which contains DOMResource

        // common objects
		private OrderedHashMap docToSchemaMap;                 // key:XmlDocument(of Schema), value:XMLSchema
		/// <summary>
		/// Two-level map from namespace URI to a dictionary of local name to ElementDecl. Like
		/// docToSchemaMap above, it is non-null only while process(xbrlObj, xlProc, procInfo) runs.
		/// </summary>
		private System.Collections.IDictionary elemDeclMap;                   // key:ns-uri, key:local-name, value:ElementDecl
		/// <summary>
		/// Maps instance XmlElement nodes to their UserElement; it is valid only during
		/// processLinks, like the maps above.
		/// </summary>
		private System.Collections.IDictionary nodeToUserElemMap;             // key:XmlNode, value:UserElement

        // local objects
        private System.Collections.IDictionary m_nodeToUserAnchorMap;         // key:XmlNode, value:Anchor

		/// <summary>
		/// Backing field for ProcessUserLinkbaseEnabled; only that property reads it in this class.
		/// </summary>
		private bool m_procUserLinkbase      = false;
		/// <summary>
		/// Scratch document that owns every node copied into user anchors. clear replaces it, so
		/// anchors built earlier keep nodes owned by the previous document.
		/// </summary>
		protected XmlDocument m_doc;

		/// <summary>
		/// Passes null in the base constructor's fifth position and starts with an empty queue and
		/// a new scratch document.
		/// </summary>
		public LinkProcessorBase(DocumentBuilder parser, Transformer transformer,
			XBRLErrorHandler errHandler, XBRLEntityResolver entResolver,
			QNameResolver qNameResolver)
			: base(parser, transformer, errHandler, entResolver, null, qNameResolver)
		{
			domResList          = new System.Collections.ArrayList();
            // ProcessUserLinkbase is always false.
            m_procUserLinkbase  = false;
			m_doc = XMLUtils.newDocument();
		}

		///<summary>
		///<para>
		///Is this linkface processor "XLink declaration" container check disable or not.
		///</para>
		///</summary>
		protected internal abstract bool XLinkDeclContainerCheckEnabled
		{
			// When true, getOwnerDocument reports an error for a declaration whose parent is not a
			// linkbase element.
			get;
		}
		///<summary>
		///<para>
		///Is this linkface processor reload document enable or not.
		///</para>
		///</summary>
		protected internal abstract bool DocumentReloadEnabled
		{
			// This base class never reads it.
			get;
		}

        /// <summary>
        /// プロセッサ名属性 (読込専用)
        /// </summary>
        /// <remarks>
        /// プロセッサの識別名として文字列が返る。
        /// </remarks>
		public abstract System.String Name { get; }

        /// <summary>
        /// プロセッサの種別属性 (読込専用)
        /// </summary>
        /// <remarks>
        /// プロセッサ種別を表す定数が返る。
        /// </remarks>
        public abstract LinkType LinkType { get; }

        ///<summary>
        ///<para>
        ///Determines if this processor can process the xlink declaration.
        ///</para>
        ///</summary>
        public abstract bool canProcess(XLinkDeclaration xlDecl);

        ///<summary>
        ///<para>
        ///Determines if this processor can process the given names.
        ///</para>
        ///</summary>
        public abstract bool canProcess(System.String nsURI, System.String localName, System.String role);

        ///<summary>
        ///<para>
        ///Creates the user resource.
        ///</para>
        ///</summary>
        protected internal abstract UserResource createUserResource(System.Object xbrlObj);

        ///<summary>
        ///<para>
        ///Creates the unresolved anchor.
        ///</para>
        ///</summary>
        protected internal abstract UnresolvedAnchor createUnresolvedAnchor(System.Object xbrlObj);

        ///<summary>
        ///<para>
        ///Gets the validator.
        ///</para>
        ///</summary>
        protected internal abstract XBRLValidator getValidator(System.Object xbrlObj);

        ///<summary>
        ///<para>
        ///Is processing of user linkbases enabled or not.
        ///</para>
        ///</summary>
        public virtual bool ProcessUserLinkbaseEnabled
        {
            get
            {
                return m_procUserLinkbase;
            }
            set
            {
                m_procUserLinkbase = value;
            }
        }

		/// <summary>
		/// Runs one pass over the queued documents. Messages come first, so the empty-system-id
		/// check happens before anything is appended. Appending must finish before processLinks
		/// walks the dataset.
		/// </summary>
		public void process(System.Object xbrlObj, ProcessInformation procInfo)
		{
			try
			{
				// Reuses a processor already built by the XLinkDataSet getter, whose dataset then
				// already holds the documents appended there.
				if (xlProc == null)
				{
					xlProc = createXLinkProcessor();
				}
				reportMessage_MESSAGE_ANALYZING_LINKS();
				// Appends only documents whose escaped absolute system id is not yet in the
				// dataset scope.
				appendToXLinkDataSet(xlProc);
				// Delegates to the overload that binds the ProcessInformation maps around
				// processLinks.
				process(xbrlObj, xlProc, procInfo);
			}
			finally
			{
                // Dropped in finally, so the next process or XLinkDataSet call builds a new
                // dataset even if this pass threw.
                xlProc = null;
			}
		}

		///<summary>
		///<para>
		///Gets the xlink dataset.
		///</para>
		///</summary>
		public XLinkDataSet XLinkDataSet
		{
			// Builds the processor on first use, appends pending documents and keeps the
			// processor. A later process call then works on this same dataset.
			get
			{
				if (xlProc == null)
				{
					xlProc = createXLinkProcessor();
				}
				appendToXLinkDataSet(xlProc);
				return xlProc.DataSet;
			}
		}

		///<summary>
		///<para>
		///Processes the added link.
		///</para>
		///</summary>
		protected void process(System.Object xbrlObj, XLinkProcessor xlProc, ProcessInformation procInfo)
		{
			// Binds the maps from procInfo to the fields that the node-based helpers
			// getElementDecl, getUserElement and the cached getUserAnchor read.
			try
			{
				docToSchemaMap      = procInfo.docToSchemaMap;
				elemDeclMap         = procInfo.elemDeclMap;
                nodeToUserElemMap   = procInfo.nodeToUserElemMap;
                // Each run gets an empty cache, so an anchor built for an earlier
                // ProcessInformation is never returned.
                m_nodeToUserAnchorMap = new System.Collections.Hashtable();

                processLinks(xbrlObj, xlProc, procInfo);
			}
			finally
			{
				// Cleared in finally. The node-based helpers and getUserAnchors therefore work
				// only while processLinks is running.
				docToSchemaMap      = null;
				elemDeclMap         = null;
                nodeToUserElemMap   = null;
                m_nodeToUserAnchorMap = null;
			}
		}

        ///<summary>
        ///<para>
        ///Processes the added link.
        ///</para>
        ///</summary>
        protected internal abstract void processLinks(System.Object xbrlObj, XLinkProcessor xlProc, ProcessInformation procInfo);

        ///<summary>
        ///<para>
        ///Reports the analyzing message for each added document.
        ///</para>
        ///</summary>
        private void reportMessage_MESSAGE_ANALYZING_LINKS()
        {
			// Checks and announces each queued document in queue order.
			for (int i=0, n=domResList.Count; i<n; i++)
			{
				DOMResource domRes = (DOMResource)domResList[i];
				System.String sysId = domRes.SystemId;
				// A null or empty system id is reported through fatalError with a single-argument
				// message. appendToXLinkDataSet would otherwise skip such a resource without
				// notice.
				if (sysId == null || sysId.Length == 0)
				{
					fatalError(new XBRLProcessorException(0, new System.String[]{ "Invalid procedure call." }, null));
				}
				// Sends a progress message only when the base's m_reportMessage flag is set. The
				// system id serves as both the message argument and the location.
				if (m_reportMessage)
				{
					XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4129, new System.String[]{}, new System.Object[]{ sysId }, null, sysId, -1, -1));
				}
			}
		}

        ///<summary>
        ///<para>
        ///Creates the XLinkProcessor.
        ///</para>
        ///</summary>
		protected XLinkProcessor createXLinkProcessor()
		{
			// Configures a new processor: the id-mode property is loose when looseMode is on and
			// strict otherwise. It also gets the base's parser and the shared error handler.
			XLinkProcessor xlProc = new XLinkProcessor();
			if (looseMode)
			{
				xlProc.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "loose");
			}
			else
			{
				xlProc.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "strict");
			}
			xlProc.setProperty("http://www.pelvitia.com/xml/xlink/parser", parser);
			xlProc.ErrorHandler = errHandler;
			return xlProc;
		}

        ///<summary>
        ///<para>
        ///Appends to xlink dataset.
        ///</para>
        ///</summary>
        protected void appendToXLinkDataSet(XLinkProcessor xlProc)
		{
			// Collects the resources still to append, leaving out those with no system id and
			// those whose escaped absolute URI is already in DocumentsOnScope. Example: queue A, B
			// with A appended by an earlier XLinkDataSet call; only B is passed on.
			System.Collections.ArrayList toAppend = new System.Collections.ArrayList();
			for (int i = 0, n = domResList.Count; i < n; i++)
			{
				DOMResource domRes = (DOMResource)domResList[i];
				System.String sysId = domRes.SystemId;
				// When DataSet is null, no document counts as already present.
				XLinkDataSet dataSet = xlProc.DataSet;
				if (sysId == null || sysId.Length == 0 || (dataSet != null && dataSet.DocumentsOnScope.containsKey(Utils.toEscapedAbsoluteURIString(sysId))))
				{
					continue;
				}
				toAppend.Add(domRes);
			}
			// Nothing is appended when every resource was skipped.
			if (toAppend.Count > 0)
			{
				DOMResource[] domRess = new DOMResource[toAppend.Count];
				toAppend.CopyTo(domRess);
				appendToXLinkDataSet(xlProc, domRess);
			}
		}

        ///<summary>
        ///<para>
        ///Clears the added documents.
        ///</para>
        ///</summary>
        public virtual void clear()
		{
			// Resets the queue, the scratch document and the processor. The next process or
			// XLinkDataSet call then builds a new dataset from documents added afterwards.
			domResList.Clear();
			m_doc = XMLUtils.newDocument();
			xlProc = null;
		}

        /// <summary>
        /// Queues a document for the next append. Null is rejected with NullReferenceException. A
        /// system id that Utils.isSameURI matches to a queued one is ignored, so the first resource
        /// stays. Documents that fail isTargetDocument are dropped without a report.
        /// </summary>
        public void addDocument(DOMResource domRes)
		{
			if (domRes == null)
			{
				throw new System.NullReferenceException();
			}

			for (int i=0, n=domResList.Count; i<n; i++)
			{
				DOMResource tmpDomRes = (DOMResource)domResList[i];
				if (Utils.isSameURI(tmpDomRes.SystemId, domRes.SystemId))
				{
					return;
				}
			}
			if (isTargetDocument(domRes))
			{
				domResList.Add(domRes);
			}
		}

		/// <summary>
		/// Finds the declaration for a schema element node. The owning document's XMLSchema gives
		/// the namespace key, and the name attribute gives the local name inside elemDeclMap.
		/// Returns null for non-elements, documents not in docToSchemaMap, a missing or empty name,
		/// and unknown namespaces.
		/// </summary>
		private ElementDecl getElementDecl(XmlNode node)
		{
			if (node.NodeType == XmlNodeType.Element)
			{
				XmlElement elem = (XmlElement)node ;
				XMLSchema schema = (XMLSchema)docToSchemaMap.get(elem.OwnerDocument) ;
				System.String name = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_NAME) ;
				if (schema != null && name != null && name.Length > 0)
				{
					System.String tns = Utils.getNonNullString(schema.getTargetNamespaceOfIncludingSchema()) ;
					System.Collections.IDictionary elemDecls = (System.Collections.IDictionary)elemDeclMap[tns] ;
					return (elemDecls != null) ? (ElementDecl)elemDecls[name] : null;
				}
			}
			return null;
		}

        /// <summary>
        /// Returns the UserElement registered for an element node, or null for other node types and
        /// for unregistered elements.
        /// </summary>
        private UserElement getUserElement(XmlNode node)
		{
			if (node.NodeType == XmlNodeType.Element)
			{
				XmlElement elem = (XmlElement)node;
				return (UserElement)nodeToUserElemMap[elem];
			}
			return null;
		}
        ///<summary>
        ///<para>
        ///Gets the UserAnchor for 'link:loc' element.
        ///</para>
        ///</summary>
        private Anchor getUserAnchor(System.Object xbrlObj, Locator loc, XmlNode node, ProcessInformation procInfo)
		{
			// Resolves one node a locator points to and caches the result per node for the run. A
			// known UserElement comes first, then a known ElementDecl. Otherwise the node is
			// copied: a resource element becomes a ResourceAnchorImpl around a new UserResource,
			// and anything else becomes a UserNode.
			Anchor anchor = (Anchor)m_nodeToUserAnchorMap[node];
			// On a cache hit, every locator pointing to the same node shares one anchor object.
			if (anchor != null)
			{
				return anchor;
			}

			// The fragment identifier stays null without an href; only the UserNode branch uses
			// it.
			Address addr = loc.Href;
			System.String frag = null;
			if (addr != null)
			{
				frag = addr.FragmentIdentifier;
			}

			ElementDecl elemDecl = getElementDecl(node);
			UserElement userElement = getUserElement(node);

			if (elemDecl != null)
			{
				anchor = elemDecl;
			}
			// Assigned after elemDecl, so a node found in both maps yields the UserElement.
			if (userElement != null)
			{
				anchor = userElement;
			}

			if (anchor == null)
			{
				// The validator, owning document and namespace bindings all come from the locator
				// element, not from the target node.
				XBRLValidator validator = getValidator(xbrlObj);

				XmlNode definition = loc.Definition;

				XBRLDocument ownerDoc = getXBRLDocument(definition, procInfo.docToSchemaMap, procInfo.docToLinkbaseMap);
				// The duplicate-prefix set is looked up only when the locator's owning document is
				// known.
				SetSupport dupPrefSet = (ownerDoc != null) ? procInfo.xbrlDocToDupPrefixSetMap.get(ownerDoc) : null;
				System.Collections.IDictionary nsBindMap = null;
				if (ownerDoc != null)
				{
					// Bindings in scope at the locator are embedded into the owning document
					// before any prefix rewriting that uses them.
					nsBindMap = XMLUtils.getNamespaceBindMap(definition, true);
					XBRLUtils.embedNamespaceBinds(ownerDoc, nsBindMap, errHandler);
				}

				// All copies are imported into m_doc; the source nodes are not modified by the
				// import.
				XmlDocument doc = m_doc;
				// Resource branch: only the element's children are deep-copied into a fragment.
				// The element itself contributes just its name and xml:lang.
				if (LinkbaseUtils.isResource(node, LinkType))
				{
					XmlElement res = (XmlElement)node;
					System.String lang = XMLUtils.getAttributeNS(res, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG);

					XmlDocumentFragment childNodes = doc.CreateDocumentFragment();
					XmlNode child = node.FirstChild;
					for (; child != null; child = child.NextSibling)
					{
						childNodes.AppendChild(doc.ImportNode(child, true));
					}
					if (ownerDoc != null)
					{
						// Gets the original element and the copied children. It is skipped when no
						// owning document was found, so prefixes stay as copied.
						XBRLUtils.changePrefixIfNeeded(ownerDoc, res, childNodes, dupPrefSet, nsBindMap, validator, errHandler, m_qNameResolver);
					}

					UserResource res2 = createUserResource(xbrlObj);
					res2.setName(res.NamespaceURI, res.LocalName);
					res2.ChildNodes = childNodes;
					// When xml:lang is absent, Language is left at whatever the UserResource
					// already holds.
					if (lang != null)
					{
						res2.Language = lang;
					}
					ResourceAnchorImpl res3 = new ResourceAnchorImpl();
					res3.Resource = res2;
					anchor = res3;
				}
				else
				{
					// The UserNode records the document owning the target node, which may differ
					// from the locator's owning document.
					UserNode res = new UserNodeImpl(getXBRLDocument(node, procInfo.docToSchemaMap, procInfo.docToLinkbaseMap));
					// Nodes that isImportableNode rejects are stored as they are, without a copy
					// or any prefix change.
					if (!XMLUtils.isImportableNode(node))
					{
						res.Node = node;
					}
					else
					{
						XmlNode imported = doc.ImportNode(node, true);
						// Owner document may be null.
						if (ownerDoc != null)
						{
							XBRLUtils.changePrefixIfNeeded(ownerDoc, imported, dupPrefSet, nsBindMap, validator, errHandler, m_qNameResolver);
						}
						res.Node = imported;
					}
					res.FragmentIdentifier = frag;
					anchor = res;
				}
			}
			// Every result is cached under the node, found declarations and user elements
			// included.
			m_nodeToUserAnchorMap[node] = anchor;
			return anchor;
		}

        ///<summary>
        ///<para>
        ///Determines if the target document.
        ///</para>
        ///</summary>
        protected internal bool isTargetDocument(DOMResource domRes)
		{
			// A root recognised as an XBRL 2.1 linkbase is accepted only when a direct child
			// element passes isTargetXLinkDecl; nested elements are not examined. Any other root
			// is accepted. Example: a linkbase whose child elements all fail isTargetXLinkDecl is
			// rejected.
			XmlDocument doc = domRes.Document;
			XmlElement rootElem = doc.DocumentElement;
			if (XBRLUtils.isXBRL21LinkbaseRootElement(rootElem))
			{
				for (XmlNode node = rootElem.FirstChild; node != null; node = node.NextSibling)
				{
					if (node.NodeType == XmlNodeType.Element)
					{
						XmlElement elem = (XmlElement)node ;
						if (isTargetXLinkDecl(elem))
						{
							return true;     // it contains the target link element directly
						}
					}
				}
				return false ;
			}
			else
			{
				return true;       // DOCTYPE may be '*:linkbase'
			}
		}

        ///<summary>
        ///<para>
        ///Determines if the target xlink decl.
        ///</para>
        ///</summary>
        protected internal abstract bool isTargetXLinkDecl(XmlElement elem);

        ///<summary>
        ///<para>
        ///Gets the array of ElementDecl for 'link:locator'.
        ///</para>
        ///</summary>
        protected internal ElementDecl[] getElementDecls(Locator loc)
		{
			// Maps each node the locator resolves to, in order, to its ElementDecl or null. The
			// array has one slot per node, may contain nulls, and is empty for an empty node set.
			NodeSet nodes = loc.Resources;
			int n = nodes.Length;
			ElementDecl[] resArray = new ElementDecl[n];
			for (int i = 0; i < n; i++)
			{
				XmlNode node = nodes.item(i);
				ElementDecl elemDecl = getElementDecl(node);
				resArray[i] = elemDecl;
			}
			return resArray;
		}

        ///<summary>
        ///<para>
        ///Gets the array of UserElement for 'link:locator'.
        ///</para>
        ///</summary>
        protected internal UserElement[] getUserElements(Locator loc)
		{
			// Same as getElementDecls, using nodeToUserElemMap; unmatched nodes give null slots.
			NodeSet nodes = loc.Resources;
			int n = nodes.Length;
			UserElement[] resArray = new UserElement[n];
			for (int i = 0; i < n; i++)
			{
				XmlNode node = nodes.item(i);
				UserElement userElement = getUserElement(node);
				resArray[i] = userElement;
			}
			return resArray;
		}

        ///<summary>
        ///<para>
        ///Gets the array of UserAnchor for 'link:locator'.
        ///</para>
        ///</summary>
        protected internal Anchor[] getUserAnchors(System.Object xbrlObj, Locator loc, ProcessInformation procInfo)
		{
			// Builds one anchor per node through the cached private overload, so repeated nodes
			// share the same anchor. It needs the per-run cache, so it works only during
			// processLinks.
			NodeSet nodes = loc.Resources;
			int n = nodes.Length;
			Anchor[] resArray = new Anchor[n];
			for (int i = 0; i < n; i++)
			{
				XmlNode node = nodes.item(i);
				Anchor result = getUserAnchor(xbrlObj, loc, node, procInfo);
				resArray[i] = result;
			}
			return resArray;
		}

        ///<summary>
        ///<para>
        ///To escaped absolute URI string.
        ///</para>
        ///</summary>
        protected internal System.String toEscapedAbsoluteURIString(System.String sysId)
		{
			// Any exception from the conversion falls back to the input string. A malformed URI is
			// then used as a raw map key instead of failing the lookup.
			try
			{
				return Utils.toEscapedAbsoluteURIString(sysId);
			}
			catch (System.Exception)
			{
				return sysId; // Invalid URI
			}
		}

		///<summary>
		///<para>
		///Gets the element decl from loc.
		///</para>
		///</summary>
        internal protected ElementDecl getElementDecl(Locator loc, System.Collections.IDictionary sysIdToSchemaMap)
		{
			// The escaped absolute document URI selects the schema, and the fragment identifier is
			// passed to getElementDeclById. Returns null without an href or when the schema is not
			// in the map.
			Address addr = loc.Href;
			if (addr != null)
			{
				System.String sysId = addr.EncodedAbsoluteURI;
				System.String id = addr.FragmentIdentifier;

				XMLSchema schema = (Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema)sysIdToSchemaMap[toEscapedAbsoluteURIString(sysId)];
				if (schema != null)
				{
					return schema.getElementDeclById(id);
				}
			}
			return null;
		}

        ///<summary>
        ///<para>
        ///Gets the user element from loc.
        ///</para>
        ///</summary>
        internal protected UserElement getUserElement(Locator loc, System.Collections.IDictionary sysIdToInstanceMap)
		{
			Address addr = loc.Href;
			if (addr != null)
			{
				System.String sysId = addr.EncodedAbsoluteURI;
				System.String id = addr.FragmentIdentifier;

				// A matching instance is searched from its root for a user element with the
				// fragment identifier.
				Instance instance = (Instance)sysIdToInstanceMap[toEscapedAbsoluteURIString(sysId)];
				if (instance != null)
				{
					return getUserElementById(instance, id);
				}
			}
			return null;
		}

        ///<summary>
        ///<para>
        ///Gets the user element by id.
        ///</para>
        ///</summary>
        private UserElement getUserElementById(InstanceElement insElem, System.String id)
		{
			// Depth-first pre-order search: the element is tested before its children, and the
			// first match in document order wins. Example: if the first child's subtree has no
			// match and a grandchild under the second child does, that grandchild is returned once
			// the first subtree is exhausted.
			UserElement userElem;
			if (insElem is UserElement)
			{
				userElem = (UserElement)insElem;
				if (XBRLUtils.equals(userElem.Id, id))
				{
					return userElem ;
				}
			}
			InstanceElementList children = insElem.Children;
			for (int i = 0, n = children.size(); i < n; i++)
			{
				InstanceElement child = children.get(i);
				userElem = getUserElementById(child, id);
				if (userElem != null)
				{
					return userElem;
				}
			}
			return null;
		}

        ///<summary>
        ///<para>
        ///Gets the user anchor from loc.
        ///</para>
        ///</summary>
		internal protected Anchor getUserAnchor(System.Object xbrlObj, Locator loc, ProcessInformation procInfo)
		{
			// Resolves a locator through its href first. Loaded documents are keyed by escaped
			// absolute URI: a schema gives an ElementDecl, else a linkbase gives a ResourceAnchor,
			// else an instance gives a UserElement. If that yields nothing, the resolved nodes are
			// copied into a user anchor, or an UnresolvedAnchor is used when there are none. No
			// result is cached in this class.
			Anchor anchor = null;

			Address addr = loc.Href;
			System.String sysId = null;
			System.String id = null;

			if (addr != null)
			{
				sysId = toEscapedAbsoluteURIString(addr.EncodedAbsoluteURI);
				id = addr.FragmentIdentifier;

				XMLSchema schema = (XMLSchema)procInfo.sysIdToSchemaMap[sysId];
				Linkbase linkbase = (Linkbase)procInfo.sysIdToLbMap[sysId];
				Instance instance = (Instance)procInfo.sysIdToInstanceMap[sysId];

				// A schema match stops the search even when getElementDeclById returns null. The
				// linkbase and instance maps are then not tried, and the fallback below runs.
				if (schema != null)
				{
					ElementDecl elemDecl = schema.getElementDeclById(id);
					anchor = elemDecl;
				}
				else if (linkbase != null)
				{
					ResourceAnchor resAnchor = LinkbaseUtils.getResourceAnchorById(linkbase, id);
					anchor = resAnchor;
				}
				else if (instance != null)
				{
					UserElement userElement = getUserElementById(instance, id);
					anchor = userElement;
				}
			}

			// Reached with no href, an unknown document, or an id not found in the matched
			// document.
			if (anchor == null)
			{
				NodeSet res = loc.Resources;
				int n = res.Length;
				if (n > 0)
				{
					XBRLValidator validator = getValidator(xbrlObj);

					XmlNode definition = loc.Definition;

					XBRLDocument ownerDoc = getXBRLDocument(definition, procInfo.docToSchemaMap, procInfo.docToLinkbaseMap);
					SetSupport dupPrefSet = (ownerDoc != null) ? procInfo.xbrlDocToDupPrefixSetMap.get(ownerDoc) : null;

					XmlDocument doc = m_doc;

					// A single node follows the rules of the cached overload: a resource element
					// gives a ResourceAnchorImpl, other nodes a UserNode whose fragment identifier
					// is id.
					if (n == 1)
					{
						XmlNode node = res.item(0);
						System.Collections.IDictionary nsBindMap = null;
						if (ownerDoc != null)
						{
							nsBindMap = XMLUtils.getNamespaceBindMap(definition, true);
							XBRLUtils.embedNamespaceBinds(ownerDoc, nsBindMap, errHandler);
						}
						if (LinkbaseUtils.isResource(node, LinkType))
						{
							XmlElement res2 = (XmlElement)node;
							System.String lang = XMLUtils.getAttributeNS(res2, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG);

							XmlDocumentFragment childNodes = doc.CreateDocumentFragment();
							XmlNode child = node.FirstChild;
							for (; child != null; child = child.NextSibling)
							{
								childNodes.AppendChild(doc.ImportNode(child, true));
							}
							if (ownerDoc != null)
							{
								XBRLUtils.changePrefixIfNeeded(ownerDoc, res2, childNodes, dupPrefSet, nsBindMap, validator, errHandler, m_qNameResolver);
							}

							UserResource res3 = createUserResource(xbrlObj);
							res3.setName(res2.NamespaceURI, res2.LocalName);
							res3.ChildNodes = childNodes;
							if (lang != null)
							{
								res3.Language = lang;
							}
							ResourceAnchorImpl res4 = new ResourceAnchorImpl();
							res4.Resource = res3;
							anchor = res4;
						}
						else
						{
							UserNode res2 = new UserNodeImpl(getXBRLDocument(node, procInfo.docToSchemaMap, procInfo.docToLinkbaseMap));
							if (!XMLUtils.isImportableNode(node))
							{
								res2.Node = node;
							}
							else
							{
								XmlNode imported = doc.ImportNode(node, true);
								// Owner document may be null.
								if (ownerDoc != null)
								{
									XBRLUtils.changePrefixIfNeeded(ownerDoc, imported, dupPrefSet, nsBindMap, validator, errHandler, m_qNameResolver);
								}
								res2.Node = imported;
							}
							res2.FragmentIdentifier = id;
							anchor = res2;
						}
					}
					else
					{
						// Several nodes are deep-copied side by side into one fragment held by a
						// single UserNode. That UserNode takes its document from the first
						// importable node. Example: with three nodes and the second not
						// importable, the fragment holds copies of the first and third. If none is
						// importable the anchor is null.
						XmlDocumentFragment frag = doc.CreateDocumentFragment();
						UserNode res2 = null;
						for (int i = 0; i < n; i++)
						{
							XmlNode node = res.item(i);
							System.Collections.IDictionary nsBindMap = null;
							if (ownerDoc != null)
							{
								nsBindMap = XMLUtils.getNamespaceBindMap(definition, true);
								XBRLUtils.embedNamespaceBinds(ownerDoc, nsBindMap, errHandler);
							}
							if (!XMLUtils.isImportableNode(node))
							{
								continue;
							}
							XmlNode imported = doc.ImportNode(node, true);
							// Owner document may be null
							if (ownerDoc != null)
							{
								XBRLUtils.changePrefixIfNeeded(ownerDoc, imported, dupPrefSet, nsBindMap, validator, errHandler, m_qNameResolver);
							}
							frag.AppendChild(imported);
							if (res2 == null)
							{
								res2 = new UserNodeImpl(getXBRLDocument(node, procInfo.docToSchemaMap, procInfo.docToLinkbaseMap));
							}
						}
						if (res2 != null)
						{
							res2.Node = frag;
							res2.FragmentIdentifier = id;
						}
						anchor = res2;
					}
				}
				else if (sysId != null)
				{
					UnresolvedAnchor unres = procInfo.getUnresolvedAnchor(sysId, id);
					if (unres == null)
					{
						unres = createUnresolvedAnchor(xbrlObj);
						unres.SystemId = sysId;
						unres.FragmentIdentifier = id;
						procInfo.putUnresolvedAnchor(sysId, id, unres);
					}
					anchor = unres;
				}
			}
			return anchor;
		}

        ///<summary>
        ///<para>
        ///Gets the xbrl document.
        ///</para>
        ///</summary>
        internal protected virtual XBRLDocument getXBRLDocument(XmlNode node, OrderedHashMap docToSchemaMap, OrderedHashMap docToLinkbaseMap)
		{
			// A document node is used itself; any other node goes through OwnerDocument. The
			// schema map is checked before the linkbase map. Returns null when neither map holds
			// the document or the node has no owner document.
			XmlDocument doc = node is XmlDocument ? (XmlDocument)node : node.OwnerDocument;
			if (doc != null)
			{
				if (docToSchemaMap.containsKey(doc))
				{
					return (Pelvitia.XML.XBRL.XWand.Common.XBRLDocument)docToSchemaMap.get(doc);
				}
				if (docToLinkbaseMap.containsKey(doc))
				{
					return (Pelvitia.XML.XBRL.XWand.Common.XBRLDocument)docToLinkbaseMap.get(doc);
				}
			}
			return null;
		}

        ///<summary>
        ///<para>
        ///Gets the resource from loc.
        ///</para>
        ///</summary>
        internal protected Resource getResource(Locator loc, System.Collections.IDictionary sysIdToLinkbaseMap)
		{
			Address addr = loc.Href;
			if (addr != null)
			{
				System.String sysId = addr.EncodedAbsoluteURI;
				System.String id = addr.FragmentIdentifier;

				// Looks up the linkbase by escaped absolute URI. The anchor found by fragment
				// identifier is unwrapped to its Resource, or gives null when absent.
				Linkbase linkbase = (Linkbase)sysIdToLinkbaseMap[toEscapedAbsoluteURIString(sysId)];
				if (linkbase != null)
				{
					ResourceAnchor resAnchor = LinkbaseUtils.getResourceAnchorById(linkbase, id);
					return (resAnchor != null) ? resAnchor.Resource : null;
				}
			}
			return null;
		}

        ///<summary>
        ///<para>
        ///(Internal) appends to the XLink dataset array of DOMResource.
        ///</para>
        ///</summary>
        private void appendToXLinkDataSet(XLinkProcessor xlProc, DOMResource[] domRess)
		{
			// Builds parallel arrays of documents and escaped absolute system ids for one bulk
			// append. An XBRLRuntimeException is unwrapped and passed to the handler as an error;
			// other exceptions, including those from the URI conversion, propagate.
			if (domRess.Length > 0)
			{
				XmlDocument[] docs       = new XmlDocument[domRess.Length];
				System.String[] sysIdArg = new System.String[domRess.Length];
				for (int i = 0; i < domRess.Length; i++)
				{
					XmlDocument doc = domRess[i].Document;
					docs[i] = doc;
					sysIdArg[i] = Utils.toEscapedAbsoluteURIString(domRess[i].SystemId);
				}
				try
				{
					xlProc.appendToXLinkDataSet(docs, sysIdArg);
				}
				catch (XBRLRuntimeException xbre)
				{
					XBRLProcessorException xbpe = xbre.Exception;
					XBRLErrorHandlerUtil.error(errHandler, xbpe);
				}
			}
		}

        ///<summary>
        ///<para>
        ///Detects the referenced schemas or linkbases.
        ///</para>
        ///</summary>
        internal protected void documentNotLoaded(XBRLDocument xbrlDoc, Locator loc)
		{
			// Passes no ProcessInformation, so a linkbase-namespace locator throws
			// XMLDocumentNotLoadedException instead of being recorded.
			documentNotLoaded(xbrlDoc, loc, null);
		}

        ///<summary>
        ///<para>
        ///Detects the referenced schemas or linkbases.
        ///</para>
        ///</summary>
        protected bool documentNotLoaded(XBRLDocument xbrlDoc, Locator loc, ProcessInformation procInfo)
		{
			// Only locators whose own element or parent declaration is in an XBRL linkbase
			// namespace count as missing a document. With procInfo the URI is recorded and true is
			// returned; without it the exception is thrown. Other namespaces return false. A
			// locator without href is reported as invalid and also returns false.
			Address addr = loc.Href;
			if (addr != null)
			{
				System.String accessKey = addr.EncodedAbsoluteURI;
				XmlNode definition = loc.Definition;
				XmlNode parent = loc.Parent.Definition;
				if (XBRLStringManager.isXbrlLinkbaseNsURI(definition.NamespaceURI) ||
					XBRLStringManager.isXbrlLinkbaseNsURI(parent.NamespaceURI))
				{
					if (procInfo != null)
					{
                        // The Contains check records each URI only once.
                        if (! procInfo.notLoadedDocSysIdList.Contains(accessKey))
						{
                            procInfo.notLoadedDocSysIdList.Add(accessKey);
						}
						return true;
					}
					throw new XMLDocumentNotLoadedException(accessKey);
				}
			}
			else
			{
				reportError_ERROR_INVALID_LOCATOR_FORMAT(xbrlDoc, loc);
			}
			return false ;
		}

        /// <summary>
        /// Returns false without an href. Otherwise XBRLUtils decides using the encoded absolute
        /// URI, which is not escaped again here.
        /// </summary>
        protected bool isContainedInInstanceOrTaxonomySet(XBRLDocument xbrlDoc, Locator loc, ProcessInformation procInfo)
		{
			Address addr = loc.Href;
			if (addr != null)
			{
				System.String accessKey = addr.EncodedAbsoluteURI;
				return XBRLUtils.isContainedInInstanceOrTaxonomySet(xbrlDoc, accessKey, procInfo);
			}
			return false ;
		}

        ///<summary>
        ///<para>
        ///Gets the owner linkbase.
        ///</para>
        ///</summary>
        internal protected XBRLDocumentInt getOwnerDocument(XLinkDeclaration xlDecl, ProcessInformation procInfo)
		{
			// Returns null without a report when canProcess rejects the declaration. An unknown
			// owning document is reported and null is returned. A known document whose declaration
			// parent is not a linkbase element is reported, but only when
			// XLinkDeclContainerCheckEnabled is true, and the document is still returned.
			if (!canProcess(xlDecl))
			{
				return null;
			}
			else
			{
				XmlNode definition = xlDecl.Definition;
				XmlNode parent = definition.ParentNode;
				XBRLDocumentInt xbrlDoc = (XBRLDocumentInt)getXBRLDocument(definition, procInfo.docToSchemaMap, procInfo.docToLinkbaseMap);
				if (xbrlDoc == null)
				{
					reportError_ERROR_LINKS_ARE_WRITTEN_IN_UNKNOWN_DOCUMENT(xlDecl);
				}
				else if (XLinkDeclContainerCheckEnabled)
				{
					// A declaration with no parent node is not reported.
					if (parent != null && !LinkbaseUtils.isLinkbase(parent))
					{
						reportError_ERROR_XLINK_DECL_MUST_BE_CONTAINED_IN_LINKBASE_ELEMENT(xbrlDoc, xlDecl);
					}
				}
				return xbrlDoc;
			}
		}

        ///<summary>
        ///<para>
        ///Registers the the locator from which the resource is defined.
        ///</para>
        ///<para>
        ///The locator is set at ResourceAnchor.getDefinitionLocator();
        ///</para>
        ///</summary>
        internal protected virtual void registDefinitionLocator(Anchor anchor, Pelvitia.XML.XBRL.XWand.Common.Locator loc)
		{
			// Only ResourceAnchorImpl anchors are updated, and only when the stored locator is a
			// different object; for an identical locator nothing runs.
			if (anchor is ResourceAnchorImpl)
			{
				ResourceAnchorImpl resAnchor = (ResourceAnchorImpl)anchor;
				if ((System.Object)resAnchor.DefinitionLocator != (System.Object)loc)
				{
					resAnchor.DefinitionLocator = loc;
					try
					{
						// Reassigning Resource to itself makes the setter run again once the new
						// locator is in place. A SystemException from it goes to
						// dataModelCreationError.
						resAnchor.Resource = resAnchor.Resource;
					}
					catch (System.SystemException se)
					{
						dataModelCreationError(se, null);
                    }
				}
			}
		}

        /// <summary>
        /// With no XBRLDocument available, the location is the declaration's entity URI. This
        /// helper and the ones below each send an XBRLProcessorException to the handler as an
        /// error. Each carries a fixed code, the message strings, the relevant definition node and
        /// no line or column (-1, -1).
        /// </summary>
        internal protected void reportError_ERROR_LINKS_ARE_WRITTEN_IN_UNKNOWN_DOCUMENT(XLinkDeclaration xlDecl)
		{
			XmlNode definition = xlDecl.Definition;
			System.String entityURI = xlDecl.EntityURI;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12438, new System.String[]{}, new System.Object[]{ definition }, null, entityURI, -1, -1));
		}

        /// <summary>
        /// The message strings are the namespace and local name of the declaration's parent
        /// element. The location is the owning document's system id.
        /// </summary>
        internal protected void reportError_ERROR_XLINK_DECL_MUST_BE_CONTAINED_IN_LINKBASE_ELEMENT(XBRLDocument xbrlDoc, XLinkDeclaration xlDecl)
		{
			XmlNode definition = xlDecl.Definition;
			XmlNode parent = definition.ParentNode;
			System.String ns = parent.NamespaceURI;
			System.String ln = parent.LocalName;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12443, new System.String[]{ns, ln}, new System.Object[]{definition}, null, sysId, -1, -1));
		}

        /// <summary>
        /// Names the locator element itself.
        /// </summary>
        internal protected void reportError_ERROR_INVALID_LOCATOR_ELEMENT_NAME(XBRLDocument xbrlDoc, Locator loc)
		{
			XmlNode node = loc.Definition;
			System.String ns = node.NamespaceURI;
			System.String ln = node.LocalName;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12436, new System.String[]{ns, ln}, new System.Object[]{node}, null, sysId, -1, -1));
		}

        /// <summary>
        /// Names the pointed-to node but attaches the locator's definition as the node.
        /// </summary>
        internal protected void reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_LOCATOR(XBRLDocument xbrlDoc, Locator loc, XmlNode node)
		{
			XmlNode definition = loc.Definition;
			System.String ns = node.NamespaceURI;
			System.String ln = node.LocalName;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12437, new System.String[]{ns, ln}, new System.Object[]{definition}, null, sysId, -1, -1));
		}

        /// <summary>
        /// Same arguments as the helper above, with a different code.
        /// </summary>
        internal protected void reportError_ERROR_NON_USER_ELEMENT_POINTED_BY_LOCATOR(XBRLDocument xbrlDoc, Locator loc, XmlNode node)
		{
			XmlNode definition = loc.Definition;
			System.String ns = node.NamespaceURI;
			System.String ln = node.LocalName;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12442, new System.String[]{ns, ln}, new System.Object[]{definition}, null, sysId, -1, -1));
		}

        /// <summary>
        /// Names the arc element itself.
        /// </summary>
        internal protected void reportError_ERROR_INVALID_ARC_ELEMENT_NAME(XBRLDocument xbrlDoc, Arc arc)
		{
			XmlNode node = arc.Definition;
			System.String ns = node.NamespaceURI;
			System.String ln = node.LocalName;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12439, new System.String[]{ns, ln}, new System.Object[]{node}, null, sysId, -1, -1));
		}

        /// <summary>
        /// The only message string is the arc's arcrole value.
        /// </summary>
        internal protected void reportError_ERROR_UNKNOWN_ARCROLE_ATTRIBUTE_VALUE(XBRLDocument xbrlDoc, Arc arc)
		{
			XmlNode node = arc.Definition;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12440, new System.String[]{arc.Arcrole}, new System.Object[]{node}, null, sysId, -1, -1));
		}

        /// <summary>
        /// Three strings: the model locator's label, then the node's namespace and local name taken
        /// through XMLUtils.
        /// </summary>
        internal protected void reportError_ERROR_UNEXPECTED_RESOURCE_POINTED_BY_LOCATOR(XBRLDocument xbrlDoc, Pelvitia.XML.XBRL.XWand.Common.Locator locInfo, Locator loc, XmlNode node)
		{
			XmlNode definition = loc.Definition;
			System.String ns = XMLUtils.getNamespaceURI(node);
			System.String ln = XMLUtils.getLocalName(node);
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12564, new System.String[]{locInfo.Label, ns, ln}, new System.Object[]{definition}, null, sysId, -1, -1));
		}

        /// <summary>
        /// from and to become the message strings in that order.
        /// </summary>
        internal protected void reportError_ERROR_PAIR_OF_LABEL_OF_SRC_AND_DEST_LOCATOR_DUPLICATED(XBRLDocument xbrlDoc, Arc arc, System.String from, System.String to)
		{
			XmlNode node = arc.Definition;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12392, new System.String[]{from, to}, new System.Object[]{node}, null, sysId, -1, -1));
		}

        /// <summary>
        /// Casts the resource locator's definition to XmlElement, so that definition must be an
        /// element.
        /// </summary>
        internal protected void reportError_ERROR_LANGUAGE_OF_RESOURCE_NOT_SPECIFIED(XBRLDocument xbrlDoc, Locator resLocator)
		{
			XmlElement res = (XmlElement)resLocator.Definition;
			System.String ns = res.NamespaceURI;
			System.String ln = res.LocalName;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12563, new System.String[]{ns, ln}, new System.Object[]{res}, null, sysId, -1, -1));
		}

        internal protected void reportError_ERROR_OVERRIDING_MUST_BE_PROHIBITING_IN_RESOURCE_LINK(XBRLDocument xbrlDoc, Arc arc, System.String from, System.String to)
		{
			XmlNode node = arc.Definition;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12566, new System.String[]{from, to}, new System.Object[]{node}, null, sysId, -1, -1));
		}

        /// <summary>
        /// No message strings. documentNotLoaded calls this for locators without an href.
        /// </summary>
        internal protected void reportError_ERROR_INVALID_LOCATOR_FORMAT(XBRLDocument xbrlDoc, Locator loc)
		{
			XmlNode node = loc.Definition;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12441, new System.String[]{}, new System.Object[]{node}, null, sysId, -1, -1));
		}

        /// <summary>
        /// The message carries the fragment identifier and the unescaped absolute URI, so the
        /// locator must have an href.
        /// </summary>
        internal protected void reportError_ERROR_FRAGMENT_ID_MUST_USE_SHORTHAND_POINTER_OR_ELEMENT_SCHEME(XBRLDocument xbrlDoc, Locator loc)
		{
			XmlNode node = loc.Definition;
			Address addr = loc.Href;
			System.String sysId = xbrlDoc.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(13063, new System.String[]{addr.FragmentIdentifier, Utils.toUnescapedURIString(addr.EncodedAbsoluteURI)}, new System.Object[]{node}, null, sysId, -1, -1));
		}

        ///<summary>
        ///<para>
        ///Compares locators by their position in the parent xlink declaration.
        ///</para>
        ///</summary>
		sealed protected internal class LocatorComparator:System.Collections.IComparer
		{
			/// <summary>
			/// Orders locators by their index in the parent declaration's locator list. Example:
			/// indexes 3 and 1 return 1, so the second locator sorts first. A locator not found
			/// gets -1 and sorts before all others; locators from different declarations are
			/// compared by index alone.
			/// </summary>
			public int Compare(object o1, object o2)
			{
                Locator loc1 = (Locator)o1;
                Locator loc2 = (Locator)o2;

				int i1 = getIndex(loc1);
				int i2 = getIndex(loc2);
				if (i1 > i2)
				{
					return 1;
				}
				else if (i1 < i2)
				{
					return - 1;
				}
				else
				{
					return 0;
				}
			}

            /// <summary>
            /// Linear search by reference identity, so each call scans up to the whole locator
            /// list.
            /// </summary>
            private int getIndex(Locator loc)
			{
				XLinkDeclaration xlDecl = loc.Parent;
                LocatorList locs = xlDecl.Locators;
				for (int i = 0, n = locs.Length; i < n; i++)
				{
					Locator _loc = locs.item(i);
					if ((System.Object)loc == (System.Object)_loc)
					{
						return i;
					}
				}
				return - 1;
			}
		}
	}
}
