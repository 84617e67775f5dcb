/*
 * Builds an index of root relation links for one link type of a taxonomy set, then answers lookups
 * from it. The constructor does all of the building. extractRootRelationLinks walks every root
 * link depth-first. For each visited link it stores the child models that pass the filter. For
 * each xlink role and arcrole pair it records the links where a chain of arcs with that pair
 * begins. getRootRelationLinks reads that index, getLinkModels iterates the stored child models,
 * and XLinkRoles lists the roles found. Nothing rebuilds the index after construction.
 */
namespace Pelvitia.XML.XBRL.Dimension.Util
{
	using System;
	using System.Collections;
	using System.Globalization;
	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Impl;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;


	public class RelationLinkCache
	{

		/// <summary>
		/// Shared empty result for unknown roles, arcroles or link types, so callers get an empty
		/// list rather than null.
		/// </summary>
		private static readonly LinkList EMPTY_LINK_LIST = new EmptyLinkList();
		private LinkType linkType;
		private RelationLinkFilter filter;
		private TaxonomySet taxonomySet;

		/// <summary>
		/// Distinct xlink roles that own at least one root arc, sorted ordinally once extraction
		/// ends.
		/// </summary>
		private IList xlinkRoles;

		/// <summary>
		/// Maps an xlink role to its ArcroleRootRelationLinksMap; an entry exists only after a root
		/// link was added for that role.
		/// </summary>
		private IDictionary xlinkRoleMap;
		/// <summary>
		/// Maps each relation link reached during extraction to its child models after the filter;
		/// links never reached have no entry.
		/// </summary>
		private IDictionary relationLinkChildModelsMap;
		private IComparer comparer;
		/// <summary>
		/// Returns a fresh array copy on every read, so callers cannot reorder the cached list.
		/// </summary>
		public virtual string[] XLinkRoles
		{
			get
			{
				string[] result = new string[xlinkRoles.Count];
				xlinkRoles.CopyTo(result, 0);
				return result;
			}
		}
		public RelationLinkCache(TaxonomySet taxSet, LinkType linkType, RelationLinkFilter filter)
		{

			taxonomySet = taxSet;
			this.linkType = linkType;
			this.filter = filter;
			xlinkRoles = new ArrayList();
			xlinkRoleMap = new Hashtable();
			relationLinkChildModelsMap = new Hashtable();
			comparer = new IComparerImpl();
			// Extraction clears and fills the collections above, so it must run after they are
			// created.
			extractRootRelationLinks();
		}

		/// <summary>
		/// Throws NullReferenceException if either argument is null. Otherwise returns the links
		/// stored for the pair, ordered by anchor namespace and name, or the shared empty list.
		/// </summary>
		public virtual LinkList getRootRelationLinks(string xlinkRole, string arcrole)
		{
		if (xlinkRole == null || arcrole == null)
		{
			throw new System.NullReferenceException();
		}
		ArcroleRootRelationLinksMap @base = getArcroleRootRelationLinksMap(xlinkRole, false);
		if (@base == null)
		{
			return EMPTY_LINK_LIST;
		}
		LinkList link = @base.getRootRelationLinks(arcrole);
		if (link == null)
		{
			return EMPTY_LINK_LIST;
		}
		return link;
		}

		/// <summary>
		/// Only the link is used as the lookup key; xlinkRole and arcrole narrow the iteration, and
		/// null in either matches every value. A link not reached during extraction yields an
		/// iterator with no elements.
		/// </summary>
		public LinkModelIterator getLinkModels(RelationLink link, string xlinkRole, string arcrole)
		{
		LinkModelList models = (LinkModelList) relationLinkChildModelsMap[link];
		if (models == null)
		{
			return new NullLinkModelIterator();
		}
		return new LinkModelIteratorImpl(models, xlinkRole, arcrole);
		}

