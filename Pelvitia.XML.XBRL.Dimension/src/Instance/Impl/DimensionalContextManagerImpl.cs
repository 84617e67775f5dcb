/*
 * Builds and caches a dimensional view of each context in an XBRL instance by splitting the
 * children of its segment and scenario into explicit-member, typed-member or plain sub-elements,
 * resolved against a dimensional taxonomy. The constructor calls update, which clears the cache
 * and the ordered list and refills both from instance.Contexts through getDimensionalContext. That
 * lookup parses without validation, so malformed dimensional markup becomes plain sub-elements
 * rather than an error. validateDimensionalContext takes the same parsing path with validation on,
 * so the dimension exceptions reach the caller. The add, insert and remove methods keep the
 * ordered list and the Context-keyed map in step, and the filter queries copy matching entries
 * into a new list.
 */
using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.Util.XWand;
using Pelvitia.XML.XBRL.Util.XML;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.Dimension.Util;

namespace Pelvitia.XML.XBRL.Dimension.Instance.Impl
{
	public class DimensionalContextManagerImpl
	{
		/// <summary>
		/// A single static empty list is returned for every missing entity, segment, scenario or
		/// fragment, so it is shared by all contexts and all managers and must never be added to.
		/// </summary>
		private static readonly ContextSubElementList EMPTY_LIST = new ContextSubElementListImpl();
		private DimensionalContextListImpl dimensionContexts;
		/// <summary>
		/// Cache keyed by the Context object itself; getDimensionalContext fills it on a miss, and
		/// the add, insert and remove methods keep it matching dimensionContexts.
		/// </summary>
		private IDictionary dimensionContextMap;
		private DimensionalTaxonomy templateTaxonomy;
		private Pelvitia.XML.XBRL.XWand.Instance.Instance instance;
		/// <summary>
		/// Scratch segment created once from the instance; each typed member value is assigned into
		/// its SegmentElements only so the instance can reject it, and every assignment overwrites
		/// the previous one.
		/// </summary>
		private Segment segmentForValidation;
		
		public DimensionalContextManagerImpl(DimensionalTaxonomy tempTax, Pelvitia.XML.XBRL.XWand.Instance.Instance instance)
		{
			this.dimensionContextMap = new Hashtable();
			this.templateTaxonomy = tempTax;
			this.instance = instance;
			this.dimensionContexts = new DimensionalContextListImpl();
			this.segmentForValidation = instance.createSegment();
			// Must come last, because update reads the map, the list and the instance set just
			// above.
			this.update();
		}
		
		public DimensionalContextManagerImpl(DimensionalInstance dimInstance) : this(dimInstance.DimensionalTaxonomy, dimInstance.Instance)
		{
		}
		
		/// <summary>
		/// Cache first; on a miss the context is parsed without validation and stored, so later
		/// calls return the same object until update clears the map. Hashtable's indexer yields
		/// null for an absent key, which is what the null test relies on.
		/// </summary>
		public virtual DimensionalContext getDimensionalContext(Context c)
		{
			try
			{
				DimensionalContext dimCntxt = (DimensionalContext) dimensionContextMap[c];
				if (dimCntxt != null)
					return dimCntxt;
				dimCntxt = getDimensionalContextInternal(c, false);
				dimensionContextMap[c] = dimCntxt;
				return dimCntxt;
			}
			catch (XBRLDimensionException)
			{
				// Nothing is cached on this path, so the next call parses the context again.
				return null;
			}
		}
		
		/// <summary>
		/// Checks whether the instance context <code>c</code> is a valid dimensional context or not.
		/// </summary>
		/// <param name="c">an instance context</param>
		/// <throws>  XBRLDimensionException If the context is invalid dimensional context. </throws>
		public virtual void  validateDimensionalContext(Context c)
		{
			// The result is discarded and the cache is not touched; only the exception thrown for
			// an invalid context matters.
			DimensionalContext dc = getDimensionalContextInternal(c, true);
		}
		
