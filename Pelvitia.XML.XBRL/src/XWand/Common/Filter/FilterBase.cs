using System;
using Pelvitia.XML.XBRL.XWand.Common.Filter;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Common.Impl;

namespace Pelvitia.XML.XBRL.XWand.Common.Filter
{
	/// <summary>
	/// RelationLinkFilter, ResourceLinkFilter の基底クラスです。
	/// </summary>
	[Serializable]
	public abstract class FilterBase: RelationLinkFilter, ResourceLinkFilter
	{
		/// <summary>
		/// 空リソースリストです。
		/// </summary>
		private static readonly ResourceList EMPTY_RESOURCE_LIST = new Pelvitia.XML.XBRL.XWand.Helper.EmptyResourceListImpl();

		///<summary>各参照に設定されている役割URI型、 参照に設定されているアークロール役割URI型の両方(AND)で検索を行い、条件に該当するリンクが格納されたリストを返します。</summary>
		///<param name="parent">参照元の拡張リンク。</param>
		///<param name="children">パラメータにて指定した拡張リンク（親）から、リンク（子）を辿ることができる拡張リンク（子）のリスト。</param>
		///<param name="role">検索する参照の役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<param name="arcrole">検索する参照のアークロール役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<returns>指定したアーク役割URI型、属性役割URI型の組合せの参照で接続されたリンクのリストを返します。該当するリンクが存在しない場合は空のリストを返します。</returns>
		public abstract LinkList filter(RelationLink parent, LinkList children, string role, string arcrole);

		///<summary>各参照に設定されている役割URI型、 参照に設定されているアークロール役割URI型の両方(AND)で検索を行い、条件に該当するリンクが格納されたリストを返します。</summary>
		///<param name="parents">パラメータにて指定した拡張リンク（子）へ、リンク（親）を辿ることができる拡張リンク（親）のリスト。</param>
		///<param name="child">参照先の拡張リンク。</param>
		///<param name="role">検索する参照の役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<param name="arcrole">検索する参照のアークロール役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<returns>指定したアーク役割URI型、属性役割URI型の組合せの参照で接続されたリンクのリストを返します。該当するリンクが存在しない場合は空のリストを返します。</returns>
		public abstract LinkList filter(LinkList parents, RelationLink child, string role, string arcrole);

		///<summary>各参照に設定されている役割URI型、 参照に設定されているアークロール役割URI型の両方(AND)で検索を行い、条件に該当するリンクが格納されたリストを返します。</summary>
		///<param name="resLink">参照元（起点）の拡張リンク。</param>
		///<param name="anchor">参照元（起点）。</param>
		///<param name="resources">パラメータにて指定した拡張リンク（起点）より、リンク（参照先）を辿ることができるリソースのリスト。</param>
		///<param name="role">検索する参照の役割URI型</param>
		///<param name="arcrole">検索する参照のアークロール役割URI型</param>
		///<returns>指定したアーク役割URI型、属性役割URI型の組合せの参照で接続されたリンクのリストを返します。該当するリンクが存在しない場合は空のリストを返します。</returns>
		public abstract ResourceList filter(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole);

		/// <summary>
		/// リンクモデルを役割URIとアークのロールURIでフィルタ処理します。
		/// </summary>
		/// <param name="linkModelList">関係リンクモデルリスト</param>
		/// <param name="role">役割URI</param>
		/// <param name="arcrole">アークのロールURI</param>
		/// <returns>フィルタ処理されたリンクモデルリスト</returns>
		public abstract LinkModelList filter(LinkModelList linkModelList, string role, string arcrole);
		
		/// <summary>
		/// 整合性チェックです。
		/// </summary>
		/// <param name="parent">親の拡張リンク。</param>
		/// <param name="child">子の拡張リンク。</param>
		protected internal void check(RelationLink parent, RelationLink child) 
		{
			// 順不同参照関係の整合性チェック
			if (!child.Parents.contains(parent)) 
			{
				// The message arguments are given in the order parent, child, which the message
				// text for 4130 relies on.
				Object[] messageArgs = new Object[] { parent, child };
				throw new XBRLDataException(4130, null, messageArgs);
			}
			
			// Even when the child lists the parent, there must be at least one link entry from
			// parent to child, otherwise 4113 is raised.
			if (parent.getLinkInformationList(child).size() == 0) 
			{
				throw new XBRLDataException(4113, null, null);
			}
		}

