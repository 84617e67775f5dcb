/*
 * Base class for XBRL processors that holds the parser, transformer, error handler, entity,
 * taxonomy-set and QName resolvers and the mode flags that subclasses read directly. It registers
 * namespace declarations of parsed DOM trees into an XBRLDocument, renaming a declared prefix when
 * it is already bound elsewhere and collecting such prefixes in a set that is later handed to
 * changePrefixIfNeeded. It also checks that non-builtin roles and arcroles have matching roleRef
 * or arcroleRef elements and gathers those elements by document type. Each problem becomes an
 * XBRLProcessorException with a numeric code, replacement texts and the offending node, and is
 * passed to XBRLErrorHandlerUtil.error; only fatalError also throws. getElement resolves a
 * fragment identifier to its first element through an XLinkProcessor configured from this object's
 * state.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using System;
	using System.Collections;
	using System.Xml;
	using Pelvitia.XML.XBRL.Jaxp.Parsers;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.Xsc;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
	using Pelvitia.XML.XBRL.XWand.Util;
	using Pelvitia.XML.XLink.Dataset;

	public abstract class ProcessorBase : XBRLNamespaceURIs, XBRLWords 
	{
		/// <summary>
		/// Besides serving subclasses, this parser is handed to the XLinkProcessor that getElement
		/// creates.
		/// </summary>
		protected internal DocumentBuilder parser;
		protected internal Transformer transformer;
		/// <summary>
		/// Every report in this class goes through this handler, so replacing it through
		/// ErrorHandler redirects all later messages.
		/// </summary>
		protected internal XBRLErrorHandler errHandler;
		protected internal XBRLEntityResolver entResolver;
		protected internal TaxonomySetResolver m_taxSetResolver;
		/// <summary>
		/// Passed on to XBRLUtils.changePrefixIfNeeded by both changePrefixIfNeeded overloads.
		/// </summary>
		protected QNameResolver m_qNameResolver;
		protected internal bool xmlbase;
		/// <summary>
		/// Chooses the id mode of the XLinkProcessor in getElement; true selects the loose mode and
		/// false the strict one.
		/// </summary>
		protected internal bool looseMode;
		/// <summary>
		/// The constructor does not assign this flag, so it stays false until ReportMessage is set.
		/// </summary>
		protected internal bool m_reportMessage;
		protected internal bool m_appendLinks;

		public virtual DocumentBuilder DocumentBuilder 
		{
			set 
			{
				this.parser = value;
			}
		}

		public virtual Transformer Transformer 
		{
			set 
			{
				this.transformer = value;
			}
		}

		public virtual TaxonomySetResolver TaxonomySetResolver 
		{
			get
			{
				return m_taxSetResolver;
			}
			
			set 
			{
				m_taxSetResolver = value;
			}	
		
		}

		public virtual QNameResolver QNameResolver 
		{
			get
			{
				return m_qNameResolver;
			}
			
			set 
			{
				m_qNameResolver = value;
			}	
		
		}

		public virtual bool XMLBase 
		{
			set 
			{
				this.xmlbase = value;
			}
		}

		public virtual bool LooseMode 
		{
			set 
			{
				this.looseMode = value;
			}
		}

		public virtual bool ReportMessage 
		{
			set 
			{
				m_reportMessage = value;
			}
		}

		public virtual bool AppendLinksEnabled 
		{
			set 
			{
				m_appendLinks = value;
			}
		}

		/// <summary>
		/// Stores the collaborators as given, without null checks, and sets the defaults: xml:base
		/// off, loose mode on and link appending off.
		/// </summary>
		public ProcessorBase(
			DocumentBuilder parser, 
			Transformer transformer, 
			XBRLErrorHandler errHandler, 
			XBRLEntityResolver entResolver, 
			TaxonomySetResolver taxSetResolver,
			QNameResolver qNameResolver) 
		{
			this.parser = parser;
			this.transformer = transformer;   
			this.errHandler = errHandler;
			this.entResolver = entResolver;
			m_taxSetResolver = taxSetResolver;
			m_qNameResolver = qNameResolver;
			xmlbase = false;
			looseMode = true;
			m_appendLinks = false;
		}

		public virtual XBRLErrorHandler ErrorHandler 
		{
			get 
			{
				return this.errHandler;
			}
			set 
			{
				this.errHandler = value;
			}	
		}

		public virtual XBRLEntityResolver EntityResolver 
		{
			get 
			{
				return this.entResolver;
			}
			set 
			{
				this.entResolver = value;
			}	
		}

		/// <summary>
		/// Reports the exception to the handler as fatal and then rethrows it, so control never
		/// returns to the caller, whatever the handler does.
		/// </summary>
		protected internal virtual void fatalError(XBRLProcessorException exception) 
		{
			XBRLErrorHandlerUtil.fatalError(errHandler, exception);
			throw exception;
		}

		/// <summary>
		/// Wraps a failure that occurred while building the data model, with its message as the
		/// replacement text and the exception and node as parsed objects, and reports it as a
		/// non-fatal error, so the caller's loop goes on.
		/// </summary>
		protected internal virtual void dataModelCreationError(Exception e, XmlNode node) 
		{
			String[] txtRepArray = {e.Message};
			object[] parsedArrayObj = {e, node};
			XBRLProcessorException xpe = new XBRLProcessorException(39321, txtRepArray, parsedArrayObj);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		/// <summary>
		/// Builtin arcroles need no arcroleRef, so only a non-builtin arcrole is looked up by URI
		/// near domNode; a null or empty result is reported as a missing arcroleRef.
		/// </summary>
		public virtual void checkArcroleRefAvailability(ArcroleTypeInt arcroleType, XmlNode domNode, XBRLDocument xbrlDoc, RoleRefChecker roleRefChecker) 
		{
			if (!arcroleType.Builtin) 
			{
				XmlNodeList refs = roleRefChecker.getArcroleRefElements(domNode, arcroleType.ArcroleURI);
				if (refs == null || refs.Count == 0) 
				{
					reportError_ERROR_ARCROLEREF_NOT_FOUND(xbrlDoc, arcroleType, domNode);
				}
			}
		}

		/// <summary>
		/// Builds the report from the document's system id and the arcrole URI; -1 marks line and
		/// column as unknown.
		/// </summary>
		void reportError_ERROR_ARCROLEREF_NOT_FOUND(XBRLDocument xbrlDoc, ArcroleType arcroleType, XmlNode domNode) 
		{
			String xbrlSysId = xbrlDoc.SystemId;
			String[] txtRepArray = {arcroleType.ArcroleURI};
			Object[] parsedArrayObj = {domNode};
			XBRLProcessorException xpe = new XBRLProcessorException(13059, txtRepArray, parsedArrayObj, null, xbrlSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		protected internal virtual void reportError_ERROR_ARCROLEREF_DUPLICATES_FOUND(XBRLDocument xbrlDoc, ArcroleType arcroleType, XmlNode node) 
		{
			String xbrlSysId = xbrlDoc.SystemId;
			String[] txtRepArray = {arcroleType.ArcroleURI};
			Object[] parsedArrayObj = {node};
			XBRLProcessorException xpe = new XBRLProcessorException(13060, txtRepArray, parsedArrayObj, null, xbrlSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		/// <summary>
		/// Mirrors checkArcroleRefAvailability for roles: a non-builtin role without any roleRef
		/// for its URI is reported.
		/// </summary>
		protected internal virtual void checkRoleRefAvailability(RoleTypeInt roleType, XmlNode domNode, XBRLDocument xbrlDoc, RoleRefChecker roleRefChecker) 
		{
			if (!roleType.Builtin) 
			{
				XmlNodeList refs = roleRefChecker.getRoleRefElements(domNode, roleType.RoleURI);
				if (refs == null || refs.Count == 0) 
				{
					reportError_ERROR_ROLEREF_NOT_FOUND(xbrlDoc, roleType, domNode);
				}
			}
		}

		void reportError_ERROR_ROLEREF_NOT_FOUND(XBRLDocument xbrlDoc, RoleType roleType, XmlNode domNode) 
		{
			String xbrlSysId = xbrlDoc.SystemId;
			String[] txtRepArray = {roleType.RoleURI};
			Object[] parsedArrayObj = {domNode};
			XBRLProcessorException xpe = new XBRLProcessorException(13057, txtRepArray, parsedArrayObj, null, xbrlSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		protected internal virtual void reportError_ERROR_ROLEREF_DUPLICATES_FOUND(XBRLDocument xbrlDoc, RoleType roleType, XmlNode node) 
		{
			String xbrlSysId = xbrlDoc.SystemId;
			String[] txtRepArray = {roleType.RoleURI};
			Object[] parsedArrayObj = {node};
			XBRLProcessorException xpe = new XBRLProcessorException(13058, txtRepArray, parsedArrayObj, null, xbrlSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		/// <summary>
		/// Registers each xmlns-namespace attribute of a single attribute map as a URI-to-prefix
		/// pair, mapping the default declaration to the empty prefix. Unlike embedAllNamespaceDecls
		/// it neither recurses, renames clashing prefixes nor tracks duplicates. Attributes missing
		/// a namespace, local name or value are skipped.
		/// </summary>
		protected internal void embedNamespaceDeclarations(XBRLDocument xbrlDoc, XmlNamedNodeMap nnMap) 
		{
			for (int i = 0, l = nnMap.Count; i < l; i++) 
			{
				XmlNode attrNode_ = nnMap.Item(i);
				String nsURI = attrNode_.NamespaceURI;
				String lName = attrNode_.LocalName;
				String val = attrNode_.Value;
				try 
				{
					if (val != null && lName != null && nsURI != null && XBRLStringManager.isXmlnsNsURI(nsURI)) 
					{
						if (XBRLStringManager.isXmlns(lName)) 
						{
							lName = XBRLWords_Fields.W_EMPTY; //default namespace
						}
						//Skip values with a special namespace name or prefix
						if (!XBRLStringManager.isPhNsURI(val) && !XBRLStringManager.isPhPrefix(lName)) 
						{
							try 
							{
								xbrlDoc.putNamespacePrefix(val, lName);
							}
							catch (SystemException systemError) 
							{
								// A SystemException raised by the registration is reported for
								// this attribute only, and the loop moves on to the next
								// attribute.
								dataModelCreationError(systemError, attrNode_);
							}
						}
					}
				}
				catch (ArgumentException) {
					//Occurs when namespace name and prefix conflict; ignored here.
				}
			}
		}

		/// <summary>
		/// Starts the recursive walk with a fresh set and returns the declared prefixes that could
		/// not be registered as written, for later prefix rewriting.
		/// </summary>
		protected internal SetSupport embedAllNamespaceDecls(XBRLDocument xbrlDoc, XmlElement elem) 
		{
			SetSupport dupPrefixSet = new HashSetSupport();
			embedAllNamespaceDecls(xbrlDoc, elem, dupPrefixSet);
			return dupPrefixSet;
		}

		/// <summary>
		/// Registers every namespace declaration on elem and then on its element descendants in
		/// document order, so ancestors' declarations are registered before those of nested
		/// elements. One dupPrefixSet is shared across the whole subtree.
		/// </summary>
		void embedAllNamespaceDecls(XBRLDocument xbrlDoc, XmlElement elem, SetSupport dupPrefixSet) 
		{
			XmlAttributeCollection attrs = elem.Attributes;
			int i = 0;
			int l = attrs.Count;
			while (i < l)
			{
				XmlAttribute attr_ = (XmlAttribute) attrs.Item(i);
				String attrNsUri = attr_.NamespaceURI;
				if (XBRLStringManager.isXmlnsNsURI(attrNsUri)) 
				{
					String attrLName = attr_.LocalName;
					String attrVal = attr_.Value;
					// A non-null result means this URI is already known to the document, and the
					// declaration only needs checking for a differing prefix.
					String registeredPrefix = xbrlDoc.getNamespacePrefix(attrVal);
					if (XBRLStringManager.isXmlns(attrLName))
					{
						attrLName = XBRLWords_Fields.W_EMPTY;
					}
					if (registeredPrefix == null) 
					{
						String validPrefix = attrLName;
						//xBRLDoc dose not have the prefix yet
						if (getNamespaceURI(xbrlDoc, validPrefix) != null) 
						{
							//but the prefix has already been registered
							String basePrefix = attrLName;
							// A default declaration gets a base prefix from the URI's file name
							// when that name is a valid NCName; otherwise it falls back to "p".
							if (basePrefix.Length == 0 && attrVal.Length > 0) 
							{
								basePrefix = Utils.getFileName(attrVal);
								if (!Utils.isNCName(basePrefix)) 
								{
									basePrefix = null;
								}
							}
							if (basePrefix == null || basePrefix.Length == 0)
							{
								basePrefix = "p";
							}
							validPrefix = basePrefix;
							int prfNum = 0;
							// Appends a counter until the prefix is free: with "ex" already bound,
							// a second xmlns:ex yields "ex0", then "ex1" if "ex0" is also taken.
							while (getNamespaceURI(xbrlDoc, validPrefix) != null)
							{
								validPrefix = basePrefix + prfNum++;
							}
							// The set records the prefix as declared, which is the empty string
							// for a default declaration, not the generated replacement.
							if (!dupPrefixSet.Contains(attrLName)) 
							{
								dupPrefixSet.Add(attrLName);
							}
						}
						try 
						{
							// An empty URI is registered only under the empty prefix, which
							// undeclares the default namespace; a named prefix bound to an empty
							// URI is skipped, and so is the reserved "xml" prefix.
							if (((attrVal.Length > 0) || (validPrefix.Length == 0)) && !XBRLStringManager.isPhPrefix(attrLName))
							{
								xbrlDoc.putNamespacePrefix(attrVal, validPrefix);
							}
						}
						catch (SystemException systemError) 
						{
							// A failure while registering is reported against this attribute, and
							// the walk continues with the remaining attributes.
							dataModelCreationError(systemError, attr_);
						}
					}
					else if (!registeredPrefix.Equals(attrLName)) 
					{
						//The namespace is registered under another prefix
						if (!dupPrefixSet.Contains(attrLName)) 
						{
							// Reached when the URI is already registered under another prefix; the
							// declared prefix is then marked as needing rewriting.
							dupPrefixSet.Add(attrLName);
						}
					}
				}
				i++;
			}
			// Only element children are visited; text, comment and other nodes carry no namespace
			// declarations.
			XmlNode curNode = elem.FirstChild;
			while (curNode != null) 
			{
				if (curNode.NodeType == XmlNodeType.Element) 
				{
					embedAllNamespaceDecls(xbrlDoc, ((XmlElement) curNode), dupPrefixSet);
				}
				curNode = curNode.NextSibling;
			}
		}

		/// <summary>
		/// Like xbrlDoc.getNamespaceURI, except that an unbound empty prefix yields an empty string
		/// instead of null, so the default prefix always counts as bound.
		/// </summary>
		String getNamespaceURI(XBRLDocument xbrlDoc, String prefix) 
		{
			String ns = xbrlDoc.getNamespaceURI(prefix);
			if (ns == null && prefix.Length == 0) 
			{
				ns = "";
			}
			return(ns);
		}

		/// <summary>
		/// Takes the duplicate-prefix set kept for this document in the map and delegates with it,
		/// the error handler and the QName resolver.
		/// </summary>
		protected internal virtual String changePrefixIfNeeded(XBRLDocument xbrlDoc, XmlElement elem, String attrNsURI, String attrLName, String qName, bool isQName, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) 
		{
			SetSupport dupPrefixSet = xbrlDocToDupPrefixSetMap.get(xbrlDoc);
			return XBRLUtils.changePrefixIfNeeded(xbrlDoc, elem, attrNsURI, attrLName, qName, isQName, dupPrefixSet, null, errHandler, m_qNameResolver);
		}

		/// <summary>
		/// Same delegation as the map overload, for callers that already hold the duplicate-prefix
		/// set.
		/// </summary>
		protected internal virtual String changePrefixIfNeeded(XBRLDocument xbrlDoc, XmlElement elem, String attrNsURI, String attrLName, String qName, bool isQName, SetSupport dupPrefixSet) 
		{
			return XBRLUtils.changePrefixIfNeeded(xbrlDoc, elem, attrNsURI, attrLName, qName, isQName, dupPrefixSet, null, errHandler, m_qNameResolver);
		}

		/// <summary>
		/// Runs schema validation and turns each returned exception into a reported
		/// XBRLProcessorException under one code. The report carries the source node's namespace,
		/// local name and message, plus the line and column from the validation exception.
		/// </summary>
		protected internal virtual void validate(XmlDocument doc, String sysId, XBRLValidator validator) 
		{
			IList xscValidationExceptionList = validator.validate(doc, sysId);
			int i = 0;
			int l = xscValidationExceptionList.Count;
			while (i < l)
			{
				XSCValidationException xscve = (XSCValidationException) xscValidationExceptionList[i];
				SchemaValidatorException sve = (SchemaValidatorException) xscve.InnerException;
				Object sourceRefObj = xscve.SourceObj;
				// The source object may not be a DOM node; then the namespace text becomes the
				// empty string and the local name null.
				XmlNode srcNode = (sourceRefObj is XmlNode) ? (XmlNode) sourceRefObj : null;

				String[] txtRepArray = {
											(srcNode != null ? Utils.getNonNullString(srcNode.NamespaceURI) : XBRLWords_Fields.W_EMPTY), 
											(srcNode != null ? srcNode.LocalName : null), 
											sve.Message};
				Object[] parsedArrayObj = {sve, srcNode};
				String appInfo = null;
				String systemId = sysId;
				int lineNum = xscve.LineNumber;
				int colNum = xscve.ColumnNumber;
	
				XBRLProcessorException xpe = new XBRLProcessorException(
					36864, 
					txtRepArray, parsedArrayObj, appInfo, systemId, lineNum, colNum);
				XBRLErrorHandlerUtil.error(errHandler, xpe);
				i++;
			}
		
		}

		/// <summary>
		/// Updates the validator's schema corpus with this document, passing false as the third
		/// argument.
		/// </summary>
		protected void updateSchemaCorpus(XmlDocument doc, String sysId, XBRLValidator validator) 
		{
			validator.updateSchemaCorpus(doc, sysId, false);
		}

		/// <summary>
		/// Builds a new XLinkProcessor for each call and returns the first element among the
		/// fragments that fid selects. Both a null fid and a match with no element nodes give null.
		/// </summary>
		public virtual XmlElement getElement(XmlDocument doc, String fid) 
		{
			if (fid != null) 
			{
				XLinkProcessor xlp = new XLinkProcessor();
				if (looseMode) 
				{
					xlp.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "loose");
				}
				else 
				{
					xlp.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "strict");
				}
				xlp.setProperty("http://www.pelvitia.com/xml/xlink/parser", parser);
				xlp.ErrorHandler = errHandler;
				// The fragments may include non-element nodes, which the loop below skips.
				NodeSet ns = xlp.getFragments(doc, fid);
				int i = 0;
				int l = ns.Length;
				while (i < l)
				{
					XmlNode n = ns.item(i);
					if (n.NodeType == XmlNodeType.Element)
					{
						return (XmlElement) n;
					}
					i++;
				}
			}
			return null;
		}

		/// <summary>
		/// Collects the roleRef and arcroleRef elements that apply to the document element,
		/// roleRefs before arcroleRefs within each group. Document types other than schema,
		/// instance and linkbase return null, so callers must handle that.
		/// </summary>
		protected internal virtual XmlNodeList getRoleRefsAndArcroleRefs(XmlElement docElem, XBRLDocumentType xbrlDocType) 
		{
			XmlNodeList roleRefsArcroleRefs = null;
			switch (xbrlDocType) 
			{
				case XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA:
					// For a schema, only annotation elements that are direct children of the root
					// are searched, but within each one the refs are found at any depth.
					XmlNodeList annos = XMLUtils.getChildElementsByTagNameNS(docElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_ANNOTATION);
					int i = 0;
					int l = annos.Count;
					while (i < l)
					{
						XmlElement anno = (XmlElement) annos.Item(i);
						// Each annotation's refs are appended to those of earlier annotations,
						// keeping document order between annotations.
						XmlNodeList roleRefsArcroleRefs_ = XMLUtils.createJointNodeList(
							anno.GetElementsByTagName(XBRLWords_Fields.W_ROLEREF, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI), 
							anno.GetElementsByTagName(XBRLWords_Fields.W_ARCROLEREF, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI));
						if (roleRefsArcroleRefs != null)
							roleRefsArcroleRefs = XMLUtils.createJointNodeList(roleRefsArcroleRefs, roleRefsArcroleRefs_);
						else
							roleRefsArcroleRefs = roleRefsArcroleRefs_;
						i++;
					}
					// Without any annotation the list is built from two nulls, so a schema never
					// yields null here.
					if (roleRefsArcroleRefs == null)
						roleRefsArcroleRefs = XMLUtils.createJointNodeList(null, null);
					break;
				case XBRLDocumentType.DOCUMENT_TYPE_INSTANCE:
				case XBRLDocumentType.DOCUMENT_TYPE_LINKBASE:
					// In instances and linkbases, roleRef and arcroleRef count only as direct
					// children of the root element.
					roleRefsArcroleRefs = XMLUtils.createJointNodeList(
						XMLUtils.getChildElementsByTagNameNS(docElem, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_ROLEREF), 
						XMLUtils.getChildElementsByTagNameNS(docElem, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_ARCROLEREF));
					break;
				default:
					break;
			}
			return roleRefsArcroleRefs;
		}

		/// <summary>
		/// This and the following reporters differ only in code and replacement texts. Each
		/// attaches the offending element and system id, with -1 for the unknown line and column.
		/// </summary>
		protected internal virtual void reportError_ERROR_ROLE_URI_OF_ROLE_REF_NOT_SPECIFIED(XBRLDocument xbrlDoc, XmlElement refElem) 
		{
			String xbrlSysId = xbrlDoc.SystemId;
			String[] txtRepArray = {};
			Object[] parsedArrayObj = {refElem};
			XBRLProcessorException xpe = new XBRLProcessorException(12812, txtRepArray, parsedArrayObj, null, xbrlSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		protected internal virtual void reportError_ERROR_ARCROLE_URI_OF_ARCROLE_REF_NOT_SPECIFIED(XBRLDocument xbrlDoc, XmlElement refElem) 
		{
			String xbrlSysId = xbrlDoc.SystemId;
			String[] txtRepArray = {};
			Object[] parsedArrayObj = {refElem};
			XBRLProcessorException xpe = new XBRLProcessorException(12813, txtRepArray, parsedArrayObj, null, xbrlSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		protected internal virtual void reportError_ERROR_INVALID_ROLE_ATTRIBUTE_VALUE_OF_ROLE_REF(XBRLDocument xbrlDoc, XmlElement refElem, String roleURI, String role) 
		{
			String xbrlSysId = xbrlDoc.SystemId;
			String[] txtRepArray = {roleURI, role};
			Object[] parsedArrayObj = {refElem};
			XBRLProcessorException xpe = new XBRLProcessorException(12810, txtRepArray, parsedArrayObj, null, xbrlSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		protected internal virtual void reportError_ERROR_INVALID_ROLE_ATTRIBUTE_VALUE_OF_ARCROLE_REF(XBRLDocument xbrlDoc, XmlElement refElem, String roleURI, String role) 
		{
			String xbrlSysId = xbrlDoc.SystemId;
			String[] txtRepArray = {roleURI, role};
			Object[] parsedArrayObj = {refElem};
			XBRLProcessorException xpe = new XBRLProcessorException(12811, txtRepArray, parsedArrayObj, null, xbrlSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		/// <summary>
		/// Here the whole DOM document is attached instead of a single element, and the system id
		/// comes from the caller rather than from an XBRLDocument.
		/// </summary>
		protected internal virtual void reportError_ERROR_ROLE_TYPE_NOT_DEFINED_IN_XML_SCHEMA(XmlDocument doc, String sysId, String roleURI) 
		{
			String[] txtRepArray = {roleURI};
			Object[] parsedArrayObj = {doc};
			XBRLProcessorException xpe = new XBRLProcessorException(12832, txtRepArray, parsedArrayObj, null, sysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		protected internal virtual void reportError_ERROR_ARCROLE_TYPE_NOT_DEFINED_IN_XML_SCHEMA(XmlDocument doc, String sysId, String roleURI) 
		{
			String[] txtRepArray = {roleURI};
			Object[] parsedArrayObj = {doc};
			XBRLProcessorException xpe = new XBRLProcessorException(12833, txtRepArray, parsedArrayObj, null, sysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		/// <summary>
		/// The system id passed in is the one of the schema the reference points to.
		/// </summary>
		protected internal virtual void reportError_ERROR_INVALID_ROLE_REF_FORMAT(XmlElement refElem, String xsSysId, String roleURI) 
		{
			String[] txtRepArray = {roleURI};
			Object[] parsedArrayObj = {refElem};
			XBRLProcessorException xpe = new XBRLProcessorException(12836, txtRepArray, parsedArrayObj, null, xsSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}

		protected internal virtual void reportError_ERROR_INVALID_ARCROLE_REF_FORMAT(XmlElement refElem, String xsSysId, String roleURI) 
		{
			String[] txtRepArray = {roleURI};
			Object[] parsedArrayObj = {refElem};
			XBRLProcessorException xpe = new XBRLProcessorException(12837, txtRepArray, parsedArrayObj, null, xsSysId, -1, -1);
			XBRLErrorHandlerUtil.error(errHandler, xpe);
		}
	}
}
