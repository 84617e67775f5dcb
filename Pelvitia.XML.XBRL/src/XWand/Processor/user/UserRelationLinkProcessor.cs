using System;
using System.Xml;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using String = System.String;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.User;


namespace Pelvitia.XML.XBRL.XWand.Processor.user
{
	/// <summary>
	/// ユーザー関連情報を解析し、定義付箇所を保持する RelationLink を作成するプロセッサ。
	/// Locator, Resource などのユーザリンク要素を解析し、
	/// リンクによって結ばれた定義付箇所が使用される prohibition まで解析する。
	/// 改善提案No.16で DefaultRelationLinkProcessor から素派生クラスに移動。
	/// </summary>
	public sealed class UserRelationLinkProcessor : RelationLinkProcessorBase
	{

		#region 本クラス固有のメンバ変数
		// 追加したリンクを追跡する
        // プロセスエラーがあった時のために、追加したリンクを削除する必要がある
		private ArrayList/*<LinkInformation>*/ m_addedLinkInfoList = null;
		// プロセスエラーがあった時のために、追加した独立リンクを削除する必要がある
		private ArrayList/*<IsolatedLinkInformation>*/ m_addedIsoLinkInfoList = null;
		// プロセスエラーがあった時のために、追加した XLink を削除する必要がある
		private ArrayList/*<XLinkDecl>*/ m_addedXLDeclList = null;
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parser">DocumentBuilder parser</param>
		/// <param name="transformer">transformer</param>
        public UserRelationLinkProcessor(
            DocumentBuilder parser,
            Transformer transformer,
			XBRLErrorHandler errHandler,
			XBRLEntityResolver entResolver,
			QNameResolver qNameResolver)
			: base(parser, transformer, errHandler, entResolver, qNameResolver)
		{
		}

		#region プロテクテッドメソッド(機能メソッド)

		/// <summary>
		/// 指定した XLink 構造定義要素を XLink 構造定義データ保持オブジェクトに割り当てる必要があるか。XBRL では true.
		/// </summary>
		protected internal override bool XLinkDeclContainerCheckEnabled
		{
			// User-defined links skip the declaration container check.
			get { return false; }
		}

		/// <summary>
		/// 文書を XPointer 解決のために文書ロードオブジェクトに読込み直す必要があるかを取得
		/// </summary>
		protected internal override bool DocumentReloadEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// プロセッサ名を取得
		/// </summary>
		public override String Name
		{
			get { return NAME_USER_DEFINED; }
		}

		/// <summary>
		/// 本プロセッサが処理するリンクタイプを取得
		/// </summary>
		public override LinkType LinkType
		{
			// This unspecified type is also the key passed when building the anchor map.
			get { return LinkType.LINK_TYPE_UNSPECIFIED; }
		}

		/// <summary>
		/// 指定した XLink 構造定義要素が、自プロセッサで処理すべき要素であるかを取得
		/// </summary>
		/// <param name="elem">要素</param>
		/// <returns>自プロセッサで処理すべき要素であるなら true</returns>
		protected internal override bool isTargetXLinkDecl(XmlElement elem)
		{
			// Every element is accepted here, so filtering rests entirely on canProcess.
			return true;
		}

		/// <summary>
		/// 指定したリンクタイプ（リンクロール-xlink:role、リンクアークロール-xlink:arcrole）、href属性、リンクモード（simple/extended）で自プロセッサにより解析可能か調べる。
		/// </summary>
		/// <param name="role">リンクロール</param>
		/// <param name="href">href属性</param>
		/// <param name="mode">リンクモード（simple/extended）</param>
		/// <returns>解析可能なら true</returns>
		public override bool canProcess(String role, String href, String mode)
		{
			LinkType linkType = LinkbaseUtils.getLinkType(role);
			// A null or empty role, or one mapped to no known link type, belongs to this
			// processor. Roles of the standard link types are left to their own processors.
			return (role == null || role.Length == 0 || linkType == LinkType.LINK_TYPE_UNSPECIFIED);
		}