		/// <summary>
		/// 整合性チェックです。
		/// </summary>
		/// <param name="resLink">リソースリンク。</param>
		/// <param name="anchor">アンカー。</param>
		/// <param name="resource">リソース。</param>
		protected internal void check(ResourceLink resLink, Anchor anchor, Resource resource) 
		{
			// hasResources is checked first so an anchor with no resources compares against an
			// empty list instead of calling getResources on it.
			ResourceList linkedResources = resLink.hasResources(anchor) ? resLink.getResources(anchor) : EMPTY_RESOURCE_LIST;
			if (!linkedResources.contains(resource))
			{
				Object[] messageArgs = new Object[] { resLink, anchor, resource };
				// The arguments are given in the order link, anchor, resource for message 4131.
				throw new XBRLDataException(4131, null, messageArgs);
			}

			// The resource is in the list, but no link entry joins it to the anchor, so the data
			// is inconsistent.
			if (resLink.getLinkInformationList(anchor, resource).size() == 0) 
			{
				throw new XBRLDataException(4113, null, null);
			}
		}
					
		///<summary>各参照に設定されている役割URI型、 参照に設定されているアークロール役割URI型の両方(AND)で検索を行い、条件に該当するリンクが格納されたリストを返します。</summary>
		///<param name="parent">参照元の拡張リンク。</param>
		///<param name="children">パラメータにて指定した拡張リンク（親）から、リンク（子）を辿ることができる拡張リンク（子）のリスト。</param>
		///<param name="role">検索する参照の役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<param name="arcrole">検索する参照のアークロール役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<returns>指定したアーク役割URI型、属性役割URI型の組合せの参照で接続されたリンクのリストを返します。該当するリンクが存在しない場合は空のリストを返します。</returns>
		public abstract LinkList filterChildLinks(RelationLink parent, LinkList children, string role, string arcrole);

		///<summary>各参照に設定されている役割URI型、 参照に設定されているアークロール役割URI型の両方(AND)で検索を行い、条件に該当するリンクが格納されたリストを返します。</summary>
		///<param name="parents">パラメータにて指定した拡張リンク（子）へ、リンク（親）を辿ることができる拡張リンク（親）のリスト。</param>
		///<param name="child">参照先の拡張リンク。</param>
		///<param name="role">検索する参照の役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<param name="arcrole">検索する参照のアークロール役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<returns>指定したアーク役割URI型、属性役割URI型の組合せの参照で接続されたリンクのリストを返します。該当するリンクが存在しない場合は空のリストを返します。</returns>
		public abstract LinkList filterParentLinks(LinkList parents, RelationLink child, string role, string arcrole);

		/// <summary>
		/// リンクモデルのフィルタ処理です。
		/// </summary>
		/// <param name="relLinkModelList">関係リンクモデルリスト</param>
		/// <param name="role">役割URI</param>
		/// <param name="arcrole">アークのロールURI</param>
		/// <returns>フィルタ処理されたリンクモデルリスト</returns>
		public abstract LinkModelList filterLinkModels(LinkModelList relLinkModelList, string role, string arcrole);
		
		/// <summary>
		/// リソースのフィルタ処理です。
		/// </summary>
		/// <param name="resLink">リソースリンク</param>
		/// <param name="anchor">アンカー</param>
		/// <param name="resources">リソースリスト</param>
		/// <param name="role">役割URI</param>
		/// <param name="arcrole">アークのロールURI</param>
		/// <returns>フィルタ処理されたリソースリスト</returns>
		public abstract ResourceList filterResources(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole);

		/// <summary>
		/// リンクモデルの整合性チェックです。
		/// </summary>
		/// <param name="model">リンクモデル</param>
		protected void check(LinkModel model) 
		{
			LinkInformation linkInfo = model.LinkInformation;
			// A model that owns its own link information is accepted without the parent/child or
			// resource checks.
			if (linkInfo.OwnerLinkModel == model)
			{
				return;
			}
			if (model is RelationLinkModel)
			{
				// Any other LinkModel subtype passes without any check.
				check((RelationLinkModel)model);
			}
			else if (model is ResourceLinkModel)
			{
				check((ResourceLinkModel)model);
			}
		}

		/// <summary>
		/// リンクモデルの整合性チェックです（RelationLink版）。
		/// </summary>
		/// <param name="model">リンクモデル</param>
		private void check(RelationLinkModel model) 
		{
			RelationLink parent = model.ParentRelationLink;
			RelationLink child = model.ChildRelationLink;
			LinkInformation linkInfo = model.LinkInformation;
			check(parent, child);
			// Besides the pair being linked, this specific entry must be one of the pair's link
			// entries.
			if (!parent.getLinkInformationList(child).contains(linkInfo)) 
			{
				throw new XBRLDataException(4113, null, null);
			}
		}

		/// <summary>
		/// リンクモデルの整合性チェックです（ResourceLink版）。
		/// </summary>
		/// <param name="model">リンクモデル</param>
		private void check(ResourceLinkModel model) 
		{
			ResourceLink resLink = model.ResourceLink;
			Anchor anchor = model.Anchor;
			Resource resource = model.Resource;
			LinkInformation linkInfo = model.LinkInformation;
			check(resLink, anchor, resource);
			// The same rule as the relation version: the model's entry must belong to this anchor
			// and resource pair.
			if (!resLink.getLinkInformationList(anchor, resource).contains(linkInfo)) 
			{
				throw new XBRLDataException(4113, null, null);
			}
		}
		}
}

