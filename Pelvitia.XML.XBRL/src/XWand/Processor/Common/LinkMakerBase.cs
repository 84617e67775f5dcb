/*
 * Writes the XLink extended links of one link type from an in-memory XBRL document into an output
 * XML element, as locators, resources, arcs and titles. embedLinks is the entry point: it holds a
 * node type resolver built from the document's validator for the length of the call, then
 * embedLinks_sub runs checkLinks, gathers link information per extended-link declaration and
 * writes one extended-link element per declaration. Hashtables created per call carry the shared
 * state: each locator's anchor or resource, reference-to-definition locator pairs, and a cache of
 * escaped hrefs. A per-link output checker keeps a locator or arc from being written twice, and
 * subclasses supply names, language rules and the choice between locator and resource output.
 */
using System;
using System.Xml;
using System.Collections;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;
using LinkType = Pelvitia.XML.XBRL.XWand.Common.LinkType;
using Locator = Pelvitia.XML.XBRL.XWand.Common.Locator;
using XLinkDecl = Pelvitia.XML.XBRL.XWand.Common.XLinkDecl;
using XLinkDeclInt = Pelvitia.XML.XBRL.XWand.Common.Internal.XLinkDeclInt;
using Arc = Pelvitia.XML.XBRL.XWand.Common.Arc;
using XLinkDeclList = Pelvitia.XML.XBRL.XWand.Common.XLinkDeclList;
using Anchor = Pelvitia.XML.XBRL.XWand.Common.Anchor;
using AnchorType = Pelvitia.XML.XBRL.XWand.Common.AnchorType;
using ElementDecl = Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl;
using UnresolvedAnchor = Pelvitia.XML.XBRL.XWand.User.UnresolvedAnchor;
using UserNode = Pelvitia.XML.XBRL.XWand.User.UserNode;
using UserElement = Pelvitia.XML.XBRL.XWand.Instance.UserElement;
using UserLocator = Pelvitia.XML.XBRL.XWand.User.UserLocator;
using XBRLDocument = Pelvitia.XML.XBRL.XWand.Common.XBRLDocument;
using LinkInformationList = Pelvitia.XML.XBRL.XWand.Common.LinkInformationList;
using LinkInformation = Pelvitia.XML.XBRL.XWand.Common.LinkInformation;
using IsolatedLinkInformationList = Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformationList;
using IsolatedLinkInformation = Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformation;
using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
using ArcInt = Pelvitia.XML.XBRL.XWand.Common.Internal.ArcInt;
using LinkbaseUtils = Pelvitia.XML.XBRL.XWand.Helper.LinkbaseUtils;
using PresentationArc = Pelvitia.XML.XBRL.XWand.Taxonomy.PresentationArc;
using NodeTypeResolverImpl = Pelvitia.XML.XBRL.XWand.Helper.NodeTypeResolverImpl;
using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;
using CalculationArc = Pelvitia.XML.XBRL.XWand.Taxonomy.CalculationArc;
using BigDecimal = Pelvitia.XML.XBRL.XWand.Math.BigDecimal;
using UserArc = Pelvitia.XML.XBRL.XWand.User.UserArc;
using ResourceAnchor = Pelvitia.XML.XBRL.XWand.Common.ResourceAnchor;
using UserAttrList = Pelvitia.XML.XBRL.XWand.Common.UserAttrList;
using TitleList = Pelvitia.XML.XBRL.XWand.Common.TitleList;
using Title = Pelvitia.XML.XBRL.XWand.Common.Title;
using NamespacePrefixMap = Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap;
using RelationLink = Pelvitia.XML.XBRL.XWand.Common.RelationLink;
using ResourceList = Pelvitia.XML.XBRL.XWand.Common.ResourceList;
using DocumentFragmentHolder = Pelvitia.XML.XBRL.XWand.Common.Impl.DocumentFragmentHolder;
using XMLUtils = Pelvitia.XML.XBRL.XWand.Util.XMLUtils;
using NodeTypeResolver = Pelvitia.XML.XBRL.XWand.Util.XMLUtils.NodeTypeResolver;
using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;
using XBRLProcessorException = Pelvitia.XML.XBRL.XWand.Processor.XBRLProcessorException;
using XBRLStringManager = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;
using EmptyResourceListImpl = Pelvitia.XML.XBRL.XWand.Helper.EmptyResourceListImpl;
using EmptyLinkInformationListImpl = Pelvitia.XML.XBRL.XWand.Helper.EmptyLinkInformationListImpl;
using EmptyIsolatedLinkInformationListImpl = Pelvitia.XML.XBRL.XWand.Helper.EmptyIsolatedLinkInformationListImpl;
using Resource = Pelvitia.XML.XBRL.XWand.Common.Resource;


namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using NamespacePrefixMap = Pelvitia.XML.XBRL.XWand.Common.NamespacePrefixMap;
	/// <summary>
	/// Subclasses fix one LinkType; declarations of another type are filtered against it, and
	/// embedArc picks the calculation or presentation attribute by it.
	/// </summary>
	public abstract class LinkMakerBase : MakerBase, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords
	{
		
		/// <summary>
		/// The three shared empty lists stand in when a declaration has no collected entries, so
		/// the writing loops can call size() and get() without null checks.
		/// </summary>
		protected internal static readonly ResourceList EMPTY_RESOURCE_LIST = new EmptyResourceListImpl();
		
		protected internal static readonly LinkInformationList EMPTY_LINK_INFORMATION_LIST = new EmptyLinkInformationListImpl();
		
		protected internal static readonly IsolatedLinkInformationList EMPTY_ISO_LINK_INFORMATION_LIST = new EmptyIsolatedLinkInformationListImpl();
		
		/// <summary>
		/// Set only for the span of embedLinks and cleared in its finally block; it stays null when
		/// the document has no validator. It is passed to namespace optimization and attribute or
		/// documentation embedding, and it is returned by the NodeTypeResolver property.
		/// </summary>
		protected NodeTypeResolver m_nodeTypeResolver = null;
		
		/// <summary>
		/// When true, embedResource reports any resource whose language is null or empty.
		/// </summary>
		protected internal abstract bool LanguageRequired
		{
			get;
			
		}

		/// <summary>
		/// When true, embedResource leaves xml:lang off resource elements even when the resource
		/// has a language.
		/// </summary>
		protected internal abstract bool LanguageProhibited
		{
			get;
			
		}

		/// <summary>
		/// Declarations whose own LinkType differs are skipped, and it chooses which arc cast
		/// embedArc performs.
		/// </summary>
		protected internal abstract LinkType LinkType
		{
			get;
			
		}
		
		/// <summary>
		/// embedLinks_sub reads linkInfoSet by XLinkDeclInt key and casts each value to
		/// LinkInformationList. It also relies on anchorOrResourceSet and refLocToResLocSet being
		/// filled here before isolated information is gathered.
		/// </summary>
		protected internal abstract void  embedLinkInformation(XBRLDocument xbrlDoc, IDictionary linkInfoSet, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, SetSupport arcroleURIs);
		
		/// <summary>
		/// embedFrom, embedTo and embedIsolated receive one locator each together with the per-link
		/// output checker. Their parameters match embedLocator and embedResource, which share the
		/// same maps and the escaped-href cache.
		/// </summary>
		protected internal abstract void  embedFrom(XmlElement xlDeclElem, Locator fromLoc, string sysId, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap);
		
		protected internal abstract void  embedTo(XmlElement xlDeclElem, Locator toLoc, string sysId, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap);
		
		protected internal abstract void  embedIsolated(XmlElement xlDeclElem, Locator isoLoc, string sysId, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, HashSetSupport outputChecker, IDictionary orgUriToEscapedUriMap);
		
		/// <summary>
		/// Runs first in embedLinks_sub, before any link information is collected or any element is
		/// written.
		/// </summary>
		protected internal abstract void  checkLinks(XBRLDocument xbrlDoc);
		
		/// <summary>
		/// Called from embedArc with the objects mapped to both ends, which can be null for an
		/// unregistered locator, before the arc element is created.
		/// </summary>
		protected internal abstract void  checkLinkedAnchors(XBRLDocument xbrlDoc, object anchorOrResource, object destAnchorOrResource, Locator fromLoc, Locator toLoc, Arc arc);
		
		/// <summary>
		/// Last step of embedResource, called after attributes and titles are on resElem.
		/// </summary>
		protected internal abstract void  addInfoToResource(Locator loc, Resource resource, XmlElement resElem);
		
		/// <summary>
		/// Supplies the local name of the locator element; its namespace comes from
		/// getLocatorNamespace.
		/// </summary>
		protected internal abstract string getLocatorName(Locator loc);
		
		protected internal abstract string getResourceName(Resource resource);
		
		protected internal abstract string getArcName(Arc arc);
		
		protected internal abstract string getXLinkDeclName(XLinkDecl xlDecl);
		
		/// <summary>
		/// embedLocator uses getId for the href fragment, getSystemId for the document part and
		/// getOwnerDocument to decide whether the href can shrink to the fragment alone.
		/// </summary>
		protected internal abstract string getId(Anchor anchor);
		
		protected internal abstract string getNamespace(Anchor anchor);
		
		protected internal abstract string getName(Anchor anchor);
		
		protected internal abstract string getSystemId(Anchor anchor);
		
		protected internal abstract XBRLDocument getOwnerDocument(Anchor anchor);
		
		// === concrete methods ===
		public LinkMakerBase(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
            : base(parser, transformer, errHandler, entResolver)
		{
		}

		/// <summary>
		/// roleURIs and arcroleURIs collect every role and arcrole written. procXlDeclSet records
		/// empty declarations already written, so one shared set lets an empty declaration be
		/// output only once across several makers.
		/// </summary>
		public virtual void  embedLinks(XBRLDocument xbrlDoc, XmlElement elem, SetSupport roleURIs, SetSupport arcroleURIs, SetSupport procXlDeclSet)
		{
			// Returns with nothing appended and all sets unchanged when the document has no links
			// of this type.
			if (!LinkbaseUtils.containsLinks(xbrlDoc, LinkType))
			{
				return ;
			}
			
			// Without a validator the resolver stays null, and the helpers that take it get null.
			XBRLValidator validator = XBRLUtils.getValidator(xbrlDoc);
			if (validator != null)
			{
				m_nodeTypeResolver = new NodeTypeResolverImpl(validator);
			}
			
			try
			{
				embedLinks_sub(xbrlDoc, elem, roleURIs, arcroleURIs, procXlDeclSet);
			}
			finally
			{
				// Reset in finally so a resolver from one document is not reused by a later call,
				// even when an exception escapes.
				m_nodeTypeResolver = null;
			}
		}
		
		private void  embedLinks_sub(XBRLDocument xbrlDoc, XmlElement elem, SetSupport roleURIs, SetSupport arcroleURIs, SetSupport procXlDeclSet)
		{
			// The absolute form of the document's system id is passed as sysId to every embedding
			// step and is the base for relative hrefs.
			string baseUri = xbrlDoc.SystemId;
			baseUri = Utils.toAbsoluteURLString(baseUri);
			
			// All five maps are new on each call. linkInfoSet and isoLinkInfoSet are keyed by
			// declaration, anchorOrResourceSet by locator, refLocToResLocSet maps reference
			// locators to definition locators, and orgUriToEscapedUriMap caches escaped hrefs for
			// every declaration in this document.
			IDictionary linkInfoSet = new System.Collections.Hashtable();
			IDictionary isoLinkInfoSet = new System.Collections.Hashtable();
			IDictionary anchorOrResourceSet = new System.Collections.Hashtable();
			IDictionary refLocToResLocSet = new System.Collections.Hashtable();
			IDictionary orgUriToEscapedUriMap = new System.Collections.Hashtable();
			
			// Order matters: isolated information is gathered after the subclass fills
			// anchorOrResourceSet, because embedIsolatedLinkInformation reports a locator already
			// mapped to a different anchor.
			checkLinks(xbrlDoc);
			embedLinkInformation(xbrlDoc, linkInfoSet, anchorOrResourceSet, refLocToResLocSet, roleURIs, arcroleURIs);
			embedIsolatedLinkInformation(xbrlDoc, isoLinkInfoSet, anchorOrResourceSet, refLocToResLocSet, roleURIs, arcroleURIs);
			
			XLinkDeclList xlDecls = xbrlDoc.XLinkDecls;
			int count = xlDecls.size();
			// One extended-link element is written per declaration, in the order of the document's
			// declaration list.
			for (int i = 0; i < count; i++)
			{
				XLinkDeclInt xlDeclInt = (XLinkDeclInt) xlDecls.get(i);
				LinkInformationList linkInfos = (LinkInformationList)linkInfoSet[xlDeclInt];
				IsolatedLinkInformationList isoLinkInfos = (IsolatedLinkInformationList)isoLinkInfoSet[xlDeclInt];
				if (linkInfos == null)
				{
					linkInfos = EMPTY_LINK_INFORMATION_LIST;
				}
				if (isoLinkInfos == null)
				{
					isoLinkInfos = EMPTY_ISO_LINK_INFORMATION_LIST;
				}
				// A declaration with nothing collected is skipped when it has link entries of its
				// own that were not gathered here, when it is typed for another link type, or when
				// another call already wrote it. Otherwise it is written once as an empty link.
				// For example, an empty declaration of unknown type is written by the first maker
				// that reaches it, and later makers find it in procXlDeclSet and skip it.
				if (linkInfos.size() == 0 && isoLinkInfos.size() == 0)
				{
					if (xlDeclInt.LinkInformationList.size() > 0 || xlDeclInt.IsolatedLinkInformationList.size() > 0 || 
						(xlDeclInt.LinkType != LinkType.LINK_TYPE_UNKNOWN && xlDeclInt.LinkType != LinkType) || 
						procXlDeclSet.Contains(xlDeclInt))
					{
						continue;
					}
					else
					{
						procXlDeclSet.Add(xlDeclInt);
					}
				}
				
				string role = xlDeclInt.Role;
				if (role != null)
				{
					roleURIs.Add(role);
				}
				
				string id = xlDeclInt.Id;
				string language = xlDeclInt.Language;
				string title = xlDeclInt.Title;
				
				XmlDocument doc = elem.OwnerDocument;
				// The element is appended before its attributes are set; its name and namespace
				// come from the subclass hooks.
				XmlElement xlDeclElem = createElementNS(xbrlDoc, doc, getXLinkDeclNamespace(xlDeclInt), getXLinkDeclName(xlDeclInt));
				
				elem.AppendChild(xlDeclElem);
				setAttributeNS(xbrlDoc, xlDeclElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TYPE, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_EXTENDED);
				setAttributeNS(xbrlDoc, xlDeclElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ROLE, role);
				
				// id is written without a namespace, and id, xml:lang and xlink:title are each
				// written only when non-empty.
				if (id != null && id.Length > 0)
				{
					xlDeclElem.SetAttribute(Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ID, id);
				}
				if (language != null && language.Length > 0)
				{
					XMLUtils.SetAttribute(xlDeclElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_XML_LANG, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XML_NS_URI, language);
				}
				if (title != null && title.Length > 0)
				{
					setAttributeNS(xbrlDoc, xlDeclElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TITLE, title);
				}
				
				// Titles and documentation become children ahead of any locator, resource or arc.
				embedTitles(xbrlDoc, xlDeclInt, xlDeclElem);
				XBRLUtils.embedDocumentations(xbrlDoc, xlDeclInt, xlDeclElem, m_nodeTypeResolver, errHandler);
				
				
				// arcOutputChecker holds both locators and arcs and is new for each declaration,
				// so a locator shared by two links is written in each. arcChecker maps
				// "fromLabel^toLabel" to the arc that was written with that label pair.
				HashSetSupport arcOutputChecker = new HashSetSupport();
				IDictionary arcChecker = new System.Collections.Hashtable(); // key: Cancat(Src_Label, Dest_Label) value: Arc
				// When XLinkElementOrder is 2, output is grouped: all source locators, then
				// destination locators, then isolated ones, then arcs. Otherwise the output is
				// interleaved per entry, with isolated locators last. For entries A→B and A→C,
				// grouped output writes loc A, loc B, loc C, arc A-B, arc A-C. Interleaved output
				// writes loc A, loc B, arc A-B, loc C, arc A-C, and the second A is skipped
				// wherever the output checker is consulted.
				if (XLinkElementOrder == 2)
				{
					for (int j = 0, czCount = linkInfos.size(); j < czCount; j++)
					{
						LinkInformation linkInfo = linkInfos.get(j);
						Locator fromLoc = linkInfo.SrcLocator;
						embedFrom(xlDeclElem, fromLoc, baseUri, anchorOrResourceSet, refLocToResLocSet, roleURIs, arcOutputChecker, orgUriToEscapedUriMap);
					}
					for (int j = 0, czCount = linkInfos.size(); j < czCount; j++)
					{
						LinkInformation linkInfo = linkInfos.get(j);
						Locator toLoc = linkInfo.DestLocator;
						embedTo(xlDeclElem, toLoc, baseUri, anchorOrResourceSet, refLocToResLocSet, roleURIs, arcOutputChecker, orgUriToEscapedUriMap);
					}
					for (int j = 0, czCount = isoLinkInfos.size(); j < czCount; j++)
					{
						IsolatedLinkInformation isoLinkInfo = isoLinkInfos.get(j);
						Locator isoLoc = isoLinkInfo.Locator;
						embedIsolated(xlDeclElem, isoLoc, baseUri, anchorOrResourceSet, refLocToResLocSet, roleURIs, arcOutputChecker, orgUriToEscapedUriMap);
					}
					for (int j = 0, czCount = linkInfos.size(); j < czCount; j++)
					{
						LinkInformation linkInfo = linkInfos.get(j);
						embedArc(xlDeclElem, linkInfo, baseUri, anchorOrResourceSet, roleURIs, arcroleURIs, arcChecker, arcOutputChecker);
					}
				}
				else
				{
					for (int j = 0, czCount = linkInfos.size(); j < czCount; j++)
					{
						LinkInformation linkInfo = linkInfos.get(j);
						Locator fromLoc = linkInfo.SrcLocator;
						Locator toLoc = linkInfo.DestLocator;
						embedFrom(xlDeclElem, fromLoc, baseUri, anchorOrResourceSet, refLocToResLocSet, roleURIs, arcOutputChecker, orgUriToEscapedUriMap);
						embedTo(xlDeclElem, toLoc, baseUri, anchorOrResourceSet, refLocToResLocSet, roleURIs, arcOutputChecker, orgUriToEscapedUriMap);
						embedArc(xlDeclElem, linkInfo, baseUri, anchorOrResourceSet, roleURIs, arcroleURIs, arcChecker, arcOutputChecker);
					}
					for (int j = 0, czCount = isoLinkInfos.size(); j < czCount; j++)
					{
						IsolatedLinkInformation isoLinkInfo = isoLinkInfos.get(j);
						Locator isoLoc = isoLinkInfo.Locator;
						embedIsolated(xlDeclElem, isoLoc, baseUri, anchorOrResourceSet, refLocToResLocSet, roleURIs, arcOutputChecker, orgUriToEscapedUriMap);
					}
				}
			}
		}
		
		/// <summary>
		/// Only declarations of this maker's LinkType get an isoLinkInfoSet entry, and each gets
		/// one even when its isolated list is empty.
		/// </summary>
		protected internal void  embedIsolatedLinkInformation(XBRLDocument xbrlDoc, IDictionary isoLinkInfoSet, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, SetSupport arcroleURIs)
		{
			XLinkDeclList xlDecls = xbrlDoc.XLinkDecls;
			int count = xlDecls.size();
			for (int i = 0; i < count; i++)
			{
				XLinkDeclInt xlDeclInt = (XLinkDeclInt) xlDecls.get(i);
				if (! (xlDeclInt.LinkType == LinkType))
				{
					continue;
				}
				IsolatedLinkInformationList isoLinkInfos = xlDeclInt.IsolatedLinkInformationList;
				for (int j = 0, czCount = isoLinkInfos.size(); j < czCount; j++)
				{
					IsolatedLinkInformation isoLinkInfo = isoLinkInfos.get(j);
					Locator locator = isoLinkInfo.Locator;
					Anchor anchor = isoLinkInfo.Anchor;
					// Comparison is by reference, so a locator that is already mapped to any other
					// object, even an equal one, is reported. The new anchor then replaces the old
					// one.
					if (anchorOrResourceSet.Contains(locator) && anchorOrResourceSet[locator] != anchor)
					{
						reportError_ERROR_SAME_LOCATOR_IS_USED_TO_POINT_DIFFERENT_RESOURCES(xbrlDoc, locator);
					}
					anchorOrResourceSet[locator] = anchor;
					embedResourceLocator(anchor, locator, refLocToResLocSet);
				}
				isoLinkInfoSet[xlDeclInt] = isoLinkInfos;
			}
		}
		
		/// <summary>
		/// Applies only to a ResourceAnchor. When the given locator is not the anchor's definition
		/// locator, it is a reference locator and is mapped to the definition locator.
		/// embedResource later writes it as a locator whose href points at the definition locator
		/// instead of writing another copy of the resource. The mapping is stored even after an
		/// unregistered definition locator is reported.
		/// </summary>
		protected internal virtual void  embedResourceLocator(Anchor anchor, Locator loc, IDictionary refLocToResLocSet)
		{
			if (anchor is ResourceAnchor)
			{
				ResourceAnchor resAnchor = (ResourceAnchor) anchor;
				Locator defLoc = resAnchor.DefinitionLocator;
				if (defLoc != loc)
				{
					if (!resAnchor.DefinitionLocatorRegistered)
					{
						reportError_ERROR_DEFINITION_LOCATOR_NOT_REGISTERED_TO_LINKS(resAnchor);
					}
					refLocToResLocSet[loc] = defLoc;
				}
			}
		}
		
		/// <summary>
		/// Writes at most one locator element per output checker, but the missing-label report runs
		/// on every call. The href is built from the anchor mapped to loc, so loc must already be
		/// in anchorOrResourceSet.
		/// </summary>
		protected internal void  embedLocator(XmlElement xlDeclElem, Locator loc, string sysId, IDictionary anchorOrResourceSet, SetSupport roleURIs, SetSupport outputChecker, IDictionary orgUriToEscapedUriMap)
		{
			XBRLDocument xbrlDoc = loc.OwnerXLinkDecl.OwnerDocument;
			
			string label = loc.Label;
			if (label == null || label.Length == 0)
			{
				reportError_ERROR_LABEL_OF_LOCATOR_NOT_SPECIFIED(xbrlDoc, loc);
			}
			if (!outputChecker.Contains(loc))
			{
				
				string role = loc.Role;
				if (role != null)
				{
					roleURIs.Add(role);
				}
				
				Anchor anchor = (Anchor) anchorOrResourceSet[loc];
				string id = getId(anchor);
				// A missing id is reported by anchor kind. Unresolved anchors and user nodes that
				// wrap a whole XmlDocument are accepted without an id, and their href then names
				// only the document.
				if (id == null || id.Length == 0)
				{
					if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
					{
						reportError_ERROR_ID_OF_ELEMENT_DECL_NOT_SPECIFIED((ElementDecl) anchor);
					}
					else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
					{
						reportError_ERROR_ID_OF_USER_ELEMENT_NOT_SPECIFIED((UserElement) anchor);
					}
					else if (anchor is UnresolvedAnchor)
					{
					}
					else if (anchor is UserNode && ((UserNode) anchor).Node is XmlDocument)
					{
					}
					else
					{
						reportError_ERROR_ID_OF_LOCATOR_NOT_SPECIFIED(xbrlDoc, loc);
					}
				}
				
				string systemId = getSystemId(anchor);
				
				// The base is the directory of sysId, resolved against the document's BaseURI when
				// that is set.
				string baseURI = (xbrlDoc.BaseURI != null) ? Utils.toShortDirectory(Utils.toAbsoluteURLString(Utils.toShortDirectory(sysId), xbrlDoc.BaseURI)) : Utils.toShortDirectory(sysId);
				// In relative mode the cache key is base + "^" + systemId, because the relative
				// form depends on both. In absolute mode the system id alone is the key. Each
				// distinct key is escaped once per embedLinks call.
				string escapedHref = m_outputRelativePath ? (string) orgUriToEscapedUriMap[baseURI + "^" + systemId] : (string) orgUriToEscapedUriMap[systemId];
				if (escapedHref == null)
				{
					escapedHref = m_outputRelativePath ? Utils.toEscapedRelativeURLString(baseURI, systemId) : Utils.toEscapedAbsoluteURIString(systemId);
					orgUriToEscapedUriMap[m_outputRelativePath ? baseURI + "^" + systemId : systemId] = escapedHref;
				}

				// An anchor in this same document that has an id needs only a fragment. If the
				// escaped reference is other.xsd and the id is x, the href is other.xsd#x; for an
				// anchor owned by this document it becomes #x.
				if (getOwnerDocument(anchor) == xbrlDoc && id != null && id.Length > 0)
				{
					escapedHref = "";
				}
				string combinedHref = (id != null && id.Length > 0) ? escapedHref + '#' + Utils.toEscapedURIString(id) : escapedHref;
				
				embedLocator(loc, combinedHref, xlDeclElem);
				// The locator is recorded only after its element is written, which stops later
				// calls for the same link from duplicating it.
				outputChecker.Add(loc);
			}
		}
		
		
		/// <summary>
		/// Writes the locator element itself with the href already computed. xlink:type, href and
		/// label are always set, while role and title are set only when non-empty.
		/// </summary>
		protected internal void  embedLocator(Locator loc, string href, XmlElement elem)
		{
			XBRLDocument xbrlDoc = loc.OwnerXLinkDecl.OwnerDocument;
			
			string role = loc.Role;
			string title = loc.Title;
			string label = loc.Label;
			
			if (label == null || label.Length == 0)
			{
				string systemId = xbrlDoc.SystemId;
				fatalError(new XBRLProcessorException(12386, new string[] { }, new object[] { loc }, null, systemId, - 1, - 1));
			}
			
			XmlDocument doc = elem.OwnerDocument;
			XmlElement locElem = createElementNS(xbrlDoc, doc, getLocatorNamespace(loc), getLocatorName(loc));
			elem.AppendChild(locElem);
			setAttributeNS(xbrlDoc, locElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TYPE, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_LOCATOR);
			setAttributeNS(xbrlDoc, locElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_HREF, href);
			setAttributeNS(xbrlDoc, locElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_LABEL, label);
			
			if (role != null && role.Length > 0)
			{
				setAttributeNS(xbrlDoc, locElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ROLE, role);
			}
			if (title != null && title.Length > 0)
			{
				setAttributeNS(xbrlDoc, locElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TITLE, title);
			}
			// A user locator's prefix map is copied onto the element first, and then namespace
			// declarations are optimized. A non-null node returned by optimizeNamespace is
			// reported as invalid.
			if (loc is UserLocator)
			{
				NamespacePrefixMap namespacePrefixMap = ((UserLocator) loc).NamespacePrefixMap;
				if (namespacePrefixMap != null)
				{
					XBRLUtils.embedNamespacePrefixMapForDuplication(locElem, namespacePrefixMap);
					XmlElement invalidNode = XMLUtils.optimizeNamespace(locElem, m_nodeTypeResolver);
					if (invalidNode != null)
					{
						reportError_ERROR_INVALID_NODE(xbrlDoc, invalidNode);
					}
				}
			}
			
			// Titles are appended last, after all attributes and namespace handling.
			embedTitles(loc.OwnerXLinkDecl.OwnerDocument, loc, locElem);
		}
		
		
		
		
		/// <summary>
		/// Handles locators on the resource side. A locator that is not in refLocToResLocSet
		/// becomes a resource element, and a reference locator becomes a locator pointing at its
		/// definition locator.
		/// </summary>
		protected internal void  embedResource(XmlElement xlDeclElem, Locator loc, string sysId, IDictionary anchorOrResourceSet, IDictionary refLocToResLocSet, SetSupport roleURIs, SetSupport outputChecker, IDictionary orgUriToEscapedUriMap)
		{
			XBRLDocument xbrlDoc = loc.OwnerXLinkDecl.OwnerDocument;
			
			string label = loc.Label;
			if (label == null || label.Length == 0)
			{
				reportError_ERROR_LABEL_OF_LOCATOR_NOT_SPECIFIED(xbrlDoc, loc);
			}
			if (!outputChecker.Contains(loc))
			{
				
				string role = loc.Role;
				if (role != null)
				{
					roleURIs.Add(role);
				}
				
				if (!refLocToResLocSet.Contains(loc))
				{
					// neither 'definition' locator nor 'reference' locator
					
					object anchorOrResource = anchorOrResourceSet[loc];
					Resource resource = null;
					// The mapped object can be a Resource itself or a ResourceAnchor that wraps
					// one. In any other case, or when the wrapped resource is null, no element is
					// written here.
					if (anchorOrResource is Resource)
					{
						resource = (Resource) anchorOrResource;
					}
					else if (anchorOrResource is ResourceAnchor)
					{
						resource = ((ResourceAnchor) anchorOrResource).Resource;
						if (resource == null)
						{
							reportError_ERROR_RESOURCE_NOT_REGISTERED_TO_RESOURCE_ANCHOR((ResourceAnchor) anchorOrResource);
						}
					}
					if (resource != null)
					{
						embedResource(loc, resource, xlDeclElem);
					}
				}
				else
				{
					// it is a 'reference' locator
					
					Locator defLoc = (Locator) refLocToResLocSet[loc];
					XBRLDocument defXBRLDoc = defLoc.OwnerXLinkDecl.OwnerDocument;
					string defSystemId = defXBRLDoc.SystemId;
					string defId = defLoc.Id;
					if (defId == null || defId.Length == 0)
					{
						reportError_ERROR_ID_OF_LOCATOR_NOT_SPECIFIED(defXBRLDoc, defLoc);
					}
					
					// Same href scheme as embedLocator, but built from the definition locator's
					// document and its id, so a reference locator points at the definition
					// resource.
					string baseURI = (xbrlDoc.BaseURI != null) ? Utils.toShortDirectory(Utils.toAbsoluteURLString(Utils.toShortDirectory(sysId), xbrlDoc.BaseURI)) : Utils.toShortDirectory(sysId);
					string escapedHref = m_outputRelativePath ? (string) orgUriToEscapedUriMap[baseURI + "^" + defSystemId] : (string) orgUriToEscapedUriMap[defSystemId];
					if (escapedHref == null)
					{
						escapedHref = m_outputRelativePath ? Utils.toEscapedRelativeURLString(baseURI, defSystemId) : Utils.toEscapedAbsoluteURIString(defSystemId);
						orgUriToEscapedUriMap[m_outputRelativePath ? baseURI + "^" + defSystemId : defSystemId] = escapedHref;
					}

					if (defXBRLDoc == xbrlDoc && defId != null && defId.Length > 0)
					{
						escapedHref = "";
					}
					string combinedHref = (defId != null && defId.Length > 0) ? escapedHref + '#' + Utils.toEscapedURIString(defId) : escapedHref;
					
					embedLocator(loc, combinedHref, xlDeclElem);
				}
				
				// Marked as output in both branches, even when no resource was found and nothing
				// was written.
				outputChecker.Add(loc);
			}
		}
		
		/// <summary>
		/// Label, role, title and id come from the locator, and only the language comes from the
		/// resource. The id is written with no namespace.
		/// </summary>
		protected internal void  embedResource(Locator loc, Resource resource, XmlElement elem)
		{
			XBRLDocument xbrlDoc = loc.OwnerXLinkDecl.OwnerDocument;
			string role = loc.Role;
			string title = loc.Title;
			string label = loc.Label;
			string language = resource.Language;
			string id = loc.Id;
			
			if (label == null || label.Length == 0)
			{
				reportError_ERROR_LABEL_OF_LOCATOR_NOT_SPECIFIED(xbrlDoc, loc);
			}
			if (LanguageRequired && (language == null || language.Length == 0))
			{
				reportError_ERROR_LANGUAGE_OF_RESOURCE_NOT_SPECIFIED(xbrlDoc, resource);
			}
			
			XmlDocument doc = elem.OwnerDocument;
			XmlElement rsrcElem = createElementNS(xbrlDoc, doc, getResourceNamespace(resource), getResourceName(resource));
			elem.AppendChild(rsrcElem);
			setAttributeNS(xbrlDoc, rsrcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TYPE, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_RESOURCE);
			setAttributeNS(xbrlDoc, rsrcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_LABEL, label);
			
			if (role != null && role.Length > 0)
			{
				setAttributeNS(xbrlDoc, rsrcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ROLE, role);
			}
			if (title != null && title.Length > 0)
			{
				setAttributeNS(xbrlDoc, rsrcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TITLE, title);
			}
			// With LanguageProhibited set, xml:lang is never written, whatever the resource holds.
			if (!LanguageProhibited && language != null && language.Length > 0)
			{
				XMLUtils.SetAttribute(rsrcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_XML_LANG, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XML_NS_URI, language);
			}
			if (id != null && id.Length > 0)
			{
				setAttributeNS(xbrlDoc, rsrcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_EMPTY, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ID, id);
			}
			
			// User attributes are written before the prefix map is applied, so the namespace
			// optimization also covers their prefixes.
			if (loc is UserLocator)
			{
				UserAttrList userAttrs = ((UserLocator) loc).UserAttrs;
				XBRLUtils.embedAttributes(xbrlDoc, userAttrs, rsrcElem, m_nodeTypeResolver, errHandler);
			}
			if (loc is UserLocator)
			{
				NamespacePrefixMap namespacePrefixMap = ((UserLocator) loc).NamespacePrefixMap;
				if (namespacePrefixMap != null)
				{
					XBRLUtils.embedNamespacePrefixMapForDuplication(rsrcElem, namespacePrefixMap);
					XmlElement invalidNode = XMLUtils.optimizeNamespace(rsrcElem, m_nodeTypeResolver);
					if (invalidNode != null)
					{
						reportError_ERROR_INVALID_NODE(xbrlDoc, invalidNode);
					}
				}
			}
			
			embedTitles(loc.OwnerXLinkDecl.OwnerDocument, loc, rsrcElem);
			
			// The subclass hook runs after titles, so any content it appends follows the title
			// children.
			addInfoToResource(loc, resource, rsrcElem);
		}
		
		/// <summary>
		/// The arc is skipped only when this arc object is already written and some arc has used
		/// the same label pair. Otherwise its arcrole and any presentation preferred label join the
		/// URI sets and the arc is written. For arcs X and Y both linking a→b, X is written and
		/// "a^b" maps to X. Y is not in the output checker, finds X under the key and is reported
		/// as a duplicate pair.
		/// </summary>
		protected internal void  embedArc(XmlElement xlDeclElem, LinkInformation linkInfo, string sysId, IDictionary anchorOrResourceSet, SetSupport roleURIs, SetSupport arcroleURIs, IDictionary arcChecker, SetSupport outputChecker)
		{
			Arc arc = linkInfo.Arc;
			Locator fromLoc = linkInfo.SrcLocator;
			Locator toLoc = linkInfo.DestLocator;
			XBRLDocument xbrlDoc = arc.OwnerXLinkDecl.OwnerDocument;
			
			string fromLabel = fromLoc.Label;
			string toLabel = toLoc.Label;
			
			string arcChecker_key = fromLabel + '^' + toLabel;
			if (!outputChecker.Contains(arc) || !arcChecker.Contains(arcChecker_key))
			{
				string arcrole = arc.Arcrole;
				if (arcrole != null)
				{
					arcroleURIs.Add(arcrole);
				}
				if (arc.ArcType == LinkType.LINK_TYPE_PRESENTATION)
				{
					PresentationArc pArc = (PresentationArc) arc;
					if (pArc.PreferredLabel != null) roleURIs.Add(pArc.PreferredLabel);
				}
				
				if (arcChecker.Contains(arcChecker_key) && arcChecker[arcChecker_key] != arc)
				{
					reportError_ERROR_PAIR_OF_LABEL_OF_SRC_AND_DEST_LOCATOR_DUPLICATED(xbrlDoc, linkInfo, fromLabel, toLabel);
				}
				
				// Hashtable lookups give null for an end that was never registered, and
				// checkLinkedAnchors receives that null.
				checkLinkedAnchors(xbrlDoc, anchorOrResourceSet[fromLoc], anchorOrResourceSet[toLoc], fromLoc, toLoc, arc);
				
				embedArc(arc, fromLoc, toLoc, xlDeclElem);
				// Both records are updated after writing; the key is rebound to the arc just
				// written.
				outputChecker.Add(arc);
				arcChecker[arcChecker_key] = arc;
			}
		}
		
		/// <summary>
		/// The cast is chosen by the maker's LinkType, not by the arc's ArcType, so a calculation
		/// maker needs CalculationArc arcs and a presentation maker needs PresentationArc arcs.
		/// </summary>
		protected internal void  embedArc(Arc arc, Locator fromLoc, Locator toLoc, XmlElement elem)
		{
			XBRLDocument xbrlDoc = arc.OwnerXLinkDecl.OwnerDocument;
			
			string arcrole = arc.Arcrole;
			string title = arc.Title;
			string actuate = arc.Actuate;
			string show = arc.Show;
			string use = arc.Use;
			int priority = arc.Priority;
			string fromLabel = fromLoc.Label;
			string toLabel = toLoc.Label;
			double order = arc.Order;
			BigDecimal weight = null;
			string preferredLabel = null;
			switch (LinkType)
			{
				
				case LinkType.LINK_TYPE_CALCULATION:  weight = ((CalculationArc) arc).Weight;  break;
				
				case LinkType.LINK_TYPE_PRESENTATION:  preferredLabel = ((PresentationArc) arc).PreferredLabel;  break;
				}
			
			// arcrole, from label and to label are each checked through fatalError before the
			// element is created.
			if (arcrole == null)
			{
				string systemId = xbrlDoc.SystemId;
				fatalError(new XBRLProcessorException(12387, new string[] { }, new object[] { arc }, null, systemId, - 1, - 1));
			}
			if (fromLabel == null || fromLabel.Length == 0)
			{
				string systemId = xbrlDoc.SystemId;
				fatalError(new XBRLProcessorException(12386, new string[] { }, new object[] { fromLoc }, null, systemId, - 1, - 1));
			}
			if (toLabel == null || toLabel.Length == 0)
			{
				string systemId = xbrlDoc.SystemId;
				fatalError(new XBRLProcessorException(12386, new string[] { }, new object[] { toLoc }, null, systemId, - 1, - 1));
			}
			
			XmlDocument doc = elem.OwnerDocument;
			XmlElement arcElem = createElementNS(xbrlDoc, doc, getArcNamespace(arc), getArcName(arc));
			elem.AppendChild(arcElem);
			setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TYPE, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ARC);
			setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ARCROLE, arcrole);
			setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_FROM, fromLabel);
			setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TO, toLabel);
			if (actuate != null)
			{
				setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ACTUATE, actuate);
			}
			if (show != null)
			{
				setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_SHOW, show);
			}
			if (title != null && title.Length > 0)
			{
				setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TITLE, title);
			}
			// use, priority and order are written when they differ from their defaults, or when
			// they were explicitly specified and m_omitDefAttr is off. An order of 1 that was not
			// specified is left out, while an explicitly specified 1 is written when m_omitDefAttr
			// is false. Priority's default is 0.
			if (!XBRLStringManager.isUseOptional(use) || (arc.UseSpecified && ! m_omitDefAttr))
			{
				setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_EMPTY, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_USE, use);
			}
			if (priority != 0 || (arc.PrioritySpecified && ! m_omitDefAttr))
			{
				setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_EMPTY, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_PRIORITY, priority.ToString());
			}
			if (order != 1 || (arc.OrderSpecified && ! m_omitDefAttr))
			{
				setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_EMPTY, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_ORDER, Utils.ToStringFromDouble(order));
			}
			// weight and preferredLabel are written with no namespace, and only when the maker's
			// type set them.
			if (weight != null)
			{
				setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_EMPTY, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_WEIGHT, Utils.ToString(weight));
			}
			if (preferredLabel != null)
			{
				setAttributeNS(xbrlDoc, arcElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_EMPTY, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_PREFERRED_LABEL, preferredLabel);
			}
			
			// Every arc is cast to ArcInt here, and user attributes are embedded only when it
			// reports some.
			if (((ArcInt) arc).hasUserAttrs())
			{
				UserAttrList userAttrs = arc.UserAttrs;
				XBRLUtils.embedAttributes(xbrlDoc, userAttrs, arcElem, m_nodeTypeResolver, errHandler);
			}
			if (arc is UserArc)
			{
				NamespacePrefixMap namespacePrefixMap = ((UserArc) arc).NamespacePrefixMap;
				if (namespacePrefixMap != null)
				{
					XBRLUtils.embedNamespacePrefixMapForDuplication(arcElem, namespacePrefixMap);
					XmlElement invalidNode = XMLUtils.optimizeNamespace(arcElem, m_nodeTypeResolver);
					if (invalidNode != null)
					{
						reportError_ERROR_INVALID_NODE(xbrlDoc, invalidNode);
					}
				}
			}
			
			embedTitles(xbrlDoc, arc, arcElem);
		}
		
		/// <summary>
		/// Appends one child per title in list order, and nothing when hasTitles is false.
		/// </summary>
		protected internal void  embedTitles(XBRLDocument xbrlDoc, Pelvitia.XML.XBRL.XWand.Common.TitleHolder titleHolder, XmlElement elem)
		{
			if (titleHolder.hasTitles())
			{
				TitleList titles = titleHolder.Titles;
				for (int i = 0, count = titles.size(); i < count; i++)
				{
					Title title = titles.get(i);
					embedTitle(xbrlDoc, title, elem);
				}
			}
		}
		
		/// <summary>
		/// The element name comes from the title's namespace, with null turned into a non-null
		/// string, and its local name. An empty local name is reported through fatalError.
		/// </summary>
		private void  embedTitle(XBRLDocument xbrlDoc, Title title, XmlElement elem)
		{
			string uri = Utils.getNonNullString(title.NamespaceURI);
			string localName = title.LocalName;
			string language = title.Language;
			
			if (localName == null || localName.Length == 0)
			{
				string systemId = xbrlDoc.SystemId;
				fatalError(new XBRLProcessorException(12388, new string[] { }, new object[] { title }, null, systemId, - 1, - 1));
			}
			
			XmlDocument doc = elem.OwnerDocument;
			XmlElement titleElem = createElementNS(xbrlDoc, doc, uri, localName);
			elem.AppendChild(titleElem);
			setAttributeNS(xbrlDoc, titleElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XLINK_NS_URI, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TYPE, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_TITLE);
			if (language != null && language.Length > 0)
			{
				XMLUtils.SetAttribute(titleElem, Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_XML_LANG, Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.XML_NS_URI, language);
			}
			
			// Every title is cast to DocumentFragmentHolder. Element content wins over string
			// content, and when neither is present the title element is left empty.
			if (((DocumentFragmentHolder) title).hasElements())
			{
				System.Xml.XmlDocumentFragment titleElements = title.TitleElements;
				if (titleElements != null)
				{
					for (System.Xml.XmlNode child = titleElements.FirstChild; child != null; child = child.NextSibling)
					{
						// ImportNode makes a deep copy owned by the output document. System.Xml
						// refuses to append a node that belongs to another XmlDocument.
						System.Xml.XmlNode node = doc.ImportNode(child, true);
						titleElem.AppendChild(node);
					}
				}
				
				// Namespaces are optimized after all children are imported, so the prefixes used
				// by those children are included.
				XmlElement invalidNode = XMLUtils.optimizeNamespace(titleElem, m_nodeTypeResolver);
				if (invalidNode != null)
				{
					reportError_ERROR_INVALID_NODE(xbrlDoc, invalidNode);
				}
			}
			else if (((DocumentFragmentHolder) title).hasString())
			{
				// String content becomes one text node, so any markup in it is written as escaped
				// text.
				System.Xml.XmlText titleText = doc.CreateTextNode(title.TitleElementsAsString);
				titleElem.AppendChild(titleText);
			}
		}
		
		
		/// <summary>
		/// The four namespace getters return the linkbase namespace by default, and subclasses can
		/// override each one separately.
		/// </summary>
		protected internal virtual string getLocatorNamespace(Locator loc)
		{
			return XbrlLinkbaseNsURI;
		}
		
		protected internal virtual string getResourceNamespace(Resource resource)
		{
			return XbrlLinkbaseNsURI;
		}
		
		protected internal virtual string getArcNamespace(Arc arc)
		{
			return XbrlLinkbaseNsURI;
		}
		
		protected internal virtual string getXLinkDeclNamespace(XLinkDecl xlDecl)
		{
			return XbrlLinkbaseNsURI;
		}
		
		/// <summary>
		/// MakerBase helpers read the resolver through this property; it is non-null only during
		/// embedLinks and only when the document has a validator.
		/// </summary>
		protected internal override NodeTypeResolver NodeTypeResolver
		{
			get
			{
				return m_nodeTypeResolver;
			}
			
		}
		
		/// <summary>
		/// Each reportError helper builds an XBRLProcessorException with message parameters, the
		/// offending object and the system id of the document that owns it, with line and column
		/// set to -1, and passes it to fatalError. This one takes its system id from the element
		/// declaration's schema.
		/// </summary>
		protected internal void  reportError_ERROR_ID_OF_ELEMENT_DECL_NOT_SPECIFIED(ElementDecl elemDecl)
		{
			string systemId = elemDecl.OwnerXMLSchema.SystemId;
			string[] msgParams = new string[]{elemDecl.Namespace, elemDecl.Name};
			fatalError(new XBRLProcessorException(12433, msgParams, new object[]{elemDecl}, null, systemId, - 1, - 1));
		}
		
		/// <summary>
		/// The system id comes from the instance that owns the user element.
		/// </summary>
		protected internal void  reportError_ERROR_ID_OF_USER_ELEMENT_NOT_SPECIFIED(UserElement userElem)
		{
			string systemId = userElem.OwnerInstance.SystemId;
			string[] msgParams = new string[]{userElem.Namespace, userElem.Name};
			fatalError(new XBRLProcessorException(12560, msgParams, new object[]{userElem}, null, systemId, - 1, - 1));
		}
		
		/// <summary>
		/// resDoc is the document that owns the locator, which for a reference locator is the
		/// definition locator's document.
		/// </summary>
		protected internal void  reportError_ERROR_ID_OF_LOCATOR_NOT_SPECIFIED(XBRLDocument resDoc, Locator resLoc)
		{
			string systemId = resDoc.SystemId;
			string[] msgParams = new string[]{resLoc.Label};
			fatalError(new XBRLProcessorException(12561, msgParams, new object[]{resLoc}, null, systemId, - 1, - 1));
		}
		
		protected internal void  reportError_ERROR_LABEL_OF_LOCATOR_NOT_SPECIFIED(XBRLDocument xbrlDoc, Locator loc)
		{
			string systemId = xbrlDoc.SystemId;
			fatalError(new XBRLProcessorException(12386, new string[] { }, new object[] { loc }, null, systemId, - 1, - 1));
		}
		
		protected internal void  reportError_ERROR_PAIR_OF_LABEL_OF_SRC_AND_DEST_LOCATOR_DUPLICATED(XBRLDocument xbrlDoc, LinkInformation linkInfo, string from, string to)
		{
			string systemId = xbrlDoc.SystemId;
			string[] msgParams = new string[]{from, to};
			fatalError(new XBRLProcessorException(12392, msgParams, new object[]{linkInfo}, null, systemId, - 1, - 1));
		}
		
		protected internal void  reportError_ERROR_SAME_LOCATOR_IS_USED_TO_POINT_DIFFERENT_RESOURCES(XBRLDocument xbrlDoc, Locator loc)
		{
			string systemId = xbrlDoc.SystemId;
			string[] msgParams = new string[]{loc.Label};
			fatalError(new XBRLProcessorException(12435, msgParams, new object[]{loc}, null, systemId, - 1, - 1));
		}
		
		/// <summary>
		/// The reported namespace is always XbrlLinkbaseNsURI, and the local name comes from
		/// getResourceName.
		/// </summary>
		protected internal virtual void  reportError_ERROR_LANGUAGE_OF_RESOURCE_NOT_SPECIFIED(XBRLDocument xbrlDoc, Resource resource)
		{
			string ns = XbrlLinkbaseNsURI;
			string localName = getResourceName(resource);
			string systemId = xbrlDoc.SystemId;
			string[] msgParams = new string[]{ns, localName};
			fatalError(new XBRLProcessorException(12563, msgParams, new object[]{resource}, null, systemId, - 1, - 1));
		}
		
		/// <summary>
		/// Both resource-anchor reports use the definition locator's label as the message
		/// parameter.
		/// </summary>
		protected internal virtual void  reportError_ERROR_DEFINITION_LOCATOR_NOT_REGISTERED_TO_LINKS(ResourceAnchor resourceAnchor)
		{
			string systemId = resourceAnchor.OwnerDocument.SystemId;
			Locator defLoc = resourceAnchor.DefinitionLocator;
			string[] msgParams = new string[]{defLoc.Label};
			fatalError(new XBRLProcessorException(12567, msgParams, new object[]{resourceAnchor}, null, systemId, - 1, - 1));
		}
		
		protected void  reportError_ERROR_RESOURCE_NOT_REGISTERED_TO_RESOURCE_ANCHOR(ResourceAnchor resourceAnchor)
		{
			string systemId = resourceAnchor.OwnerDocument.SystemId;
			Locator defLoc = resourceAnchor.DefinitionLocator;
			string[] msgParams = new string[]{defLoc.Label};
			fatalError(new XBRLProcessorException(12568, msgParams, new object[]{resourceAnchor}, null, systemId, - 1, - 1));
		}
		
		/// <summary>
		/// Uses the shorter exception constructor, which carries no parameters and no system id.
		/// </summary>
		protected void  reportError_ERROR_ANCHOR_NOT_SPECIFIED_TO_RELATION_LINK(RelationLink relLink)
		{
			string[] msgParams = null;
			fatalError(new XBRLProcessorException(12432, msgParams, new object[]{relLink}));
		}
	}
}