		/// <summary>
		/// 指定した XLink 構造定義要素を解析可能か調べる。
		/// </summary>
		/// <param name="xlDecl">解析対象のXLink構造定義要素</param>
		/// <returns>解析可能なら true</returns>
		public override bool canProcess(XLinkDeclaration xlDecl)
		{
			// Definition must not be null. A definition with no namespace or local name is
			// rejected.
			XmlNode def = xlDecl.Definition;
			String nsURI = def.NamespaceURI;
			String localName = def.LocalName;
			//リンク定義要素が linkbase 名前空間でないことを確認する
			return (nsURI != null && localName != null && !XBRLStringManager.isXbrlLinkbaseNsURI(nsURI));
		}

		/// <summary>
		/// ロードしたリンクベース文書を解析する。
		/// </summary>
		/// <param name="xbrlObj">Taxonomy か Instance</param>
		/// <param name="xlProc">XLink プロセッサ</param>
		/// <param name="procInfo">プロセス制御情報コンテナオブジェクト</param>
		protected internal override void processLinks(Object xbrlObj, XLinkProcessor xlProc, ProcessInformation procInfo)
		{
			// 追加したリンクを追跡する -- プロセスエラーがあった時のために、追加したリンクを削除する必要がある為、この処理は必要
			if (!m_appendLinks)
			{
				// The tracking lists exist only when links are not to be kept. While they are
				// null, the add overrides record nothing, so appended links stay in place.
				m_addedLinkInfoList = new ArrayList();
				m_addedIsoLinkInfoList = new ArrayList();
				m_addedXLDeclList = new ArrayList();
			}

			try
			{
				base.processLinks(xbrlObj, xlProc, procInfo);

				// 本プロセッサが作成した XLink 構造定義要素、リンク情報を
				// TaxonomySet から削除する。(XLinkDeclaration の情報自体は削除しない。)
				if (!m_appendLinks)
				{
					// Cleanup runs only when base processing returns without throwing. If it
					// throws, the finally block just drops the tracking lists and nothing is
					// removed.
					removeLinks(xbrlObj);
				}
			}
			finally
			{
				// Clearing the lists after every call, success or failure, means adds made outside
				// processLinks are never recorded, and no references are held between runs.
				m_addedLinkInfoList = null;
				m_addedIsoLinkInfoList = null;
				m_addedXLDeclList = null;

			}
		}

		/// <summary>
		/// 本リンク文書プロセッサが追加したリンク情報、XLink 宣言を削除する -- プロセスエラーが発生した時に、Taxonomy/Instance にリンク情報を残さない為
		/// </summary>
		/// <param name="xbrlObj"></param>
		private void removeLinks(Object xbrlObj)
		{
			TaxonomySet ts = null;
			if (xbrlObj is TaxonomySet)
			{
				ts = (TaxonomySet)xbrlObj;
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				ts = ((XWand.Instance.Instance)xbrlObj).TaxonomySet;
			}

			if (ts != null)
			{
				// Every root user relation link in the set is removed, not only those added by
				// this run. Link information reaches its declaration through OwnerXLinkDecl, so
				// declarations are removed last, after the information that refers to them.
				removeRootUserRelationLinks(ts);
			}

			if (m_addedLinkInfoList != null)
			{
				removeLinkInformation(m_addedLinkInfoList);
			}

			if (m_addedIsoLinkInfoList != null)
			{
				removeIsolatedLinkInformation(m_addedIsoLinkInfoList);
			}

			if (m_addedXLDeclList != null)
			{
				removeXLinkDecls(m_addedXLDeclList);
			}
		}

		/// <summary>
		/// このプロセッサが作成し、Taxonomy へ追加したルートリンクリストを削除する
        /// -- プロセスエラーが発生した時に、Taxonomy/Instance にリンク情報を残さない為
		/// </summary>
		/// <param name="taxonomySet"></param>
		private void removeRootUserRelationLinks(TaxonomySet taxonomySet)
		{
			LinkList roots = taxonomySet.RootUserRelationLinks;
			// Walking from the end keeps the remaining indexes valid if each removal shrinks this
			// same list.
			for (int i = roots.size() - 1; i >= 0; i--)
			{
				// The cast assumes every root user relation link is a UserRelationLink.
				UserRelationLink rootLink = (UserRelationLink)roots.get(i);
				taxonomySet.removeRootUserRelationLink(rootLink);
			}
		}

