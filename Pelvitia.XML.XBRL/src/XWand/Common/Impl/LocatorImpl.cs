/*
 * Abstract base for a locator that belongs to one XLink declaration and reaches the owner
 * document, validator and data properties only through that declaration. The Id and Label setters
 * run the value through the validator when there is one, and substitute the validator's result
 * only when it is non-null and normalization is enabled. An Id change is also passed to the owning
 * document when the document already holds this locator. The Role setter resolves the URI against
 * the document's role types and rejects roles that are undeclared or not usable on this element
 * name. Title elements live in a holder created on first need, and clone rebuilds a copy through
 * another declaration's factory.
 */
using XBRLDataProperties = Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLDataProperties;
using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
using XLinkDeclInt = Pelvitia.XML.XBRL.XWand.Common.Internal.XLinkDeclInt;
using LocatorInt = Pelvitia.XML.XBRL.XWand.Common.Internal.LocatorInt;
using XBRLDocumentInt = Pelvitia.XML.XBRL.XWand.Common.Internal.XBRLDocumentInt;
using RoleType = Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal.RoleTypeInt;
using XBRLIllegalArgumentException = Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalArgumentException;
using XBRLDataException = Pelvitia.XML.XBRL.XWand.Common.XBRLDataException;
using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;
using RoleType_Fields = Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType_Fields;
using XBRLWords_Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;

