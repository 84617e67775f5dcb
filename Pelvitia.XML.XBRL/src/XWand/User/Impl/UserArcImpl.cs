/*
 * Represents a user-defined XLink arc whose element name can be changed, checking the name and its
 * arcrole against arcrole types declared in the owning document. setName and the Arcrole setter
 * both pass through checkArcrole. That method applies usedOn rules when the owning extended link
 * is a generic link or the arc itself is generic. User attributes are created lazily. clone
 * rebuilds the arc inside another user extended link by copying its name, XLink properties,
 * titles, user attributes and prefix map.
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
	public class UserArcImpl : ArcImpl, UserArc, TitleHolder
	{
		private String m_namespaceURI;
		private String m_localName;
		private NamespacePrefixMap m_prefixMap = null;

		public override String NamespaceURI
		{
			get
			{
				return m_namespaceURI;
			}
		}

		public override String LocalName
		{
			get
			{
				return m_localName;
			}
		}

		public virtual bool Generic
		{
			get
			{
				return isGeneric(NamespaceURI, LocalName);
			}
		}

		/// <summary>
		/// Local names that count as generic arcs when paired with the 2008 generic-link namespace
		/// URI; filled once in the static constructor.
		/// </summary>
		private static SetSupport GNL_NAME_SET;
		static UserArcImpl()
		{
			GNL_NAME_SET = new HashSetSupport();
			GNL_NAME_SET.Add(_Fields.W_CUSTOM_ARC);
		}

		/// <summary>
		/// An arc is generic when its local name is in GNL_NAME_SET under that namespace, or when
		/// the validator declares it substitutable for that element. A null namespace or name is
		/// never generic.
		/// </summary>
		private bool isGeneric(String namespaceURI, String localName)
		{
			if (namespaceURI != null && localName != null)
			{
				if (GNL_NAME_SET.Contains(localName))
				{
					if (XBRLStringManager.isXbrlGnl2008NsURI(namespaceURI))
					{
						return true;
					}
				}

				XBRLValidator validator = Validator;
				if (validator != null)
				{
					if (validator.isDefinedAsSubstitutable(namespaceURI, localName,
						XBRLNamespaceURIs_Fields.XBRL_GNL_2008_NS_URI, _Fields.W_CUSTOM_ARC))
					{
						return true;
					}
				}
			}

			return false;
		}

		public override UserAttrList UserAttrs
		{
			get
			{
				if (m_atts != null)
				{
					return m_atts;
				}

				// Double-checked creation under a lock on this, so concurrent readers share one
				// attribute list.
				lock (this)
				{
					if (m_atts == null)
					{
						m_atts = new UserArcAttrListImpl(this);
					}

					return m_atts;
				}
			}
		}

		public override LinkType ArcType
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

		public UserArcImpl(UserXLinkDeclInt xlDecl)
			: base(xlDecl)
		{
			setName(XBRLNamespaceURIs_Fields.XBRL_GNL_2008_NS_URI, _Fields.W_CUSTOM_ARC);
		}

		/// <summary>
		/// Placeholder namespace URIs throw XBRLDC4118W first. checkArcrole runs against the
		/// current arcrole before the fields are written, so a rename that the arcrole's usedOn
		/// list does not allow throws and keeps the old name.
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


			checkArcrole(namespaceURI, localName, Arcrole);

			m_namespaceURI = namespaceURI;
			m_localName = localName;
		}

		public override String Arcrole
		{
			get
			{
				return base.Arcrole;
			}

			set
			{
				String arcrole = value;

				ArcroleTypeInt arcroleType = checkArcrole(NamespaceURI, LocalName, arcrole);
				// A matched arcrole type supplies its own URI string; otherwise the interned raw
				// value is kept. attrChanged is reached only after the check has passed and the
				// value is stored.
				m_arcrole = (arcroleType != null) ? arcroleType.ArcroleURI
					: Utils.intern(arcrole);

				attrChanged();
			}
		}

		/// <summary>
		/// A null arcrole returns null at once. Under the generic conditions, a missing arcrole
		/// type throws XBRLDC4101W, and a type whose usedOn lacks the expanded name throws
		/// XBRLDC4100W; the usedOn test is skipped when either name part is null. Outside those
		/// conditions the looked-up type, possibly null, is returned without checks.
		/// </summary>
		private ArcroleTypeInt checkArcrole(String namespaceURI, String localName, String arcrole)
		{
			if (arcrole == null)
			{
				return null;
			}

			XBRLDocument owner = xlDecl.OwnerDocument;
			ArcroleTypeInt arcroleType = (ArcroleTypeInt)XBRLUtils.getArcroleTypeByArcroleURI(owner, arcrole);

			bool arcroleCheck1 = LinkbaseUtils.isGNL(OwnerXLinkDecl);
			bool arcroleCheck2 = isGeneric(namespaceURI, localName);
			if (arcroleCheck1 || arcroleCheck2)
			{
				String expandedName = getExpandedName(namespaceURI, localName);
				if (arcroleType != null)
				{
					if (expandedName != null && !arcroleType.hasUsedOn(expandedName))
					{
						String[] tmpStrArr = { arcrole, expandedName };
						throw new XBRLIllegalArgumentException(
							XBRLItemCode.XBRLDC4100W, tmpStrArr);
					}
				}
				else
				{
					String[] tmpStrArr = { arcrole, expandedName };
					throw new XBRLIllegalArgumentException(
						XBRLItemCode.XBRLDC4101W, tmpStrArr);
				}
			}

			return arcroleType;
		}

		public override Arc clone(XLinkDecl xlDecl)
		{
			if (xlDecl == null)
			{
				throw new System.NullReferenceException();
			}

			// Only user extended links can receive the copy; any other link type throws
			// XBRLDC4144W naming that type.
			if (!(xlDecl is UserXLinkDecl))
			{
				String[] tmpStrArr = { ((xlDecl as XLinkDeclInt).LinkType).ToString() };
				throw new XBRLIllegalArgumentException(XBRLItemCode.XBRLDC4144W, tmpStrArr);
			}

			UserArc arc = (xlDecl as UserXLinkDecl).createUserArc();

			// The name is set before Arcrole so that the arcrole check on the copy sees the copied
			// name.
			arc.setName(NamespaceURI, LocalName);
			arc.Actuate = Actuate;
			arc.Arcrole = Arcrole;
			arc.Order = Order;
			arc.Priority = Priority;
			arc.Show = Show;
			arc.Title = Title;
			arc.Use = Use;

			//	Title cloning
			if (hasTitles())
			{
				TitleList tlist = Titles;
				int i = 0;
				for (int n = tlist.size(); i < n; i++)
				{
					Title title = tlist.get(i);
					arc.addTitle(title);
				}
			}

			//	UserAttrs cloning
			if (hasUserAttrs())
			{
				UserAttrList allUserAttrs = UserAttrs;
				UserAttrList uaList = arc.UserAttrs;
				for (int i = 0, n = allUserAttrs.Length; i < n; i++)
				{
					String uaURI = allUserAttrs.getNamespaceURI(i);
					String uaName = allUserAttrs.getLocalName(i);
					String uaValue = allUserAttrs.getValue(i);

					uaList.setAttribute(uaURI, uaName, uaValue);
				}
			}

			//	NamespacePrefixMap cloning
			(arc as UserArcImpl).NamespacePrefixMap = NamespacePrefixMap;

			return (arc);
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

		/// <summary>
		/// Extends the base signature with the owner link's expanded name and this arc's. For
		/// example, base S, owner {u}link and arc {g}arc give S^{u}link^{g}arc. A null name adds an
		/// empty segment, since C# concatenates null as empty.
		/// </summary>
		protected internal override String getSignature_sub(String xlDeclSig, String uaSig)
		{
			UserXLinkDecl owner = (UserXLinkDecl)OwnerXLinkDecl;
			String localExpandedName = getExpandedName(owner.NamespaceURI, owner.LocalName);
			String expandedName = ExpandedName;

			return (base.getSignature_sub(xlDeclSig, uaSig) + "^" + localExpandedName + "^" + expandedName);
		}
	}
}