		private void extractRootRelationLinks()
		{
		xlinkRoles.Clear();
		xlinkRoleMap.Clear();
		relationLinkChildModelsMap.Clear();
		LinkList rootLinks = getRootRelationLinks(taxonomySet, linkType);
		// Shared across all root links, so a link reachable from several roots is expanded only
		// once.
		HashSetSupport processedRelationLinks = new HashSetSupport();
		for (int i = 0, size = rootLinks.size(); i < size; i++)
		{
			RelationLink link = (RelationLink)rootLinks.get(i);
			extractRootRelationLinksSub(link, null, null, processedRelationLinks);
		}
		CollectionsManager.Sort(xlinkRoles, comparer);
		}

		/// <summary>
		/// Visits one link, where curXLinkRole and curArcrole are the pair of the arc that led
		/// here, or null at a root. A child arc marks this link as a root for its pair when the
		/// pair differs from the incoming one and no filtered parent arc of this link has the same
		/// pair. Example: parent arc (R, A) leads into L, and L has a child arc (R, B). Because (R,
		/// B) differs from (R, A), L becomes a root for R and B if no parent arc has (R, B).
		/// </summary>
		private void extractRootRelationLinksSub(RelationLink link, string curXLinkRole, string curArcrole, HashSetSupport processedRelationLinks)
		{
		// A link is expanded only the first time it is reached, so its child arcs are judged
		// against the pair of the first arc that reached it; this also stops cycles.
		if (processedRelationLinks.Contains(link))
		{
			return;
		}
		processedRelationLinks.Add(link);
		LinkModelList allModels = link.getChildModels(RelationLink_Fields.FILTER_DO_NOTHING, null, null);
		LinkModelList filteredModels = (filter != null) ? filter.filter(allModels, null, null) : allModels;
		relationLinkChildModelsMap[link] = filteredModels;
		HashSetSupport filteredLinkInformations;
		// When the filter removed nothing, the set stays null and every model counts as passing.
		if (allModels.size() == filteredModels.size())
		{
			filteredLinkInformations = null;
		}
		else
		{
			filteredLinkInformations = new HashSetSupport(filteredModels.size());
			for (int i = 0, size = filteredModels.size(); i < size; i++)
			{
				filteredLinkInformations.Add(filteredModels.get(i).LinkInformation);
			}
		}
		// Parent models are fetched only when there is a child arc to check; with no children
		// parentModels stays null, but containsLinkInformation is then never called.
		LinkModelList parentModels = null;
		if (allModels.size() > 0)
		{
			parentModels = link.getParentModels(filter, null, null);
		}
		for (int i = 0, size = allModels.size(); i < size; i++)
		{
			RelationLinkModel model = (RelationLinkModel) allModels.get(i);
			RelationLink childLink = model.ChildRelationLink;
			LinkInformation li = model.LinkInformation;
			string xlinkRole = li.Arc.OwnerXLinkDecl.Role;
			string arcrole = li.Arc.Arcrole;
			if (filteredLinkInformations == null || filteredLinkInformations.Contains(li))
			{
				// An arc with the same role and arcrole as the incoming arc continues an existing
				// chain, so this link is not a root for that pair.
				if (!(stringEquals(xlinkRole, curXLinkRole) && stringEquals(arcrole, curArcrole)))
				{
					if (!containsLinkInformation(parentModels, xlinkRole, arcrole))
					{
						if (!xlinkRoles.Contains(xlinkRole))
						{
							xlinkRoles.Add(xlinkRole);
						}
						ArcroleRootRelationLinksMap map = getArcroleRootRelationLinksMap(xlinkRole, true);
						map.addRootRelationLink(arcrole, link);
					}
				}
				extractRootRelationLinksSub(childLink, xlinkRole, arcrole, processedRelationLinks);
			}
			else
			{
				// An arc rejected by the filter breaks any chain, so the child is entered with no
				// incoming pair and may become a root itself.
				extractRootRelationLinksSub(childLink, null, null, processedRelationLinks);
			}
		}
		}

