/*
 * Implements a node in a tree of user-defined relation links, owned either by a taxonomy set or by
 * an instance whose taxonomy set is then used. Adding a child goes through the base insertChild
 * and then sets the new arc's element name and arcrole. Two recursive searches walk the tree from
 * this node and collect nodes whose anchored resource matches a given resource object or a
 * qualified name. Each search shares one result list and one visited set across the whole walk, so
 * a shared or cyclic branch is entered only once. Root-list access, link creation, root removal
 * and loading state all resolve the owning taxonomy set the same way.
 */
using System;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.User.Internal;
using Pelvitia.XML.XBRL.XWand.User.wrapper;

namespace Pelvitia.XML.XBRL.XWand.User.Impl
{
	/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserRelationLink" /> 
	[Serializable()]
	public class UserRelationLinkImpl :  RelationLinkImpl, UserRelationLinkInt
	{
		/// <summary>
		/// The public constructor sets at most one of this and m_instance; members that need a
		/// taxonomy set use this one when it is non-null and otherwise the instance's TaxonomySet.
		/// </summary>
		private TaxonomySet m_taxonomySet;
		private Instance.Instance m_instance;

		public override LinkType LinkType 
		{ 
			get 
			{
				// User links have no standard link type; this matches the unspecified-type
				// branches of the factory methods in UserXLinkDeclImpl.
				return LinkType.LINK_TYPE_UNSPECIFIED;
			}
		}
		public virtual TaxonomySet OwnerTaxonomySet 
		{ 
			get 
			{
				return m_taxonomySet;
			} 
		}
		public virtual Instance.Instance OwnerInstance 
		{ 
			get 
			{
				return m_instance;
			} 
		}
		protected internal override LinkList RootRelationLinks 
		{ 
			get 
			{
				// Roots come from the owning taxonomy set's user-relation-link list rather than
				// from any standard link list.
				TaxonomySet set_Renamed = (m_taxonomySet != null) ? m_taxonomySet : m_instance.TaxonomySet;
				return set_Renamed.RootUserRelationLinks;
			} 
		}
		private Resource Resource
		{
			get
			{
				// Null when the anchor is not a ResourceAnchor, for example a locator anchor, so
				// such nodes never match a resource search.
				ResourceAnchor resAnchor = (Anchor is ResourceAnchor)? (ResourceAnchor) Anchor : null;
				return (resAnchor != null) ? resAnchor.Resource : null;
			}
		}
		/// <summary>
		/// An argument that is neither a TaxonomySet nor an Instance leaves both owners null.
		/// </summary>
		public UserRelationLinkImpl(Object xbrlObj)
		{
			if (xbrlObj is TaxonomySet)
			{
				m_taxonomySet = (TaxonomySet) xbrlObj;
				m_instance    = null;
			}
			else if (xbrlObj is Instance.Instance)
			{
				m_taxonomySet = null;
				m_instance    = (Instance.Instance) xbrlObj;
			}
			else
			{
				m_taxonomySet = null;
				m_instance    = null;
			}
		}
		//--------------------
		// Public methods
		//--------------------
		
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserRelationLink.addChild(Anchor, XLinkDecl, String, String, String)" />
		public RelationLinkModel addChild(Anchor childAnchor, XLinkDecl xlDecl, String arcNamespaceURI, String arcLocalName, String arcrole)
		{
			// Passes a null reference anchor, so placement follows how the base insertChild treats
			// a missing reference anchor.
			return insertChild(childAnchor, null, xlDecl, arcNamespaceURI, arcLocalName, arcrole);
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserRelationLink.insertChild(Anchor, Anchor, XLinkDecl, String, String, String)" />
		public RelationLinkModel insertChild(Anchor childAnchor, Anchor refAnchor, XLinkDecl xlDecl, String arcNamespaceURI, String arcLocalName, String arcrole)
		{
			// The base overload builds the link information; only its arc's name and arcrole are
			// adjusted afterwards.
			RelationLinkModel relLinkModel = insertChild(childAnchor, refAnchor, xlDecl, null);
			Arc arc = relLinkModel.LinkInformation.Arc;
			// Only a UserArc can take an element name; the arcrole below is still assigned on any
			// arc type, and a null arcrole overwrites the existing one.
			if (arc is UserArc)
			{
				((UserArc) arc).setName(arcNamespaceURI, arcLocalName);
			}
			arc.Arcrole = arcrole;
			return relLinkModel;
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserRelationLink.getRelationLinksByResource(Resource)" />
		public virtual LinkList getRelationLinksByResource(Resource resource)
		{
			return getRelationLinksByResource(resource, null, null, null);
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserRelationLink.getRelationLinksByResource(Resource, RelationLinkFilter, String, String)" />
		public virtual LinkList getRelationLinksByResource(Resource resource,
			RelationLinkFilter filter, String role, String arcrole)
		{
			if (resource == null) {
				throw new NullReferenceException();
			}
			LinkListImpl list = new LinkListImpl();
			// A fresh visited set for each top-level call, so earlier searches do not hide nodes
			// from later ones.
			embedRelationLinksByResource_sub(
				resource, filter, role, arcrole, list, new HashSetSupport());
			return list;
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.Internal.UserRelationLinkInt.embedRelationLinksByResource_sub(Resource, RelationLinkFilter, String, String, LinkListImpl, SetSupport)" />
		public virtual void embedRelationLinksByResource_sub(
			Resource resource,
			RelationLinkFilter filter, String role, String arcrole,
			LinkListImpl list, SetSupport path)
		{
			// Nodes are added to path but never removed, so path acts as a visited set for the
			// whole walk: a node reachable through two branches is checked and listed only once.
			if(path.Contains(this))
				//循環参照を見つけた場合は、抜ける
				return;

			path.Add(this);
			
			Resource val_resource = Resource;
			// The resource argument is non-null here, so a node whose anchor yields no resource
			// never matches.
			if (val_resource == resource) {
				list.add(this);
			}
			if (filter == null) {
				// Normalising null to the no-op filter lets the test below pick the fast branch by
				// reference comparison.
				filter = RelationLink_Fields.FILTER_DO_NOTHING;
			}

			// With no filter, role or arcrole, the raw Children list is walked; otherwise
			// getChildModels applies the criteria and each model's child link is followed. Both
			// branches cast every child to UserRelationLinkInt.
			if (filter == RelationLink_Fields.FILTER_DO_NOTHING && role == null && arcrole == null)
			{
				LinkList children = Children;
				for(int i = 0, last = children.size(); i < last; i++)
				{
					UserRelationLinkInt link = (UserRelationLinkInt) children.get(i);
					link.embedRelationLinksByResource_sub(
						resource, filter, role, arcrole, list, path);
				}
			}
			else
			{
				LinkModelList models = getChildModels(filter, role, arcrole);
				for(int i = 0, last = models.size(); i < last; i++)
				{
					RelationLinkModel model = (RelationLinkModel) models.get(i);
					UserRelationLinkInt link = (UserRelationLinkInt) model.ChildRelationLink;
					link.embedRelationLinksByResource_sub(
						resource, filter, role, arcrole, list, path);
				}
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserRelationLink.getRelationLinksByResourceName(String, String)" />
		public virtual LinkList getRelationLinksByResourceName(
			String namespaceURI, String localName)
		{
			return getRelationLinksByResourceName(namespaceURI, localName, null, null, null);
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserRelationLink.getRelationLinksByResourceName(String, String, RelationLinkFilter, String, String)" />
		public virtual LinkList getRelationLinksByResourceName(
			String namespaceURI, String localName,
			RelationLinkFilter filter, String role, String arcrole)
		{
			// Both name parts are required because the standard-resource branches and the
			// user-resource branch all compare against them.
			if (namespaceURI == null || localName == null) {
				throw new NullReferenceException();
			}
			LinkListImpl list = new LinkListImpl();
			embedRelationLinksByResourceName_sub(
				namespaceURI, localName, filter, role, arcrole, list, new HashSetSupport());
			return list;
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.Internal.UserRelationLinkInt.embedRelationLinksByResourceName_sub(String, String, RelationLinkFilter, String, String, LinkListImpl, SetSupport)" />
		public virtual void embedRelationLinksByResourceName_sub(
			String namespaceURI, String localName,
			RelationLinkFilter filter, String role, String arcrole,
			LinkListImpl list, SetSupport path)
		{
			if(path.Contains(this))
				//循環参照を見つけた場合は、抜ける
				return;

			path.Add(this);
			
			Resource val_resource = Resource;
			if (val_resource != null) {
				// Standard resources match by type: a label resource matches only the name (XBRL
				// linkbase namespace, W_LABEL), and reference and footnote work the same way with
				// their own words. Any other resource type never matches.
				switch (val_resource.ResourceType) {
				case ResourceEnumType.RESOURCE_TYPE_LABEL:
					if (XBRLWords_Fields.W_LABEL.Equals(localName) &&
						XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI)) {
						list.add(this);
					}
					break;
				case ResourceEnumType.RESOURCE_TYPE_REFERENCE:
					if (XBRLWords_Fields.W_REFERENCE.Equals(localName) &&
						XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI)) {
						list.add(this);
					}
					break;
				case ResourceEnumType.RESOURCE_TYPE_FOOTNOTE:
					if (XBRLWords_Fields.W_FOOTNOTE.Equals(localName) &&
						XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI)) {
						list.add(this);
					}
					break;
				case ResourceEnumType.RESOURCE_TYPE_UNSPECIFIED:
					// Unspecified resources are compared by their own stored name; the cast
					// assumes they are UserResource objects, which UserResourceImpl satisfies by
					// reporting RESOURCE_TYPE_UNSPECIFIED.
					String ns = ((UserResource) val_resource).NamespaceURI;
					String ln = ((UserResource) val_resource).LocalName;
					if (XBRLUtils.equals(ln, localName) &&
						XBRLUtils.equals(ns, namespaceURI)) {
						list.add(this);
					}
					break;
				default:
					break;
				}
			}
			if (filter == null) {
				filter = RelationLink_Fields.FILTER_DO_NOTHING;
			}

			if (filter == RelationLink_Fields.FILTER_DO_NOTHING && role == null && arcrole == null)
			{
				LinkList children = Children;
				for(int i = 0, last = children.size(); i < last; i++)
				{
					UserRelationLinkInt link = (UserRelationLinkInt) children.get(i);
					link.embedRelationLinksByResourceName_sub(
						namespaceURI, localName, filter, role, arcrole,
						list, path);
				}
			}
			else
			{
				LinkModelList models = getChildModels(filter, role, arcrole);
				for(int i = 0, last = models.size(); i < last; i++)
				{
					RelationLinkModel model = (RelationLinkModel) models.get(i);
					UserRelationLinkInt link = (UserRelationLinkInt) model.ChildRelationLink;
					link.embedRelationLinksByResourceName_sub(
						namespaceURI, localName, filter, role, arcrole,
						list, path);
				}
			}
		}
		//--------------------
		// Package methods
		//--------------------
		
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.RelationLinkImpl.createRelationLink()" />
		protected internal override RelationLink createRelationLink()
		{
			// New links are made by the owning taxonomy set so they are user relation links, not
			// standard ones.
			TaxonomySet set_Renamed = (m_taxonomySet != null) ? m_taxonomySet : m_instance.TaxonomySet;
			return set_Renamed.createUserRelationLink();
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.RelationLinkImpl.removeRootRelationLink(RelationLinkImpl)" />
		protected internal override bool removeRootRelationLink(RelationLink relLink)
		{
			TaxonomySet set_Renamed = (m_taxonomySet != null) ? m_taxonomySet : m_instance.TaxonomySet;
			return set_Renamed.removeRootUserRelationLink((UserRelationLink) relLink);
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.RelationLinkImpl.checkAnchor(Anchor)" />
		protected internal override void checkAnchor(Anchor anchor)
		{
			base.checkAnchor(anchor);
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.RelationLinkImpl.checkLinkInformation(LinkInformation)" />
		protected internal override void checkLinkInformation(LinkInformation linkInfo)
		{
			// Only link information declared by a UserXLinkDecl may be attached to a user link;
			// anything else raises error 4100.
			if (linkInfo.OwnerXLinkDecl is UserXLinkDecl)
			{
				//OK
			}
			else 
			{
				throw new XBRLDataException(4100, null, null);
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.RelationLinkImpl.checkDescendantAndSelf(HashSetSupport)" />
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.RelationLink.checkDescendantAndSelf()" />
		public override void checkDescendantAndSelf(HashSetSupport path)
		{
			base.checkDescendantAndSelf(path);
		}

		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.RelationLinkImpl.isLoading()" />
		protected internal override bool isLoading()
		{
			// Loading state comes from the owner's concrete class; the casts require a
			// TaxonomySetImpl or an InstanceImpl.
			return (m_taxonomySet != null) ?
				((TaxonomySetImpl) m_taxonomySet).isLoading() : ((Instance.Impl.InstanceImpl) m_instance).isLoading();
		}
		
		#region コンストラクタ（Serializable対応）
		/// <summary>
		/// インスタンス初期化（デシリアライズ用コンストラクタ）
		/// </summary>
		protected UserRelationLinkImpl(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) 
			: base(info, context)
		{}
		#endregion
		#region シリアライズ関数
		/// <seealso cref="System.Runtime.Serialization.ISerializable.GetObjectData"/>
		[System.Security.Permissions.SecurityPermission(
			 System.Security.Permissions.SecurityAction.LinkDemand, 
			 Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) 
		{
			base.GetObjectData(info, context);
		}
		#endregion	// シリアライズ関数
		#region デフォルトコンストラクタ（Serialize用）
		/// <summary>
		/// Leaves both owners null; members that resolve a taxonomy set need an owner before use.
		/// </summary>
		internal UserRelationLinkImpl()
		{}	// デフォルトコンストラクタ
		#endregion
	}
}