		/// <summary>
		/// Collects the segment list first and the scenario list second; a missing entity, segment
		/// or scenario each give EMPTY_LIST. When validate is false no check here throws, since
		/// createContextIncludedElement already turned dimension errors into plain sub-elements.
		/// </summary>
		private DimensionalContext getDimensionalContextInternal(Context c, bool validate)
		{
			ContextSubElementList segmentElems, scenarioElems;
			ContextEntity contextEntity = c.Entity;
			if (contextEntity == null)
			{
				segmentElems = EMPTY_LIST;
			}
			else
			{
				Segment segment = contextEntity.Segment;
				if (segment == null)
				{
					segmentElems = EMPTY_LIST;
				}
				else
				{
					XmlDocumentFragment segmentFrag = segment.SegmentElements;
					segmentElems = getContextIncludedElementList(c, segmentFrag, validate);
				}
			}
			Scenario scenario = c.Scenario;
			if (scenario == null)
			{
				scenarioElems = EMPTY_LIST;
			}
			else
			{
				XmlDocumentFragment scenarioFrag = scenario.ScenarioElements;
				scenarioElems = getContextIncludedElementList(c, scenarioFrag, validate);
			}
			if (validate)
			{
				// check duplication about different dimension
				Pelvitia.XML.XBRL.Support.SetSupport dimSet = new Pelvitia.XML.XBRL.Support.HashSetSupport();		
				// The dimSet filled here is not reset before the scenario loop, so a dimension is
				// rejected if it appears twice anywhere in the context. For example, dimension D
				// in the segment and again in the scenario throws on the scenario hit.
				for (int i = 0, size = segmentElems.size(); i < size; i++)
				{
					ContextSubElement element = segmentElems.get(i);
					if (element is DomainMemberElement)
					{
						DomainMemberElement mem = (DomainMemberElement) element;
						ElementDecl dimension = mem.DimensionItemDecl;
						if (dimSet.Contains(dimension))
						{
							throw new XBRLDimensionException(XBRLDimensionException.IC_ELEMENTS_OF_SAME_DIMENSION, new System.String[]{c.Id}, c, element.Element);
						}
						dimSet.Add(dimension);
					}
					
					// explicitMember is default value error process
					if (element.Type == ContextSubElementType.EXPLICIT_MEMBER)
					{
						ExplicitMemberElement exMemElem = (ExplicitMemberElement) element;
						if (checkDefaultValueUsed(exMemElem))
						{
							throw new XBRLDimensionException(XBRLDimensionException.IC_DEFAULT_VALUE_USED, new System.String[]{c.Id}, c, element.Element);
						}
					}
				}
				// Repeats the segment checks on the scenario children with the same dimSet.
				for (int i = 0, size = scenarioElems.size(); i < size; i++)
				{
					ContextSubElement element = scenarioElems.get(i);
					if (element is DomainMemberElement)
					{
						DomainMemberElement mem = (DomainMemberElement) element;
						ElementDecl dimension = mem.DimensionItemDecl;
						if (dimSet.Contains(dimension))
						{
							throw new XBRLDimensionException(XBRLDimensionException.IC_ELEMENTS_OF_SAME_DIMENSION, new System.String[]{c.Id}, c, element.Element);
						}
						dimSet.Add(dimension);
					}
            
					// explicitMember is default value error process
					if (element.Type == ContextSubElementType.EXPLICIT_MEMBER)
					{
						ExplicitMemberElement exMemElem = (ExplicitMemberElement) element;
						if (checkDefaultValueUsed(exMemElem))
						{
							throw new XBRLDimensionException(XBRLDimensionException.IC_DEFAULT_VALUE_USED, new System.String[]{c.Id}, c, element.Element);
						}
					}
				}
			}
			return new DimensionalContextImpl(c, segmentElems, scenarioElems);
		}

