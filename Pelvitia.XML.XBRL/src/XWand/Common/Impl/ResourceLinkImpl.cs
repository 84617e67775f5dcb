/*
 * Stores, for each anchor of a resource link, the ordered resources attached to it and, for each
 * anchor-resource pair, the list of link information that connects them. It also builds
 * ResourceLinkModel views over those pairs. Resources live in _anchorToResListMap, link
 * information in a two-level map keyed by anchor and then by resource, and _anchorList tracks
 * anchors that currently hold at least one resource. Lookups for pairs not stored yet hand out
 * empty lists parked in the "ForMissingChildren" maps, and addResource later moves those same list
 * objects into the main maps. A resource must be added for an anchor before addLinkInformation
 * accepts link information for that pair.
 */
using System;
using System.Collections;

using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public abstract class ResourceLinkImpl : LinkImpl, ResourceLink
	{
		public virtual AnchorList Anchors
		{
			get
			{
				return _anchorList;
			}
		}

		/// <summary>
		/// Shared empty list returned by the filtering getters when an anchor has no resources, so
		/// those lookups store nothing.
		/// </summary>
		private static readonly ResourceList EMPTY_RESOURCE_LIST
			= new EmptyResourceListImpl();

		/// <summary>
		/// Anchor to ResourceListImpl; the list order is the order resources were last added.
		/// </summary>
		private Hashtable _anchorToResListMap;
		/// <summary>
		/// Created lazily; holds the placeholder lists handed out by getResources for anchors that
		/// have no stored list yet.
		/// </summary>
		private Hashtable _anchorToResListMapForMissingChildren;
		/// <summary>
		/// Anchor to an IDictionary that maps each resource to its LinkInformationList.
		/// </summary>
		private Hashtable _anchorToLinkInfoListMap;
		/// <summary>
		/// Same shape as _anchorToLinkInfoListMap, for pairs requested through
		/// getLinkInformationList before they were stored; created lazily.
		/// </summary>
		private Hashtable _anchorToLinkInfoListMapForMissingChildren;
		private AnchorListImpl _anchorList;

		/// <summary>
		/// The two "ForMissingChildren" maps are left null here and created on the first lookup
		/// miss.
		/// </summary>
		public ResourceLinkImpl()
		{
			_anchorToResListMap = new Hashtable();
			_anchorToLinkInfoListMap = new Hashtable();
			_anchorList = new AnchorListImpl();
		}

		/// <summary>
		/// Subclass hooks called before an anchor, resource or link information is stored; they may
		/// throw to reject the value.
		/// </summary>
		protected internal abstract void checkLinkInformation(LinkInformation linkInfo);
		protected internal abstract void checkAnchor(Anchor anchor);
		protected internal abstract void checkResource(Resource resource);

		/// <summary>
		/// False both for an unknown anchor and for one whose list was emptied by removeResource; a
		/// null anchor throws.
		/// </summary>
		public bool hasResources(Anchor anchor)
		{
			if(anchor == null)
				throw new NullReferenceException();

			ResourceList rl = (ResourceList)_anchorToResListMap[anchor];
			return rl != null && rl.size() > 0;
		}

		/// <summary>
		/// Returns the stored list when there is one. Otherwise it returns a placeholder list kept
		/// per anchor under a lock on the main map's SyncRoot, so repeated calls give the same
		/// object. addResource later adopts that object, so a caller holding it sees resources
		/// added afterwards.
		/// </summary>
		public ResourceList getResources(Anchor anchor)
		{
			if(anchor == null)
				throw new NullReferenceException();

			ResourceList rl = (ResourceList)_anchorToResListMap[anchor];
			if(rl != null)
				return rl;

			lock(_anchorToResListMap.SyncRoot)
			{
				if(_anchorToResListMapForMissingChildren == null)
					_anchorToResListMapForMissingChildren = new Hashtable(1);

				rl = (ResourceList)_anchorToResListMapForMissingChildren[anchor];
				if(rl == null)
				{
					rl = new ResourceListImpl();
					_anchorToResListMapForMissingChildren[anchor] = rl;
				}
				return rl;
			}
		}

		public void addResource(Anchor anchor, Resource resource)
		{
			if(anchor == null || resource == null)
				throw new NullReferenceException();

			checkAnchor(anchor);
			checkResource(resource);

			ResourceListImpl resList
				= (ResourceListImpl)_anchorToResListMap[anchor];
			// The anchor joins _anchorList on its first resource, including after removeResource
			// has emptied its list.
			if(resList == null || resList.size() == 0)
				_anchorList.add(anchor);

			// Adopts the placeholder given out earlier by getResources, if any, so that object
			// becomes the stored list.
			if(resList == null)
			{
				if(_anchorToResListMapForMissingChildren != null
				&& _anchorToResListMapForMissingChildren.Contains(anchor))
				{
					object savedObj = _anchorToResListMapForMissingChildren[anchor];
					_anchorToResListMapForMissingChildren.Remove(anchor);
					resList = (ResourceListImpl)savedObj;

				}
				else
					resList = new ResourceListImpl();

				_anchorToResListMap[anchor] = resList;
			}

			// The wrong operation after removing is protected.
			if(resList.contains(resource))
				resList.remove(resource);

			// Because an existing entry was removed first, a re-added resource moves to the end:
			// [R1, R2] plus R1 gives [R2, R1].
			resList.add(resource);
			IDictionary anchorToLinkInfoListMap
				= (IDictionary)_anchorToLinkInfoListMap[anchor];

			// Makes sure the anchor's resource-to-list dictionary exists, adopting the whole
			// dictionary parked by getLinkInformationList if there is one.
			if(anchorToLinkInfoListMap == null)
			{
				if(_anchorToLinkInfoListMapForMissingChildren != null
				&& _anchorToLinkInfoListMapForMissingChildren.Contains(anchor))
				{
					object savedObj
						= _anchorToLinkInfoListMapForMissingChildren[anchor];
					_anchorToLinkInfoListMapForMissingChildren.Remove(anchor);
					anchorToLinkInfoListMap = (IDictionary)savedObj;

				}
				else
					anchorToLinkInfoListMap = new Hashtable(4);
				_anchorToLinkInfoListMap[anchor] = anchorToLinkInfoListMap;
			}

			LinkInformationList linkInfoList
				= (LinkInformationList)anchorToLinkInfoListMap[resource];

			if(linkInfoList == null)
			{
				// When the anchor's dictionary already existed, the parked dictionary may still
				// hold a list requested earlier for this resource; that list is moved over instead
				// of creating a new one.
				IDictionary miAnchorToLinkInfoListMap
					= _anchorToLinkInfoListMapForMissingChildren == null ? null
					: (IDictionary)_anchorToLinkInfoListMapForMissingChildren[anchor];

				if(miAnchorToLinkInfoListMap != null
				&& miAnchorToLinkInfoListMap.Contains(resource))
				{
					object savedObj = miAnchorToLinkInfoListMap[resource];
					miAnchorToLinkInfoListMap.Remove(resource);
					linkInfoList = (LinkInformationList)savedObj;

				}
				else
					linkInfoList = new LinkInformationListImpl(1);

				anchorToLinkInfoListMap[resource] = linkInfoList;
			}
		}

		/// <summary>
		/// Creates new link information for the pair with generated locator labels and an arc order
		/// after the existing ones, then registers it with xlDecl and this link. Example: anchor
		/// named "X", a label resource, two existing models: src label "X_3", dest label is the
		/// label word, "_X", then "_3".
		/// </summary>
		public virtual ResourceLinkModel addResource(
				Anchor anchor, Resource resource,
				XLinkDecl xlDecl, string arcrole, string destResRole)
		{
			if(anchor == null || resource == null || xlDecl == null)
				throw new NullReferenceException();

			// Existing models for this anchor under the same link role and arcrole, in
			// FILTER_ORDERING order; their count drives the label suffix and the arc order.
			LinkModelList rlMs
				= getResourceModels(anchor, ResourceLink_Fields.FILTER_ORDERING,
										xlDecl.Role, arcrole);
			int src_locCount = rlMs.size();
			int dest_locCount = src_locCount;

			string src_locLabel = XBRLUtils.getName(anchor);
			string dest_locLabel	= XBRLUtils.getName(anchor) != null
				? RESOURCE_NAME[(int)resource.ResourceType] + "_" +  XBRLUtils.getName(anchor) : null;

			// Falls back to "src" and "dest" when the anchor has no name.
			if(src_locLabel == null)
				src_locLabel = "src";

			if(dest_locLabel == null)
				dest_locLabel = "dest";

			if(src_locCount > 0)
				src_locLabel = src_locLabel + "_" + (src_locCount + 1);

			if(dest_locCount > 0)
				dest_locLabel = dest_locLabel + "_" + (dest_locCount + 1);

			string arcFrom = dest_locLabel;
			LinkInformation linkInfo
				= xlDecl.createLinkInformation(
					LinkType, src_locLabel, dest_locLabel, destResRole, arcFrom, arcrole);

			if(src_locCount > 0)
			{
				// Takes the floor of the last model's arc order and adds one: a last order of 2.5
				// gives 3.
				double _order = System.Math.Floor(rlMs.get(src_locCount - 1).LinkInformation.Arc.Order);
				linkInfo.Arc.Order = _order + 1;
			}

			// The result replaces linkInfo, so later steps use whatever object
			// changeLinkInformation returns.
			linkInfo = LinkbaseUtils.changeLinkInformation(linkInfo, anchor);
			checkLinkInformation(linkInfo);

			// Order matters: addLinkInformation throws 4131 unless the resource is already listed
			// for the anchor, and 4190 unless the link information is already registered to its
			// XLinkDecl.
			addResource(anchor, resource);
			xlDecl.addLinkInformation(linkInfo);
			addLinkInformation(anchor, resource, linkInfo);

			// The owner model was created and assigned by addLinkInformation.
			return (ResourceLinkModel)linkInfo.OwnerLinkModel;
		}

		/// <summary>
		/// Returns false rather than throwing on null input or an unknown anchor. All link
		/// information of the pair is detached before the resource is removed.
		/// </summary>
		public bool removeResource(Anchor anchor, Resource resource)
		{
			if(anchor == null || resource == null)
				return false;

			ResourceListImpl resList
				= (ResourceListImpl)_anchorToResListMap[anchor];

			if(resList == null)
				return false;

			LinkInformationList linkInfoList
				= getLinkInformationList(anchor, resource);

			// Walks backwards because removeLinkInformation removes entries from this same list.
			for(int i = linkInfoList.size() - 1; i >= 0; --i)
			{
				LinkInformation linkInfo = linkInfoList.get(i);
				removeLinkInformation(anchor, resource, linkInfo);
			}

			bool ret = resList.remove(resource);

			if(resList.size() == 0)
				_anchorList.remove(anchor);

			return ret;
		}

		public ResourceList getResources(
				Anchor anchor, ResourceLinkFilter filter,
				string role, string arcrole)
		{
			// A null filter means FILTER_DO_NOTHING; with no filter, role or arcrole the stored
			// list is returned as is.
			if(filter == null)
				filter = ResourceLink_Fields.FILTER_DO_NOTHING;

			if(filter == ResourceLink_Fields.FILTER_DO_NOTHING
			&& role == null && arcrole == null)
				return hasResources(anchor) ? getResources(anchor)
										: EMPTY_RESOURCE_LIST;

			return filter.filter(this, anchor,
										hasResources(anchor)
											? getResources(anchor)
											: EMPTY_RESOURCE_LIST,
										role, arcrole);
		}

		/// <summary>
		/// Builds one model per resolved link information of each resource of the anchor, reusing
		/// the link information's owner model when set. Otherwise it creates a model that is not
		/// assigned as owner.
		/// </summary>
		public LinkModelList getResourceModels(
									Anchor anchor, ResourceLinkFilter filter,
									string role, string arcrole)
		{
			LinkModelListImpl rlList = new LinkModelListImpl();
			ResourceList resList = hasResources(anchor)
				? getResources(anchor) : EMPTY_RESOURCE_LIST;

			for(int i=0, c=resList.size(); i < c; i++)
			{
				Resource res = resList.get(i);
				LinkInformationList linkInfoList
					= getResolvedLinkInformationList(anchor, res, role, arcrole);
				for(int j=0, d=linkInfoList.size(); j < d; j++)
				{
					LinkInformationInt linkInfo
						= (LinkInformationInt)linkInfoList.get(j);
					ResourceLinkModel rlMd = linkInfo.OwnerLinkModel != null
						? (ResourceLinkModel)linkInfo.OwnerLinkModel
						: new ResourceLinkModelImpl(
														this, anchor, res, linkInfo);
					rlList.add(rlMd);
				}
			}

			if(filter == null)
				filter = ResourceLink_Fields.FILTER_DO_NOTHING;

			// Role and arcrole were already applied while resolving, and the filter receives nulls
			// for them.
			if(filter == ResourceLink_Fields.FILTER_DO_NOTHING)
				return rlList;

			return filter.filter(rlList, null, null);
		}

		/// <summary>
		/// Narrows the models further by the destination locator's role and the resource's
		/// language; a null argument means no restriction.
		/// </summary>
		public LinkModelList getResourceModels(
							Anchor anchor, ResourceLinkFilter filter,
							string role, string arcrole,
							string resRole, string lang)
		{
			LinkModelList oldList
				= getResourceModels(anchor, filter, role, arcrole);
			LinkModelListImpl newList = new LinkModelListImpl();

			for(int i=0, c=oldList.size(); i < c; i++)
			{
				ResourceLinkModel rlMd = (ResourceLinkModel)oldList.get(i);
				Resource res = rlMd.Resource;
				Locator defLocator = rlMd.LinkInformation.DestLocator;

				if((resRole == null || XBRLUtils.equals(defLocator.Role, resRole))
				&& (lang == null || XBRLUtils.equals(res.Language, lang)))
					newList.add(rlMd);
			}

			return newList;
		}

		/// <summary>
		/// Indexed by the integer value of resource.ResourceType, so its order must match that
		/// type's values. Entries give the prefix of the destination label built in addResource,
		/// and only the label, reference and footnote positions have their own word.
		/// </summary>
		private static readonly string[] RESOURCE_NAME = {
			XBRLWords_Fields.W_EMPTY//undefined
			,XBRLWords_Fields.W_EMPTY//calculation
			,XBRLWords_Fields.W_EMPTY//definition
			,XBRLWords_Fields.W_EMPTY//label-reference
			,XBRLWords_Fields.W_LABEL//label
			,XBRLWords_Fields.W_REFERENCE//reference
			,XBRLWords_Fields.W_FOOTNOTE//footnote
		};

		/// <summary>
		/// Same placeholder scheme as getResources: a missing pair gets an empty list parked per
		/// anchor and resource under a lock, and addResource adopts it later.
		/// </summary>
		public LinkInformationList getLinkInformationList(
											Anchor anchor, Resource resource)
		{
			if(anchor == null || resource == null)
				throw new NullReferenceException();

			Hashtable anchorToLinkInfoListMap
				= (Hashtable)_anchorToLinkInfoListMap[anchor];

			LinkInformationList linkInfoList;

			if(anchorToLinkInfoListMap != null)
			{
				linkInfoList = (LinkInformationList)anchorToLinkInfoListMap[resource];
				if(linkInfoList != null)
					return linkInfoList;
			}

			lock(_anchorToLinkInfoListMap.SyncRoot)
			{
				if(_anchorToLinkInfoListMapForMissingChildren == null)
					_anchorToLinkInfoListMapForMissingChildren = new Hashtable(1);

				IDictionary anchorToLinkInfoListMapMiss
				  = (IDictionary)_anchorToLinkInfoListMapForMissingChildren[anchor];

				if(anchorToLinkInfoListMapMiss == null)
				{
					anchorToLinkInfoListMapMiss = new Hashtable(4);
					_anchorToLinkInfoListMapForMissingChildren[anchor]
											= anchorToLinkInfoListMapMiss;
				}

				linkInfoList
					= (LinkInformationList)anchorToLinkInfoListMapMiss[resource];
				if(linkInfoList == null)
				{
					linkInfoList = new LinkInformationListImpl(1);
					anchorToLinkInfoListMapMiss[resource] = linkInfoList;
				}

				return linkInfoList;
			}
		}

		/// <summary>
		/// Requires the resource to be listed for the anchor, otherwise XBRLDataException 4131.
		/// Link information already owned by a model of this same link, anchor and resource is
		/// removed and re-added, moving it to the end while keeping its model. Otherwise it must
		/// have no owner (4201), be registered to its XLinkDecl (4190), and that decl must belong
		/// to its document (4191). A new model is then created and set as owner.
		/// </summary>
		public void addLinkInformation(
				Anchor anchor, Resource resource, LinkInformation linkInfo)
		{
			if(anchor == null || resource == null || linkInfo == null)
				throw new NullReferenceException();

			ResourceList resList = (ResourceList)_anchorToResListMap[anchor];
			if(resList == null || !resList.contains(resource))
			{
				object[] objs = { this, anchor, resource };
				throw new XBRLDataException(4131, null, objs);
			}

			checkLinkInformation(linkInfo);

			IDictionary anchorToLinkInfoListMap
				= (IDictionary)_anchorToLinkInfoListMap[anchor];
			LinkInformationListImpl linkInfoList
				= (LinkInformationListImpl)anchorToLinkInfoListMap[resource];

			ResourceLinkModel rlMOfLinkInfo
				= (ResourceLinkModel)linkInfo.OwnerLinkModel;
			if(rlMOfLinkInfo != null
			&& rlMOfLinkInfo.ResourceLink == this
			&& rlMOfLinkInfo.Anchor == anchor
			&& rlMOfLinkInfo.Resource == resource)
			{
				linkInfoList.remove(linkInfo);
			}
			else
			{
				XLinkDecl llXLinkDecl = linkInfo.OwnerXLinkDecl;
				XBRLDocument xbrlDoc = llXLinkDecl.OwnerDocument;

				if(rlMOfLinkInfo != null)
					throw new XBRLDataException(4201, null, null);

				if(!((LinkInformationInt)linkInfo).RegisteredToXLinkDecl)
					throw new XBRLDataException(4190, null, null);

				if(!xbrlDoc.XLinkDecls.contains(llXLinkDecl))
					throw new XBRLDataException(4191, null, null);

				LinkModel resLinkMd =
					new ResourceLinkModelImpl(
											this, anchor, resource, linkInfo);

				((LinkInformationInt)linkInfo).OwnerLinkModel = resLinkMd;
			}

			linkInfoList.add(linkInfo);
		}

		/// <summary>
		/// Returns false on null input or an unknown pair. On success the link information loses
		/// its owner model, so addLinkInformation accepts it again later.
		/// </summary>
		public bool removeLinkInformation(
					Anchor anchor, Resource resource, LinkInformation linkInfo)
		{
			if(anchor == null || resource == null || linkInfo == null)
				return false;

			IDictionary anchorToLinkModelMap = (IDictionary)_anchorToLinkInfoListMap[anchor];

			if(anchorToLinkModelMap == null)
				return false;

			LinkInformationListImpl linkInfoList
				= (LinkInformationListImpl)anchorToLinkModelMap[resource];

			if(linkInfoList == null)
				return false;

			bool result = linkInfoList.remove(linkInfo);

			if(result)
				((LinkInformationInt)linkInfo).OwnerLinkModel = null;

			return result;
		}

		/// <summary>
		/// Returns a new list of the pair's link information whose decl role and arcrole equal the
		/// given ones exactly; null means any.
		/// </summary>
		public LinkInformationList getLinkInformationList(
							Anchor anchor, Resource resource,
							string role, string arcrole)
		{
			if(anchor == null || resource == null)
				throw new NullReferenceException();

			LinkInformationList allLinkInfoList
				= getLinkInformationList(anchor, resource);

			LinkInformationListImpl linkInfoList
				= new LinkInformationListImpl(allLinkInfoList.size());

			for(int i = 0, c = allLinkInfoList.size(); i < c; i++)
			{
				LinkInformation linkInfo
					= allLinkInfoList.get(i);

				if(((role == null) || (role.Equals(linkInfo.Arc.OwnerXLinkDecl.Role)))
				&& ((arcrole == null) || arcrole.Equals(linkInfo.Arc.Arcrole)))
					linkInfoList.add(linkInfo);
			}

			return linkInfoList;
		}

		/// <summary>
		/// Picks the single matching link information with the highest arc priority; ties go to the
		/// later one. Example: matching priorities 0, 2, 2 select the third. Returns null when
		/// nothing matches.
		/// </summary>
		public LinkInformation getResolvedLinkInformation(
									Anchor anchor, Resource resource,
									string role, string arcrole)
		{
			if(anchor == null || resource == null)
				throw new NullReferenceException();

			LinkInformationList linkInfoList
				= getLinkInformationList(anchor, resource);

			LinkInformation retLinkInfo = null;
			int maxP = 0;

			for(int i = 0, c = linkInfoList.size(); i < c; i++)
			{
				LinkInformation linkInfo = linkInfoList.get(i);
				Arc arc = linkInfo.Arc;
				XLinkDecl ownerXLinkDecl = arc.OwnerXLinkDecl;
				int p = arc.Priority;

				if((retLinkInfo == null || (p >= maxP))
				&&
				!(role!= null && !XBRLUtils.equals(role, ownerXLinkDecl.Role)
				|| (arcrole != null && !XBRLUtils.equals(arcrole, arc.Arcrole))))
				{
					retLinkInfo = linkInfo;
					maxP = p;
				}
			}

			return retLinkInfo;
		}

		/// <summary>
		/// With fewer than two matches the filtered list is returned unchanged. Otherwise entries
		/// sharing an arc signature collapse to one, keeping the highest priority and, on ties, the
		/// later entry.
		/// </summary>
		public LinkInformationList getResolvedLinkInformationList(
								Anchor anchor, Resource resource,
								string role, string arcrole)
		{
			if(anchor == null || resource == null)
				throw new NullReferenceException();

			LinkInformationList linkInfoList
				= getLinkInformationList(anchor, resource, role, arcrole);

			if(linkInfoList.size() < 2)
				return linkInfoList;

			LinkInformationListImpl retLinkInfoList
				= new LinkInformationListImpl();

			OrderedHashMap tmpMap = new OrderedHashMap();
			for(int i = 0, c = linkInfoList.size(); i < c; i++)
			{
				LinkInformation linkInfo1 = linkInfoList.get(i);
				Arc arc	= linkInfo1.Arc;
				string sig = ((ArcInt)arc).Signature;
				int p	= arc.Priority;

				LinkInformation linkInfo2 = (LinkInformation)tmpMap.get(sig);
				if(linkInfo2 == null || p >= linkInfo2.Arc.Priority)
					tmpMap.put(sig, linkInfo1);
			}

			IEnumerator it = tmpMap.values();
			while(it.MoveNext())
			{
				LinkInformation linkInfo2 = (LinkInformation)it.Current;
				retLinkInfoList.add(linkInfo2);
			}

			return retLinkInfoList;
		}

		/// <summary>
		/// Like the filtered overload but groups by decl role and arcrole joined with "^". With
		/// fewer than two entries the stored list itself is returned.
		/// </summary>
		public LinkInformationList getResolvedLinkInformationList(
											Anchor anchor, Resource resource)
		{
			if(anchor == null || resource == null)
				throw new NullReferenceException();

			LinkInformationList linkInfoList
				= getLinkInformationList(anchor, resource);

			if(linkInfoList.size() < 2)
				return linkInfoList;


			LinkInformationListImpl retLinkInfoList
				= new LinkInformationListImpl();

			OrderedHashMap tmpMap = new OrderedHashMap();
			for(int i = 0, c = linkInfoList.size(); i < c; i++)
			{
				LinkInformation linkInfo1 = linkInfoList.get(i);
				Arc arc	= linkInfo1.Arc;
				XLinkDecl xlDecl = arc.OwnerXLinkDecl;
				string sig	= xlDecl.Role + "^"
							 + arc.Arcrole;

				int p	= arc.Priority;

				LinkInformation linkInfo2 = (LinkInformation)tmpMap.get(sig);
				if(linkInfo2 == null || p >= linkInfo2.Arc.Priority)
					tmpMap.put(sig, linkInfo1);
			}

			IEnumerator it = tmpMap.values();
			while(it.MoveNext())
			{
				LinkInformation linkInfo2 = (LinkInformation)it.Current;
				retLinkInfoList.add(linkInfo2);
			}

			return retLinkInfoList;
		}

		/// <summary>
		/// Named aliases that forward to the overloads above.
		/// </summary>
		public ResourceList getResourcesByAnchor(Anchor anchor)
			=> this.getResources(anchor);

		public ResourceList getFilteredResourcesByAnchor(
			Anchor anchor, ResourceLinkFilter filter, string role, string arcrole)
			=> this.getResources(anchor, filter, role, arcrole);

		public LinkInformationList getLinkInformationListOfAnchor(
														Anchor anchor, Resource resource)
			=> this.getLinkInformationList(anchor, resource);

		public LinkInformationList getLinkInformationListByRole(Anchor anchor, Resource resource,
												string role, string arcrole)
			=> this.getLinkInformationList(anchor, resource, role, arcrole);

		public LinkInformationList getResolvedLinkInformationListByRole(Anchor anchor, Resource resource,
														string role, string arcrole)
			=> this.getResolvedLinkInformationList(anchor, resource, role, arcrole);

		public LinkInformationList getResolvedLinkInformationListOfAnchor(
														Anchor anchor, Resource resource)
			=> this.getResolvedLinkInformationList(anchor, resource);
	}
}