		/// <summary>
		/// With autoCreate false this returns null for an unknown role; with true it creates and
		/// stores an empty map.
		/// </summary>
		private ArcroleRootRelationLinksMap getArcroleRootRelationLinksMap(string xlinkRole, bool autoCreate)
		{
		ArcroleRootRelationLinksMap map = (ArcroleRootRelationLinksMap)xlinkRoleMap[xlinkRole];
		if (autoCreate && map == null)
		{
			map = new ArcroleRootRelationLinksMap();
			xlinkRoleMap[xlinkRole] = map;
		}
		return map;
		}

		private LinkList getRootRelationLinks(TaxonomySet taxSet, LinkType linkType)
		{
			switch (linkType)
			{
			case LinkType.LINK_TYPE_PRESENTATION:
				{
					return taxSet.RootPresentationLinks;
				}
			case LinkType.LINK_TYPE_DEFINITION:
				{
					return taxSet.RootDefinitionLinks;
				}
			case LinkType.LINK_TYPE_CALCULATION:
				{
					return taxSet.RootCalculationLinks;
				}
			// Any other link type yields the shared empty list, so no roles are extracted.
			default:
				{

					return EMPTY_LINK_LIST;
				}
			}
		}

		/// <summary>
		/// Null-tolerant equality: two nulls are equal, and null never equals a non-null string.
		/// </summary>
		private bool stringEquals(string a, string b)
		{
	return (a == b) || ((a != null) && a.Equals(b));
		}

		/// <summary>
		/// Reports whether any model's arc has exactly this role and arcrole. Equals is called on
		/// the arguments, so they must be non-null.
		/// </summary>
		private bool containsLinkInformation(LinkModelList models, string xlinkRole, string arcrole)
		{
		for (int i = 0, size = models.size(); i < size; ++i)
		{
			LinkModel model = models.get(i);
			LinkInformation li = model.LinkInformation;
			if (xlinkRole.Equals(li.Arc.OwnerXLinkDecl.Role) && arcrole.Equals(li.Arc.Arcrole))
			{
				return true;
			}
		}
		return false;
		}

	internal class EmptyLinkList : LinkList
	{

	public virtual Link get(int arg0)
	{
		return null;
	}

	public virtual int size()
	{
		return 0;
	}

	public virtual bool contains(Link arg0)
	{
		return false;
	}
	}

	/// <summary>
	/// Orders strings by ordinal character code; any non-string argument is treated as null.
	/// </summary>
	internal class IComparerImpl : IComparer
	{

		private CompareInfo compareInfo;

	public IComparerImpl()
	{
		compareInfo = CultureInfo.InvariantCulture.CompareInfo;
	}

	public int Compare(object a, object b)
	{
		return compareInfo.Compare(a as string, b as string, CompareOptions.Ordinal);
	}

	}

	/// <summary>
	/// Per-role index from arcrole to an ordered list of distinct root links. The inner Hashtable
	/// is created on the first add, and every stored instance has been filled immediately after
	/// creation.
	/// </summary>
	private class ArcroleRootRelationLinksMap
	{

		private IDictionary map;
		private CompareInfo compareInfo = CultureInfo.InvariantCulture.CompareInfo;
		public virtual void addRootRelationLink(string arcrole, RelationLink link)
		{
		if (map == null)
		{
			map = new Hashtable();
		}
		LinkListImpl list = (LinkListImpl) map[arcrole];
		if (list == null)
		{
			list = new LinkListImpl();
			map[arcrole] = list;
		}
		// A link already listed for this arcrole is not added twice.
		if (!list.contains(link))
		{
			addRootLink(list, link);
		}
		}

