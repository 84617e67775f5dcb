/*
 * Declares a user-defined extended link element whose name is a namespace and local name pair,
 * defaulting to the generic custom link name. Renaming rejects reserved namespaces, validates and
 * optionally normalises both parts, and re-checks the current role against the new name before
 * storing it. A declaration counts as generic when its name is the generic custom link itself or,
 * according to the validator, substitutable for it. A generic declaration needs a role whose role
 * type lists the expanded name as usedOn, with XLink roles exempt. Factory methods make user arcs
 * and locators for the unspecified link type and pass other types to the base.
 */
using System;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.User.Internal;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.User.Impl
{
	/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl" /> 
	/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.Impl.UserXLinkDeclImpl" />
	[Serializable()]
	public sealed class UserXLinkDeclImpl : XLinkDeclImpl, UserXLinkDeclInt
	{
		private String m_namespaceURI = null;
		private String m_localName = null;
		/// <summary>
		/// Local names that count as generic links when they sit in the 2008 generic-link
		/// namespace; the static constructor adds W_CUSTOM_LINK as its only entry.
		/// </summary>
		private static SetSupport GNL_NAME_SET = new HashSetSupport();

		static UserXLinkDeclImpl()
		{
			GNL_NAME_SET.Add(XBRLWords_Fields.W_CUSTOM_LINK);
		}

		public String NamespaceURI 
		{ 
			get 
			{
				return m_namespaceURI;
			}
		}
		public String LocalName 
		{ 
			get 
			{
				return m_localName;
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl.isGeneric()" />
		public bool Generic 
		{ 
			get 
			{
				return isGeneric(NamespaceURI, LocalName);
			}
		}
		private bool isGeneric(String namespaceURI, String localName)
		{
			if (namespaceURI != null && localName != null) {
				// A direct name match is tried first; otherwise only a validator can show that the
				// element substitutes for the generic custom link, so without one the result is
				// false.
				if (GNL_NAME_SET.Contains(localName) &&
					XBRLStringManager.isXbrlGnl2008NsURI(namespaceURI)) {
					return true;
				}
				XBRLValidator validator = Validator;
				if (validator != null) {
					return validator.isDefinedAsSubstitutable(
						namespaceURI, localName,
						XBRLNamespaceURIs_Fields.XBRL_GNL_2008_NS_URI,
						XBRLWords_Fields.W_CUSTOM_LINK);
				}
			}
			return false;
		}

		protected internal override String ExpandedName
		{
			get
			{
				String namespaceURI = NamespaceURI;
				String localName    = LocalName;
				return getExpandedName(namespaceURI, localName);
			}
		}
		private String getExpandedName(String namespaceURI, String localName)
		{
			if (namespaceURI != null && localName != null)
			{
				// Builds the {namespace}localName form used in usedOn checks, for example
				// namespace urn:a with local name x gives {urn:a}x; null when either part is
				// missing.
				return  "{" + namespaceURI + "}" + localName;
			}
			else 
			{
				return null;
			}
		}

		// コンストラクタ
		public UserXLinkDeclImpl(XBRLDocument xbrlDoc,
			XBRLValidator validator, XBRLDataProperties xdProps)
			: base(xbrlDoc, validator, xdProps)
		{
			// Runs the full setName check, including the role check against whatever role the base
			// already holds.
			setName(XBRLNamespaceURIs_Fields.XBRL_GNL_2008_NS_URI, 
					XBRLWords_Fields.W_CUSTOM_LINK);
		}

		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl.setName(String, String)" />
		public void setName(String namespaceURI, String localName)
		{

			// The XBRL linkbase namespace is rejected with error 4156, with null parts shown
			// through Utils.getNonNullString; namespaces flagged by isPhNsURI raise error 4118.
			if (XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI)) {
				String[] msgArgs = {
					Utils.getNonNullString(namespaceURI),
						Utils.getNonNullString(localName) };
				throw new XBRLIllegalArgumentException(4156, msgArgs);
			} else if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI))
			{
				String[] msgArgs = { namespaceURI };
				throw new XBRLIllegalArgumentException(4118, msgArgs);
			}

			XBRLValidator validator = Validator;
			XBRLDataProperties xdProps = DataProperties;
			if (validator != null)
			{
				String normalizedValue;
				normalizedValue = validator.validate(namespaceURI,
					XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
				if (normalizedValue != null && xdProps.NormalizeValueEnabled)
				{
					namespaceURI = String.Intern(normalizedValue);
				}
				normalizedValue = validator.validateNCName(localName);
				if (normalizedValue != null && xdProps.NormalizeValueEnabled)
				{
					localName = String.Intern(normalizedValue);
				}
			}

			// The role is checked before assignment, so a role that does not fit the new name
			// throws and leaves the old name in place.
			checkRole(namespaceURI, localName, Role);
			m_namespaceURI = namespaceURI;
			m_localName    = localName;
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl.createUserArc()" />
		public UserArc createUserArc()
		{
			return new UserArcImpl(this);
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl.createUserArc(String, String)" />
		public UserArc createUserArc(String namespaceURI, String localName)
		{
			UserArc userArc = createUserArc();
			userArc.setName(namespaceURI, localName);
			return userArc;
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl.createUserArc(String, String, String)" />
		public UserArc createUserArc(String namespaceURI, String localName, String arcrole)
		{
			UserArc userArc = createUserArc(namespaceURI, localName);
			userArc.Arcrole = arcrole;
			return userArc;
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl.createUserLocator()" />
		public UserLocator createUserLocator()
		{
			return new UserLocatorImpl(this);
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl.createUserLocator(String, String)" />
		public UserLocator createUserLocator(String namespaceURI, String localName)
		{
			UserLocator userLocator = createUserLocator();
			userLocator.setName(namespaceURI, localName);
			return userLocator;
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserXLinkDecl.createUserLocator(String, String, String)" />
		public UserLocator createUserLocator(String namespaceURI, String localName, String label)
		{
			UserLocator userLocator = createUserLocator(namespaceURI, localName);
			userLocator.Label = label;
			return userLocator;
		}

		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XLinkDeclImpl.createLinkInformation(LinkType, String, String, String)" /> 
		public override LinkInformation createLinkInformation(LinkType linkType, String srcLocLabel, String destLocLabel, String arcrole)
		{
			// For the unspecified type a user locator pair and a user arc are built and labelled
			// here, then joined by the three-argument overload.
			if (linkType == LinkType.LINK_TYPE_UNSPECIFIED)
			{
				Locator srcLoc  = createUserLocator();
				Locator destLoc = createUserLocator();
				Arc arc         = createUserArc();
				srcLoc.Label    = srcLocLabel;
				destLoc.Label   = destLocLabel;
				arc.Arcrole     = arcrole;
				return createLinkInformation(srcLoc, destLoc, arc);
			}
			else 
			{
				return base.createLinkInformation(linkType, srcLocLabel, destLocLabel, arcrole);
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XLinkDeclImpl.createArc(LinkType)" />
		public override Arc createArc(LinkType linkType)
		{
			if(linkType == LinkType.LINK_TYPE_UNSPECIFIED)
			{
				return createUserArc();
			}
			else
			{
				return base.createArc(linkType);
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XLinkDeclImpl.createLocator(LinkType)" />
		public override Locator createLocator(LinkType linkType)
		{
			if(linkType == LinkType.LINK_TYPE_UNSPECIFIED)
			{
				return createUserLocator();
			}
			else
			{
				return base.createLocator(linkType);
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.XLinkDecl.Role" /> 
		public override String Role
		{
			get 
			{
				return base.Role;
			}
			set
			{
				String role = value;
				// A null role falls back to the standard link role. The stored value is the
				// matching role type's URI when one is found, otherwise the interned string, and
				// the role is then marked as explicitly set.
				if (role == null) {
					role = XLinkDecl_Fields.ROLE_LINK;
				}
				RoleTypeInt roleTypeObj = checkRole(NamespaceURI, LocalName, role);
				m_role = ((roleTypeObj != null) ? roleTypeObj.RoleURI : Utils.intern(role));
				m_isRoleSpecified = true;
			}
		}
		private RoleTypeInt checkRole(String namespaceURI, String localName, String role)
		{
			// With no role there is nothing to check.
			if (role == null) {
				return null;
			}
			RoleTypeInt roleTypeObj = (RoleTypeInt)
				XBRLUtils.getRoleTypeByRoleURI(xbrlDoc, role);
			// Non-generic names and XLink roles skip the usedOn check. A generic name whose role
			// type lacks this expanded name raises error 4146, and a role with no role type at all
			// raises error 4150.
			if (isGeneric(namespaceURI, localName) && !XBRLStringManager.isXLinkRole(role))
			{
				String expandedName = getExpandedName(namespaceURI, localName);
				if (roleTypeObj != null)
				{
					if (expandedName != null && !roleTypeObj.hasUsedOn(expandedName))
					{
						String[] msgArgs = { role, expandedName };
						throw new XBRLIllegalArgumentException(4146, msgArgs);
					}
				} 
				else 
				{
					String[] msgArgs = { role, expandedName };
					throw new XBRLIllegalArgumentException(4150, msgArgs);
				}
			}
			return roleTypeObj;
		}

		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XLinkDeclImpl.checkRole(LinkType, String)" />
		protected override void checkRole(LinkType linkType, String role)
		{
			// The link type is ignored because user declarations check roles by element name only.
			checkRole(NamespaceURI, LocalName, role);
		}

		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.XLinkDecl.LinkType" />
		public override LinkType LinkType 
		{ 
			get 
			{
				return LinkType.LINK_TYPE_UNSPECIFIED;
			} 
			// Assignments are ignored, so the link type stays unspecified.
			set 
			{}
		}
	}
}