		// この XLink プロセッサが作成した Taxonomy/Instance のリンク情報削除
		private void removeLinkInformation(ArrayList list)
		{
			for (int i = 0, imax = list.Count; i < imax; i++)
			{
				LinkInformation linkInfo = (LinkInformation)list[i];
				RelationLinkModel linkMdl = (RelationLinkModel)linkInfo.OwnerLinkModel;
				// Information without an owner link model is only detached from its declaration.
				if (linkMdl != null)
				{
					linkMdl.ParentRelationLink.removeLinkInformation(linkMdl.ChildRelationLink, linkInfo);
				}

				XLinkDecl xlDecl = linkInfo.OwnerXLinkDecl;
				// OwnerXLinkDecl must be set on every tracked entry.
				xlDecl.removeLinkInformation(linkInfo);
			}
		}

		// この XLink プロセッサが作成した Taxonomy/Instance の独立リンク情報を削除
		private void removeIsolatedLinkInformation(ArrayList list)
		{
			for (int i = 0, imax = list.Count; i < imax; i++)
			{
				IsolatedLinkInformation linkInfo = (IsolatedLinkInformation)list[i];
				XLinkDecl xlDecl = linkInfo.OwnerXLinkDecl;
				xlDecl.removeIsolatedLinkInformation(linkInfo);
			}
		}

		// この XLink プロセッサが作成した XLinkDeclaration を削除
		private void removeXLinkDecls(ArrayList list)
		{
			for (int i = 0, imax = list.Count; i < imax; i++)
			{
				XLinkDecl xlDecl = (XLinkDecl)list[i];
				XBRLDocument ownerDoc = xlDecl.OwnerDocument;
				ownerDoc.removeXLinkDecl(xlDecl);
			}
		}

		/// <summary>
		/// リンク情報追加処理の前後に処理を行う場合に、サブクラスでオーバーライドして使用する。
		/// </summary>
		protected internal override void addLinkInformation(XLinkDecl xlDeclInfo, LinkInformation linkInfo)
		{
			// 本プロセッサが作成した XLink 構造定義要素、リンク情報を
			// 保存して、TaxonomySet から削除する (削除は processLinks で行う。)
			// (XLinkDeclaration の情報自体は削除しない。)
			base.addLinkInformation(xlDeclInfo, linkInfo);
			// The base add runs first, so an entry is recorded only after it was actually added,
			// and only while tracking is on.
			if (m_addedLinkInfoList != null)
			{
				m_addedLinkInfoList.Add(linkInfo);
			}
		}

		/// <summary>
		/// XLink 構造定義要素を XIinkDeclSet へ追加する際に、前後に処理を行うときにサブクラスでオーバーライドして使用します。
		/// </summary>
		/// <param name="xbrlDoc"></param>
		/// <param name="xlDeclInfo"></param>
		protected internal override void addXLinkDecl(XBRLDocumentInt xbrlDoc, XLinkDecl xlDeclInfo)
		{
			base.addXLinkDecl(xbrlDoc, xlDeclInfo);
			// The declaration is recorded only while tracking is on, so that removeLinks can take
			// it off its owner document.
			if (m_addedXLDeclList != null)
			{
				m_addedXLDeclList.Add(xlDeclInfo);
			}
		}

		/// <summary>
		/// 独立情報を生成・保持オブジェクトへ保持させる際に、前後に処理を行う場合にサブクラスでオーバーライドして使用します。
		/// </summary>
		protected internal override void addIsolatedLinkInformation(XLinkDecl xlDeclInfo, IsolatedLinkInformation isoLinkInfo)
		{
			// 本プロセッサが作成した XLink 構造定義要素、リンク情報を
			// 保存して、TaxonomySet から削除する。(XLinkDeclaration の情報自体は削除しない。)
			base.addIsolatedLinkInformation(xlDeclInfo, isoLinkInfo);
			// Same rule as for link information: the base add runs first, and the entry is
			// recorded only while tracking is on.
			if (m_addedIsoLinkInfoList != null)
			{
				m_addedIsoLinkInfoList.Add(isoLinkInfo);
			}
		}

