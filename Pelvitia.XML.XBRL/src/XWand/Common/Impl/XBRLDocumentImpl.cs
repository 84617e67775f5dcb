/*
 * Holds the state shared by the XBRL document types derived from it: identity strings, namespace
 * prefixes, schemaLocation pairs, referenced linkbases per link type with their reference
 * properties, referenced role and arcrole types, and XLink declarations. Adding a declaration
 * first checks its ids, then registers every locator of its arcs and isolated resources in
 * locator-keyed indexes. Id checks and locator lookups read those indexes, and removing the
 * declaration undoes the registration. Setters pass values through the optional validator and keep
 * the normalized form only when the data properties allow it. The parsed XmlDocument is carried
 * through serialization as a byte buffer and rebuilt on first access.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.User.Impl;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	/// <summary>
	/// Subclasses supply isLoading and DocumentType, which decide whether duplicates are tolerated
	/// during inserts and whether linkbase lists may be edited at all.
	/// </summary>
	[Serializable]
	public abstract class XBRLDocumentImpl : XBRLDocumentInt, XBRLDocument, ISerializable
	{
		/// <summary>
		/// Shared empty results returned by the locator lookups when a locator has no entry, so
		/// callers get an empty list rather than null.
		/// </summary>
		private static readonly LinkInformationList EMPTY_LINK_INFORMATION_LIST = new EmptyLinkInformationListImpl();

		private static readonly IsolatedLinkInformationList EMPTY_ISO_LINK_INFORMATION_LIST = new EmptyIsolatedLinkInformationListImpl();

		/// <summary>
		/// Resolves the message text embedded in the empty-namespace error thrown by
		/// putNamespacePrefix.
		/// </summary>
		private static readonly MessageResolver m_mesResolver = new Common.Impl.Mes.CommonMessages();

		/// <summary>
		/// One ordered list per link type, indexed by the LinkType value cast to int; the
		/// constructor fills every slot from LINK_TYPE_UNSPECIFIED to LINK_TYPE_MAX.
		/// </summary>
		protected internal XBRLDocumentListImpl[] m_linkbaseLists;

		protected internal XBRLValidator m_validator;

		protected internal XBRLDataProperties m_xdProps;

		/// <summary>
		/// Reference properties per linkbase regardless of link type; when the same linkbase is
		/// added under several types, the properties created for the first type stay here.
		/// </summary>
		private IDictionary lbToSimpleLinkPropsMap;

		/// <summary>
		/// The same properties kept separately per link type, indexed like m_linkbaseLists.
		/// </summary>
		private IDictionary[] m_lbToSimpleLinkPropsMaps;

		/// <summary>
		/// Locator to the list of LinkInformation entries naming it as source or destination;
		/// filled by addLocator and emptied by removeLocator.
		/// </summary>
		private IDictionary m_locToLinkInfoListMap;

		/// <summary>
		/// Locator to the list of IsolatedLinkInformation entries that use it.
		/// </summary>
		private IDictionary m_locToIsoLinkInfoListMap;

		/// <summary>
		/// Locator id to locator, read by checkId and isIdUsed; an entry lives while its locator
		/// has an entry in either of the two maps above.
		/// </summary>
		private IDictionary m_locIdToLocMap;

		/// <summary>
		/// Excluded from serialization; GetObjectData copies it into m_buf and the Document getter
		/// rebuilds it from there.
		/// </summary>
		[NonSerialized]
		private XmlDocument m_xsDoc;

		private sbyte[] m_buf;

		private string sysId;

		private string id;

		private string schemaLocation;

		private string lang;

		private string baseURI;

		private XLinkDeclListImpl xlDeclList;

		/// <summary>
		/// Namespace URI, as stored by putNamespacePrefix, to its prefix.
		/// </summary>
		private Hashtable nsURIToPrefixMap;

		/// <summary>
		/// Unescaped form of a namespace URI to the spelling used as key in nsURIToPrefixMap, so
		/// different spellings of one URI share a single prefix entry.
		/// </summary>
		private IDictionary ueNsURIToNsURIMap;

		private TaxonomySet taxonomySet;

		private RoleTypeListImpl m_roleTypeList;

		private ArcroleTypeListImpl m_arcroleTypeList;

		/// <summary>
		/// When false, checkId accepts any id without looking for clashes.
		/// </summary>
		private bool m_idCheckEnabled = true;

		private bool m_invalid = false;

		public abstract bool isLoading();

		public abstract XBRLDocumentType DocumentType
		{
			get;
		}

		public virtual string SystemId
		{
			get
			{
				return sysId;
			}
			set
			{
				// The validator checks the value as the XBRL system id type. Its non-null result
				// replaces the input only when NormalizeValueEnabled is set; without a validator
				// the value is stored unchecked.
				if (m_validator != null)
				{
					string normalized = m_validator.validate(value, XBRLValidator.FUJ_XBRL_URI, "systemId");
					if (normalized != null && m_xdProps.NormalizeValueEnabled)
					{
						value = normalized;
					}
				}
				sysId = value;
			}
		}

		public virtual ArcroleTypeList ReferencedArcroleTypes
		{
			get
			{
				return m_arcroleTypeList;
			}
		}

		public virtual RoleTypeList ReferencedRoleTypes
		{
			get
			{
				return m_roleTypeList;
			}
		}

		public virtual XLinkDeclList XLinkDecls
		{
			get
			{
				return xlDeclList;
			}
		}

		public virtual IEnumerator NamespaceURIs
		{
			get
			{
				return nsURIToPrefixMap.Keys.GetEnumerator();
			}
		}

		public virtual TaxonomySet OwnerTaxonomySet
		{
			get
			{
				return taxonomySet;
			}
		}

		public virtual string BaseURI
		{
			get
			{
				return baseURI;
			}
			set
			{
				if (m_validator != null)
				{
					string normalized = m_validator.validate(value, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
					if (normalized != null && m_xdProps.NormalizeValueEnabled)
					{
						// Normalized base URIs are interned, so equal values share one string
						// instance.
						value = string.Intern(normalized);
					}
				}
				baseURI = value;
			}
		}

		public virtual string Id
		{
			get
			{
				return id;
			}
			set
			{
				if (m_validator != null)
				{
					string normalized = m_validator.validateID(value);
					if (normalized != null && m_xdProps.NormalizeValueEnabled)
					{
						value = normalized;
					}
				}
				// The clash check runs only when the id actually changes, so reassigning the
				// current id does not collide with the document's own id inside checkId.
				if (value != null && !value.Equals(id))
				{
					checkId(value);
				}
				id = value;
			}
		}

		public virtual string SchemaLocation
		{
			get
			{
				return schemaLocation;
			}
			set
			{
				schemaLocation = value;
			}
		}

		public virtual string Language
		{
			get
			{
				return lang;
			}
			set
			{
				if (m_validator != null)
				{
					string normalized = m_validator.validate(value, XBRLValidator.XML_SCHEMA_NS_URI, "language");
					if (normalized != null && m_xdProps.NormalizeValueEnabled)
					{
						value = string.Intern(normalized);
					}
				}
				lang = value;
			}
		}

		public virtual int SchemaLocationEntryCount
		{
			get
			{
				// Entries are the tokens from Utils.split taken in pairs of namespace and
				// location, and a trailing unpaired token is not counted: "ns1 a.xsd ns2" gives 1.
				if (schemaLocation == null)
				{
					return 0;
				}
				string[] array = Utils.split(schemaLocation);
				return array.Length / 2;
			}
		}

		public virtual XBRLValidator Validator
		{
			get
			{
				return m_validator;
			}
		}

		public virtual XBRLDataProperties DataProperties
		{
			get
			{
				return m_xdProps;
			}
		}

		/// <summary>
		/// Always false in this class.
		/// </summary>
		public virtual bool ReadOnly
		{
			get
			{
				return false;
			}
		}

		public virtual bool Invalid
		{
			get
			{
				return m_invalid;
			}
			set
			{
				m_invalid = value;
			}
		}

		public XBRLDocumentImpl(TaxonomySet taxonomySet, XBRLValidator validator, XBRLDataProperties xdProps)
		{
			// A taxonomy set is required because insertLinkbase compares every added linkbase's
			// owner against it.
			if (taxonomySet == null)
			{
				throw new NullReferenceException();
			}
			// Sized to hold every LinkType from UNSPECIFIED to MAX, so a type's int value can be
			// used directly as the index.
			m_linkbaseLists = new XBRLDocumentListImpl[6];
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_MAX; linkType++)
			{
				m_linkbaseLists[(int)linkType] = new XBRLDocumentListImpl(4);
			}
			this.taxonomySet = taxonomySet;
			m_validator = validator;
			m_xdProps = xdProps;
			// A plain Hashtable (safe for one writer and many readers): the synchronized wrapper of
			// .NET cannot be serialized, and documents are serialized with their taxonomy set. The
			// escaped-URI map is guarded by its own SyncRoot in putNamespacePrefix and
			// removeNamespacePrefix.
			nsURIToPrefixMap = new Hashtable();
			ueNsURIToNsURIMap = new Hashtable();
			lbToSimpleLinkPropsMap = new Hashtable();
			m_lbToSimpleLinkPropsMaps = new IDictionary[6];
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_MAX; linkType++)
			{
				m_lbToSimpleLinkPropsMaps[(int)linkType] = new Hashtable();
			}
			m_locToLinkInfoListMap = new Hashtable();
			m_locToIsoLinkInfoListMap = new Hashtable();
			m_locIdToLocMap = new Hashtable();
			xlDeclList = new XLinkDeclListImpl();
			m_roleTypeList = new RoleTypeListImpl(4);
			m_arcroleTypeList = new ArcroleTypeListImpl(4);
		}

		public virtual XBRLDocumentList getLinkbases(LinkType linkType)
		{
			// checkLinkType restricts the type to the range UNSPECIFIED..REFERENCE before it is
			// used as an index.
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
			return m_linkbaseLists[(int)linkType];
		}

		public virtual void addLinkbase(LinkType linkType, Linkbase linkbase)
		{
			insertLinkbase(linkType, linkbase, null);
		}

		/// <summary>
		/// Inserts linkbase before ref_, or appends it when ref_ is null. Every argument check runs
		/// first, so a linkbase document still throws on bad arguments but otherwise ignores the
		/// call.
		/// </summary>
		public virtual void insertLinkbase(LinkType linkType, Linkbase linkbase, Linkbase ref_)
		{
			if (linkbase == null)
			{
				throw new NullReferenceException();
			}
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
			if (linkbase.OwnerTaxonomySet != OwnerTaxonomySet)
			{
				throw new XBRLDataException(4109, null, null);
			}
			XBRLDocumentListImpl linkbaseList = m_linkbaseLists[(int)linkType];
			if (ref_ != null && !linkbaseList.contains(ref_))
			{
				throw new XBRLDataException(4099, null, null);
			}
			if (DocumentType == XBRLDocumentType.DOCUMENT_TYPE_LINKBASE)
			{
				return;
			}
			// Re-inserting a listed linkbase moves it. removeLinkbase drops it and its reference
			// properties, and the index below is computed after that removal, so it points at
			// ref_'s current position. Inserting a linkbase before itself changes nothing.
			if (linkbaseList.contains(linkbase))
			{
				if (linkbase == ref_)
				{
					return;
				}
				removeLinkbase(linkType, linkbase);
			}
			int index = ((ref_ != null) ? linkbaseList.indexOf(ref_) : linkbaseList.size());
			linkbaseList.add(index, linkbase);
			// UNSPECIFIED links get user reference properties and other types the standard ones. A
			// moved linkbase gets a fresh properties object, because removeLinkbase discarded the
			// old one.
			SimpleLinkProps simpleLinkProps = ((linkType != LinkType.LINK_TYPE_UNSPECIFIED) ? new LinkbaseRefPropsImpl(m_validator, m_xdProps) : new UserLinkbaseRefPropsImpl(m_validator, m_xdProps));
			if (!lbToSimpleLinkPropsMap.Contains(linkbase))
			{
				lbToSimpleLinkPropsMap[linkbase] = simpleLinkProps;
			}
			if (!m_lbToSimpleLinkPropsMaps[(int)linkType].Contains(linkbase))
			{
				m_lbToSimpleLinkPropsMaps[(int)linkType][linkbase] = simpleLinkProps;
			}
			// For a schema, the linkbase is told its parent schema once, so linkbase and schema
			// refer to each other; removeLinkbase undoes this link.
			if (DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA && !((LinkbaseInt)linkbase).ParentSchemas.contains(this))
			{
				((LinkbaseInt)linkbase).addParentSchema((XMLSchema)(object)this);
			}
		}

		/// <summary>
		/// Returns false for null, for linkbase documents, and when the linkbase is not listed
		/// under linkType. Only a successful removal touches the properties maps and the
		/// parent-schema link.
		/// </summary>
		public virtual bool removeLinkbase(LinkType linkType, Linkbase linkbase)
		{
			if (linkbase == null)
			{
				return false;
			}
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
			if (DocumentType == XBRLDocumentType.DOCUMENT_TYPE_LINKBASE)
			{
				return false;
			}
			bool removed = m_linkbaseLists[(int)linkType].remove(linkbase);
			if (removed)
			{
				lbToSimpleLinkPropsMap.Remove(linkbase);
				m_lbToSimpleLinkPropsMaps[(int)linkType].Remove(linkbase);
				if (DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA)
				{
					((LinkbaseInt)linkbase).removeParentSchema((XMLSchema)(object)this);
				}
			}
			return removed;
		}

		public void addReferencedArcroleType(ArcroleType arcroleType)
		{
			insertReferencedArcroleType(arcroleType, null);
		}

		public void addReferencedRoleType(RoleType roleType)
		{
			insertReferencedRoleType(roleType, null);
		}

		/// <summary>
		/// Same insert-before-ref pattern as insertLinkbase. While loading, an already listed entry
		/// is not removed first, so the same type can end up listed twice.
		/// </summary>
		public void insertReferencedArcroleType(ArcroleType arcroleType, ArcroleType ref_)
		{
			if (arcroleType == null)
			{
				throw new NullReferenceException();
			}
			if (ref_ != null && !m_arcroleTypeList.contains(ref_))
			{
				throw new XBRLDataException(4099, null, null);
			}
			if (!isLoading() && m_arcroleTypeList.contains(arcroleType))
			{
				if (arcroleType == ref_)
				{
					return;
				}
				m_arcroleTypeList.remove(arcroleType);
			}
			int index = ((ref_ != null) ? m_arcroleTypeList.indexOf(ref_) : m_arcroleTypeList.size());
			m_arcroleTypeList.add(index, arcroleType);
		}

		/// <summary>
		/// Mirror of insertReferencedArcroleType for role types, with the same loading behaviour.
		/// </summary>
		public void insertReferencedRoleType(RoleType roleType, RoleType ref_)
		{
			if (roleType == null)
			{
				throw new NullReferenceException();
			}
			if (ref_ != null && !m_roleTypeList.contains(ref_))
			{
				throw new XBRLDataException(4099, null, null);
			}
			if (!isLoading() && m_roleTypeList.contains(roleType))
			{
				if (roleType == ref_)
				{
					return;
				}
				m_roleTypeList.remove(roleType);
			}
			int index = ((ref_ != null) ? m_roleTypeList.indexOf(ref_) : m_roleTypeList.size());
			m_roleTypeList.add(index, roleType);
		}

		public bool removeReferencedArcroleType(ArcroleType arcroleType)
		{
			if (arcroleType == null)
			{
				return false;
			}
			return m_arcroleTypeList.remove(arcroleType);
		}

		public bool removeReferencedRoleType(RoleType roleType)
		{
			if (roleType == null)
			{
				return false;
			}
			return m_roleTypeList.remove(roleType);
		}

		/// <summary>
		/// True if role appears on any declaration, or on any locator in a declaration's arcs or
		/// isolated resources. The one-element set acts as an equality test, and null roles are
		/// skipped.
		/// </summary>
		public bool isRoleUsed(string role)
		{
			if (role == null)
			{
				return false;
			}
			HashSetSupport hashSetSupport = new HashSetSupport();
			hashSetSupport.Add(role);
			XLinkDeclList xLinkDeclList = XLinkDecls;
			int i = 0;
			for (int num = xLinkDeclList.size(); i < num; i++)
			{
				XLinkDecl xLinkDecl = xLinkDeclList.get(i);
				if (xLinkDecl.Role != null && hashSetSupport.Contains(xLinkDecl.Role))
				{
					return true;
				}
			}
			i = 0;
			int num2 = xLinkDeclList.size();
			while (i < num2)
			{
				XLinkDecl xLinkDecl = xLinkDeclList.get(i);
				LinkInformationList linkInformationList = xLinkDecl.LinkInformationList;
				int j = 0;
				int num3 = linkInformationList.size();
				while (j < num3)
				{
					LinkInformation linkInformation = linkInformationList.get(j);
					Locator srcLocator = linkInformation.SrcLocator;
					Locator destLocator = linkInformation.DestLocator;
					if (srcLocator.Role != null && hashSetSupport.Contains(srcLocator.Role))
					{
						return true;
					}
					if (destLocator.Role != null && hashSetSupport.Contains(destLocator.Role))
					{
						return true;
					}
					j++;
				}
				IsolatedLinkInformationList isolatedLinkInformationList = xLinkDecl.IsolatedLinkInformationList;
				j = 0;
				num3 = isolatedLinkInformationList.size();
				while (j < num3)
				{
					IsolatedLinkInformation isolatedLinkInformation = isolatedLinkInformationList.get(j);
					Locator locator = isolatedLinkInformation.Locator;
					if (locator.Role != null && hashSetSupport.Contains(locator.Role))
					{
						return true;
					}
					j++;
				}
				i++;
			}
			return false;
		}

		/// <summary>
		/// Only the arcroles on arcs in each declaration's link information list are examined.
		/// </summary>
		public bool isArcroleUsed(string arcrole)
		{
			if (arcrole == null)
			{
				return false;
			}
			HashSetSupport hashSetSupport = new HashSetSupport();
			hashSetSupport.Add(arcrole);
			XLinkDeclList xLinkDeclList = XLinkDecls;
			int i = 0;
			for (int num = xLinkDeclList.size(); i < num; i++)
			{
				XLinkDecl xLinkDecl = xLinkDeclList.get(i);
				LinkInformationList linkInformationList = xLinkDecl.LinkInformationList;
				int j = 0;
				for (int num2 = linkInformationList.size(); j < num2; j++)
				{
					LinkInformation linkInformation = linkInformationList.get(j);
					Arc arc = linkInformation.Arc;
					if (arc.Arcrole != null && hashSetSupport.Contains(arc.Arcrole))
					{
						return true;
					}
				}
			}
			return false;
		}

		public void addXLinkDecl(XLinkDecl xlDecl)
		{
			insertXLinkDecl(xlDecl, null);
		}

		/// <summary>
		/// Appends xlDecl or inserts it before ref_, and the declaration must belong to this
		/// document. A new declaration, or any declaration while loading, has its own id and its
		/// locator ids checked before anything changes, so a clash throws with the document
		/// untouched.
		/// </summary>
		public void insertXLinkDecl(XLinkDecl xlDecl, XLinkDecl ref_)
		{
			if (xlDecl == null)
			{
				throw new NullReferenceException();
			}
			if (xlDecl.OwnerDocument != this)
			{
				throw new XBRLDataException(4195, null, null);
			}
			bool loading = isLoading();
			if (loading || !xlDeclList.contains(xlDecl))
			{
				checkId(xlDecl.Id);
				// idToLocator catches two distinct locators in this declaration with the same id,
				// which checkId cannot see because they are not registered yet. seenLocators skips
				// a locator reused by several arcs: arcs A->B and A->C check A only once.
				IDictionary idToLocator = new Hashtable();
				HashSetSupport seenLocators = new HashSetSupport();
				LinkInformationList linkInformationList = xlDecl.LinkInformationList;
				int i = 0;
				int num = linkInformationList.size();
				while (i < num)
				{
					LinkInformation linkInformation = linkInformationList.get(i);
					Locator srcLocator = linkInformation.SrcLocator;
					Locator destLocator = linkInformation.DestLocator;
					string id = srcLocator.Id;
					string id2 = destLocator.Id;
					if (id != null && !seenLocators.Contains(srcLocator))
					{
						checkId(id);
						if (idToLocator.Contains(id))
						{
							reportError_ERROR_SAME_ID_ALREADY_USED_BY_LOCATOR((Locator)idToLocator[id]);
						}
						idToLocator[id] = srcLocator;
						seenLocators.Add(srcLocator);
					}
					if (id2 != null && !seenLocators.Contains(destLocator))
					{
						checkId(id2);
						if (idToLocator.Contains(id2))
						{
							reportError_ERROR_SAME_ID_ALREADY_USED_BY_LOCATOR((Locator)idToLocator[id2]);
						}
						idToLocator[id2] = destLocator;
						seenLocators.Add(destLocator);
					}
					i++;
				}
			}
			if (ref_ != null && !xlDeclList.contains(ref_))
			{
				throw new XBRLDataException(4099, null, null);
			}
			// Outside loading, an already listed declaration is only moved; its locators are
			// registered already, so the index maps are left alone.
			if (!loading && xlDeclList.contains(xlDecl))
			{
				if (xlDecl == ref_)
				{
					return;
				}
				xlDeclList.remove(xlDecl);
			}
			else
			{
				// New declarations register every arc endpoint and isolated locator, which makes
				// their ids visible to checkId and isIdUsed.
				LinkInformationList linkInformationList2 = xlDecl.LinkInformationList;
				int i = 0;
				int num2 = linkInformationList2.size();
				while (i < num2)
				{
					LinkInformation linkInformation2 = linkInformationList2.get(i);
					Locator srcLocator2 = linkInformation2.SrcLocator;
					Locator destLocator2 = linkInformation2.DestLocator;
					addLocator(srcLocator2, linkInformation2);
					addLocator(destLocator2, linkInformation2);
					i++;
				}
				IsolatedLinkInformationList isolatedLinkInformationList = xlDecl.IsolatedLinkInformationList;
				i = 0;
				num2 = isolatedLinkInformationList.size();
				while (i < num2)
				{
					IsolatedLinkInformation isolatedLinkInformation = isolatedLinkInformationList.get(i);
					Locator locator = isolatedLinkInformation.Locator;
					addLocator(locator, isolatedLinkInformation);
					i++;
				}
			}
			int index = ((ref_ != null) ? xlDeclList.indexOf(ref_) : xlDeclList.size());
			xlDeclList.add(index, xlDecl);
		}

		/// <summary>
		/// Refuses removal while links built on its arcs block it, throwing 4196 with those links
		/// as arguments. A non-relation owner link always blocks. A RelationLink blocks only when
		/// some root relation link of its type returns a link for its anchor.
		/// </summary>
		public bool removeXLinkDecl(XLinkDecl xlDecl)
		{
			if (xlDecl == null)
			{
				return false;
			}
			LinkInformationList linkInformationList = xlDecl.LinkInformationList;
			ArrayList blockingLinks = new ArrayList(linkInformationList.size());
			int i = 0;
			for (int num = linkInformationList.size(); i < num; i++)
			{
				LinkInformation linkInformation = linkInformationList.get(i);
				Link ownerLink = linkInformation.OwnerLink;
				if (ownerLink != null && !blockingLinks.Contains(ownerLink))
				{
					if (ownerLink is RelationLink)
					{
						bool found = false;
						RelationLink relationLink = (RelationLink)ownerLink;
						LinkList rootLinks = TaxonomySet.getRootRelationLinks(relationLink.LinkType);
						for (int j = 0, count = rootLinks.size(); j < count; j++)
						{
							RelationLink rootLink = (RelationLink)rootLinks.get(j);
							if (rootLink.getRelationLinkByAnchor(relationLink.Anchor) != null)
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							continue;
						}
					}
					blockingLinks.Add(ownerLink);
				}
			}
			if (blockingLinks.Count > 0)
			{
				string[] args = null;
				object[] blockingLinkArray = new object[blockingLinks.Count];
				blockingLinks.CopyTo(blockingLinkArray);
				throw new XBRLDataException(4196, args, blockingLinkArray);
			}
			// Locators are unregistered only if the declaration was actually listed.
			bool removed = xlDeclList.remove(xlDecl);
			if (removed)
			{
				i = 0;
				int num = linkInformationList.size();
				while (i < num)
				{
					LinkInformation linkInformation2 = linkInformationList.get(i);
					Locator srcLocator = linkInformation2.SrcLocator;
					Locator destLocator = linkInformation2.DestLocator;
					removeLocator(srcLocator, linkInformation2);
					removeLocator(destLocator, linkInformation2);
					i++;
				}
				IsolatedLinkInformationList isolatedLinkInformationList = xlDecl.IsolatedLinkInformationList;
				i = 0;
				num = isolatedLinkInformationList.size();
				while (i < num)
				{
					IsolatedLinkInformation isolatedLinkInformation = isolatedLinkInformationList.get(i);
					Locator locator = isolatedLinkInformation.Locator;
					removeLocator(locator, isolatedLinkInformation);
					i++;
				}
			}
			return removed;
		}

		/// <summary>
		/// Builds a new list, in declaration order, of the declarations whose role equals role
		/// exactly; adding to that list does not change this document.
		/// </summary>
		public virtual XLinkDeclList getXLinkDeclsByRole(string role)
		{
			if (role == null)
			{
				throw new NullReferenceException();
			}
			XLinkDeclListImpl xLinkDeclListImpl = new XLinkDeclListImpl();
			XLinkDeclList xLinkDeclList = XLinkDecls;
			int i = 0;
			for (int num = xLinkDeclList.size(); i < num; i++)
			{
				XLinkDecl xLinkDecl = xLinkDeclList.get(i);
				if (role.Equals(xLinkDecl.Role))
				{
					xLinkDeclListImpl.add(xLinkDecl);
				}
			}
			return xLinkDeclListImpl;
		}

		/// <summary>
		/// Maps namespaceURI to prefix, replacing any earlier prefix for the same URI or for
		/// another spelling with the same unescaped form. An empty prefix is stored without the
		/// NCName check. An empty URI with a non-empty prefix is rejected, but only when a
		/// validator is present.
		/// </summary>
		public void putNamespacePrefix(string namespaceURI, string prefix)
		{
			if (namespaceURI == null || prefix == null)
			{
				throw new NullReferenceException();
			}
			if (XBRLStringManager.isPhNsURI(namespaceURI))
			{
				throw new XBRLIllegalArgumentException(4118, new string[1] { namespaceURI });
			}
			if (XBRLStringManager.isPhPrefix(prefix))
			{
				throw new XBRLIllegalArgumentException(4145, new string[1] { prefix });
			}
			if (m_validator != null)
			{
				string normalizedURI = m_validator.validate(namespaceURI, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
				if (normalizedURI != null && m_xdProps.NormalizeValueEnabled)
				{
					namespaceURI = normalizedURI;
				}
				if (prefix.Length > 0)
				{
					string normalizedPrefix = m_validator.validateNCName(prefix);
					if (normalizedPrefix != null && m_xdProps.NormalizeValueEnabled)
					{
						prefix = normalizedPrefix;
					}
				}
				if (namespaceURI.Length == 0 && prefix.Length > 0)
				{
					throw new XBRLDataException(4134, new string[1] { m_mesResolver.getMessage(4097, new string[0]) }, null);
				}
			}
			lock (ueNsURIToNsURIMap.SyncRoot)
			{
				try
				{
					// If another spelling of this URI was stored before, its prefix entry is
					// dropped, so only the newest spelling keeps a prefix. When unescaping throws
					// IOException, the alias map is skipped but the prefix is still stored below.
					string key = Utils.toUnescapedURIString(namespaceURI);
					if (ueNsURIToNsURIMap.Contains(key))
					{
						nsURIToPrefixMap.Remove(ueNsURIToNsURIMap[key]);
					}
					ueNsURIToNsURIMap[key] = namespaceURI;
				}
				catch (IOException)
				{
				}
				nsURIToPrefixMap[namespaceURI] = prefix;
			}
		}

		/// <summary>
		/// Looks up the exact URI first, then treats the argument as an already unescaped key, then
		/// unescapes it and looks again. Returns null when nothing matches or unescaping fails.
		/// </summary>
		public string getNamespacePrefix(string namespaceURI)
		{
			if (namespaceURI == null)
			{
				throw new NullReferenceException();
			}
			try
			{
				if (nsURIToPrefixMap[namespaceURI] is string result)
				{
					return result;
				}
				if (ueNsURIToNsURIMap.Contains(namespaceURI))
				{
					return (string)nsURIToPrefixMap[ueNsURIToNsURIMap[namespaceURI]];
				}
				string key = Utils.toUnescapedURIString(namespaceURI);
				if (ueNsURIToNsURIMap.Contains(key))
				{
					return (string)nsURIToPrefixMap[ueNsURIToNsURIMap[key]];
				}
				return null;
			}
			catch (IOException)
			{
				return null;
			}
		}

		/// <summary>
		/// Linear scan over all mappings. Hashtable order is unspecified, so when several URIs
		/// share the prefix, any one of them may be returned; a null prefix never matches.
		/// </summary>
		public virtual string getNamespaceURI(string prefix)
		{
			{
				IEnumerator enumerator = nsURIToPrefixMap.GetEnumerator();
				while (enumerator.MoveNext())
				{
					DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
					string nsURI = (string)dictionaryEntry.Key;
					string mappedPrefix = (string)dictionaryEntry.Value;
					if (mappedPrefix.Equals(prefix))
					{
						return nsURI;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Tries the same three keys as getNamespacePrefix, in the same order, and removes the
		/// first match; returns true only if a prefix was actually removed.
		/// </summary>
		public bool removeNamespacePrefix(string namespaceURI)
		{
			if (namespaceURI == null)
			{
				return false;
			}
			lock (ueNsURIToNsURIMap.SyncRoot)
			{
			try
			{
				if (ueNsURIToNsURIMap.Contains(namespaceURI))
				{
					string text = (string)nsURIToPrefixMap[ueNsURIToNsURIMap[namespaceURI]];
					nsURIToPrefixMap.Remove(ueNsURIToNsURIMap[namespaceURI]);
					bool result = text != null;
					ueNsURIToNsURIMap.Remove(namespaceURI);
					return result;
				}
				string key = Utils.toUnescapedURIString(namespaceURI);
				if (ueNsURIToNsURIMap.Contains(key))
				{
					string text2 = (string)nsURIToPrefixMap[ueNsURIToNsURIMap[key]];
					nsURIToPrefixMap.Remove(ueNsURIToNsURIMap[key]);
					bool result2 = text2 != null;
					ueNsURIToNsURIMap.Remove(key);
					return result2;
				}
				string text3 = (string)nsURIToPrefixMap[namespaceURI];
				nsURIToPrefixMap.Remove(namespaceURI);
				return text3 != null;
			}
			catch (IOException)
			{
				return false;
			}
			}
		}

		public virtual TaxonomySet TaxonomySet
		{
			get
			{
				return taxonomySet;
			}
			set
			{
				taxonomySet = value;
			}
		}

		/// <summary>
		/// Returns null when the linkbase was never added or its properties were removed.
		/// </summary>
		public virtual SimpleLinkProps getLinkbaseRefProps(Linkbase linkbase)
		{
			if (linkbase == null)
			{
				throw new NullReferenceException();
			}
			return (SimpleLinkProps)lbToSimpleLinkPropsMap[linkbase];
		}

		public virtual SimpleLinkProps getLinkbaseRefProps(LinkType linkType, Linkbase linkbase)
		{
			if (linkbase == null)
			{
				throw new NullReferenceException();
			}
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
			return (SimpleLinkProps)m_lbToSimpleLinkPropsMaps[(int)linkType][linkbase];
		}

		/// <summary>
		/// Drops the properties from both maps without removing the linkbase from its list.
		/// </summary>
		public virtual void removeLinkbaseRefProps(LinkType linkType, Linkbase linkbase)
		{
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
			lbToSimpleLinkPropsMap.Remove(linkbase);
			m_lbToSimpleLinkPropsMaps[(int)linkType].Remove(linkbase);
		}

		/// <summary>
		/// Non-throwing counterpart of checkId: true if id is a registered locator id, the document
		/// id or a listed declaration's id. Unlike checkId, it ignores m_idCheckEnabled.
		/// </summary>
		public virtual bool isIdUsed(string id)
		{
			if (id == null)
			{
				return false;
			}
			if (m_locIdToLocMap.Contains(id))
			{
				return true;
			}
			HashSetSupport hashSetSupport = new HashSetSupport();
			hashSetSupport.Add(id);
			if (Id != null && hashSetSupport.Contains(Id))
			{
				return true;
			}
			int i = 0;
			for (int num = xlDeclList.size(); i < num; i++)
			{
				XLinkDecl xLinkDecl = xlDeclList.get(i);
				if (xLinkDecl.Id != null && hashSetSupport.Contains(xLinkDecl.Id))
				{
					return true;
				}
			}
			return false;
		}

		public virtual bool isIdCheckEnabled()
		{
			return m_idCheckEnabled;
		}

		public virtual void setIdCheckEnabled(bool enabled)
		{
			m_idCheckEnabled = enabled;
		}

		/// <summary>
		/// Throws the matching XBRLDataException when id is already the document's id, a listed
		/// declaration's id or a registered locator's id, checked in that order. A null id or
		/// disabled checks make it a no-op.
		/// </summary>
		public virtual void checkId(string id)
		{
			if (!m_idCheckEnabled || id == null)
			{
				return;
			}
			HashSetSupport hashSetSupport = new HashSetSupport();
			hashSetSupport.Add(id);
			if (Id != null && hashSetSupport.Contains(Id))
			{
				reportError_ERROR_SAME_ID_ALREADY_USED_BY_XBRL_DOCUMENT(this);
			}
			int i = 0;
			for (int num = xlDeclList.size(); i < num; i++)
			{
				XLinkDecl xLinkDecl = xlDeclList.get(i);
				if (xLinkDecl.Id != null && hashSetSupport.Contains(xLinkDecl.Id))
				{
					reportError_ERROR_SAME_ID_ALREADY_USED_BY_XLINK_DECL(xLinkDecl);
				}
			}
			if (m_locIdToLocMap.Contains(id))
			{
				Locator loc = (Locator)m_locIdToLocMap[id];
				reportError_ERROR_SAME_ID_ALREADY_USED_BY_LOCATOR(loc);
			}
		}

		private void reportError_ERROR_SAME_ID_ALREADY_USED_BY_XBRL_DOCUMENT(XBRLDocument xbrlDoc)
		{
			throw new XBRLDataException(4135, new string[1] { xbrlDoc.Id }, new object[1] { xbrlDoc });
		}

		private void reportError_ERROR_SAME_ID_ALREADY_USED_BY_XLINK_DECL(XLinkDecl xlDecl)
		{
			throw new XBRLDataException(4137, new string[1] { xlDecl.Id }, new object[1] { xlDecl });
		}

		private void reportError_ERROR_SAME_ID_ALREADY_USED_BY_LOCATOR(Locator loc)
		{
			throw new XBRLDataException(4144, new string[1] { loc.Id }, new object[1] { loc });
		}

		/// <summary>
		/// Entry i is token 2i (the namespace); getSchemaLocationEntrySystemId below reads token
		/// 2i+1 (the location).
		/// </summary>
		public virtual string getSchemaLocationEntryNamespaceURI(int index)
		{
			if (schemaLocation == null)
			{
				throw new ArgumentOutOfRangeException();
			}
			string[] array = Utils.split(schemaLocation);
			return array[index * 2];
		}

		public virtual string getSchemaLocationEntrySystemId(int index)
		{
			if (schemaLocation == null)
			{
				throw new ArgumentOutOfRangeException();
			}
			string[] array = Utils.split(schemaLocation);
			return array[index * 2 + 1];
		}

		/// <summary>
		/// Rebuilds the attribute: an unpaired trailing token is dropped, the new pair appended and
		/// the tokens joined with single spaces. "ns1 a.xsd ns2" plus (ns3, c.xsd) becomes "ns1
		/// a.xsd ns3 c.xsd".
		/// </summary>
		public virtual void addSchemaLocationEntry(string namespaceURI, string systemId)
		{
			if (namespaceURI == null || systemId == null)
			{
				throw new NullReferenceException();
			}
			if (namespaceURI.Length == 0 || systemId.Length == 0)
			{
				throw new ArgumentException();
			}
			string[] tokens = Utils.split(schemaLocation);
			ArrayList tokenList = new ArrayList(tokens);
			if (tokenList.Count % 2 == 1)
			{
				tokenList.RemoveAt(tokenList.Count - 1);
			}
			tokenList.Add(namespaceURI);
			tokenList.Add(systemId);
			tokens = new string[tokenList.Count];
			tokenList.CopyTo(tokens);
			SchemaLocation = Utils.join(tokens, " ");
		}

		public virtual void removeSchemaLocationEntry(int index)
		{
			if (schemaLocation == null)
			{
				throw new ArgumentOutOfRangeException();
			}
			string[] tokens = Utils.split(schemaLocation);
			ArrayList tokenList = new ArrayList(tokens);
			if (tokenList.Count % 2 == 1)
			{
				tokenList.RemoveAt(tokenList.Count - 1);
			}
			// The second RemoveAt uses the same index because the first shifted the location token
			// into it. Index 1 on "n1 a n2 b" removes tokens 2 and 3, leaving "n1 a".
			tokenList.RemoveAt(index * 2);
			tokenList.RemoveAt(index * 2);
			tokens = new string[tokenList.Count];
			tokenList.CopyTo(tokens);
			SchemaLocation = Utils.join(tokens, " ");
		}

		/// <summary>
		/// Re-keys the locator id map. It reads loc.Id as the old key, so it must run before the
		/// locator's own id changes; a null newId just drops the old entry.
		/// </summary>
		public void changeLocatorId(Locator loc, string newId)
		{
			lock (this)
			{
				string key = loc.Id;
				if (key != null)
				{
					m_locIdToLocMap.Remove(key);
				}
				if (newId != null)
				{
					m_locIdToLocMap[newId] = loc;
				}
			}
		}

		public void setUseLocIdCacheEnabled(bool enabled)
		{
		}

		/// <summary>
		/// Appends linkInfo to the locator's list, creating the list on first use, and indexes the
		/// locator by its id. A locator used by several arcs gets one list holding all of them.
		/// </summary>
		public void addLocator(Locator loc, LinkInformation linkInfo)
		{
			lock (this)
			{
				LinkInformationListImpl linkInformationListImpl = (LinkInformationListImpl)m_locToLinkInfoListMap[loc];
				if (linkInformationListImpl == null)
				{
					linkInformationListImpl = new LinkInformationListImpl();
					m_locToLinkInfoListMap[loc] = linkInformationListImpl;
				}
				linkInformationListImpl.add(linkInfo);
				string key = loc.Id;
				if (key != null)
				{
					m_locIdToLocMap[key] = loc;
				}
			}
		}

		public void addLocator(Locator loc, IsolatedLinkInformation isoLinkInfo)
		{
			lock (this)
			{
				IsolatedLinkInformationListImpl isolatedLinkInformationListImpl = (IsolatedLinkInformationListImpl)m_locToIsoLinkInfoListMap[loc];
				if (isolatedLinkInformationListImpl == null)
				{
					isolatedLinkInformationListImpl = new IsolatedLinkInformationListImpl();
					m_locToIsoLinkInfoListMap[loc] = isolatedLinkInformationListImpl;
				}
				isolatedLinkInformationListImpl.add(isoLinkInfo);
				string key = loc.Id;
				if (key != null)
				{
					m_locIdToLocMap[key] = loc;
				}
			}
		}

		/// <summary>
		/// Removes linkInfo and drops the list once it is empty. The id entry goes only when the
		/// locator's isolated list is empty too: a locator in one arc and one isolated resource
		/// keeps its id until both are removed.
		/// </summary>
		public bool removeLocator(Locator loc, LinkInformation linkInfo)
		{
			lock (this)
			{
				LinkInformationListImpl linkInformationListImpl = (LinkInformationListImpl)m_locToLinkInfoListMap[loc];
				IsolatedLinkInformationList isolatedLinkInformationList = (IsolatedLinkInformationList)m_locToIsoLinkInfoListMap[loc];
				if (linkInformationListImpl == null)
				{
					return false;
				}
				bool removed = linkInformationListImpl.remove(linkInfo);
				if (linkInformationListImpl.size() == 0)
				{
					m_locToLinkInfoListMap.Remove(loc);
					string key = loc.Id;
					if (key != null && (isolatedLinkInformationList == null || isolatedLinkInformationList.size() == 0))
					{
						m_locIdToLocMap.Remove(key);
					}
				}
				return removed;
			}
		}

		/// <summary>
		/// Mirror of the method above for isolated entries, again keeping the id while arc entries
		/// remain.
		/// </summary>
		public bool removeLocator(Locator loc, IsolatedLinkInformation isoLinkInfo)
		{
			lock (this)
			{
				LinkInformationList linkInformationList = (LinkInformationList)m_locToLinkInfoListMap[loc];
				IsolatedLinkInformationListImpl isolatedLinkInformationListImpl = (IsolatedLinkInformationListImpl)m_locToIsoLinkInfoListMap[loc];
				if (isolatedLinkInformationListImpl == null)
				{
					return false;
				}
				bool removed = isolatedLinkInformationListImpl.remove(isoLinkInfo);
				if (isolatedLinkInformationListImpl.size() == 0)
				{
					m_locToIsoLinkInfoListMap.Remove(loc);
					string key = loc.Id;
					if (key != null && (linkInformationList == null || linkInformationList.size() == 0))
					{
						m_locIdToLocMap.Remove(key);
					}
				}
				return removed;
			}
		}

		/// <summary>
		/// Returns the live internal list, or the shared empty list when the locator has none.
		/// </summary>
		public LinkInformationList getLinkInformationListByLocator(Locator loc)
		{
			LinkInformationListImpl linkInformationListImpl = (LinkInformationListImpl)m_locToLinkInfoListMap[loc];
			if (linkInformationListImpl == null)
			{
				return EMPTY_LINK_INFORMATION_LIST;
			}
			return linkInformationListImpl;
		}

		public IsolatedLinkInformationList getIsolatedLinkInformationListByLocator(Locator loc)
		{
			IsolatedLinkInformationListImpl isolatedLinkInformationListImpl = (IsolatedLinkInformationListImpl)m_locToIsoLinkInfoListMap[loc];
			if (isolatedLinkInformationListImpl == null)
			{
				return EMPTY_ISO_LINK_INFORMATION_LIST;
			}
			return isolatedLinkInformationListImpl;
		}

		/// <summary>
		/// True when the locator has at least one arc entry or isolated entry.
		/// </summary>
		public bool containsLocator(Locator loc)
		{
			if (getLinkInformationListByLocator(loc).size() <= 0)
			{
				return getIsolatedLinkInformationListByLocator(loc).size() > 0;
			}
			return true;
		}

		/// <summary>
		/// Clearing m_buf makes sure a later Document read never replaces this document with stale
		/// serialized bytes.
		/// </summary>
		public virtual void setDocument(XmlDocument xsDoc)
		{
			lock (this)
			{
				m_xsDoc = xsDoc;
				m_buf = null;
			}
		}

		public XmlDocument Document
		{
			get
			{
				lock (this)
				{
					// After deserialization only m_buf is set, so the first read parses it and
					// releases the bytes. If parsing throws IOException, null is returned and
					// m_buf is kept, so the next read tries again.
					if (m_xsDoc == null && m_buf != null)
					{
						try
						{
							m_xsDoc = XMLUtils.convertByteArrayToDocument(m_buf);
							m_buf = null;
						}
						catch (IOException)
						{
						}
					}
					return m_xsDoc;
				}
			}
		}

		/// <summary>
		/// Created declarations are not listed until they are passed to addXLinkDecl or
		/// insertXLinkDecl.
		/// </summary>
		public UserXLinkDecl createUserXLinkDecl()
		{
			return new UserXLinkDeclImpl(this, m_validator, m_xdProps);
		}

		public UserXLinkDecl createUserXLinkDecl(string namespaceURI, string localName)
		{
			UserXLinkDecl userXLinkDecl = createUserXLinkDecl();
			userXLinkDecl.setName(namespaceURI, localName);
			return userXLinkDecl;
		}

		public XLinkDecl createXLinkDecl()
		{
			return new XLinkDeclImpl(this, m_validator, m_xdProps);
		}

		/// <summary>
		/// Documentation is created against the taxonomy set rather than against this document.
		/// </summary>
		public Documentation createDocumentation()
		{
			return new DocumentationImpl(TaxonomySet);
		}

		public Documentation createDocumentation(string lang, string value)
		{
			Documentation documentation = createDocumentation();
			documentation.Language = lang;
			documentation.Value = value;
			return documentation;
		}

		public Title createTitle()
		{
			return new TitleImpl(this);
		}

		public Title createTitle(string namespaceURI, string localName)
		{
			Title title = createTitle();
			title.setName(namespaceURI, localName);
			return title;
		}

		/// <summary>
		/// The locator must belong to this document, or 4195 is thrown, as in insertXLinkDecl.
		/// </summary>
		public virtual ResourceAnchor createResourceAnchor(Locator defLoc)
		{
			if (defLoc.OwnerDocument != this)
			{
				throw new XBRLDataException(4195, null, null);
			}
			return new ResourceAnchorImpl(defLoc);
		}

		public virtual UserNode createUserNode()
		{
			return new UserNodeImpl(this);
		}

		public virtual UserNode createUserNode(string fid)
		{
			UserNode userNode = createUserNode();
			userNode.FragmentIdentifier = fid;
			return userNode;
		}

		/// <summary>
		/// Falls back to the default object text when no system id is set.
		/// </summary>
		public override string ToString()
		{
			string systemId = SystemId;
			if (systemId != null)
			{
				return systemId;
			}
			return base.ToString();
		}

		public virtual void GetObjectData(SerializationInfo stream, StreamingContext context)
		{
			// m_buf holds the document's bytes only while default serialization runs and is
			// cleared afterwards, so the live object keeps just the XmlDocument.
			if (m_xsDoc != null)
			{
				m_buf = XMLUtils.convertDocumentToByteArray(m_xsDoc);
			}
			Support.Support.DefaultWriteObject(stream, context, this);
			if (m_xsDoc != null)
			{
				m_buf = null;
			}
		}

		/// <summary>
		/// Restores all fields, including m_buf, whose bytes the Document getter parses on first
		/// access.
		/// </summary>
		protected XBRLDocumentImpl(SerializationInfo stream, StreamingContext context)
		{
			Support.Support.DefaultReadObject(stream, context, this);
		}

		internal XBRLDocumentImpl()
		{
		}

		/// <summary>
		/// These four methods forward to the create methods above with the same arguments.
		/// </summary>
		public virtual Documentation createEmptyDocumentation()
		{
			return createDocumentation();
		}

		public virtual Documentation createDocumentationWithLang(string lang, string value)
		{
			return createDocumentation(lang, value);
		}

		public virtual Title createNewTitle()
		{
			return createTitle();
		}

		public virtual Title createNewTitleWithName(string namespaceURI, string localName)
		{
			return createTitle(namespaceURI, localName);
		}
	}
}