namespace Pelvitia.XML.XBRL.XWand.Common.Filter
{
	/// <summary>
	/// 何も処理しないフィルタクラスです。
	/// </summary>
	[Serializable]
	public sealed class DoNothingFilter : FilterBase
	{
		///<summary>各参照に設定されている役割URI型、 参照に設定されているアークロール役割URI型の両方(AND)で検索を行い、条件に該当するリンクが格納されたリストを返します。</summary>
		///<param name="parent">参照元の拡張リンク。</param>
		///<param name="children">パラメータにて指定した拡張リンク（親）から、リンク（子）を辿ることができる拡張リンク（子）のリスト。</param>
		///<param name="role">検索する参照の役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<param name="arcrole">検索する参照のアークロール役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<returns>指定したアーク役割URI型、属性役割URI型の組合せの参照で接続されたリンクのリストを返します。該当するリンクが存在しない場合は空のリストを返します。</returns>
		public override LinkList filter(RelationLink parent, LinkList children, string role, string arcrole) 
		{
			if (parent == null || children == null) 
			{
				// Null arguments are rejected up front with an explicit exception, before any list
				// is allocated.
				throw new System.NullReferenceException();
			}
			// The capacity is sized to the input because the result can only be the same size or
			// smaller.
			LinkListImpl result = new LinkListImpl(children.size());
			for (int i = 0, cnt = children.size(); i < cnt; i++) 
			{
				RelationLink child = (RelationLink)children.get(i);
				// Every child is checked before matching, so one inconsistent child aborts the
				// whole filter with XBRLDataException even if it would have been dropped.
				check(parent, child);
				// Null role or arcrole is passed on unchanged. The parameter docs describe null as
				// not checking that attribute.
				if (Pelvitia.XML.XBRL.XWand.Helper.LinkbaseUtils.hasLinkInformation(parent, child, role, arcrole)) 
				{
					result.add(child);
				}
			}
			return result;
		}

		///<summary>各参照に設定されている役割URI型、 参照に設定されているアークロール役割URI型の両方(AND)で検索を行い、条件に該当するリンクが格納されたリストを返します。</summary>
		///<param name="parents">パラメータにて指定した拡張リンク（子）へ、リンク（親）を辿ることができる拡張リンク（親）のリスト。</param>
		///<param name="child">参照先の拡張リンク。</param>
		///<param name="role">検索する参照の役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<param name="arcrole">検索する参照のアークロール役割URI型  null を指定すると指定した a の属性は評価されません。</param>
		///<returns>指定したアーク役割URI型、属性役割URI型の組合せの参照で接続されたリンクのリストを返します。該当するリンクが存在しない場合は空のリストを返します。</returns>
		public override LinkList filter(LinkList parents, RelationLink child, string role, string arcrole) 
		{
			if (parents == null || child == null) 
			{
				throw new System.NullReferenceException();
			}
			LinkListImpl result = new LinkListImpl(parents.size());
			for (int i = 0, cnt = parents.size(); i < cnt; i++) 
			{
				RelationLink parent = (RelationLink)parents.get(i);
				// As in the child version, any parent that fails the check throws instead of being
				// skipped.
				check(parent, child);
				if (Pelvitia.XML.XBRL.XWand.Helper.LinkbaseUtils.hasLinkInformation(parent, child, role, arcrole)) 
				{
					result.add(parent);
				}
			}
			return result;
		}

		///<summary>各参照に設定されている役割URI型、 参照に設定されているアークロール役割URI型の両方(AND)で検索を行い、条件に該当するリンクが格納されたリストを返します。</summary>
		///<param name="resLink">参照元（起点）の拡張リンク。</param>
		///<param name="anchor">参照元（起点）。</param>
		///<param name="resources">パラメータにて指定した拡張リンク（起点）より、リンク（参照先）を辿ることができるリソースのリスト。</param>
		///<param name="role">検索する参照の役割URI型</param>
		///<param name="arcrole">検索する参照のアークロール役割URI型</param>
		///<returns>指定したアーク役割URI型、属性役割URI型の組合せの参照で接続されたリンクのリストを返します。該当するリンクが存在しない場合は空のリストを返します。</returns>
		public override ResourceList filter(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole) 
		{
			if (resLink == null || anchor == null || resources == null) 
			{
				throw new System.NullReferenceException();
			}
			ResourceListImpl result = new ResourceListImpl(resources.size());
			for (int i = 0, cnt = resources.size(); i < cnt; i++) 
			{
				Resource resource = resources.get(i);
				// The consistency check runs before the role match, so bad data throws even when
				// nothing would be kept.
				check(resLink, anchor, resource);
				if (Pelvitia.XML.XBRL.XWand.Helper.LinkbaseUtils.hasLinkInformation(resLink, anchor, resource, role, arcrole)) 
				{
					result.add(resource);
				}
			}
			return result;
		}