		#region リンク文書解析アルゴリズム固有の処理

		/// <summary>
		/// Locator 要素（theLocator）から定義付位置情報（Anchor）を取得する。
		/// </summary>
		/// <param name="xbrlObj">Taxonomy か Instance</param>
		/// <param name="loc">theLocator</param>
		/// <param name="procInfo">プロセス制御情報コンテナオブジェクト</param>
		/// <returns>定義付位置情報（DefLocation）</returns>
		protected internal override Anchor[] getAnchors(Object xbrlObj, Pelvitia.XML.XLink.Dataset.Locator loc, ProcessInformation procInfo)
		{
			Anchor[] anchors = getUserAnchors(xbrlObj, loc, procInfo);
			// Multiple anchors are tried first, and the single-anchor lookup is only a fallback
			// when none are found. The result is never null but may be empty.
			if (anchors.Length == 0)
			{
				Anchor anchor = getUserAnchor(xbrlObj, loc, procInfo);
				anchors = (anchor == null) ? new Anchor[0] : new Anchor[] { anchor };
			}
			return anchors;
		}

		/// <summary>
		/// 解決文書の ID と、同じ ID を持つ Role タイプとの対応付けを行う連想配列を作る。
		/// </summary>
		protected internal override OrderedHashMap createAnchorToRelationLinkMap(Object xbrlObj)
		{
			if (xbrlObj is TaxonomySet)
			{
				return LinkbaseUtils.createAnchorToRelationLinkMap((TaxonomySet)xbrlObj, this.LinkType);
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				return LinkbaseUtils.createAnchorToRelationLinkMap(((XWand.Instance.Instance)xbrlObj).TaxonomySet, this.LinkType);
			}
			else
			{
				// Any other object gets an empty map instead of null.
				return new OrderedHashMap(1);
			}
		}

		/// <summary>
		/// RelationLink を生成して返す
		/// </summary>
		/// <param name="xbrlObj"></param>
		/// <returns></returns>
		protected internal override RelationLink createRelationLink(Object xbrlObj)
		{
			if (xbrlObj is TaxonomySet)
			{
				return createRelationLink((TaxonomySet)xbrlObj);
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				return createRelationLink(((XWand.Instance.Instance)xbrlObj).TaxonomySet);
			}
			else
			{
				// Callers get null for any object that is neither a TaxonomySet nor an Instance.
				return null;
			}
		}

		/// <summary>
		/// TaxonomySet/Instance が保持するルートリンクリストを返す
		/// </summary>
		/// <param name="xbrlObj"></param>
		/// <returns></returns>
		protected internal override LinkList getRootRelationLinks(Object xbrlObj)
		{
			if (xbrlObj is TaxonomySet)
			{
				return getRootRelationLinks((TaxonomySet)xbrlObj);
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				return getRootRelationLinks(((XWand.Instance.Instance)xbrlObj).TaxonomySet);
			}
			else
			{
				// Any other object gets an empty list instead of null.
				return new LinkListImpl(1);
			}
		}

		/// <summary>
		/// TaxonomySet/Instance が保持するルートリンクリストに、指定された rel を追加する
		/// </summary>
		/// <param name="xbrlObj"></param>
		/// <param name="link"></param>
		protected internal override void addRootRelationLink(Object xbrlObj, RelationLink link)
		{
			if (xbrlObj is TaxonomySet)
			{
				addRootRelationLink((TaxonomySet)xbrlObj, link);
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				addRootRelationLink(((XWand.Instance.Instance)xbrlObj).TaxonomySet, link);
			}
		}

