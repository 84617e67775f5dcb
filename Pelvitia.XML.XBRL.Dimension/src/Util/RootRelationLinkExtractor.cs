/*
 * Finds the relation links where a chain of arcs with a given xlink role and arcrole starts, for
 * one link type of a taxonomy set. All the work happens in the constructor. The walk tracks
 * visited arcs rather than visited links, so a link reached through several arcs is entered each
 * time, while each arc is followed only once. Results are read back through getRootRelationLinks
 * and XLinkRoles and are not refreshed after construction.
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

	public class RootRelationLinkExtractor
	{

		/// <summary>
		/// Returned in place of null for unknown roles, arcroles or link types.
		/// </summary>
		private static readonly LinkList EMPTY_LINK_LIST = new EmptyLinkList();
		private LinkType linkType;
		private RelationLinkFilter filter;
		private TaxonomySet taxonomySet;

		/// <summary>
		/// Distinct roles that own a root arc, sorted ordinally after extraction.
		/// </summary>
		private IList xlinkRoles;

		private IDictionary xlinkRoleMap;
		private IComparer comparer;
		/// <summary>
		/// Each read returns a new array copy.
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
		public RootRelationLinkExtractor(TaxonomySet taxSet, LinkType linkType, RelationLinkFilter filter)
		{

			taxonomySet = taxSet;
			this.linkType = linkType;
			this.filter = filter;
			xlinkRoles = new ArrayList();
			xlinkRoleMap = new Hashtable();
			comparer = new IComparerImpl();
			extractRootRelationLinks();
		}

		/// <summary>
		/// Null arguments throw NullReferenceException; a pair never recorded yields the shared
		/// empty list.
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

		private void extractRootRelationLinks()
		{
		xlinkRoles.Clear();
		xlinkRoleMap.Clear();
		LinkList rootLinks = getRootRelationLinks(taxonomySet, linkType);
		// Despite its name, this set collects arc LinkInformation objects across all roots, so
		// each arc is followed once in the whole walk.
		HashSetSupport processedRelationLinks = new HashSetSupport();
		for (int i = 0, size = rootLinks.size(); i < size; i++)
		{
			RelationLink link = (RelationLink)rootLinks.get(i);
			extractRootRelationLinksSub(link, null, null, processedRelationLinks);
		}
		CollectionsManager.Sort(xlinkRoles, comparer);
		}

		/// <summary>
		/// curXLinkRole and curArcrole are the pair of the arc that led here, or null at a root or
		/// after a filtered-out arc. Each unseen child arc that passes the filter and differs from
		/// that pair makes this link a root for its pair. The exception is when the link has a
		/// filtered parent arc with the same role and arcrole.
		/// </summary>
		private void extractRootRelationLinksSub(RelationLink link, string curXLinkRole, string curArcrole, HashSetSupport processedLinkInfos)
		{
		LinkModelList allModels = link.getChildModels(RelationLink_Fields.FILTER_DO_NOTHING, null, null);
		LinkModelList filteredModels = (filter != null) ? filter.filter(allModels, null, null) : allModels;
		// Built on every visit, even when the filter kept every model.
		HashSetSupport filteredLinkInformations = new HashSetSupport(filteredModels.size());
		for (int i = 0, size = filteredModels.size(); i < size; i++)
		{
			filteredLinkInformations.Add(filteredModels.get(i).LinkInformation);
		}
		for (int i = 0, size = allModels.size(); i < size; i++)
		{
			RelationLinkModel model = (RelationLinkModel) allModels.get(i);
			RelationLink childLink = model.ChildRelationLink;
			LinkInformation li = model.LinkInformation;
			// Skipping arcs already seen stops cycles. It also means each arc decides root status
			// only along the first path that reached it.
			if (processedLinkInfos.Contains(li))
			{
				continue;
			}
			processedLinkInfos.Add(li);
			string xlinkRole = li.Arc.OwnerXLinkDecl.Role;
			string arcrole = li.Arc.Arcrole;
			if (filteredLinkInformations.Contains(li))
			{
				if (!(stringEquals(xlinkRole, curXLinkRole) && stringEquals(arcrole, curArcrole)))
				{
					// Parent arcs are queried through the filter for this exact pair; any match
					// means the chain continues from above.
					LinkModelList parentModels = link.getParentModels(filter, xlinkRole, arcrole);
					if (parentModels.size() == 0)
					{
						if (!xlinkRoles.Contains(xlinkRole))
						{
							xlinkRoles.Add(xlinkRole);
						}
						ArcroleRootRelationLinksMap map = getArcroleRootRelationLinksMap(xlinkRole, true);
						map.addRootRelationLink(arcrole, link);
					}
				}
				extractRootRelationLinksSub(childLink, xlinkRole, arcrole, processedLinkInfos);
			}
			else
			{
				// A filtered-out arc breaks the chain, so the child starts with no incoming pair.
				extractRootRelationLinksSub(childLink, null, null, processedLinkInfos);
			}
		}
		}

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
				default:
				{

					return EMPTY_LINK_LIST;
				}
			}
		}

		private bool stringEquals(string a, string b)
		{
	return (a == b) || ((a != null) && a.Equals(b));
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
	/// Ordinal comparison; non-string arguments compare as null.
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
	/// Per-role index from arcrole to distinct root links ordered by anchor namespace and name. Its
	/// Hashtable is created on the first add, which always follows creation.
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
		if (!list.contains(link))
		{
			addRootLink(list, link);
		}
		}

		public virtual LinkList getRootRelationLinks(string arcrole)
		{
		return (LinkList) map[arcrole];
		}
		/// <summary>
		/// Inserts before the first entry with a larger key, so equal keys keep insertion order.
		/// For example, with keys "a x" and "b y", "a z" goes in at index 1.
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
		/// The cast fails unless the anchor is an ElementDecl. The key joins the target namespace
		/// and the element name with a space.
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
	}

}
