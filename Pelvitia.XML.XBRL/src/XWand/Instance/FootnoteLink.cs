/*
 * COM-visible footnote link that ties anchors to resources through link information. Most members
 * are redeclared from ResourceLink with new. They come in plain forms, in forms narrowed by a
 * ResourceLinkFilter plus role and arcrole, and in resolved forms. Several also appear twice, once
 * as an overload and once under a ByAnchor or OfAnchor name. addFootnote and OwnerInstance are
 * declared here without new.
 */
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	/// <summary>
	/// FootnoteLink クラスは、脚注を表します。<br/>
	/// </summary>
	//####################################
	//FootnoteLink
	[Guid("1DE5E922-ADE6-"+"420b-A8F5-"+"08FD1DF80E20")]
	public interface FootnoteLink : ResourceLink, Link {
		/// <summary>
		/// The link type is redeclared with new and is read-only.
		/// </summary>
		new LinkType LinkType{get;}

		/// <summary>
		/// The anchors this link connects from, read-only.
		/// </summary>
		new AnchorList Anchors{get;}

		#region メソッド
		/// <summary>
		/// Returns every resource reached from the anchor, with no filter, role or arcrole
		/// narrowing.
		/// </summary>
		new ResourceList getResources(Anchor anchor);
		new void addResource(Anchor anchor, Resource resource);
		/// <summary>
		/// The bool result tells the caller whether the anchor-resource pair was removed.
		/// </summary>
		new bool removeResource(Anchor anchor, Resource resource);

		/// <summary>
		/// This overload narrows the resources by the filter and by role and arcrole.
		/// </summary>
		new ResourceList getResources(Anchor anchor, ResourceLinkFilter filter, string role, string arcrole);

		/// <summary>
		/// Takes the same arguments as the filtered getResources, but returns link models instead
		/// of resources.
		/// </summary>
		new LinkModelList getResourceModels(Anchor anchor, ResourceLinkFilter filter, string role, string arcrole);
		new LinkInformationList getLinkInformationList(Anchor anchor, Resource resource);
		/// <summary>
		/// This overload narrows the link information for an anchor-resource pair by role and
		/// arcrole.
		/// </summary>
		new LinkInformationList getLinkInformationList(Anchor anchor, Resource resource, string role, string arcrole);
		new void addLinkInformation(Anchor anchor, Resource resource, LinkInformation linkInfo);
		new bool removeLinkInformation(Anchor anchor, Resource resource, LinkInformation linkInfo);
		/// <summary>
		/// Returns a single resolved entry, while the list methods return every match.
		/// </summary>
		new LinkInformation getResolvedLinkInformation(Anchor anchor, Resource resource, string role, string arcrole);
		new LinkInformationList getResolvedLinkInformationList(Anchor anchor, Resource resource);

		/// <summary>
		/// The ByAnchor and OfAnchor names repeat the matching overloads under separate names.
		/// </summary>
		new ResourceList getResourcesByAnchor(Anchor anchor);
		new ResourceList getFilteredResourcesByAnchor(Anchor anchor, ResourceLinkFilter filter, string role, string arcrole);
		new LinkInformationList getLinkInformationListOfAnchor(Anchor anchor, Resource resource);

		/// <summary>
		/// Declared here without new. It takes the same arguments as the four-argument
		/// getLinkInformationList overload.
		/// </summary>
		LinkInformationList getLinkInformationListByRole(Anchor anchor, Resource resource, string role, string arcrole);

		/// <summary>
		/// Declared here without new. It is the resolved-list lookup, also narrowed by role and
		/// arcrole.
		/// </summary>
		LinkInformationList getResolvedLinkInformationListByRole(Anchor anchor, Resource resource, string role, string arcrole);

		new LinkInformationList getResolvedLinkInformationListOfAnchor(Anchor anchor, Resource resource);
		#endregion

		/// <summary>
		/// Footnote を作成し FootnoteLink に追加します。<br/>
		/// Anchorを明示しない場合はどのAnchorにも通知されず、また、リンクに対して関係ないリンク情報として<br/>
		/// 登録されます。
		/// </summary>
		/// <param name="userElem">脚注となるユーザ要素。</param>
		/// <param name="footnote">追加する Footnote オブジェクト。</param>
		void addFootnote(UserElement userElem,Footnote footnote);


		/// <summary>
		/// The Instance that owns this link, read-only.
		/// </summary>
		Instance OwnerInstance{get;}
	}
}