		/// <summary>
		/// TaxonomySet/Instance が保持するルートリンクリストから、指定された rel を削除する
		/// </summary>
		/// <param name="xbrlObj"></param>
		/// <param name="rootRelLink"></param>
		protected internal override void removeRootRelationLink(Object xbrlObj, RelationLink rootRelLink)
		{
			if (xbrlObj is TaxonomySet)
			{
				removeRootRelationLink((TaxonomySet)xbrlObj, rootRelLink);
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				removeRootRelationLink(((XWand.Instance.Instance)xbrlObj).TaxonomySet, rootRelLink);
			}
		}

		/// <summary>
		/// あるリンクについて、そのアークで参照することが可能なロール型の配列を返す。
		/// </summary>
		protected internal override ArcroleType[] getArcroleTypes(Object xbrlObj)
		{
			if (xbrlObj is TaxonomySet)
			{
				return getArcroleTypes((TaxonomySet)xbrlObj);
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				return getArcroleTypes(((XWand.Instance.Instance)xbrlObj).TaxonomySet);
			}
			else
			{
				// Any other object gets an empty array instead of null.
				return new ArcroleType[0];
			}
		}

		/// <summary>
		/// 2つのロケータに関する解析が終了した後に呼ばれるメソッド。
		/// </summary>
		/// <remarks>
		/// 将来 NOTE-XLink-20010619 の XLink Processing model の Validating と Integrity rules を
		/// 実装する場合は、リンク解析処理の本メソッドで行うと良いと思われる。
		/// </remarks>
		protected internal override void checkLinkedAnchors(XBRLDocument xbrlDoc, Anchor anchor, Anchor destAnchor, Pelvitia.XML.XBRL.XWand.Common.Locator fromLoc, Pelvitia.XML.XBRL.XWand.Common.Locator toLoc, Pelvitia.XML.XBRL.XWand.Common.Arc arc, XmlNode node, XmlNode destNode, XmlNode arcNode, SetSupport locChecker)
		{
			// 特に処理を行わない。
		}

		/// <summary>
		/// 標準検証器を返す
		/// </summary>
		/// <param name="xbrlObj"></param>
		/// <returns></returns>
		protected internal override XBRLValidator getValidator(Object xbrlObj)
		{
			if (xbrlObj is TaxonomySet)
			{
				// The set must be a TaxonomySetImpl, or the cast throws InvalidCastException.
				return ((TaxonomySetImpl)xbrlObj).Validator;
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				XWand.Instance.Instance inst = (XWand.Instance.Instance)xbrlObj;
				// The instance's taxonomy set must be a TaxonomySetImpl, or the cast throws.
				TaxonomySetImpl taxoSet = (TaxonomySetImpl)inst.TaxonomySet;
				return taxoSet.Validator;
			}
			else
			{
				// Callers get null for any object that is neither a TaxonomySet nor an Instance.
				return null;
			}
		}

		/// <summary>
		/// 見つからなかった場合の処理
		/// </summary>
		/// <param name="xbrlDoc"></param>
		/// <param name="loc"></param>
		/// <param name="node"></param>
		protected internal override void noAnchorsFound(XBRLDocument xbrlDoc, Pelvitia.XML.XLink.Dataset.Locator loc, XmlNode node)
		{
			//locatorの指しているものがXBRLエレメントではないので、ここでエラーを出力する。
			reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_LOCATOR(xbrlDoc, loc, node);
		}

		/// <summary>
		/// UserResource を作成して返す
		/// </summary>
		/// <param name="xbrlObj"></param>
		/// <returns></returns>
		protected internal override UserResource createUserResource(Object xbrlObj)
		{
			if (xbrlObj is TaxonomySet)
			{
				TaxonomySetImpl taxonomySet = (TaxonomySetImpl)xbrlObj;
				return taxonomySet.createUserResource();
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				// An Instance must be an InstanceImpl here, or the cast throws.
				InstanceImpl instance = (InstanceImpl)xbrlObj;
				return instance.TaxonomySet.createUserResource();
			}
			else
			{
				// Callers get null for any object that is neither a TaxonomySet nor an Instance.
				return null;
			}
		}