		/*
		 * Returns true if the domain member of the explicit member element
		 * is the default member of its dimension.
		 */
		private bool checkDefaultValueUsed(ExplicitMemberElement exMem)
		{
			// Compares declarations by reference. A dimension without a default member gives null,
			// so the method returns false.
			ElementDecl dim = exMem.DimensionItemDecl;
			ElementDecl memb = exMem.DomainMemberDecl;
			DimensionItemSet items = templateTaxonomy.DimensionItemSet;
			ElementDecl defMemb = items.getDefaultDomainMemberDecl(dim);
			// Default value
			if (defMemb != null && defMemb == memb)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Rebuilds from scratch in the order of instance.Contexts; any entries added or removed
		/// through this class since the last rebuild are discarded.
		/// </summary>
		public virtual void  update()
		{
			dimensionContextMap.Clear();
			dimensionContexts.clear();
			ContextList contexts = instance.Contexts;
			for (int i = 0, size = contexts.size(); i < size; i++)
			{
				Context c = contexts.get(i);
				DimensionalContext dimcontext = getDimensionalContext(c);
				dimensionContexts.add(dimcontext);
			}
		}
		
		/// <summary>
		/// A null fragment gives EMPTY_LIST. Text, comment and other non-element children are
		/// skipped, and element order is preserved.
		/// </summary>
		private ContextSubElementList getContextIncludedElementList(Context c, XmlDocumentFragment frag, bool validate)
		{
			if (frag == null)
			{
				return EMPTY_LIST;
			}
			ContextSubElementListImpl list = new ContextSubElementListImpl();
			XmlNodeList nlist = frag.ChildNodes;
			for (int i = 0, size = nlist.Count; i < size; i++)
			{
				XmlNode node = nlist.Item(i);
				if (node.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				XmlElement elem = (XmlElement) node;
				ContextSubElement subElem = createContextIncludedElement(c, elem, validate);
				list.add(subElem);
			}
			
			return list;
		}
		
		/// <summary>
		/// Tests explicit first, then typed, and falls back to a plain sub-element otherwise. Every
		/// dimension error raised inside the try, including those from the QName and dimension
		/// lookups, is rethrown only when validating; otherwise the element is kept as a plain
		/// sub-element.
		/// </summary>
		private ContextSubElement createContextIncludedElement(Context c, XmlElement e, bool validate)
		{
			try
			{
				if (DimensionalTaxonomyUtils.isExplicitDimensionElement(e))
				{
					// The text content of an explicit member is the QName of its domain member,
					// resolved against the namespace declarations in scope at the element.
					System.String qname = XMLUtils.getElementContent(e);
					ElementDecl elemDecl = getElementDeclByQName(e, qname);
					if (elemDecl == null)
					{
						throw new XBRLDimensionException(XBRLDimensionException.IC_UNDEFINED_DOMAIN_MEMBER, new System.String[]{c.Id, qname}, c, e);
					}
					DimensionItem dimItem = getDimensionItem(e);
					// An explicit member must point at a known dimension that is not typed.
					if (dimItem == null || dimItem.Type == DimensionItemType.TYPED)
					{
						throw new XBRLDimensionException(XBRLDimensionException.XBRLDIE_EXPLICIT_MEMBER_NOT_EXPLICIT_DIMENSION_ERROR, new System.String[]{c.Id}, c, e);
					}
					return new ExplicitMemberElementImpl(dimItem.ElementDecl, elemDecl, e);
				}
				else if (DimensionalTaxonomyUtils.isTypedDimensionElement(e))
				{
					DimensionItem dimItem = getDimensionItem(e);
					XmlDocument ownerDoc = e.OwnerDocument;
					// This check is what makes the cast to TypedDimensionItem below valid.
					if (dimItem == null || dimItem.Type == DimensionItemType.EXPLICIT)
					{
						throw new XBRLDimensionException(XBRLDimensionException.XBRLDIE_TYPED_MEMBER_NOT_TYPED_DIMENSION, new System.String[]{c.Id}, c, e);
					}
					TypedDimensionItem typedDimItem = (TypedDimensionItem) dimItem;
					TaxonomySet taxoSet = dimItem.ElementDecl.OwnerXMLSchema.OwnerTaxonomySet;
					
                // Requires exactly one element child. It must have a declaration in the
                // dimension's taxonomy set and must match the domain element's namespace and local
                // name. Non-element children are ignored.
                XmlNodeList childList = e.ChildNodes;
                bool findDomain = false;
                // The expected namespace is the target namespace of the including schema of the
                // domain element's declaration.
                string validElementNamespace = typedDimItem.DomainElementDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
                string validElementName = typedDimItem.DomainElementDecl.Name;
                for (int i = 0, num = childList.Count; i < num; i++)
                {
                    XmlNode node = childList.Item(i);
                    if (node.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    XmlElement typedMemberValue = (XmlElement)node;
                    if (XWandUtils.getElementDecl(taxoSet, typedMemberValue.NamespaceURI
                        , typedMemberValue.LocalName) == null)
                    {
                        // Rule 2.3.2 (Xbrl Instance Validation --Version 2.1 Recommendation Draft for Public Review, 2007-03-02)
                        // If the dimensional element has children element (other than the explicitMember or typedMember)
                        // If its namespace does not match that of the typed dimension, or the element name does not match the information provided by dimensionItem/domain attribute
                        throw new XBRLDimensionException(XBRLDimensionException.IL_UNKNOWN,new String[]{"No element declaration found : element = {" + typedMemberValue.NamespaceURI +"}:" + typedMemberValue.LocalName}, null);
                    }
                    if (!validElementNamespace.Equals(typedMemberValue.NamespaceURI) ||
                        !validElementName.Equals(typedMemberValue.LocalName))
                    {
                        throw new XBRLDimensionException(XBRLDimensionException.IC_INVALIDVALUE_TYPEDMEMBER, new System.String[] { c.Id, typedMemberValue.Name }, c, typedMemberValue);
                    }
                    // Set on the first valid child, so a second element child that passes the
                    // checks above throws.
                    if (findDomain)
                    {
                        throw new XBRLDimensionException(XBRLDimensionException.IL_UNKNOWN, new System.String[] { "{http://xbrl.org/2006/xbrldi}:typedMember" }, null);
                    }
                    findDomain = true;
                    // The value is copied into a new fragment of the same document and assigned to
                    // the scratch segment; an XBRLDataException from that assignment is rethrown
                    // as a dimension exception.
                    XmlDocumentFragment df = ownerDoc.CreateDocumentFragment();
                    df.AppendChild(ownerDoc.ImportNode(typedMemberValue, true));
                    try
                    {
                        segmentForValidation.SegmentElements = df;
                    }
                    catch (Pelvitia.XML.XBRL.XWand.Common.XBRLDataException xde)
                    {
                        throw new XBRLDimensionException(XBRLDimensionException.IL_UNKNOWN, new String[] { xde.Message}, null);
                    }
                }
                // Reached when the typed member had no element child at all.
                if (!findDomain)
                {
                    throw new XBRLDimensionException(XBRLDimensionException.IL_UNKNOWN, new String[] { "{http://xbrl.org/2006/xbrldi}:typedMember" }, null);
                }
                return new TypedMemberElementImpl(dimItem.ElementDecl, e);
				}
				else
				{
					return new ContextSubElementImpl(e);
				}
			}
			catch (XBRLDimensionException de)
			{
				if (validate)
				{
					throw de;
				}
				return new ContextSubElementImpl(e);
			}
		}
		
		/// <summary>
		/// Trims the text, checks the QName syntax and splits at the first colon. For example,
		/// "ex:Member" gives prefix "ex" and local name "Member", and "Member" gives prefix "" and
		/// local name "Member". The prefix is resolved from the element's ancestors first and then
		/// from the instance. The method returns null when no declaration exists and leaves that
		/// case to the caller.
		/// </summary>
		private ElementDecl getElementDeclByQName(XmlElement e, System.String qname)
		{
			if (qname != null)
			{
				qname = qname.Trim();
			}
			if (!XMLStringCheckUtils.isQName(qname))
			{
				throw new XBRLDimensionException(XBRLDimensionException.IL_UNKNOWN, new System.String[]{"Invalid QName : '" + qname + "'"}, new Object[]{ e });
			}
			int index = qname.IndexOf(':');
			System.String prefix = "";
			System.String lname;
			if (index == - 1)
			{
				lname = qname;
			}
			else
			{
				prefix = qname.Substring(0, index);
				lname = qname.Substring(index + 1);
			}
			System.String namespaceURI = getNamespaceURI(e, prefix);
			if (namespaceURI == null)
			{
				namespaceURI = XWandUtils.getNamespaceURI(instance, prefix);
			}
			if (namespaceURI == null)
			{
				// Both lookups failed, so the prefix is unbound.
				throw new XBRLDimensionException(XBRLDimensionException.IL_UNKNOWN, new System.String[]{"Undefined prefix : '" + prefix + "'"}, new Object[]{ e });
			}
			return XWandUtils.getElementDecl(instance.TaxonomySet, namespaceURI, lname);
		}
		
		/// <summary>
		/// Resolves the dimension attribute to a declaration, searches the hypercube relationships
		/// first and then the taxonomy's dimension item set, and returns the first item whose
		/// declaration is the same object. It returns null when the declaration or the item is not
		/// found.
		/// </summary>
		private DimensionItem getDimensionItem(XmlElement e)
		{
			ElementDecl eldecl = getElementDeclByQName(e, e.GetAttribute("dimension", ""));
			if (eldecl == null)
			{
				return null;
			}
			HypercubeSet hypercubes = templateTaxonomy.HypercubeSet;
			HypercubeList hlist = hypercubes.Hypercubes;
			for (int i = 0, size = hlist.size(); i < size; i++)
			{
				Hypercube hypercube = hlist.get(i);
				HypercubeDimensionRelationshipList hdlist = hypercube.HypercubeDimensionRelationships;
				for (int j = 0, num = hdlist.size(); j < num; j++)
				{
					HypercubeDimensionRelationship hd = hdlist.get(j);
					if (hd.DimensionItem.ElementDecl == eldecl)
					{
						return hd.DimensionItem;
					}
				}
			}
			DimensionItemSet disets = templateTaxonomy.DimensionItemSet;
			DimensionItemList ditems = disets.DimensionItems;
			for (int i = 0, size = ditems.size(); i < size; i++)
			{
				DimensionItem ditem = ditems.get(i);
				if (ditem.ElementDecl == eldecl)
				{
					return ditem;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns all the dimensional contexts.
		/// </summary>
		/// <returns>The dimensional contexts</returns>	
		public virtual DimensionalContextList getDimensionalContexts()
		{
			return this.dimensionContexts;
		}
		
		/// <summary>
		/// Reads the literal xmlns or xmlns:prefix attribute and climbs to the parent when it is
		/// empty. GetAttribute returns "" when the attribute is absent, so an explicitly empty
		/// declaration is treated the same as a missing one. The climb stops with null at the first
		/// parent that is not an element, such as a document fragment.
		/// </summary>
		private System.String getNamespaceURI(XmlElement elem, System.String prefix)
		{
			System.String namespaceURI;
			if (prefix == null || "".Equals(prefix))
			{
				namespaceURI = elem.GetAttribute("xmlns");
			}
			else
			{
				namespaceURI = elem.GetAttribute("xmlns:" + prefix);
			}
			if ("".Equals(namespaceURI))
			{
				XmlNode parent = elem.ParentNode;
				if (parent.NodeType != XmlNodeType.Element)
				{
					return null;
				}
				return getNamespaceURI((XmlElement) parent, prefix);
			}
			else
				return namespaceURI;
		}
		
		/// <summary>
		/// A null filter accepts every context. A new list is built on each call, in the stored
		/// order.
		/// </summary>
		public virtual DimensionalContextList getDimensionalContexts(DimensionalContextFilter filter)
		{
			DimensionalContextListImpl list = new DimensionalContextListImpl();
			DimensionalContextList contexts = getDimensionalContexts();
			for (int i = 0, size = contexts.size(); i < size; i++)
			{
				DimensionalContext dc = contexts.get(i);
				if (filter != null && !filter.accept(dc))
				{
					continue;
				}
				list.add(dc);
			}
			
			return list;
		}
		
		/// <summary>
		/// Passing a null member makes the filter match any context that uses the dimension,
		/// whatever its member.
		/// </summary>
		public virtual DimensionalContextList getDimensionalContexts(ElementDecl dimItemDecl)
		{
			return getDimensionalContexts(dimItemDecl, null);
		}
		
		public virtual DimensionalContextList getDimensionalContexts(ElementDecl dimItemDecl, ElementDecl memberDecl)
		{
			return getDimensionalContexts(
                new DomainMemberDimensionalContextFilter(dimItemDecl, memberDecl));
		}
		
		/// <summary>
		/// The lookup may parse and cache dc.Context first if it was not yet cached. Any earlier
		/// entry for that context is removed, the new one is appended at the end and the map is
		/// repointed to it.
		/// </summary>
		public virtual void  addDimensionContext(DimensionalContext dc)
		{
			DimensionalContext oldContext = getDimensionalContext(dc.Context);
			if (oldContext != null)
			{
				dimensionContexts.remove(oldContext);
			}
			dimensionContexts.add(dc);
			dimensionContextMap[dc.Context] = dc;
		}
		
		/// <summary>
		/// The old entry is removed before ref is looked up, so the index is taken from the list
		/// without it; if ref was that old entry, the lookup fails and throws after the removal.
		/// Otherwise dc is placed at ref's index and the map is updated.
		/// </summary>
		public virtual void  insertDimensionalContext(DimensionalContext dc, DimensionalContext ref_Renamed)
		{
			DimensionalContext oldContext = getDimensionalContext(dc.Context);
			if (oldContext != null)
			{
				dimensionContexts.remove(oldContext);
			}
			
			int index = dimensionContexts.indexOf(ref_Renamed);
			if (index == - 1)
			{
				throw new XBRLDimensionDataException("ReferedInformationNotFound");
			}
			dimensionContexts.add(index, dc);
			dimensionContextMap[dc.Context] = dc;
		}
		
		/// <summary>
		/// The map entry is dropped only when dc was actually in the list, so a stale or foreign
		/// object leaves the cache alone.
		/// </summary>
		public virtual bool removeDimensionalContext(DimensionalContext dc)
		{
			bool removed = dimensionContexts.remove(dc);
			if (removed)
			{
				dimensionContextMap.Remove(dc.Context);
			}
			return removed;
		}
		/// <summary>
		/// Matches on the dimension alone when memberDecl is null, and otherwise on the dimension
		/// together with the given domain member.
		/// </summary>
		private class DomainMemberDimensionalContextFilter : DimensionalContextFilter
		{
            private ElementDecl dimItemDecl;
            private ElementDecl memberDecl;

            internal DomainMemberDimensionalContextFilter(ElementDecl dimItemDecl, ElementDecl memberDecl)
            {
                this.dimItemDecl = dimItemDecl;
                this.memberDecl = memberDecl;
            }

            public virtual bool accept(DimensionalContext dc)
            {
                if (memberDecl == null)
                {
                    return dc.containsDimensionItemDecl(dimItemDecl);
                }
                else
                {
                    return dc.containsDomainMemberDecl(dimItemDecl, memberDecl);				
                }
            }
		}
	}
}