		/// <summary>
		/// Returns null for an arcrole with no entry; the caller turns that into the empty list.
		/// </summary>
		public virtual LinkList getRootRelationLinks(string arcrole)
		{
		return (LinkList) map[arcrole];
		}
		/// <summary>
		/// Insertion sort by a namespace-and-name key: the link goes before the first entry whose
		/// key is greater, or at the end. Example: with keys "a x" and "b y", inserting "a z"
		/// compares greater than "a x" and less than "b y", so it lands at index 1. Equal keys go
		/// after the existing ones.
		/// </summary>
		private void addRootLink(LinkListImpl list, RelationLink link)
		{
		string linkString = relationLinkToString(link);
		for (int i = 0, size = list.size(); i < size; ++i)
		{
			RelationLink link2 = (RelationLink) list.get(i);
			string link2String = relationLinkToString(link2);
			if (compareStrings(linkString, link2String) < 0)
			{
				list.add(i, link);
				return;
			}
		}
		list.add(link);
		}

		/// <summary>
		/// The cast throws unless the anchor is an ElementDecl. The key is the schema target
		/// namespace, a space, then the element name.
		/// </summary>
		private string relationLinkToString(RelationLink link)
		{
		ElementDecl anchor = (ElementDecl) link.Anchor;
		string tns = anchor.OwnerXMLSchema.TargetNamespace;
		return tns + " " + anchor.Name;
		}

		private int compareStrings(string a, string b)
		{
		return compareInfo.Compare(a, b, CompareOptions.Ordinal);
		}
	}

	/// <summary>
	/// Lazy filtering iterator over one link's child models. index points at the next matching
	/// model, or is -1 once exhausted. prepared records that index already points at a match, so
	/// repeated hasNext calls do not skip ahead.
	/// </summary>
	private class LinkModelIteratorImpl : LinkModelIterator
	{

		private LinkModelList models;
		private string xlinkRole;
		private string arcrole;

		private int index;
		private bool prepared;

		public LinkModelIteratorImpl(LinkModelList models, string xlinkRole, string arcrole)
		{
		this.models = models;
		this.xlinkRole = xlinkRole;
		this.arcrole = arcrole;
		prepared = false;
		index = 0;
		}

		public bool hasNext()
		{
		if (!prepared)
		{
			prepareNext();
		}
		return index >= 0;
		}

		/// <summary>
		/// Throws when nothing remains; otherwise returns the matched model and steps past it, so
		/// the next call scans again.
		/// </summary>
		public LinkModel next()
		{
		if (!prepared)
		{
			prepareNext();
		}
		if (index < 0)
		{
			throw new Exception("No such element");
		}
		LinkModel model = models.get(index);
		prepared = false;
		index++;
		return model;
		}

		/// <summary>
		/// Scans forward from index to the first model whose arc matches the requested role and
		/// arcrole. Example with roles [R1, R2, R1] and filter R1: the first scan stops at 0. After
		/// next, the scan skips 1 and stops at 2. After that, index 3 reaches size and becomes -1.
		/// </summary>
		private void prepareNext()
		{
		prepared = true;
		if (index < 0)
		{
			return;
		}
		prepared = true;
		for (int size = models.size(); index < size; ++index)
		{
			LinkModel model = models.get(index);
			string xlinkRole = model.LinkInformation.Arc.OwnerXLinkDecl.Role;
			string arcrole = model.LinkInformation.Arc.Arcrole;
			if ((string.ReferenceEquals(this.xlinkRole, null) || this.xlinkRole.Equals(xlinkRole)) && (this.arcrole == null || this.arcrole.Equals(arcrole)))
			{
				break;
			}
		}
		if (index >= models.size())
		{
			index = -1;
		}
		}
	}

	/// <summary>
	/// Used for links with no stored child models; next returns null instead of throwing.
	/// </summary>
	private class NullLinkModelIterator : LinkModelIterator
	{

	public bool hasNext()
	{
		return false;
	}

	public LinkModel next()
	{
		return null;
	}
	}
	}

}