		/// <summary>
		/// UnresolvedAnchor を作成して返す
		/// </summary>
		/// <param name="xbrlObj"></param>
		/// <returns></returns>
		protected internal override UnresolvedAnchor createUnresolvedAnchor(Object xbrlObj)
		{
			if (xbrlObj is TaxonomySet)
			{
				TaxonomySetImpl taxonomySet = (TaxonomySetImpl)xbrlObj;
				return taxonomySet.createUnresolvedAnchor();
			}
			else if (xbrlObj is XWand.Instance.Instance)
			{
				InstanceImpl instance = (InstanceImpl)xbrlObj;
				return instance.TaxonomySet.createUnresolvedAnchor();
			}
			else
			{
				// Callers get null for any object that is neither a TaxonomySet nor an Instance.
				return null;
			}
		}

		#endregion

		#region XWand1.5 正式公開のためのアクセス速度改善対応
		/// <summary>
		/// RelationLink を作成する (XWand1.5 正式公開のためのアクセス速度改善対応)
		/// </summary>
		/// <param name="taxonomySet"></param>
		/// <returns></returns>
		internal RelationLink createRelationLink(TaxonomySet taxonomySet)
		{
			return taxonomySet.createUserRelationLink();
		}

		/// <summary>
		/// Root RelationLink リストを取得する (XWand1.5 正式公開のためのアクセス速度改善対応)
		/// </summary>
		/// <param name="taxonomySet"></param>
		/// <returns></returns>
		internal LinkList getRootRelationLinks(TaxonomySet taxonomySet)
		{
			return taxonomySet.RootUserRelationLinks;
		}

		/// <summary>
		/// Root RelationLink リストに RelationLink を追加する (XWand1.5 正式公開のためのアクセス速度改善対応)
		/// </summary>
		/// <param name="taxonomySet"></param>
		/// <param name="link"></param>
		internal void addRootRelationLink(TaxonomySet taxonomySet, RelationLink link)
		{
			// The link must be a UserRelationLink, or the cast throws.
			taxonomySet.addRootUserRelationLink((UserRelationLink)link);
		}

		/// <summary>
		/// Root RelationLink リストから RelationLink を削除する (XWand1.5 正式公開のためのアクセス速度改善対応)
		/// </summary>
		/// <param name="taxonomySet"></param>
		/// <param name="rootRelLink"></param>
		internal void removeRootRelationLink(TaxonomySet taxonomySet, RelationLink rootRelLink)
		{
			// The link must be a UserRelationLink, or the cast throws.
			taxonomySet.removeRootUserRelationLink((UserRelationLink)rootRelLink);
		}

		/// <summary>
		/// arcroleType 属性のリストを取得する (XWand1.5 正式公開のためのアクセス速度改善対応)
		/// </summary>
		/// <param name="taxonomySet"></param>
		/// <returns></returns>
		internal ArcroleType[] getArcroleTypes(TaxonomySet taxonomySet)
		{
			ArrayList list = new ArrayList();
			XBRLDocumentList schemas = taxonomySet.AllSchemas;
			for (int i = 0, imax = schemas.size(); i < imax; i++)
			{
				XMLSchema xs = (XMLSchema)schemas.get(i);
				ArcroleTypeList arcroleTypes = xs.ArcroleTypes;
				for (int j = 0, jmax = arcroleTypes.size(); j < jmax; j++)
				{
					ArcroleType arcroleType = arcroleTypes.get(j);
					UsedOnList usedOns = arcroleType.UsedOns;
					for (int k = 0, kmax = usedOns.size(); k < kmax; k++)
					{
						UsedOn usedOn = usedOns.get(k);
						// An arcrole type is kept if any of its usedOn entries is outside the
						// linkbase namespace. The break adds it once, so a type used on one
						// linkbase element and two custom elements appears once, not twice. Types
						// with no usedOn entries, or only linkbase ones, are left out.
						if (!XBRLStringManager.isXbrlLinkbaseNsURI(usedOn.NamespaceURI))
						{
							list.Add(arcroleType);
							break;
						}
					}
				}
			}
			// The order follows schema order, then each schema's arcrole type order.
			ArcroleType[] arty = new ArcroleType[list.Count];
			list.CopyTo(arty);
			return arty;
		}

		#endregion

		#endregion
	}
}
