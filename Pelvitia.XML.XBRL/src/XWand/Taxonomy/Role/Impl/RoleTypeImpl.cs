/*
 * Models a role type whose role URI is stored in the inherited Name and which may belong to a
 * schema inside a taxonomy set. A static table of built-in role types is filled once, each one
 * built with null schema, validator and properties and given a reference count of one. Changing
 * the URI follows a fixed order: validateRoleURI, then checks against the taxonomy set, then
 * assigning Name, then asking the owning schema to confirm uniqueness and re-key its map, with the
 * old Name restored if that step throws. changeRoleURI keeps the same order and afterwards
 * rewrites references to the old URI across the taxonomy set. Reference counting is driven by
 * addReferenceCount and reduceReferenceCount, which role type lists call when adding and removing
 * entries.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Impl.Mes;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl
{
	/// <summary>
	/// RoleTypeインターフェースの実装クラス。
	/// </summary>
	[Serializable]
	public sealed class RoleTypeImpl : AbstractRoleTypeImpl, RoleTypeInt, RoleType, AbstractRoleTypeInt
	{
		/// <summary>
		/// Used only to build the nested message text of the 4134 errors raised in validateRoleURI.
		/// </summary>
		private static readonly MessageResolver m_mesResolver = new CommonMessages();

		/// <summary>
		/// Indices 0 to 5 hold fixed roles, followed by one entry per label, reference and footnote
		/// role value in that order; for example, with L label values the first reference role sits
		/// at index 6 + L.
		/// </summary>
		public static RoleTypeInt[] BUILT_IN_ROLE_TYPES;

		/// <summary>
		/// Every built-in gets addReferenceCount at creation, so each starts out referenced with a
		/// count of one.
		/// </summary>
		static RoleTypeImpl()
		{
			int i, n;
			// Locator roles are collected first because the final array size is only known once
			// all three value arrays have been counted.
			ArrayList list = new ArrayList();

			i = 0;
			n = LabelLocatorImpl.LABEL_ROLE_VALUES.Length;
			for (; i < n; i++)
			{
				// addReferenceCount returns the same object, so creating the role type and marking
				// it referenced fit in one expression.
				RoleTypeInt roleType = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
				roleType.RoleURI = LabelLocatorImpl.LABEL_ROLE_VALUES[i];
				((AbstractRoleTypeInt)roleType).addUsedOn(RoleType_Fields.USED_ON_LABEL);

				list.Add(roleType);
			}

			i = 0;
			n = ReferenceLocatorImpl.REFERENCE_ROLE_VALUES.Length;
			for (; i < n; i++)
			{
				RoleTypeInt roleType = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
				roleType.RoleURI = ReferenceLocatorImpl.REFERENCE_ROLE_VALUES[i];
				((AbstractRoleTypeInt)roleType).addUsedOn(RoleType_Fields.USED_ON_REFERENCE);

				list.Add(roleType);
			}

			i = 0;
			n = FootnoteLocatorImpl.FOOTNOTE_ROLE_VALUES.Length;
			for (; i < n; i++)
			{
				RoleTypeInt roleType = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
				roleType.RoleURI = FootnoteLocatorImpl.FOOTNOTE_ROLE_VALUES[i];
				((AbstractRoleTypeInt)roleType).addUsedOn(RoleType_Fields.USED_ON_FOOTNOTE);

				list.Add(roleType);
			}

			// Built-inのRoleTypeを生成
			BUILT_IN_ROLE_TYPES = new RoleTypeImpl[6 + list.Count];

			// Entry 0 carries the link role and is the only built-in permitted on all six extended
			// link elements.
			BUILT_IN_ROLE_TYPES[0] = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
			BUILT_IN_ROLE_TYPES[0].RoleURI = XLinkDecl_Fields.ROLE_LINK;
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[0]).addUsedOn(RoleType_Fields.USED_ON_LABEL_LINK);
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[0]).addUsedOn(RoleType_Fields.USED_ON_REFERENCE_LINK);
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[0]).addUsedOn(RoleType_Fields.USED_ON_FOOTNOTE_LINK);
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[0]).addUsedOn(RoleType_Fields.USED_ON_CALCULATION_LINK);
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[0]).addUsedOn(RoleType_Fields.USED_ON_DEFINITION_LINK);
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[0]).addUsedOn(RoleType_Fields.USED_ON_PRESENTATION_LINK);

			BUILT_IN_ROLE_TYPES[1] = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
			// Entries 1 to 5 carry the five linkbase namespace URIs, each permitted only on
			// linkbaseRef.
			BUILT_IN_ROLE_TYPES[1].RoleURI = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_PRESENTATION_NS_URI;
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[1]).addUsedOn(RoleType_Fields.USED_ON_LINKBASE_REF);

			BUILT_IN_ROLE_TYPES[2] = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
			BUILT_IN_ROLE_TYPES[2].RoleURI = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_CALCULATION_NS_URI;
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[2]).addUsedOn(RoleType_Fields.USED_ON_LINKBASE_REF);

			BUILT_IN_ROLE_TYPES[3] = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
			BUILT_IN_ROLE_TYPES[3].RoleURI = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_DEFINITION_NS_URI;
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[3]).addUsedOn(RoleType_Fields.USED_ON_LINKBASE_REF);

			BUILT_IN_ROLE_TYPES[4] = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
			BUILT_IN_ROLE_TYPES[4].RoleURI = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_LABEL_NS_URI;
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[4]).addUsedOn(RoleType_Fields.USED_ON_LINKBASE_REF);

			BUILT_IN_ROLE_TYPES[5] = (new RoleTypeImpl(null, null, null, true)).addReferenceCount();
			BUILT_IN_ROLE_TYPES[5].RoleURI = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_REFERENCE_NS_URI;
			((AbstractRoleTypeInt)BUILT_IN_ROLE_TYPES[5]).addUsedOn(RoleType_Fields.USED_ON_LINKBASE_REF);

			i = 0;
			n = list.Count;
			for (; i < n; i++)
			{
				// The cast is needed because ArrayList stores elements as object.
				BUILT_IN_ROLE_TYPES[6 + i] = (RoleTypeInt)list[i];
			}
		}

		/// <summary>
		/// Number of current holders of this role type; changed only inside lock(this).
		/// </summary>
		private int referenceCount;
		/// <summary>
		/// Set true by every add and recomputed as referenceCount &gt; 0 by every reduce.
		/// </summary>
		private bool m_isReferenced;

		/// <summary>
		/// Not serialized, so after deserialization it is null and isRegisteredRole returns false
		/// until the property is set again.
		/// </summary>
		[NonSerialized] private RegisteredRole m_regRole;

		public RoleTypeImpl(XMLSchema schema,
			XBRLValidator validator,
			XBRLDataProperties xdProps,
			bool isBuiltin)
			: base(schema, 0, validator, xdProps, isBuiltin)
		{
			// A new instance starts unreferenced; the static constructor and RoleTypeListImpl.add
			// raise the count.
			referenceCount = 0;
			m_isReferenced = false;
		}

		/// <summary>
		/// role要素のURI属性値を取得・設定する。
		///
		/// URI属性値の変更を行うとき、以下のチェックが行われる。
		///
		/// 　・属性値を空文字が設定された場合例外
		/// 　・URI属性値が絶対URIではない場合例外
		/// 　・属性値がデータモデルオブジェクトから参照される場合例外
		/// 　・属性値の変更によって、タクソノミ中で一意とならない場合例外
		/// </summary>
		public string RoleURI
		{
			set
			{
				// Validation runs before any state changes, so a rejected URI throws with Name and
				// the schema untouched.
				value = validateRoleURI(value);
				string oldRoleURI = Name;

				XMLSchemaInt schema = (XMLSchemaInt)OwnerXMLSchema;
				// role要素が、XBRLTaxonomy中にある場合
				if (schema != null)
				{
					// 新旧の属性値が異なる場合
					if (oldRoleURI != null && !oldRoleURI.Equals(value))
					{
						// Runs only when a previous URI exists and differs from the new one; the
						// first role info that mentions the old URI and lists data model objects
						// for this role type is reported with its first object, before Name is
						// touched.
						RoleInfo[] roleInfos = RoleExtractor.getRoleInfos(schema.OwnerTaxonomySet);
						for (int i = 0;i < roleInfos.Length;i++)
						{
							RoleInfo roleInfo = roleInfos[i];

							// 個々のRoleInfoに変更前のroleへの参照が含まれる場合、
							// RoleInfoのターゲットとなるXBRLDocumentのインスタンスが持つ
							// データモデルオブジェクトからの参照を調べる
							if (roleInfo.containsRole(oldRoleURI))
							{
								// もし、データモデルオブジェクトがrole をroleRef でリンクしている場合、
								// 例外をスローする。
								XBRLDocument doc = roleInfo.TargetDocument;
								IList list = roleInfo.getModelObjectList(this);
								if (list.Count > 0)
								{
									Object obj = list[0];
									reportError_ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT(
										oldRoleURI,
										this,
										doc,
										obj);
								}
							}
						}
					}
				}

				// 属性値を設定
				Name = value;

				// Name was assigned before this block because checkDuplicateRoleType receives only
				// this object and reads the new URI from it; the check and the map update run only
				// when the schema's list already contains this role type, so a detached role type
				// is never checked for uniqueness.
				try
				{
					// role要素が、XBRLTaxonomy中にある場合
					if (schema != null)
					{
						if (schema.RoleTypes.contains(this))
						{
							schema.checkDuplicateRoleType(this);
							schema.updateRoleTypeMap(this, oldRoleURI, value);
						}
					}
				}
				catch (XBRLDataException e)
				{
					//441：エラー
					// roleURI の一意性チェックでエラーが生じた場合は
					// 属性値を元に戻して例外をスローする
					Name = oldRoleURI;

					// The old Name is already restored, so the object and the schema's URI map
					// agree again before the error propagates.
					throw e;
				}
			}
			get
			{
				return Name;
			}
		}

		/// <summary>
		/// roleTypeが参照すべきロールがタクソノミ中で参照されるかどうかを判定する。
		/// </summary>
		public bool Referenced
		{
			get
			{
				// Reflects the reference count only, not the data model scan done when the URI
				// changes.
				return m_isReferenced;
			}
		}

		/// <summary>
		/// RoleTypeが参照すべきロールのURIを変更する。</summary>
		/// <param name="roleURI">変更後のroleURI</param>
		/// <exception cref="XBRLDataException"> 変更前roleURIを参照するRoleTypeが他にある場合、変更後roleURIを参照するRoleTypeが他にある場合</exception>
		public void changeRoleURI(string roleURI)
		{
			// nullの場合は、RoleURIに設定するだけで返す
			if (roleURI == null)
			{
				// A null URI skips the duplicate-definition check and the reference rewrite,
				// leaving all handling to the RoleURI setter.
				RoleURI = roleURI;
				return;
			}

			roleURI = validateRoleURI(roleURI);

			string oldRoleURI = Name;

			XMLSchemaInt schema = (XMLSchemaInt)OwnerXMLSchema;
			// role要素が、XBRLTaxonomy中にある場合
			if (schema != null)
			{
				// 新旧の属性値が異なる場合
				if (oldRoleURI != null && !oldRoleURI.Equals(roleURI))
				{
					// roleURIをTaxonomySetから取得する
					TaxonomySet taxonomySet = schema.OwnerTaxonomySet;
					// Unlike the setter, this path does not inspect data model objects; it refuses
					// only when the old URI is defined by two or more role types in the taxonomy
					// set.
					RoleTypeList list = taxonomySet.getRoleTypesByRoleURI(oldRoleURI);

					// TaxonomySet内に、ロールURIが重複して定義されている場合は、例外発生
					if (list.size() > 1)
					{
						// Picks whichever of the first two entries is not this object: for [this,
						// X] get(1) is X, and for [X, this] get(1) is this, so get(0), X, is used.
						RoleType anotherCONTAINER = (list.get(1) == this) ? list.get(0) : list.get(1);

						throw new XBRLDataException(
							4199,
							new string[] { oldRoleURI },
							new object[] { this, anotherCONTAINER });
					}
				}
			}

			// 属性値を設定
			Name = roleURI;

			try
			{
				// role要素が、XBRLTaxonomy中にある場合
				if (schema != null)
				{
					if (schema.RoleTypes.contains(this))
					{
						schema.checkDuplicateRoleType(this);
						schema.updateRoleTypeMap(this, oldRoleURI, roleURI);
					}
				}
			}
			catch (XBRLDataException e)
			{
				// 441：エラー
				// roleURI の一意性チェックでエラーが生じた場合は
				// 属性値を元に戻して例外をスローする
				Name = oldRoleURI;

				throw e;
			}

			// References are rewritten only after the uniqueness check and map update have
			// succeeded, so a rejected rename leaves them pointing at the old URI, matching the
			// restored Name.
			if (schema != null)
			{
				// 新旧の属性値が異なる場合
				if (oldRoleURI != null && !oldRoleURI.Equals(roleURI))
				{
					// RoleTypeを参照する、XBRLDocument、RoleRef、Role、リンクベースRef
					// のxlink:hrefを変更する。
					NSChanger.changeRolesOfTaxonomySet(
						schema.OwnerTaxonomySet,
						oldRoleURI,
						roleURI);
				}
			}
		}

		/// <summary>
		/// RoleURIを検証する。
		/// 正規化する場合は、validate のvalueを返し、正規化処理を行わない
		///   場合は、引数で渡されたroleURIをそのまま返す。
		/// </summary>
		/// <param name="roleURI">roleURI</param>
		private string validateRoleURI(string roleURI)
		{
			// XBRLValidatorがnullの場合はValidatorなしxdprop取得のインスタンスの場合であり
			// ここでのチェックは行わない
			if (m_validator != null)
			{
				// roleURI は xsd:anyURIで型検証する
				string normalizedRoleURI = m_validator.validate(
					roleURI,
					XBRLValidator.XML_SCHEMA_NS_URI,
					"anyURI");
				// The normalized form replaces the input only when normalization is enabled;
				// otherwise the validator's result is discarded and the checks below apply to the
				// original string.
				if (normalizedRoleURI != null)
				{
					// 正規化を行う場合は、正規化された属性値を設定する
					if (m_xdProps.NormalizeValueEnabled)
					{
						roleURI = normalizedRoleURI;
					}
				}

				// @441 : エラー
				// 空文字、絶対URIではない場合、エラーが発生する
				if (roleURI != null && roleURI.Length == 0)
				{
					// Both failures raise 4134 and differ only in the nested message; with no
					// validator neither check runs, so empty or relative URIs are then accepted.
					throw new XBRLDataException(
						4134,
						new string[]{ m_mesResolver.getMessage(4097, new string[0]) },
						null);
				}
				else if (roleURI != null && !XMLUtils.isAbsoluteURI(roleURI))
				{
					throw new XBRLDataException(
						4134,
						new string[] { m_mesResolver.getMessage(4098, new string[] { roleURI }) },
						null);
				}
			}
			// The string returned here is what callers store in Name, so with normalization
			// enabled the stored URI can differ from the argument.
			return roleURI;
		}

		/// <summary>
		/// RoleTypeのID属性値をチェック。指定したIDがすでに設定されている
		/// 場合は例外、新しいIDの場合はチェック用のMapに保存する。
		/// </summary>
		/// <param name="id">チェックする属性値</param>
		protected internal override void checkId(string id)
		{
			// 新しいIDで、XBRLTaxonomy中のroleTypeの場合
			if (id != null && !id.Equals(Id))
			{
				// A null ID or one equal to the current Id is never checked, so re-setting the
				// same ID cannot clash with itself.
				XMLSchemaInt schema = (XMLSchemaInt)OwnerXMLSchema;
				// The ID is checked for uniqueness only while the role type has an owning schema
				// and is in the schema's list.
				if (schema != null && schema.RoleTypes.contains(this))
				{
					// RoleTypeのIDは、指定したIDがすでに使われている場合、
					// 例外をスローする
					schema.checkId(id, true);
				}
			}
		}

		/// <summary>
		/// RoleTypeの参照数を1増やす。</summary>
		/// <returns> 自分自身のオブジェクト</returns>
		public RoleTypeInt addReferenceCount()
		{
			lock(this)
			{
				// Count and flag are updated together under the instance lock so concurrent list
				// operations keep them consistent; returning this lets callers chain the call.
				referenceCount++;
				m_isReferenced = true;

				return this;
			}
		}

		/// <summary>
		/// RoleTypeの参照数を1減らす。</summary>
		/// <returns> 自分自身のオブジェクト</returns>
		public RoleTypeInt reduceReferenceCount()
		{
			lock(this)
			{
				// Two adds followed by one reduce leave the count at 1 and Referenced true; a
				// second reduce gives 0 and false.
				referenceCount--;
				m_isReferenced = referenceCount > 0;

				return this;
			}
		}

		/// <summary>
		/// 登録局によって規定されているRoleであれば、登録局が出している
		/// RegisteredRoleを返す
		/// </summary>
		public RegisteredRole RegisteredRole
		{
			get
			{
				return m_regRole;
			}
			set
			{
				m_regRole = value;
			}
		}

		/// <summary>
		/// RoleTypeが登録局によって出されているものかどうかを判断する
		/// </summary>
		/// <returns> 登録局によって出されているならtrue、そうでないならfalse </returns>
		public bool isRegisteredRole()
		{
			// A registered role exists only once the RegisteredRole property has been given a
			// non-null value.
			return m_regRole != null;
		}
	}
}
