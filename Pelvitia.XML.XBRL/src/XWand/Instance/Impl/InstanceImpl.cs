/*
 * Holds one XBRL instance document: its contexts, units, footnote link, tree of items and tuples,
 * and the schema and linkbase references it shares with its taxonomy set. The item tree lives
 * under a private RootElement, and the instance forwards its own tree methods to it. As subtrees
 * are attached and detached, addUserElements and removeUserElements keep the id map and the
 * per-declaration element lists in step. Context, unit and user-element ids pass through checkId,
 * which searches base-class ids, user elements, contexts and units for a clash. Schema and
 * linkbase lists are filtered views over the taxonomy set's primary documents and are rebuilt when
 * the taxonomy set is replaced. Factory methods build periods, contexts, items, tuples, measures
 * and related parts without inserting them.
 */
using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
using XMLUtils=Pelvitia.XML.XBRL.XWand.Util.XMLUtils;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	/// <summary>
	/// <code>InstanceImpl</code> implements the <code>Instance</code> interface.
	/// </summary>
	[Serializable]
	public sealed class InstanceImpl : XBRLDocumentImpl, Instance, InstanceElementInt
	{
		// attributes
		private ResourceLink[] resLinks;
		/// <summary>
		/// Contexts in document order. insertContext decides where each one goes, and removeContext
		/// refuses to remove a context while any item still refers to it.
		/// </summary>
		private ContextListImpl contextList;
		private UnitListImpl unitList;
		private RootElement rootElem;

		/// <summary>
		/// Maps a user element id to the element most recently registered under it. isIdUsed and
		/// checkId read it when looking for clashes.
		/// </summary>
		private Hashtable m_userElemMapForId;
		/// <summary>
		/// Maps an ElementDecl to the live list of user elements declared by it. The list stored
		/// here is the same object that getUserElementsByElementDecl returns, so a caller holding
		/// it sees later additions and removals.
		/// </summary>
		private Hashtable elemDeclToUserElemListMap;

		/// <summary>
		/// Simple-link properties per schema. The constructor fills it for the schemas referenced
		/// at that time, and getSchemaRefProps adds entries lazily for the rest.
		/// </summary>
		private Hashtable xsToSimpleLinkPropsMap;

		/// <summary>
		/// View over the taxonomy set's primary schemas. It is replaced whenever TaxonomySet is
		/// assigned.
		/// </summary>
		private XBRLDocumentList m_refSchemaList;
		/// <summary>
		/// One linkbase view per link type, indexed by (int)LinkType for every type from
		/// LINK_TYPE_UNSPECIFIED through LINK_TYPE_REFERENCE.
		/// </summary>
		private XBRLDocumentList[] m_refLinkbaseLists;

		/// <summary>
		/// Keyed by schema corpus and never holding more than one entry (see the ExiElementMap
		/// getter). The field initializer runs in every constructor, the internal ones included.
		/// </summary>
		private IDictionary m_corpusToExiElemMapMap = new Hashtable();

		/// <summary>
		/// Left out of serialization. The serialization constructor and the EmptyDocument getter
		/// each create a fresh empty document in its place.
		/// </summary>
		[NonSerialized]
		private XmlDocument m_emptyDoc;

		/// <summary>
		/// Reported by isLoading and changed only through setLoading. The main constructor starts
		/// it as false.
		/// </summary>
		private bool m_loading;


		// properties
		public FootnoteLink FootnoteLink
		{
			get
			{
				// Reads the footnote slot directly, without the range check done by
				// getResourceLink. The slot is always filled by the main constructor.
				return (FootnoteLink) getResourceLink_int(LinkType.LINK_TYPE_FOOTNOTE);
			}
		}

		public ContextList Contexts
		{
			get
			{
				return contextList;
			}
		}

		public UnitList Units
		{
			get
			{
				return unitList;
			}
		}

		public InstanceElementList InvalidAliasItems
		{
			get
			{
				// Recomputed on every read. The result lists alias items that clash with an
				// essence item, or with each other, as decided by embedInvalidAliasItems.
				InstanceElementListImpl invalidItemList = new InstanceElementListImpl();

				// Root definition links carrying essence-alias arcs. Each root's subtree is walked
				// by embedInvalidAliasItems.
				LinkList definitionLinks = TaxonomySet.getRootDefinitionLinks(
								RelationLink_Fields.FILTER_RESOLVING, null,
								DefinitionArc_Fields.ARCROLE_ESSENCE_ALIAS
							);
				// Comparison cache passed to every c_equals and v_equals call made during this one
				// read, across all roots.
				IDictionary compCache = new Hashtable() ;
				// Visited set shared by all roots. A link reachable from several roots is examined
				// once, and cyclic arc chains terminate.
				SetSupport path = new HashSetSupport() ;
				for (int i = 0, iend = definitionLinks.size(); i < iend; i++) {
					DefinitionLink essenceLink = (DefinitionLink) definitionLinks.get(i);
					// search each alias item with each others
					embedInvalidAliasItems(essenceLink, invalidItemList, compCache, path);
				}
				return invalidItemList;
			}
		}

		public ElementDeclList RequiredElems
		{
			get
			{
				// Recomputed on every read. It collects declarations that a requires-element arc
				// demands but that have no occurrence in the instance.
				ElementDeclListImpl requiredElems = new ElementDeclListImpl();

				LinkList definitionLinks = TaxonomySet.getRootDefinitionLinks(
								RelationLink_Fields.FILTER_RESOLVING, null,
								DefinitionArc_Fields.ARCROLE_REQUIRES_ELEMENT
							);

				// Shared across roots, as in InvalidAliasItems, so each definition link is
				// processed once and cycles end.
				SetSupport path = new HashSetSupport() ;
				for (int i = 0, iend = definitionLinks.size(); i < iend; i++) {
					DefinitionLink requiresLink = (DefinitionLink) definitionLinks.get(i);
					// search each required element's occurence
					embedRequiredElems(requiresLink, requiredElems, path);
				}

				return requiredElems;
			}
		}

		public override XBRLDocumentType DocumentType
		{
			get
			{
				return XBRLDocumentType.DOCUMENT_TYPE_INSTANCE;
			}
		}

		public XBRLDocumentList Schemas
		{
			get
			{
				return m_refSchemaList;
			}
		}

		public ExiElementMap ExiElementMap
		{
			get
			{
				// Stays null when the taxonomy set has no schema corpus.
				ExiElementMap map = null;
				// The cast expects TaxonomySet to be a TaxonomySetImpl.
				SchemaCorpus corpus = ((TaxonomySetImpl)TaxonomySet).SchemaCorpus;
				if (corpus != null) {
					map = (ExiElementMap) m_corpusToExiElemMapMap[ corpus ];
					if( map == null ) {
						// Switching to a new corpus discards the previous corpus's map, so memory
						// holds only the current one. Switching back later starts again from an
						// empty map.
						m_corpusToExiElemMapMap.Clear();	// イ 値としてExiELementを持つhashのみメモリ保持
						map = new ExiElementMap();
						m_corpusToExiElemMapMap[ corpus ] = map;
					}
				} 
				return map;
			}
		}

		// InstanceElement members
		public InstanceElementList Children
		{
			get
			{
				// Children, OwnerInstance and ElementType all delegate to rootElem, so the
				// instance reports ELEMENT_TYPE_ROOT as its own element type.
				return rootElem.Children;
			}
		}

		public Instance OwnerInstance
		{
			get
			{
				return rootElem.OwnerInstance;
			}
		}

		public InstanceElementType ElementType
		{
			get
			{
				return rootElem.ElementType;
			}
		}


		// constructors
		/// <summary>
		/// Construct the instance with a taxonomy.
		/// </summary>
		/// <param name="taxonomySet">the taxonomy to refer to</param>
		/// <param name="validator">the validator</param>
		/// <param name="xdProps">the XBRLData properties</param>
		/// <param name="embedDefaultNs">flag specifying to embed <code>xbrli</code>, <code>xbrll</code>, <code>xsi</code>, and <code>xlink</code></param>
		public InstanceImpl(
			TaxonomySet taxonomySet,
			XBRLValidator validator,
			XBRLDataProperties xdProps,
			bool embedDefaultNs
		) : base(taxonomySet, validator, xdProps)
		{
			// The base constructor has already received taxonomySet by the time this null check
			// rejects it.
			if (taxonomySet == null) {
				throw new NullReferenceException();
			}

			// initialize the resource links
			resLinks = new ResourceLink[(int)LinkType.LINK_TYPE_FOOTNOTE + 1];
			// The array has a slot for each LinkType up to LINK_TYPE_FOOTNOTE, but only the
			// footnote slot is filled. getResourceLink restricts lookups to that one type.
			resLinks[(int)LinkType.LINK_TYPE_FOOTNOTE] = new FootnoteLinkImpl(this);

			// initialize the lists
			contextList = new ContextListImpl();
			unitList = new UnitListImpl();

			// initialize the root element
			rootElem = new RootElement(this, this);

			// user elements
			m_userElemMapForId = new Hashtable();
			elemDeclToUserElemListMap = new Hashtable();

			// simple link properties
			xsToSimpleLinkPropsMap = new Hashtable();

			// reference lists
			m_refSchemaList = new XMLSchemaListWrapper(taxonomySet, taxonomySet.PrimarySchemas);
			// Each wrapper captures taxonomySet and that type's primary linkbase list. The same
			// construction is repeated in the TaxonomySet setter.
			m_refLinkbaseLists = new XBRLDocumentList[(int) LinkType.LINK_TYPE_REFERENCE + 1];
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; ++linkType) {
				m_refLinkbaseLists[(int)linkType] = new LinkbaseListWrapper(taxonomySet, linkType, taxonomySet.getPrimaryLinkbases(linkType));
			}

			// namespaces
			if (embedDefaultNs) {
				// Bindings are made only when requested. The instance namespace is bound to
				// W_EMPTY, and the linkbase, schema-instance and XLink namespaces are bound to
				// their own prefix words.
				putNamespacePrefix(XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_EMPTY);
				putNamespacePrefix(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_XBRLL);
				putNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, XBRLWords_Fields.W_XSI);
				putNamespacePrefix(XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_XLINK);
			}

			// calculate extra namespace and values
			XBRLDocumentList schemas = Schemas;
			// Creates properties for each schema that the Schemas view reports at this moment.
			// getSchemaRefProps covers any schema that becomes referenced later.
			for (int i = 0, iend = schemas.size(); i < iend; i++) {
				XMLSchema schema = (XMLSchema) schemas.get(i);
				xsToSimpleLinkPropsMap[schema] = new SimpleLinkPropsImpl(validator, m_xdProps);
			}

			// Created eagerly here. The deserialization path and the EmptyDocument getter handle
			// the other constructors.
			m_emptyDoc = XMLUtils.newDocument();

			// initialize
			m_loading = false;
		}


		// methods from ResourceLinkSet
		public ResourceLink getResourceLink(LinkType linkType)
		{
			// The allowed range runs from LINK_TYPE_FOOTNOTE to LINK_TYPE_FOOTNOTE, so footnote is
			// the only type checked into the array.
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_FOOTNOTE, LinkType.LINK_TYPE_FOOTNOTE);
			return getResourceLink_int(linkType);
		}



		private ResourceLink getResourceLink_int(LinkType linkType)
		{
			return resLinks[(int)linkType];
		}


		// method from UserElementHolder
		public InstanceElementList getUserElementsByElementDecl(ElementDecl elemDecl)
		{
			// On first request for a declaration, an empty list is created and stored.
			// addUserElements later appends to that same list, so the caller's reference stays
			// current.
			lock (this) {
				if (elemDecl == null) {
					throw new NullReferenceException();
				}
				InstanceElementList userElements = (InstanceElementList) elemDeclToUserElemListMap[elemDecl];
				if (userElements == null) {
					userElements = new InstanceElementListImpl();
					elemDeclToUserElemListMap[elemDecl] = userElements;
				}
				return userElements;
			}
		}
		public InstanceElementList getUserElementsByElementDecl(string namespace_Renamed, string name)
		{
			TaxonomySet taxonomySet = TaxonomySet;
			ElementDecl elemDecl = taxonomySet.getElementDecl(namespace_Renamed, name);
			// A name that the taxonomy set cannot resolve yields the shared empty list, and the
			// map is not touched.
			return (elemDecl == null) ? InstanceElementImpl.EMPTY_INSTANCE_ELEMENT_LIST : getUserElementsByElementDecl(elemDecl);
		}


		// methods from XBRLDataHolder (for context/unit)
		public void addContext(Context context)
		{
			insertContext(context, null);
		}
		public void insertContext(Context context, Context ref_Renamed)
		{
			if (context == null) {
				throw new NullReferenceException();
			}
			if (!(context.OwnerInstance == this)) {
				// context doesn't belong to this
				throw new XBRLDataException(4195, null, null);
			}
			if (ref_Renamed != null && !contextList.contains(ref_Renamed)) {
				// context ref_ doesn't belong to this
				throw new XBRLDataException(4099, null, null);
			}
			// This check runs before any removal. For a context already in the list whose Id is
			// unchanged, checkContext skips checkId, so the context's own id is not reported as a
			// duplicate.
			checkContext(context, context.Id);
			if (contextList.contains(context)) {
				// Inserting a context before itself leaves the list as it is. Any other move first
				// takes the context out through removeContext, so a context that items refer to
				// cannot be repositioned: that call throws.
				if (context == ref_Renamed) {
					// fast exit
					return;
				} else {
					// remove and restore it
					removeContext(context);
				}
			}
			// The index is taken after the removal, so moves land correctly. With [A, B, C],
			// inserting C before A removes C to leave [A, B], finds A at 0 and yields [C, A, B]. A
			// null ref appends at the end.
			int index = (ref_Renamed == null)
						? contextList.size()
						: contextList.indexOf(ref_Renamed);
			contextList.add(index, context);
		}

		public bool removeContext(Context context)
		{
			// A null context is a no-op that returns false.
			if (context == null) {
				return false;
			}
			// check usage of this context
			if (rootElem != null) {
				// Searches the whole item tree with ContextFilter. Any hit aborts the removal, and
				// the exception carries the context id plus every referring item as conflict
				// values.
				InstanceElementList referringItems = rootElem.getDescendantsAndSelf(
																new ContextFilter(context)
															);
				if (referringItems.size() > 0) {
					// Item refering ~ exists
					string[] messageArgs = new string[] { context.Id };
					object[] conflictValues = new object[referringItems.size()];
					for (int i = 0; i < conflictValues.Length; i++) {
						conflictValues[i] = referringItems.get(i);
					}
					throw new XBRLDataException(XBRLDataErrorCode.ERR_WAND_CORE_CONTEXT_ATTACHED, messageArgs, conflictValues);
				}
			}
			// Returns whatever the list's own remove reports for a context that is not referred
			// to.
			return contextList.remove(context);
		}

		public Context getContextById(string id)
		{
			if (id == null) {
				throw new NullReferenceException();
			}
			ContextList contexts = Contexts;
			// Linear scan that returns the first context whose Id equals id, or null when none
			// match. A null id throws.
			for (int i = 0, iend = contexts.size(); i < iend; i++) {
				Context context = contexts.get(i);
				if (id.Equals(context.Id)) {
					return context;
				}
			}
			return null;
		}


		// methods from UnitHolder
		public void addUnit(Unit unit)
		{
			insertUnit(unit, null);
		}
		public void insertUnit(Unit unit, Unit ref_Renamed)
		{
			if (unit == null) {
				throw new NullReferenceException();
			}
			if (!(unit.OwnerInstance == this)) {
				// unit doesn't belong to this
				throw new XBRLDataException(4195, null, null);
			}
			if (ref_Renamed != null && !unitList.contains(ref_Renamed)) {
				// unit ref_ doesn't belong to this
				throw new XBRLDataException(4099, null, null);
			}
			// Same ordering as insertContext: the id is checked before a unit already in the list
			// is taken out and re-added.
			checkUnit(unit, unit.Id);
			if (unitList.contains(unit)) {
				if (unit == ref_Renamed) {
					// fast exit
					return;
				} else {
					// remove and restore it
					removeUnit(unit);
				}
			}
			// Example: with units [U1, U2], insertUnit(U2, U1) removes U2, finds U1 at index 0 and
			// gives [U2, U1].
			int index = (ref_Renamed == null)
						? unitList.size()
						: unitList.indexOf(ref_Renamed);
			unitList.add(index, unit);
		}

		public bool removeUnit(Unit unit)
		{
			if (unit == null) {
				return false;
			}
			// check usage of this unit
			if (rootElem != null) {
				// UnitFilter matches numeric items only, because non-numeric items carry no unit.
				InstanceElementList referringItems = rootElem.getDescendantsAndSelf(
																new UnitFilter(unit)
															);
				if (referringItems.size() > 0) {
					// NumericItem refering ~ exists
					string[] messageArgs = new string[] { unit.Id };
					object[] conflictValues = new object[referringItems.size()];
					for (int i = 0; i < conflictValues.Length; i++) {
						conflictValues[i] = referringItems.get(i);
					}
					throw new XBRLDataException(XBRLDataErrorCode.ERR_WAND_CORE_UNIT_ATTACHED, messageArgs, conflictValues);
				}
			}
			return unitList.remove(unit);
		}

		public Unit getUnitById(string id)
		{
			if (id == null) {
				throw new NullReferenceException();
			}
			UnitList units = Units;
			// Linear scan that returns the first unit whose Id equals id, or null when none match.
			for (int i = 0, iend = units.size(); i < iend; i++) {
				Unit unit = units.get(i);
				if (id.Equals(unit.Id)) {
					return unit;
				}
			}
			return null;
		}


		// methods called from filtered elements
		public void addUserElementId(UserElement userElem)
		{
			if (userElem == null) {
				return;
			}
			string userElemId = userElem.Id;
			if (userElemId != null) {
				// A later element with the same id replaces the earlier map entry. Elements
				// without an id are not recorded.
				m_userElemMapForId[userElemId] = userElem;
			}
		}

		public void removeUserElementId(UserElement userElem)
		{
			if (userElem == null) {
				return;
			}
			string userElemId = userElem.Id;
			if (userElemId != null) {
				// Removal goes by id alone, so it drops whichever element is currently mapped to
				// that id.
				m_userElemMapForId.Remove(userElemId);
			}
		}

		public void checkUserElements(InstanceElement insElem)
		{
			// A fresh map per call means duplicates are detected only inside this subtree. Clashes
			// with ids already in the instance are left to checkUserElement.
			checkUserElements(insElem, new Hashtable());
		}

		public void checkUserElements(
			InstanceElement insElem,
			Hashtable ueMapForId
		)
		{
			if (insElem == null) {
				return;
			}

			if (insElem is UserElement) {
				UserElement ue = (UserElement) insElem;
				string ueId = ue.Id;
	
				// check ue.Id
				checkUserElement(ue, ueId);
				// Example: two user elements in the subtree both with Id "x". The second one finds
				// "x" in ueMapForId and raises the alias-conflict error, naming the first element
				// as the conflict.
				if (ueId != null && ueMapForId.ContainsKey(ueId)) {
					// duplicate ueID found
					string[] messageArgs = new string[] { ueId };
					object[] conflictValues = new object[] { ueMapForId[ueId] };
					throw new XBRLDataException(XBRLDataErrorCode.ERR_WAND_CORE_ALIAS_CONFLICT, messageArgs, conflictValues);
				}
				if (ueId != null) {
					ueMapForId[ueId] = ue;
				}
			}

			// process all non-leaf descendants
			if (!(insElem is InstanceElementImpl)
				|| ((InstanceElementImpl) insElem).hasChildren()
			) {
				// Elements not derived from InstanceElementImpl are always descended into.
				// InstanceElementImpl nodes are entered only when hasChildren reports children.
				InstanceElementList children = insElem.Children;
				for (int i = 0, iend = children.size(); i < iend; i++) {
					InstanceElement child = children.get(i);
					checkUserElements(child, ueMapForId);
				}
			}
		}

		public void checkUserElement(UserElement userElem, string id)
		{
			// An element counts as already attached when the root reached from it is its owner
			// instance.
			bool existBefore =	(userElem != null)
								&& (InstanceUtils.getRootElement(userElem) == userElem.OwnerInstance);
			// The id is checked unless the element is attached and the id equals its current Id.
			// Keeping Id "a" on an attached element skips the check, while changing it to "b"
			// calls checkId("b").
			if (userElem != null && id != null && (!existBefore || !id.Equals(userElem.Id))) {
				checkId(id);
			}
		}

		public void checkContext(Context context, string id)
		{
			// Treated as existing when the context is in its owner's Contexts. A null context with
			// a non-null id is always checked.
			bool existBefore =	(context != null)
								&& context.OwnerInstance.Contexts.contains(context);
			if (id != null && (!existBefore || !id.Equals(context.Id))) {
				checkId(id);
			}
		}

		public void checkUnit(Unit unit, string id)
		{
			// Same rule as checkContext, applied to the owner's Units list.
			bool existBefore =	(unit != null)
								&& unit.OwnerInstance.Units.contains(unit);
			if (id != null && (!existBefore || !id.Equals(unit.Id))) {
				checkId(id);
			}
		}

		public void addUserElements(InstanceElement insElem)
		{
			// initialize for user elements
			if (insElem is UserElement) {
				UserElement ue = (UserElement) insElem;
				ElementDecl elemDecl = ue.ElementDecl;
				// Creates the per-declaration list on first use, so it matches the list that
				// getUserElementsByElementDecl hands out.
				InstanceElementListImpl userElements = (InstanceElementListImpl) elemDeclToUserElemListMap[elemDecl];
				if (userElements == null) {
					userElements = new InstanceElementListImpl();
					elemDeclToUserElemListMap[elemDecl] = userElements;
				}
				userElements.add(ue);
				addUserElementId(ue);
			}

			// process all non-leaf descendants
			if (!(insElem is InstanceElementImpl)
				|| ((InstanceElementImpl) insElem).hasChildren()
			) {
				InstanceElementList children = insElem.Children;
				for (int i = 0, iend = children.size(); i < iend; i++) {
					InstanceElement child = children.get(i);
					addUserElements(child);
				}
			}
		}

		public void removeUserElements(InstanceElement insElem)
		{
			if (insElem == null) {
				return;
			}

			// remove user elements
			if (insElem is UserElement) {
				UserElement ue = (UserElement) insElem;
				ElementDecl elemDecl = ue.ElementDecl;
				InstanceElementListImpl userElements = (InstanceElementListImpl) elemDeclToUserElemListMap[elemDecl];
				// A declaration with no list is skipped, but the element's id entry is still
				// removed.
				if (userElements != null) {
					userElements.remove(ue);
				}
				removeUserElementId(ue);
			}

			// process all non-leaf descendants
			if (!(insElem is InstanceElementImpl)
				|| ((InstanceElementImpl) insElem).hasChildren()
			) {
				InstanceElementList children = insElem.Children;
				for (int i = 0, iend = children.size(); i < iend; i++) {
					InstanceElement child = children.get(i);
					removeUserElements(child);
				}
			}
		}

		private void embedInvalidAliasItems(DefinitionLink essenceLink, InstanceElementListImpl invalidItemList, IDictionary compCache, SetSupport path)
		{
			// Stops on a link already in path, which keeps shared or cyclic links from being
			// processed twice.
			if (path.Contains( essenceLink )) return ; 
			path.Add( essenceLink ) ;
			ElementDecl anchorElem = (ElementDecl) essenceLink.Anchor;
			// Child alias links are found by following essence-alias arcs with the resolving
			// filter.
			LinkModelList aliasLinkModels = essenceLink.getChildModels(
												RelationLink_Fields.FILTER_RESOLVING,
												null,
												DefinitionArc_Fields.ARCROLE_ESSENCE_ALIAS
											);
			// Comparison runs only when the link has an anchor and at least one alias child. The
			// recursion at the end runs regardless.
			if (anchorElem != null && aliasLinkModels.size() > 0) {
				// may have same item
				InstanceElementList allDescendants = getDescendantsAndSelf(anchorElem);

				// collect linkcontroller
				SetSupport visited = new HashSetSupport() ;
				ArrayList aliasLinksL = new ArrayList() ;
				for (int i = 0, iend = aliasLinkModels.size(); i < iend; i++) {
					RelationLinkModel aliasLinkModel = (RelationLinkModel) aliasLinkModels.get(i);
					DefinitionLink aliasLink = (DefinitionLink) aliasLinkModel.ChildRelationLink;
					// visited removes repeated child links, and aliasLinksL removes repeated
					// declarations, so each alias declaration is searched once.
					if (visited.Contains(aliasLink)) continue;

					visited.Add(aliasLink);
					ElementDecl aliasElemDecl = (ElementDecl) aliasLink.Anchor;
					if (aliasElemDecl != null && !aliasLinksL.Contains(aliasElemDecl))
						 aliasLinksL.Add(aliasElemDecl) ;
				}
				ElementDecl[] aliasLinks = new ElementDecl[aliasLinksL.Count] ;
				aliasLinksL.CopyTo(aliasLinks) ;


				// descendant of alias arcs
				InstanceElementList allAliasDescendants =
						InstanceUtils.getDescendantAndSelf(this, aliasLinks);

				// check all item's sub elements
				for (int i = 0, iend = allDescendants.size(); i < iend; i++) {
					// Each non-nil essence item is compared with every non-nil alias item. Tuples
					// and any other element types are skipped on both sides.
					InstanceElement insElem = allDescendants.get(i);
					InstanceElementType insType = insElem.ElementType;
					if (	insType != InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM &&
							insType != InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM) continue;

					Item item = (Item) insElem;
					if (item.Nil) continue;

					for (int j = 0, jend = allAliasDescendants.size(); j < jend; j++) {
						InstanceElement insElemTest = allAliasDescendants.get(j);
						InstanceElementType insTypeTest = insElemTest.ElementType;
						if (	insTypeTest != InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM &&
								insTypeTest != InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM) continue;

						Item itemTest = (Item) insElemTest;
						if (itemTest.Nil) continue;

						// An alias item is flagged when p_equals and c_equals hold against the
						// essence item but v_equals does not. It is listed once even if it clashes
						// with several essence items.
						if (	itemTest.p_equals(item) &&
								itemTest.c_equals(item, compCache) &&
								!itemTest.v_equals(item, compCache)
						) {
							if (!invalidItemList.contains(itemTest)) invalidItemList.add(itemTest);
						}
					}
				}
				// With no essence occurrences, the alias items are compared against one reference:
				// the first non-nil alias item. Only later items can be flagged. Example: for X1,
				// X2, X3, if X2 passes p_equals and c_equals against X1 but fails v_equals, X2 is
				// listed. X3 is compared only with X1.
				if (allDescendants.size() == 0) {
					Item itemTest = null;
					for (int j = 0, jend = allAliasDescendants.size(); j < jend; j++) {
						InstanceElement insElemTest = allAliasDescendants.get(j);
						InstanceElementType insTypeTest = insElemTest.ElementType;
						if (	insTypeTest != InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM &&
								insTypeTest != InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM) continue;

						Item itemTestNull = (Item) insElemTest;
						if (itemTestNull.Nil) continue;

						if (itemTest == null) {
							itemTest = itemTestNull ;
							continue;
						}
						if (	itemTestNull.p_equals(itemTest) &&
								itemTestNull.c_equals(itemTest, compCache) &&
								!itemTestNull.v_equals(itemTest, compCache)
						) {
							if (!invalidItemList.contains(itemTestNull)) invalidItemList.add(itemTestNull) ;
						}
					}
				}
			}
			// Descends into every alias child link, sharing path, so deeper essence-alias chains
			// are checked too.
			for (int i = 0, iend = aliasLinkModels.size(); i < iend; i++) {
				RelationLinkModel aliasLinkModel = (RelationLinkModel) aliasLinkModels.get(i);
				DefinitionLink aliasLink = (DefinitionLink) aliasLinkModel.ChildRelationLink;
				embedInvalidAliasItems(aliasLink, invalidItemList, compCache, path);
			}
		}

		private void embedRequiredElems(DefinitionLink reqLink, ElementDeclListImpl rqdElemList, SetSupport path)
		{
			// Same visited-link guard as embedInvalidAliasItems.
			if (path.Contains( reqLink )) return ;
			path.Add( reqLink );
			ElementDecl anchorElem = (ElementDecl) reqLink.Anchor;
			LinkModelList reqLinkModels = reqLink.getChildModels(
											RelationLink_Fields.FILTER_RESOLVING,
											null,
											DefinitionArc_Fields.ARCROLE_REQUIRES_ELEMENT
										);
			// A link contributes only when it has an anchor and at least one requires-element
			// child.
			if (anchorElem != null && reqLinkModels.size() > 0) {
				// may have element
				InstanceElementList allDescendants = getDescendantsAndSelf(anchorElem);
				// Targets are examined only if the anchor element occurs at least once in the
				// instance. An absent anchor demands nothing.
				if (allDescendants.size() > 0) {
					SetSupport visited = new HashSetSupport() ;
					for (int i = 0, iend = reqLinkModels.size(); i < iend; i++) {
						RelationLinkModel reqLinkModel = (RelationLinkModel) reqLinkModels.get(i);
						DefinitionLink reqLinkTest = (DefinitionLink) reqLinkModel.ChildRelationLink;
						if (visited.Contains(reqLinkTest)) continue;

						visited.Add(reqLinkTest);
						ElementDecl anchorElemTest = (ElementDecl) reqLinkTest.Anchor;
						if (anchorElemTest != null) {
							// Example: anchor A present, target B present, target C absent. Only C
							// is added, and a C already listed by another link is not added again.
							InstanceElementList requiredDescendants = getDescendantsAndSelf(anchorElemTest);
							if (requiredDescendants.size() == 0 &&
								!rqdElemList.contains(anchorElemTest)) {
								rqdElemList.add(anchorElemTest);
							}
						}
					}
				}
			}
			// Recursion into each child link runs whether or not this link contributed anything.
			for (int i = 0, iend = reqLinkModels.size(); i < iend; i++) {
				RelationLinkModel reqLinkModel = (RelationLinkModel) reqLinkModels.get(i);
				DefinitionLink reqLinkTest = (DefinitionLink) reqLinkModel.ChildRelationLink;
				embedRequiredElems(reqLinkTest, rqdElemList, path);
			}
		}


		// methods from XBRLDataAttachable
		// namespaces are defined in super class


		// methods from SimpleLink
		public SimpleLinkProps getSchemaRefProps(XMLSchema schema)
		{
			lock (this) {
				if (schema == null) {
					throw new NullReferenceException();
				}
				// A schema that the Schemas view does not report gets null. A reported schema with
				// no stored properties gets a new SimpleLinkPropsImpl, kept for later calls.
				bool exist = Schemas.contains(schema);
				SimpleLinkProps props = (exist) ? (SimpleLinkProps) xsToSimpleLinkPropsMap[schema] : null;
				if (props == null && exist) {
					props = new SimpleLinkPropsImpl(m_validator, m_xdProps);
					xsToSimpleLinkPropsMap[schema] = props;
				}
				return props;
			}
		}


		#region methods for Linkbase
		public override XBRLDocumentList getLinkbases(LinkType linkType)
		{
			// Returns the live wrapper view. The type must lie between LINK_TYPE_UNSPECIFIED and
			// LINK_TYPE_REFERENCE.
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
			return m_refLinkbaseLists[(int)linkType];
		}
		public override void addLinkbase(LinkType linkType, Linkbase linkbase)
		{
			insertLinkbase(linkType, linkbase, null);
		}
		public override void insertLinkbase(LinkType linkType, Linkbase linkbase, Linkbase ref_Renamed)
		{
			// Updates the base class's list first, then the taxonomy set's primary list, so both
			// views include the linkbase.
			base.insertLinkbase(linkType, linkbase, ref_Renamed);
			TaxonomySet taxonomySet = TaxonomySet;
			taxonomySet.insertPrimaryLinkbase(linkType, linkbase, ref_Renamed);
		}
		public override bool removeLinkbase(LinkType linkType, Linkbase linkbase)
		{
			// Both lists are updated, but only the taxonomy set's result is returned.
			base.removeLinkbase(linkType, linkbase);
			TaxonomySet taxonomySet = TaxonomySet;
			return taxonomySet.removePrimaryLinkbase(linkType, linkbase);
		}
		public override SimpleLinkProps getLinkbaseRefProps(
			Linkbase linkbase
		)
		{
			lock (this) {
				if (linkbase == null) {
					throw new NullReferenceException();
				}
				// sync local linkbaseRefs with taxonomy's one
				for (LinkType liType = LinkType.LINK_TYPE_UNSPECIFIED; liType <= LinkType.LINK_TYPE_REFERENCE; ++liType) {
					// Before the base is asked for properties, its linkbase list is brought in
					// line with the wrapper view for every type. A linkbase visible through the
					// wrapper but missing in base is appended, and one present only in base is
					// removed.
					if (getLinkbases(liType).contains(linkbase) && !base.getLinkbases(liType).contains(linkbase)) {
						base.insertLinkbase(liType, linkbase, null);
					} else if (!getLinkbases(liType).contains(linkbase) && base.getLinkbases(liType).contains(linkbase)) {
						base.removeLinkbase(liType, linkbase);
					}
				}
				return base.getLinkbaseRefProps(linkbase);
			}
		}
		public override SimpleLinkProps getLinkbaseRefProps(
			LinkType linkType,
			Linkbase linkbase
		)
		{
			lock (this) {
				if (linkbase == null) {
					throw new NullReferenceException();
				}
				// Same reconciliation as the single-argument overload, limited to the given link
				// type.
				if (getLinkbases(linkType).contains(linkbase) && !base.getLinkbases(linkType).contains(linkbase)) {
					base.insertLinkbase(linkType, linkbase, null);
				} else if (!getLinkbases(linkType).contains(linkbase) && base.getLinkbases(linkType).contains(linkbase)) {
					base.removeLinkbase(linkType, linkbase);
				}
				return base.getLinkbaseRefProps(linkType, linkbase);
			}
		}
		#endregion
						

		public override TaxonomySet TaxonomySet
		{
			get
			{
				return base.TaxonomySet;
			}
			set
			{
				// The wrappers hold the taxonomy set they were built with, so both views are
				// rebuilt against the new one. xsToSimpleLinkPropsMap is kept, and
				// getSchemaRefProps fills in newly referenced schemas.
				TaxonomySet tileset = value;
				base.TaxonomySet = tileset;
				// reset reference lists
				m_refSchemaList = new XMLSchemaListWrapper(tileset, tileset.PrimarySchemas);
				m_refLinkbaseLists = new XBRLDocumentList[(int) LinkType.LINK_TYPE_REFERENCE + 1];
				for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; ++linkType) {
					m_refLinkbaseLists[(int)linkType] = new LinkbaseListWrapper(tileset, linkType, tileset.getPrimaryLinkbases(linkType));
				}
			}
		}

		public override bool isIdUsed(string id)
		{
			// Base-class ids are consulted first. A null id that gets past them counts as unused.
			if (base.isIdUsed(id)) {
				return true;
			}
			if (id == null) {
				return false;
			}

			// else this instance
			if (m_userElemMapForId.ContainsKey(id)) {
				return true;
			}

			// targetSet holds just id, and the loops below test each context Id and unit Id for
			// membership in it.
			SetSupport targetSet = new HashSetSupport();
			targetSet.Add(id);

			// contexts
			int index = 0;
			int ridx = contextList.size();
			while (index < ridx) {
				Context context = contextList.get(index++);
				if (targetSet.Contains(context.Id)) {
					return true;
				}
			}
			// units
			index = 0;
			ridx = unitList.size();
			while (index < ridx) {
				Unit unit = unitList.get(index++);
				if (targetSet.Contains(unit.Id)) {
					return true;
				}
			}
			return false;
		}

		public override void checkId(string id)
		{
			// base.checkId may throw before the instance-level checks. After that, the order (user
			// elements, then contexts, then units) decides which error code a clash raises.
			base.checkId(id);

			if (id == null) {
				return;
			}

			SetSupport targetSet = new HashSetSupport();
			targetSet.Add(id);
			// else this
			if (m_userElemMapForId.ContainsKey(id)) {
				// dup error
				string[] messageArgs = new string[] { id };
				object[] conflictValues = new object[] { m_userElemMapForId[id] };
				throw new XBRLDataException(XBRLDataErrorCode.ERR_WAND_CORE_ALIAS_CONFLICT, messageArgs, conflictValues);
			}
			{
				// context check
				int index = 0;
				int ridx = contextList.size();
				while (index < ridx) {
					Context context = contextList.get(index++);
					if (targetSet.Contains(context.Id)) {
						// dup error
						string[] messageArgs = new string[] { id };
						object[] conflictValues = new object[] { context };
						throw new XBRLDataException(XBRLDataErrorCode.ERR_WAND_CORE_CONTEXT_EXIST, messageArgs, conflictValues);
					}
				}
				// unit check
				index = 0;
				ridx = unitList.size();
				while (index < ridx) {
					Unit unit = unitList.get(index++);
					if (targetSet.Contains(unit.Id)) {
						// dup error
						string[] messageArgs = new string[] { id };
						object[] conflictValues = new object[] { unit };
						throw new XBRLDataException(XBRLDataErrorCode.ERR_WAND_CORE_UNIT_EXIST, messageArgs, conflictValues);
					}
				}
			}
		}



		// methods for factory of factory
		public Duration createDuration()
		{
			// Periods, identifiers and measures get the validator and properties but no instance.
			// Contexts, footnotes, multiplies, divides, scenarios, segments, items and tuples are
			// given this instance. None of the factory methods insert their result.
			Duration duration = new DurationImpl(m_validator, m_xdProps);
			return (duration);
		}
		public Duration createDuration(string startDate, string endDate)
		{
			Duration duration = createDuration();
			duration.StartDate = startDate;
			duration.EndDate = endDate;
			return (duration);
		}
		public Instant createInstant()
		{
			Instant instant = new InstantImpl(m_validator, m_xdProps);
			return (instant);
		}
		public Instant createInstant(string date)
		{
			Instant instant = createInstant();
			instant.Date = date;
			return (instant);
		}
		public Forever createForever()
		{
			Forever forever = new ForeverImpl();
			return (forever);
		}

		public Footnote createFootnote()
		{
			Footnote footnote = new FootnoteImpl(this, m_validator, m_xdProps);
			return (footnote);
		}

		public Resource createResource(LinkType linkType)
		{
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_FOOTNOTE, LinkType.LINK_TYPE_FOOTNOTE);

			Resource resource = null;
			// resource stays null for any type other than LINK_TYPE_FOOTNOTE.
			if (linkType == LinkType.LINK_TYPE_FOOTNOTE) {
				resource = createFootnote();
			}
			return (resource);
		}

		public Identifier createIdentifier()
		{
			Identifier identifier = new IdentifierImpl(m_validator, m_xdProps);
			return (identifier);
		}
		public Identifier createIdentifier(string value_Renamed, string scheme)
		{
			Identifier identifier = createIdentifier();
			identifier.Value = value_Renamed;
			identifier.Scheme = scheme;
			return (identifier);
		}
		public Measure createMeasure()
		{
			Measure measure = new MeasureImpl(m_validator, m_xdProps);
			return (measure);
		}
		public Measure createMeasure(string namespaceURI, string localName)
		{
			Measure measure = createMeasure();
			measure.setValue(namespaceURI, localName);
			return (measure);
		}
		public Multiply createMultiply()
		{
			Multiply multiply = new MultiplyImpl(this, m_validator, m_xdProps);
			return (multiply);
		}
		public Multiply createMultiply(string id)
		{
			Multiply multiply = createMultiply();
			multiply.Id = id;
			return (multiply);
		}
		public Divide createDivide()
		{
			Divide divide = new DivideImpl(this, m_validator, m_xdProps);
			return (divide);
		}
		public Divide createDivide(string id)
		{
			Divide divide = createDivide();
			divide.Id = id;
			return (divide);
		}

		public Context createContext()
		{
			// The new context is not added to Contexts. addContext or insertContext does that, and
			// both require its OwnerInstance to be this instance.
			Context context = new ContextImpl(this, m_validator, m_xdProps);
			return (context);
		}
		public Context createContext(string id, ContextEntity entity, Period period)
		{
			Context context = createContext();
			context.Id = id;
			context.Entity = entity;
			context.Period = period;
			return (context);
		}

		// methods for factory
		public NonNumericItem createNonNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl)
		{
			NonNumericItem item = new NonNumericItemImpl(this, elemDecl);
			return (item);
		}
		public NonNumericItem createNonNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl, Context context, string specified)
		{
			// Context is assigned before the specified value. In the numeric overload, unit comes
			// between them.
			NonNumericItem item = createNonNumericItem(elemDecl);
			item.Context = context;
			item.SpecifiedValue = specified;
			return (item);
		}
		public NumericItem createNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl)
		{
			NumericItem item = new NumericItemImpl(this, elemDecl);
			return (item);
		}
		public NumericItem createNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl, Context context, Unit unit, string specified)
		{
			NumericItem item = createNumericItem(elemDecl);
			item.Context = context;
			item.Unit = unit;
			item.SpecifiedValue = specified;
			return (item);
		}
		public Tuple createTuple(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl)
		{
			// The tuple is bound to this instance, but it joins the tree only through addChild or
			// insertChild.
			Tuple item = new TupleImpl(this, elemDecl);
			return (item);
		}

		public Scenario createScenario()
		{
			Scenario scenario = new ScenarioImpl(this, m_validator, m_xdProps);
			return (scenario);
		}

		public Segment createSegment()
		{
			Segment segment = new SegmentImpl(this, m_validator, m_xdProps);
			return (segment);
		}

		public ContextEntity createContextEntity()
		{
			ContextEntity entity = new ContextEntityImpl();
			return (entity);
		}


		// methods from InstanceElement
		#region methods from InstanceElement
		public InstanceElement Parent
		{
			get
			{
				// Parent and the child methods all forward to rootElem. RootElement.checkChild
				// limits what can be added.
				return rootElem.Parent;
			}
			set
			{
				rootElem.Parent = value;
			}
		}

		public bool hasChildren()
		{
			return rootElem.hasChildren();
		}

		public void addChild(InstanceElement child)
		{
			rootElem.addChild(child);
		}

		public void insertChild(InstanceElement child, InstanceElement ref_Renamed)
		{
			rootElem.insertChild(child, ref_Renamed);
		}

		public bool removeChild(InstanceElement child)
		{
			return rootElem.removeChild(child);
		}

		public InstanceElementList getDescendantsAndSelf(InstanceElementFilter filter)
		{
			return rootElem.getDescendantsAndSelf(filter);
		}

		public InstanceElementList getDescendantsAndSelf(ElementDecl elemDecl)
		{
			return rootElem.getDescendantsAndSelf(elemDecl);
		}

		public InstanceElementList getDescendantsAndSelf(string namespace_Renamed, string name)
		{
			return rootElem.getDescendantsAndSelf(namespace_Renamed, name);
		}

		public InstanceElementList getDescendantsAndSelf(InstanceElementType elemType)
		{
			return rootElem.getDescendantsAndSelf(elemType);
		}
		#endregion

		public override void setDocument(XmlDocument xsDoc)
		{
			// Builds a new document from the importable nodes that come before the first element,
			// followed by a shallow copy of that element. The incoming document itself is never
			// handed to the base.
			XmlDocument wrapped = null;
			if (xsDoc != null) {
				for (XmlNode importing = xsDoc.FirstChild; importing != null; importing = importing.NextSibling) {
					if (importing.NodeType == XmlNodeType.Element) {
						// record import target
						if (wrapped != null) {
							// The element copy is shallow, so its child content is left out. If no
							// importable node came before the element, wrapped is still null and
							// the element is not copied.
							wrapped.AppendChild(
								wrapped.ImportNode(importing, false)
							);
						}
						// The loop ends at the first element, so nothing after it is looked at.
						break;
					} else if (!XMLUtils.isImportableNode(importing)) {
						// Nodes that XMLUtils.isImportableNode rejects are skipped without
						// starting the new document.
						continue;
					}
					if (wrapped == null) {
						wrapped = XMLUtils.newDocument();
					}
					wrapped.AppendChild(
						wrapped.ImportNode(
							importing,
							true
						)
					);
				}
			}
			// A null input, or one with no importable node before its first element, passes null
			// to the base.
			base.setDocument(wrapped);
		}


		// methods obsolete
		public Duration createNewDuration()
		{
			// These forwarders keep the older method names working. Each one calls the matching
			// create method above.
			return createDuration();
		}
		public Duration createNewDurationWithDates(string startDate, string endDate)
		{
			return createDuration(startDate, endDate);
		}
		public Instant createNewInstant()
		{
			return createInstant();
		}
		public Instant createNewInstantWithDate(string date)
		{
			return createInstant(date);
		}
		public Identifier createNewIdentifier()
		{
			return createIdentifier();
		}
		public Identifier createNewIdentifierWithValue(string value_Renamed, string scheme)
		{
			return createIdentifier(value_Renamed, scheme);
		}
		public Measure createNewMeasure()
		{
			return createMeasure();
		}
		public Measure createNewMeasureWithName(string namespaceURI, string localName)
		{
			return createMeasure(namespaceURI, localName);		}
		public Multiply createNewMultiply()
		{
			return createMultiply();
		}
		public Multiply createNewMultiplyWithId(string id)
		{
			return createMultiply(id);
		}
		public Divide createNewDivide()
		{
			return createDivide();
		}
		public Divide createNewDivideWithId(string id)
		{
			return createDivide(id);
		}
		public Context createNewContext()
		{
			return createContext();
		}
		public Context createNewFilledContext(string id, ContextEntity entity, Period period)
		{
			return createContext(id, entity, period);
		}
		public NumericItem createNewNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl)
		{
			return createNumericItem(elemDecl);
		}
		public NumericItem createNewNumericItemWithContext(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl, Context context, Unit unit, string specified)
		{
			return createNumericItem(elemDecl, context, unit, specified);
		}
		public NonNumericItem createNewNonNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl)
		{
			return createNonNumericItem(elemDecl);
		}
		public NonNumericItem createNewNonNumericItemWithContext(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl, Context context, string specified)
		{
			return createNonNumericItem(elemDecl, context, specified);
		}
		public System.Xml.XmlDocument EmptyDocument
		{
			get
			{
				// Covers the internal parameterless constructor, which never sets m_emptyDoc.
				if (m_emptyDoc == null) {
					m_emptyDoc = XMLUtils.newDocument();
				}
				return m_emptyDoc;
			}
		}

		public override bool isLoading()
		{
			return m_loading;
		}
		public void setLoading(bool loading)
		{
			// Writes under the instance lock, while isLoading reads the field without taking it.
			lock (this) {
				m_loading = loading;
			}
		}






		internal InstanceImpl(System.Runtime.Serialization.SerializationInfo stream ,System.Runtime.Serialization.StreamingContext context) :base(stream,context)
		{
			// Only the non-serialized empty document is rebuilt here. m_corpusToExiElemMapMap
			// starts empty through its field initializer.
			m_emptyDoc = XMLUtils.newDocument();
		}

		//.Net only
		internal InstanceImpl()
		{
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info,context);
		}


		#region nested classes
		/// <summary>
		/// Matches numeric and non-numeric items whose Context equals the given context.
		/// removeContext uses it to find items that still refer to the context.
		/// </summary>
		class ContextFilter : InstanceElementFilter
		{
			private Context context;
			public ContextFilter(Context context)
			{
				this.context = context;
			}
			public bool accept(InstanceElement insElem)
			{
				InstanceElementType elemType = insElem.ElementType;
				if (elemType == InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM
					|| elemType == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM
				) {
					Item item = (Item) insElem;
					return (item.Context == context);
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// Matches numeric items whose Unit equals the given unit. Non-numeric items never match.
		/// </summary>
		class UnitFilter : InstanceElementFilter
		{
			private Unit unit;
			public UnitFilter(Unit unit)
			{
				this.unit = unit;
			}
			public bool accept(InstanceElement insElem)
			{
				if (insElem.ElementType == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM) {
					NumericItem item = (NumericItem) insElem;
					return (item.Unit == unit);
				} else {
					return false;
				}
			}
		}

		
		/// <summary>
		/// Root of the item tree. It reports ELEMENT_TYPE_ROOT, accepts only numeric items,
		/// non-numeric items and tuples as children, and gives the enclosing InstanceImpl as its
		/// RealElement.
		/// </summary>
		[Serializable]
		class RootElement : InstanceElementImpl
		{
			private void  InitBlock(InstanceImpl enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public override InstanceElementType ElementType
			{
				get
				{
					return InstanceElementType.ELEMENT_TYPE_ROOT;
				}
			}

			protected internal override InstanceElement RealElement
			{
				get
				{
					// Returning the enclosing instance lets code that walks up the tree reach the
					// InstanceImpl itself rather than this hidden root.
					return Enclosing_Instance;
				}
			}

			public InstanceImpl Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			private InstanceImpl enclosingInstance;

			public RootElement(InstanceImpl enclosingInstance, Instance instance):base(instance)
			{
				InitBlock(enclosingInstance);
			}

			protected internal override void  checkChild(InstanceElement child)
			{
				InstanceElementType elemType = child.ElementType;
				if (elemType == InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM
					|| elemType == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM
					|| elemType == InstanceElementType.ELEMENT_TYPE_TUPLE
				) {
					// OK
				} else {
					// Contexts, units and any other element type are refused as direct children of
					// the root.
					throw new XBRLDataException(XBRLDataErrorCode.ERR_WAND_CORE_ROOT_ONLY_ITEM_TUPLE, null, null);
				}
			}

			protected internal override InstanceElementList createInstanceElementList()
			{
				return new InstanceElementListImpl();
			}
		}

		/// <summary>
		/// unmodifiableの代わりによう
		/// </summary>
		[Serializable]
		class XMLSchemaListWrapper : XBRLDocumentList
		{
			/// <summary>
			/// View over the taxonomy set's primary schemas that keeps those accepted by
			/// isReferencedBySchemaRef. Each call filters again, so results follow the taxonomy's
			/// current state.
			/// </summary>
			private TaxonomySet m_taxonomySet;
			private XBRLDocumentList m_priSchemaList;

			public XMLSchemaListWrapper(TaxonomySet taxonomySet, XBRLDocumentList priSchemaList)
			{
				m_taxonomySet = taxonomySet;
				m_priSchemaList = priSchemaList;
			}

			public XBRLDocument get(int index)
			{
				// get walks the whole list counting accepted schemas. Example: primary [S1, S2,
				// S3] with S1 and S3 referenced gives size 2 and get(1) = S3, while get(2) throws
				// ArgumentOutOfRangeException.
				int cnt = 0;
				for (int i = 0, iend = m_priSchemaList.size(); i < iend; i++) {
					XMLSchema priSchema = (XMLSchema) m_priSchemaList.get(i);
					if (m_taxonomySet.isReferencedBySchemaRef(priSchema)) {
						if (cnt++ == index) {
							return priSchema;
						}
					}
				}
				throw new System.ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
			}

			public int size()
			{
				int cnt = 0;
				for (int i = 0, iend = m_priSchemaList.size(); i < iend; i++) {
					XMLSchema priSchema = (XMLSchema) m_priSchemaList.get(i);
					if (m_taxonomySet.isReferencedBySchemaRef(priSchema)) {
						cnt++;
					}
				}
				return cnt;
			}

			public bool contains(XBRLDocument ld)
			{
				// Both conditions must hold: the schema is in the primary list, and the taxonomy
				// set marks it as referenced.
				return m_priSchemaList.contains(ld) && m_taxonomySet.isReferencedBySchemaRef((XMLSchema) ld);
			}
		}

		/// <summary>
		/// unmodifiableの代わりによう
		/// </summary>
		[Serializable]
		class LinkbaseListWrapper : XBRLDocumentList
		{
			/// <summary>
			/// Same filtered view as XMLSchemaListWrapper, but for the linkbases of one link type,
			/// tested with isReferencedByLinkbaseRef for m_linkType.
			/// </summary>
			private TaxonomySet m_taxonomySet;
			private LinkType m_linkType;
			private XBRLDocumentList m_priLinkbaseList;

			public LinkbaseListWrapper(TaxonomySet taxonomySet, LinkType linkType, XBRLDocumentList priLinkbaseList)
			{
				m_taxonomySet = taxonomySet;
				m_linkType = linkType;
				m_priLinkbaseList = priLinkbaseList;
			}

			public XBRLDocument get(int index)
			{
				// Counts only accepted linkbases, so the index refers to the filtered order, not
				// to positions in the primary list.
				int cnt = 0;
				for (int i = 0, iend = m_priLinkbaseList.size(); i < iend; i++) {
					Linkbase priLinkbase = (Linkbase) m_priLinkbaseList.get(i);
					if (m_taxonomySet.isReferencedByLinkbaseRef(m_linkType, priLinkbase)) {
						if (cnt++ == index) {
							return priLinkbase;
						}
					}
				}
				throw new System.ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
			}

			public int size()
			{
				int cnt = 0;
				for (int i = 0, iend = m_priLinkbaseList.size(); i < iend; i++) {
					Linkbase priLinkbase = (Linkbase) m_priLinkbaseList.get(i);
					if (m_taxonomySet.isReferencedByLinkbaseRef(m_linkType, priLinkbase)) {
						cnt++;
					}
				}
				return cnt;
			}

			public bool contains(XBRLDocument ld)
			{
				// A linkbase must be in this type's primary list and be referenced for this link
				// type.
				return m_priLinkbaseList.contains(ld) && m_taxonomySet.isReferencedByLinkbaseRef(m_linkType, (Linkbase) ld);
			}
		}

		#endregion




	}
}