using System;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	/// <summary>
	/// リンク定義に記述されている "locator"相当のクラスの汎用的性質を実現した、抽象実装クラスである。
	/// </summary>
	[Serializable]
	public abstract class LocatorImpl:
		LocatorInt,
		Locator,
		TitleHolder
	{

		/// <summary>
		/// プロパティ用フィールド
		/// </summary>
		protected internal XLinkDeclInt xlDecl;
		// プロパティ用フィールド
		private System.String id;
		// プロパティ用フィールド
        protected internal System.String m_role;
		/// <summary>
		/// Holds the title attribute only; title elements are kept separately in m_titleHolder.
		/// </summary>
		private System.String title;
		/// <summary>
		/// Stays null until a title element is added or Titles is read, so null means no title
		/// elements.
		/// </summary>
		private TitleHolderImpl m_titleHolder;
		private System.String label;

		#region 追加プロパティ
		/// <summary>
		/// このロケータの種類を取得する。
		/// </summary>
		public abstract LinkType LocatorType
		{
			get;
		}

		/// <summary>
		/// このロケータに対応する id attribute値を表す文字列を取得または設定する。
		/// </summary>
		public virtual System.String Id
		{
			set
			{
				// With no validator the value is stored exactly as given.
				Helper.XBRLValidator validator = this.Validator;
				if (validator != null)
				{
					XBRLDataProperties dataprop = this.DataProperties;
					System.String validated = validator.validateID(value);
					// If the validator returns null or normalization is off, the caller's value is
					// kept unchanged.
					if (validated != null && dataprop.NormalizeValueEnabled)
						value = validated;
				}
				// The document is involved only when the id actually changes, so setting the same
				// id again does no document work.
				if (!Helper.XBRLUtils.equals(value, this.id))
				{
					XBRLDocumentInt doc = (XBRLDocumentInt) this.xlDecl.OwnerDocument;
					// A locator not yet registered in the document only updates its field here.
					if (doc.containsLocator(this))
					{
						// A null id skips checkId but is still passed to changeLocatorId.
						if (value != null)
							doc.checkId(value);
						doc.changeLocatorId(this, value);
					}
				}
				// The field is assigned after the document calls, so if checkId or changeLocatorId
				// throws, the locator keeps its old id.
				this.id = value;
			}

			get
			{
				return this.id;
			}
		}

		/// <summary>
		/// このロケータに対応する title attribute値を表す文字列を取得または設定する。
		/// </summary>
		public virtual System.String Title
		{
			set
			{
				this.title = value;
			}

			get
			{
				return this.title;
			}
		}

		/// <summary>
		/// このロケータに附加された title要素列を含むリストを取得する。
		/// </summary>
		public virtual TitleList Titles
		{
			get
			{
				// Fast path without locking once the holder exists.
				if (m_titleHolder != null)
				{
					return m_titleHolder.Titles;
				}
				else
				{
					lock (this)
					{
						// The null test is repeated inside the lock so that threads entering this
						// getter together create only one holder.
						if (m_titleHolder == null)
							m_titleHolder = new TitleHolderImpl();
						return m_titleHolder.Titles;
					}
				}
			}
		}

		/// <summary>
		/// このロケータの role属性値に対応するロールタイプを取得する。
		/// </summary>
		public virtual RoleType RoleType
		{
			get
			{
                XBRLDocument doc = OwnerDocument;
				System.String roleURI = this.Role;
				// A null role returns null without a lookup; otherwise the result is whatever the
				// owner document's role type lookup finds.
				return roleURI == null ?
					null :
					(RoleType) XBRLUtils.getRoleTypeByRoleURI(doc, roleURI);
			}
		}

		/// <summary>
		/// このロケータに対応する label attribute値を表す文字列を取得または設定する。
		/// </summary>
		public virtual System.String Label
		{
			set
			{
				Helper.XBRLValidator validator = this.Validator;
				if (validator != null)
				{
					XBRLDataProperties dataprop = this.DataProperties;
                    System.String validated = validator.validateNCName(value, false);
					if (validated != null && dataprop.NormalizeValueEnabled)
						value = validated;
				}
				this.label = value;
			}

			get
			{
				return this.label;
			}
		}


		/// <summary>
		/// 自分を src または dest とする、対応した arc情報の中から、具体的な arc要素を一つ選択し、
		/// 参照先の開始アンカーを取得する。
		/// </summary>
		public virtual Anchor ReferencedAnchor
		{
			get
			{
                return Helper.LinkbaseUtils.getReferencedAnchor(this);
			}
		}

		/// <summary>
		/// 自分を starting resource とする、対応した arc情報の中から、具体的な arc要素を一つ選択し、
		/// 参照先のリソースを取得する。
		/// </summary>
		public virtual Resource ReferencedResource
		{
			get
			{
				return Helper.LinkbaseUtils.getReferencedResource(this); 
			}
		}

		/// <summary>
		/// 自分の親にあたる XBRLDocumentオブジェクトを取得する。
		/// </summary>
		public virtual XBRLDocument OwnerDocument
		{
			get
			{
				// Goes through OwnerXLinkDecl, so a subclass overriding that property also changes
				// the document seen here.
				return this.OwnerXLinkDecl.OwnerDocument;
			}
		}

		/// <summary>
		/// 自分の親にあたる XLinkDeclオブジェクトを取得する。
		/// </summary>
		public virtual XLinkDecl OwnerXLinkDecl
		{
            get
            {
                return xlDecl;
            }

		}

        /// <summary>
        /// ロール値の使用先として検査する、このロケータの要素名を取得する。
        /// </summary>
        protected internal virtual System.String ExpandedName
        {
            get
            {
                // The Role setter requires a declared role type to list this name among its usedOn
                // elements.
                return RoleType_Fields.USED_ON_LOC;
            }
        }

        /// <summary>
        /// ロール値の使用先として追加で検査する要素名を取得する。
        /// </summary>
        protected internal virtual System.String ExpandedNameExt
        {
            get
            {
                // Null means only ExpandedName is checked; a subclass may return a second accepted
                // element name.
                return null;
            }
        }

		/// <summary>
		/// 当ロケータを含む XLinkDeclオブジェクトに設定されている
		/// 検証オブジェクトを取得する。
		/// </summary>
		public virtual Helper.XBRLValidator Validator
		{
			get
			{
                return this.xlDecl.Validator;
			}
		}

		/// <summary>
		/// 当ロケータを含む XLinkDeclオブジェクトに設定されている、
		/// データ属性オブジェクトを取得する。
		/// </summary>
		public virtual XBRLDataProperties DataProperties
		{
			get
			{
				return this.xlDecl.DataProperties;
			}
		}
		#endregion

		#region 公開コンストラクタメソッド

		/// <summary>
		/// XBRLオブジェクトに着脱可能な、ロケータ要素と等価のオブジェクトを生成する。
		/// </summary>
		public LocatorImpl(XLinkDeclInt xlDecl)
		{
			// Every other member dereferences xlDecl, so a null declaration is rejected at
			// construction.
			if (xlDecl == null)
				throw new System.NullReferenceException();
			this.xlDecl         = xlDecl;
		}
		#endregion

		#region 公開インスタンスメソッド
		// Title要素列 タクソノミ要素
		/// <summary>
		/// このロケータ情報にタイトルを追加する。
		/// </summary>
		/// <param name="title">このロケータ情報に追加するタイトルを表す Titleオブジェクト。</param>
		public void addTitle(Title title)
		{
			if (m_titleHolder == null)
			{
				m_titleHolder = new TitleHolderImpl();
			}
			m_titleHolder.addTitle(title);

		}

		/// <summary>
		/// このロケータ情報にタイトルを指定した位置に追加する。
		/// </summary>
		/// <param name="title">このロケータ情報に追加するタイトルを表す Titleオブジェクト。</param>
		/// <param name="ref_Renamed">指定した位置を示すタイトルを表す Titleオブジェクト。</param>
		public void insertTitle(Title title, Title ref_Renamed)
		{
			if (m_titleHolder == null)
			{
				m_titleHolder = new TitleHolderImpl();
			}
			m_titleHolder.insertTitle(title, ref_Renamed);

		}

		/// <summary>
		/// このロケータ情報から指定したタイトルを削除する。
		/// </summary>
		/// <param name="title">このロケータ情報から削除するタイトルを表す Titleオブジェクト。</param>
		public bool removeTitle(Title title)
		{
			if (m_titleHolder == null)
			{
				m_titleHolder = new TitleHolderImpl();
			}
			return m_titleHolder.removeTitle(title);
		}

		/// <summary>
		/// このロケータ情報にタイトルが存在するかを調べる。
		/// </summary>
		/// <returns>存在する場合は <code>true</code>を、存在しない場合は <code>false</code>を返す。</returns>
		public bool hasTitles()
		{
			// Returns false without creating a holder, unlike the Titles getter, which creates
			// one.
			return m_titleHolder != null && m_titleHolder.hasTitles();
		}

        /// <summary>
        /// このロケータに対応する role属性値を表すオブジェクトを取得または設定する。
        /// </summary>
        public virtual System.String Role
        {
            set
            {
                // 引数のロール値が宣言されており、このロケータで使用可能であるかを検査する。
                System.String validatedRoleURI = value;
                XBRLDocument doc = this.xlDecl.OwnerDocument;
                RoleType roleType = null;
                // A null value skips the lookup and both checks.
                if (validatedRoleURI != null)
                {
                    roleType = (RoleType) XBRLUtils.getRoleTypeByRoleURI(doc, validatedRoleURI);
                    System.String expdName = this.ExpandedName;
                    System.String expdNameExt = this.ExpandedNameExt;
                    // Text for error messages, for example "A" alone, or "A, B" when a second name
                    // exists.
                    System.String roleDetail = expdNameExt == null ?
                        expdName :
                        expdName + ", " + expdNameExt;
                    if (roleType != null)
                    {
                        // Rejects only when ExpandedName is non-null and neither name is among the
                        // role's usedOn entries; with a null ExpandedName any declared role is
                        // accepted.
                        if (expdName != null && !roleType.hasUsedOn(expdName) &&
                            (expdNameExt == null || !roleType.hasUsedOn(expdNameExt)))
                        {
                            System.String[] args = { validatedRoleURI, roleDetail };
                            throw new XBRLIllegalArgumentException(4119, args);
                        }
                    }
                    else
                    {
                        System.String[] args = { validatedRoleURI, roleDetail };
                        // The role URI is not declared as a role type in the owner document.
                        throw new XBRLIllegalArgumentException(4149, args);
                    }
                }
                // Any non-null value that reached here has a role type, so the stored URI comes
                // from it; the intern branch is taken only for a null value.
                this.m_role = roleType != null ?
                    roleType.RoleURI :
                    Utils.intern(validatedRoleURI);
            }

            get
            {
                return this.m_role;
            }
        }
		#endregion
		#region 公開インスタンスメソッド
		public virtual Locator clone(XLinkDecl xlDecl)
		{
			// The copy is created by the target declaration with the same LocatorType, so that
			// declaration determines the concrete class.
			Locator copied = xlDecl.createLocator(this.LocatorType);

			try
			{
				// When the Id setter throws, the copy's id stays as createLocator left it.
				copied.Id = this.Id;
			}
			catch (XBRLDataException)
			{
				// 不正な idは clone対象オブジェクトが自動的に修正したことを意味しているのであるから、
				// ここでは無条件に無視する。
			}

			copied.Label = this.Label;
			// The role is validated again against the target declaration's document, and a failure
			// there is not caught, so clone throws.
			copied.Role = this.Role;
			copied.Title = this.Title;

			// Checking hasTitles first avoids creating an empty holder on the source through the
			// Titles getter.
			if (this.hasTitles())
			{
				TitleList titles = this.Titles;
				for (int i = 0, len = titles.size(); i < len; i++)
				{
					Title title = titles.@get(i);
					// Titles are added to the copy in the source's list order.
					copied.addTitle(title);
				}
			}


			return copied;
		}
        #endregion

        #region オーバーライド
        /// <summary>
        /// 当オブジェクトの内容を表す文字列を返す。
        /// </summary>
        /// <returns>当オブジェクトの内容を表す文字列。
        /// label, role属性値から構成される。</returns>
        public override System.String ToString()
        {
            System.String labelValue    = this.Label;
            System.String roleValue     = this.Role;
            System.String equ           = XBRLWords_Fields.W_EMPTY;

            if (labelValue != null)
            {
                equ += labelValue;
            }
            if (roleValue != null)
            {
                equ = equ + " (role='" + roleValue + "')";
            }
            // Trim drops surrounding whitespace, such as the space before the role part when there
            // is no label; label "A" with role "R" gives "A (role='R')".
            equ = equ.Trim();
            if (equ.Length > 0)
                return equ;

            // With neither label nor role, the object's default string is returned.
            return base.ToString();
        }
        #endregion
        #region 内部定義のリテラル値型
        /// <summary>
        /// linkbase 関連 XBRL標準の排他分類型
        /// </summary>
        public struct RelationRoleOld_Fields
        {
            /// <summary>
            /// locator要素の属性値 relationShip=root に適用可能
            /// </summary>
            static public readonly System.String ROLE_ROOT = "http://www.xbrl.org/linkprops/locator/root";

        }

        /// <summary>
        /// linkbase 関連 XBRL標準の排他分類型
        /// </summary>
        public struct LabelRoleOld_Fields
        {
            /// <summary>
            /// locator要素の属性値 labelRr=standard または  label または省略　に適用可能
            /// </summary>
            static public readonly System.String ROLE_STANDARD = "http://www.xbrl.org/linkprops/label/standard";

            /// <summary>
            /// locator要素の属性値 labelRr= total に適用可能
            /// </summary>
            static public readonly System.String ROLE_TOTAL = "http://www.xbrl.org/linkprops/label/total";

        }

        #endregion // 内部定義のリテラル値型
    }

}
