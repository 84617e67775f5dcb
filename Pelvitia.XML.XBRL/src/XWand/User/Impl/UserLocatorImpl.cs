/*
 * Represents a user-defined XLink locator whose element name can be changed, checking the name and
 * its role against role types declared in the owning document. setName and the Role setter share
 * checkRole, which applies usedOn rules only when the owning extended link is a generic link. User
 * attributes are created lazily through UserLocatorAttrListImpl. clone rebuilds the locator in
 * another user extended link.
 */
using System;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.User.Internal;
using Pelvitia.XML.XBRL.XWand.Util;

using _Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;

namespace Pelvitia.XML.XBRL.XWand.User.Impl
{
	[Serializable]
	public class UserLocatorImpl : LocatorImpl, UserLocator, TitleHolder
	{
		/// <summary>
		/// Stays null until UserAttrs is first read. hasUserAttrs reads this field directly, so
		/// checking for attributes does not create the list.
		/// </summary>
		protected internal UserAttrList m_atts = null;
		private String m_namespaceURI;
		private String m_localName;
		private NamespacePrefixMap m_prefixMap = null;

		public virtual String NamespaceURI
		{
			get
			{
				return m_namespaceURI;
			}
		}

		public virtual String LocalName
		{
			get
			{
				return m_localName;
			}
		}

		public virtual UserAttrList UserAttrs
		{
			get
			{
				if (m_atts != null)
				{
					return m_atts;
				}

				// Double-checked creation under a lock on this, so concurrent readers get one
				// shared list.
				lock (this)
				{
					if (m_atts == null)
					{
						m_atts = new UserLocatorAttrListImpl(this);
					}

					return m_atts;
				}
			}
		}

		public override LinkType LocatorType
		{
			get
			{
				return LinkType.LINK_TYPE_UNSPECIFIED;
			}
		}

		protected internal override String ExpandedName
		{
			get
			{
				String namespaceURI = NamespaceURI;
				String localName = LocalName;

				return getExpandedName(namespaceURI, localName);
			}
		}

		private String getExpandedName(String namespaceURI, String localName)
		{
			if (namespaceURI != null && localName != null)
			{
				return ("{" + namespaceURI + "}" + localName);
			}

			return null;
		}

		public UserLocatorImpl(UserXLinkDeclInt xlDecl)
			: base(xlDecl)
		{
			setName(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, _Fields.W_LOC);
		}

		/// <summary>
		/// Placeholder namespace URIs throw XBRLDC4118W. When a validator exists, the normalized
		/// URI and NCName forms replace the input only if normalization is enabled. checkRole runs
		/// against the current role before the fields are written, so a disallowed rename throws
		/// and keeps the old name.
		/// </summary>
		public virtual void setName(String namespaceURI, String localName)
		{
			if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI))
			{
				String[] tmpStrArr = { namespaceURI };
				throw new XBRLIllegalArgumentException(XBRLItemCode.XBRLDC4118W, tmpStrArr);
			}

			XBRLValidator validator = Validator;
			XBRLDataProperties ddProps = DataProperties;
			if (validator != null)
			{
				String nmzNSuri = validator.validate(namespaceURI,
					XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
				if (nmzNSuri != null && ddProps.NormalizeValueEnabled)
				{
					namespaceURI = String.Intern(nmzNSuri);
				}

				String nmzName = validator.validateNCName(localName);
				if (nmzName != null && ddProps.NormalizeValueEnabled)
				{
					localName = String.Intern(nmzName);
				}
			}


			checkRole(namespaceURI, localName, Role);

			m_namespaceURI = namespaceURI;
			m_localName = localName;
		}

		public override String Role
		{
			get
			{
				return base.Role;
			}

			set
			{
				String role = value;

				RoleTypeInt roleType = checkRole(NamespaceURI, LocalName, role);
				// A matched role type supplies its own URI string; otherwise the interned raw
				// value is stored.
				m_role = (roleType != null) ? roleType.RoleURI : Utils.intern(role);
			}
		}

		/// <summary>
		/// A null role returns null. In a generic link, a missing role type throws XBRLDC4149W, and
		/// a type whose usedOn lacks the expanded name throws XBRLDC4119W; the usedOn test is
		/// skipped when the name is incomplete. Elsewhere the looked-up type is returned unchecked,
		/// possibly null.
		/// </summary>
		private RoleTypeInt checkRole(String namespaceURI, String localName, String role)
		{
			if (role == null)
			{
				return null;
			}

			XBRLDocument owner = xlDecl.OwnerDocument;
			RoleTypeInt roleType = (RoleTypeInt)XBRLUtils.getRoleTypeByRoleURI(owner, role);

			bool roleCheck1 = LinkbaseUtils.isGNL(OwnerXLinkDecl);
			if (roleCheck1)
			{
				String expandedName = getExpandedName(namespaceURI, localName);
				if (roleType != null)
				{
					if (expandedName != null && !roleType.hasUsedOn(expandedName))
					{
						String[] tmpStrArr = { role, expandedName };
						throw new XBRLIllegalArgumentException(
							XBRLItemCode.XBRLDC4119W, tmpStrArr);
					}
				}
				else
				{
					String[] tmpStrArr = { role, expandedName };
					throw new XBRLIllegalArgumentException(
						XBRLItemCode.XBRLDC4149W, tmpStrArr);
				}
			}

			return roleType;
		}

		public override Locator clone(XLinkDecl xlDecl)
		{
			if (xlDecl == null)
			{
				throw new System.NullReferenceException();
			}

			if (!(xlDecl is UserXLinkDecl))
			{
				String[] tmpStrArr = { ((xlDecl as XLinkDeclInt).LinkType).ToString() };
				throw new XBRLIllegalArgumentException(XBRLItemCode.XBRLDC4144W, tmpStrArr);
			}

			UserLocator loc = (xlDecl as UserXLinkDecl).createUserLocator();

			loc.setName(NamespaceURI, LocalName);
			// An XBRLDataException while copying the id is swallowed, so the clone continues
			// without that id.
			try
			{
				loc.Id = Id;
			}
			catch (XBRLDataException)
			{
			}
			loc.Label = Label;
			// Role comes after setName so that its check uses the copied name.
			loc.Role = Role;
			loc.Title = Title;

			//	Title cloning
			if (hasTitles())
			{
				TitleList tlist = Titles;
				int i = 0;
				for (int n = tlist.size(); i < n; i++)
				{
					Title title = tlist.get(i);
					loc.addTitle(title);
				}
			}

			//	UserAttrs cloning
			if (hasUserAttrs())
			{
				UserAttrList allUserAttrs = UserAttrs;
				UserAttrList uaList = loc.UserAttrs;
				for (int i = 0, n = allUserAttrs.Length; i < n; i++)
				{
					String uaURI = allUserAttrs.getNamespaceURI(i);
					String uaName = allUserAttrs.getLocalName(i);
					String uaValue = allUserAttrs.getValue(i);

					uaList.setAttribute(uaURI, uaName, uaValue);
				}
			}

			//	NamespacePrefixMap cloning
			(loc as UserLocatorImpl).NamespacePrefixMap = NamespacePrefixMap;

			return (loc);
		}

		public bool hasUserAttrs()
		{
			UserAttrList list = m_atts;
			return (list != null && list.Length > 0);
		}

		public Common.NamespacePrefixMap NamespacePrefixMap
		{
			get
			{
				return m_prefixMap;
			}

			set
			{
				m_prefixMap = value;
			}
		}
	}
}