		/// <summary>
		/// リンクモデルのフィルタ処理です。
		/// </summary>
		/// <param name="linkModelList">関係リンクモデルリスト</param>
		/// <param name="role">役割URI</param>
		/// <param name="arcrole">アークのロールURI</param>
		/// <returns>フィルタ処理されたリンクモデルリスト</returns>
		public override LinkModelList filter(LinkModelList linkModelList, string role, string arcrole) 
		{
			if (linkModelList == null) 
			{
				throw new System.NullReferenceException();
			}
			// An empty input is returned as the same instance, not as a copy.
			if (linkModelList.size() == 0) 
			{
				return linkModelList;
			}
			// The flag array is created only when the first item fails a test, so when everything
			// passes nothing is allocated.
			bool[] deleteFlgs = null;
			int size = linkModelList.size();
			for (int i = 0; i < size; i++) 
			{
				LinkModel linkModel = linkModelList.get(i);
				check(linkModel);
				LinkInformation linkInfo = linkModel.LinkInformation;
				Arc arc = linkInfo.Arc;
				XLinkDecl arcXDecl = arc.OwnerXLinkDecl;
				// Role is compared with the role declared on the arc's owner, arcrole with the arc
				// itself. A null filter value skips that test.
				if ((role != null && !Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils.equals(role, arcXDecl.Role))
					|| (arcrole != null && !Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils.equals(arcrole, arc.Arcrole)))
				{
					if (deleteFlgs == null) 
					{
						deleteFlgs = new bool[size];
					}
					deleteFlgs[i] = true;
				}
			}
			// Only flagged items are dropped, and the rest keep their order. For example, with 3
			// items and item 1 flagged, the result holds items 0 and 2.
			if (deleteFlgs != null) 
			{
				LinkModelListImpl result = new LinkModelListImpl(size);
				for (int i = 0; i < size; i++) 
				{
					if (!deleteFlgs[i]) 
					{
						LinkModel linkModel = linkModelList.get(i);
						result.add(linkModel);
					}
				}
				return result;
			} 
			else 
			{
				// When nothing is removed, the caller gets the input list itself. Changes to it
				// are therefore visible through the result.
				return linkModelList;
			}
		}

		/// <summary>
		/// 子リンク（RelationLink）のフィルタ処理です。
		/// </summary>
		/// <param name="parent">親となる関係リンク</param>
		/// <param name="children">子となる関係リンクのリスト</param>
		/// <param name="role">役割URI</param>
		/// <param name="arcrole">アークのロールURI</param>
		/// <returns>フィルタ処理された子の関係リンク</returns>
		public override LinkList filterChildLinks(RelationLink parent, LinkList children, string role, string arcrole) 
		{
			// The filterX methods only forward to filter, so the two forms always give the same
			// result.
			return filter(parent, children, role, arcrole);
		}
		
		/// <summary>
		/// 親リンク（RelationLink）のフィルタ処理です。
		/// </summary>
		/// <param name="parents">親となる関係リンクのリスト</param>
		/// <param name="child">子となる関係リンク</param>
		/// <param name="role">役割URI</param>
		/// <param name="arcrole">アークのロールURI</param>
		/// <returns>フィルタ処理された親の関係リンク</returns>
		public override LinkList filterParentLinks(LinkList parents, RelationLink child, string role, string arcrole) 
		{
			return filter(parents, child, role, arcrole);
		}

		/// <summary>
		/// リンクモデルのフィルタ処理です。
		/// </summary>
		/// <param name="relLinkModelList">関係リンクモデルリスト</param>
		/// <param name="role">役割URI</param>
		/// <param name="arcrole">アークのロールURI</param>
		/// <returns>フィルタ処理されたリンクモデルリスト</returns>
		public override LinkModelList filterLinkModels(LinkModelList relLinkModelList, string role, string arcrole) 
		{
			return filter(relLinkModelList, role, arcrole);
		}

		/// <summary>
		/// リソースのフィルタ処理です。
		/// </summary>
		/// <param name="resLink">リソースリンク</param>
		/// <param name="anchor">アンカー</param>
		/// <param name="resources">リソースリスト</param>
		/// <param name="role">役割URI</param>
		/// <param name="arcrole">アークのロールURI</param>
		/// <returns>フィルタ処理されたリソースリスト</returns>
		public override ResourceList filterResources(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole) 
		{
			return filter(resLink, anchor, resources, role, arcrole);
		}
	}
}
