/*
 * Represents one usedOn entry of a role or arcrole type as a namespace URI, a local name and the
 * combined "{namespace}local" expanded name. The Value setter accepts only a fixed set of expanded
 * names, splits the accepted name and hands the parts to setValue. setValue validates and
 * optionally normalizes the parts, builds the expanded name, rejects a duplicate within the owning
 * type's usedOn list, asks the owner whether the old value may be dropped, and only then stores
 * the new fields. The owning type is attached through AbstractRoleType by UsedOnListImpl when
 * entries are added or removed, and setValue's duplicate and removal checks run only while an
 * owner is attached.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl
{
	/// <summary>
	/// UsedOnインターフェースの実装クラス。
	/// </summary>
	[Serializable]
	public sealed class UsedOnImpl : UsedOnInt, UsedOn
	{
		/// <summary>
		/// Whitelist for the Value setter: the fourteen RoleType usedOn constants and the six
		/// ArcroleType arc constants.
		/// </summary>
		private static readonly HashSetSupport expandedNameSet = new HashSetSupport();

		static UsedOnImpl()
		{
			expandedNameSet.Add(RoleType_Fields.USED_ON_LOC);
			expandedNameSet.Add(RoleType_Fields.USED_ON_LABEL);
			expandedNameSet.Add(RoleType_Fields.USED_ON_REFERENCE);
			expandedNameSet.Add(RoleType_Fields.USED_ON_FOOTNOTE);
			expandedNameSet.Add(RoleType_Fields.USED_ON_DEFINITION_LINK);
			expandedNameSet.Add(RoleType_Fields.USED_ON_CALCULATION_LINK);
			expandedNameSet.Add(RoleType_Fields.USED_ON_PRESENTATION_LINK);
			expandedNameSet.Add(RoleType_Fields.USED_ON_LABEL_LINK);
			expandedNameSet.Add(RoleType_Fields.USED_ON_REFERENCE_LINK);
			expandedNameSet.Add(RoleType_Fields.USED_ON_FOOTNOTE_LINK);
			expandedNameSet.Add(RoleType_Fields.USED_ON_LINKBASE_REF);
			expandedNameSet.Add(RoleType_Fields.USED_ON_SCHEMA_REF);
			expandedNameSet.Add(RoleType_Fields.USED_ON_ROLE_REF);
			expandedNameSet.Add(RoleType_Fields.USED_ON_ARCROLE_REF);

			expandedNameSet.Add(ArcroleType_Fields.USED_ON_DEFINITION_ARC);
			expandedNameSet.Add(ArcroleType_Fields.USED_ON_CALCULATION_ARC);
			expandedNameSet.Add(ArcroleType_Fields.USED_ON_PRESENTATION_ARC);
			expandedNameSet.Add(ArcroleType_Fields.USED_ON_LABEL_ARC);
			expandedNameSet.Add(ArcroleType_Fields.USED_ON_REFERENCE_ARC);
			expandedNameSet.Add(ArcroleType_Fields.USED_ON_FOOTNOTE_ARC);
		}

		private XBRLValidator m_validator;
		private XBRLDataProperties m_xdProps;
		private AbstractRoleTypeImpl m_abstractRoleType;

		/// <summary>
		/// Kept null when the local name is null, even if a namespace URI is set.
		/// </summary>
		private string expandedName;
		private string namespaceURI;
		private string localName;

		public string NamespaceURI
		{
			get
			{
				return namespaceURI;
			}
		}

		public string LocalName
		{
			get
			{
				return localName;
			}
		}

		/// <summary>
		/// 拡張名を取得する。
		/// </summary>
		public string ExpandedName
		{
			get
			{
				return expandedName;
			}
		}

		/// <summary>
		/// Write-only; the owner is read back only through this class's own field.
		/// </summary>
		public AbstractRoleTypeImpl AbstractRoleType
		{
			set
			{
				// 親要素の変更を行うとき、
				// 変更前の親要素がこのusedOnを保持している場合はエラー
				if
				(
					m_abstractRoleType != null
					&& value != null
					&& m_abstractRoleType != value
					&& m_abstractRoleType.UsedOns.contains(this)
				)
				{
					// RoleTypeType 0 selects the role error and any other value the arcrole error;
					// the owner's schema is passed as the document, and its SystemId becomes the
					// error location.
					if (m_abstractRoleType.RoleTypeType == 0)
					{
						reportError_ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT(
							m_abstractRoleType.Name,
							(RoleType)m_abstractRoleType,
							m_abstractRoleType.OwnerXMLSchema,
							m_abstractRoleType);
					}
					else
					{
						reportError_ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT(
							m_abstractRoleType.Name,
							(ArcroleType)m_abstractRoleType,
							m_abstractRoleType.OwnerXMLSchema,
							m_abstractRoleType);
					}
				}

				// Setting null is always accepted, which lets list removal and clear detach
				// entries without any check.
				m_abstractRoleType = value;
			}
		}

		/// <summary>
		/// A null validator disables all validation and normalization in setValue.
		/// </summary>
		public UsedOnImpl(XBRLValidator validator, XBRLDataProperties xdProps)
		{
			m_validator = validator;
			m_xdProps = xdProps;

			namespaceURI = null;
			localName = null;
			expandedName = null;
			m_abstractRoleType = null;
		}

		/// <summary>
		/// usedOn要素の参照している要素に関するNamespaceURIとLocalNameを設定する。
		/// </summary>
		/// <param name="namespaceURI">
		/// 参照する要素の名前空間名
		/// </param>
		/// <param name="localName">
		/// 参照する要素のローカル名
		/// </param>
		public void setValue(string namespaceURI, string localName)
		{
			// namespaceURIはxsd:anyURIで型検証する
			if (m_validator != null)
			{
				// Normalized results are used only when normalization is enabled, and are interned
				// so equal names share one string instance.
				string newNamespaceURI = m_validator.validate(namespaceURI,
					XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
				if (newNamespaceURI != null && m_xdProps.NormalizeValueEnabled)
				{
					namespaceURI = string.Intern(newNamespaceURI);
				}
				// localNameはxsd:NCNameで型検証する
				string newLocalName = m_validator.validateNCName(localName);
				if (newLocalName != null && m_xdProps.NormalizeValueEnabled)
				{
					localName = string.Intern(newLocalName);
				}
			}
			// {namespace}localname形式で生成
			string newExpandedName = namespaceURI != null ? "{" + namespaceURI + "}" : "{}";
			// A null namespace gives "{}", and a null local name makes the whole expanded name
			// null; for example namespace "N" and local "loc" give "{N}loc", while a null
			// namespace with "loc" gives "{}loc".
			newExpandedName = localName != null ? newExpandedName + localName : null;

			if (newExpandedName != null)
			{
				newExpandedName = string.Intern(newExpandedName);
				// usedOnの親要素(roleType)のもつ 等価なusedOnを検索
				if (m_abstractRoleType != null)
				{
					UsedOnList usedOns = m_abstractRoleType.UsedOns;
					// Every other entry of the owner's list is compared by expanded name; a match
					// throws 4204 before any field changes.
					for (int i = 0, n = usedOns.size(); i < n; i++)
					{
						UsedOn usedOn = usedOns.get(i);
						if (usedOn != this)
						{
							if (XBRLUtils.equals(usedOn.Value, newExpandedName))
							{
								throw new XBRLDataException(4204,
									new string[] {Value},
									new object[] { this, usedOn });
							}
						}
					}
				}
			}
			// Only a change away from an existing value, including a change to null, asks the
			// owner via checkRemoveUsedOn whether the old value may be dropped.
			if (expandedName != null && !XBRLUtils.equals(newExpandedName, expandedName))
			{
				// usedOnの変更が可能かチェックする
				if (m_abstractRoleType != null)
				{
					m_abstractRoleType.checkRemoveUsedOn(this);
				}
			}
			// Fields are assigned last, so any exception above leaves this usedOn with its
			// previous value.
			this.namespaceURI = namespaceURI;
			this.localName = localName;
			this.expandedName = newExpandedName;
		}

		/// <summary>
		/// 拡張名を取得・設定する。
		/// </summary>
		public string Value
		{
			get
			{
				return expandedName;
			}
			set
			{
				string newExpandedName = value;
				// 使用可能な拡張名はconstで宣言されたものだけ
				if (newExpandedName != null && !expandedNameSet.Contains(newExpandedName))
				{
					// A null value passes this check and clears the usedOn through setValue.
					throw new XBRLIllegalArgumentException(4097,
						new string[] { newExpandedName });
				}
				string newNamespaceURI = null;
				string newLocalName = null;
				if (newExpandedName != null && newExpandedName.Length > 0)
				{
					// Only names starting with '{' are split; for "{ab}cd" the closing brace is at
					// 3, giving namespace "ab" and local name "cd", and "{}x" gives an empty
					// namespace and local name "x".
					if (newExpandedName[0] == '{')
					{
						int pos = newExpandedName.IndexOf('}', 1);
						if (pos > 0)
						{
							newNamespaceURI = newExpandedName.Substring(1, pos - 1);
							if (pos + 1 < newExpandedName.Length)
							{
								newLocalName = newExpandedName.Substring(pos + 1);
							}
						}
					}
				}
				// An empty namespace rebuilds as "{}" in setValue, so the expanded name
				// round-trips to the same string.
				setValue(newNamespaceURI, newLocalName);
			}
		}

		internal void reportError_ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT(
			string role,
			RoleType roleType,
			XBRLDocument xbrlDoc,
			object obj)
		{
			string[] prms;
			object[] objs;

			prms = new string[] { role };
			objs = new object[] { roleType, xbrlDoc, obj };

			// Always throws; the returned location carries the document's SystemId with line and
			// column -1.
			throw new XBRLDataException(
				4219,
				prms,
				objs,
				null,
				xbrlDoc.SystemId,
				-1,
				-1);
		}

		internal void reportError_ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT(
			string arcrole,
			ArcroleType arcroleType,
			XBRLDocument xbrlDoc,
			object obj)
		{
			string[] prms;
			object[] objs;

			prms = new string[] { arcrole };
			objs = new object[] { arcroleType, xbrlDoc, obj };

			// Same as the role variant but with error 4220 for arcrole types.
			throw new XBRLDataException(
				4220,
				prms,
				objs,
				null,
				xbrlDoc.SystemId,
				-1,
				-1);
		}

		/// <summary>
		/// 本usedOnと指定したオブジェクトの内容が等価かどうか比較する。
		/// </summary>
		/// <param name="usedOn">比較するオブジェクト</param>
		/// <returns>引数のusedOnが、自usedOnと同じ拡張名を持っているか否か</returns>
		public bool s_equals(UsedOn usedOn)
		{
			if (usedOn == null)
			{
				return false;
			}
			// Equality is judged only on expanded names, not on owner or validator.
			return XBRLUtils.equals(usedOn.Value, this.Value);
		}

		/// <summary>
		/// Same entry point as setValue, with all of its checks.
		/// </summary>
		public void setValueWithName(string namespaceURI, string localName)
		{
			setValue(namespaceURI, localName);
		}

		/// <summary>
		/// Goes through the Value setter, so the whitelist check applies.
		/// </summary>
		public void setValueWithExpandedName(string expandedName)
		{
			Value = expandedName;
		}
	}
}
