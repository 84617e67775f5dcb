/*
 * Read-only views of user-defined link parts in a taxonomy set view. The arc and locator views
 * build on the shared wrapper bases and cast the base's original object to the user interface on
 * every read. The extended link view does the same with the base's original declaration. The node
 * and unresolved anchor views hold the original directly. Every setter, setName and create method
 * here throws NotSupportedException.
 */
using System;
using System.Xml;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;

namespace Pelvitia.XML.XBRL.XWand.User.wrapper
{
	/// <summary>Read-only view of a user-defined arc; names are read from the wrapped arc.</summary>
	[Serializable]
	public sealed class UserArcWrapper : ArcWrapper, UserArc
	{
		public UserArcWrapper(LinkInformationWrapper wrpLinkInfo)
			: base(wrpLinkInfo)
		{
		}

		public bool Generic
		{
			// The cast throws InvalidCastException when the arc held by the base is not a UserArc.
			// Every getter in this class shares that requirement.
			get { return ((UserArc)OrgArc).Generic; }
		}

		public String LocalName
		{
			get { return ((UserArc)OrgArc).LocalName; }
		}

		public String NamespaceURI
		{
			get { return ((UserArc)OrgArc).NamespaceURI; }
		}

		public NamespacePrefixMap NamespacePrefixMap
		{
			get { return ((UserArc)OrgArc).NamespacePrefixMap; }
			set { throw new NotSupportedException(); }
		}

		public void setName(String namespaceURI, String localName)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>Read-only view of a user-defined locator; names are read from the wrapped locator.</summary>
	[Serializable]
	public sealed class UserLocatorWrapper : LocatorWrapper, UserLocator
	{
		public UserLocatorWrapper(LinkInformationWrapper wrpLinkInfo)
			: base(wrpLinkInfo)
		{
		}

		public String LocalName
		{
			// As with the arc view, each read casts the base's locator to UserLocator and throws
			// InvalidCastException if it is not one.
			get { return ((UserLocator)OrgLocator).LocalName; }
		}

		public String NamespaceURI
		{
			get { return ((UserLocator)OrgLocator).NamespaceURI; }
		}

		public NamespacePrefixMap NamespacePrefixMap
		{
			get { return ((UserLocator)OrgLocator).NamespacePrefixMap; }
		}

		public UserAttrList UserAttrs
		{
			get { return ((UserLocator)OrgLocator).UserAttrs; }
		}

		public void setName(String namespaceURI, String localName)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>Read-only view of a user-defined extended link.</summary>
	[Serializable]
	public sealed class UserXLinkDeclWrapper : XLinkDeclWrapper, UserXLinkDecl
	{
		public UserXLinkDeclWrapper(XBRLDocumentWrapper wrpXbrlDoc, UserXLinkDecl orgXlDecl)
			: base(wrpXbrlDoc, orgXlDecl)
		{
		}

		public bool Generic
		{
			// Reads through m_orgXlDecl from the base, cast to UserXLinkDecl on each access.
			get { return ((UserXLinkDecl)m_orgXlDecl).Generic; }
		}

		public String LocalName
		{
			get { return ((UserXLinkDecl)m_orgXlDecl).LocalName; }
		}

		public String NamespaceURI
		{
			get { return ((UserXLinkDecl)m_orgXlDecl).NamespaceURI; }
		}

		/// <summary>
		/// Like every create overload here, this throws instead of adding to the wrapped link, so
		/// new arcs and locators must be made on the original declaration.
		/// </summary>
		public UserArc createUserArc()
		{
			throw new NotSupportedException();
		}

		public UserLocator createUserLocator()
		{
			throw new NotSupportedException();
		}

		public UserArc createUserArc(string namespaceURI, string localName)
		{
			throw new NotSupportedException();
		}

		public UserArc createUserArc(string namespaceURI, string localName, string arcrole)
		{
			throw new NotSupportedException();
		}

		public UserLocator createUserLocator(string namespaceURI, string localName)
		{
			throw new NotSupportedException();
		}

		public UserLocator createUserLocator(string namespaceURI, string localName, string label)
		{
			throw new NotSupportedException();
		}

		public void setName(String namespaceURI, String localName)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Read-only view of a node anchor: the node is that of the wrapped anchor, the owner is the
	/// document view.
	/// </summary>
	[Serializable]
	public sealed class UserNodeWrapper : UserNode
	{
		/// <summary>
		/// Reported as OwnerDocument in place of the wrapped node's own owner document, so callers
		/// stay within the view.
		/// </summary>
		private XBRLDocument m_wrpXbrlDoc;
		private UserNode m_orgUserNode;

		public UserNodeWrapper(XBRLDocument wrpXbrlDoc, UserNode orgUserNode)
		{
			m_wrpXbrlDoc = wrpXbrlDoc;
			m_orgUserNode = orgUserNode;
		}

		public String FragmentIdentifier
		{
			get { return m_orgUserNode.FragmentIdentifier; }
			set { throw new NotSupportedException(); }
		}

		public XmlNode Node
		{
			get { return m_orgUserNode.Node; }
			set { throw new NotSupportedException(); }
		}

		public XBRLDocument OwnerDocument
		{
			get { return m_wrpXbrlDoc; }
		}

		/// <summary>
		/// The anchor type is read from the wrapped node, so the view reports whatever kind the
		/// original has.
		/// </summary>
		public AnchorType AnchorType
		{
			get { return m_orgUserNode.AnchorType; }
		}

		public override String ToString()
		{
			// Passes through, so the text matches the wrapped node's ToString.
			return m_orgUserNode.ToString();
		}
	}

	/// <summary>Read-only view of an anchor whose target was not loaded.</summary>
	[Serializable]
	public sealed class UnresolvedAnchorWrapper : UnresolvedAnchor
	{
		private TaxonomySetWrapper m_wrpTaxonomySet;
		private UnresolvedAnchor m_orgAnchor;

		public UnresolvedAnchorWrapper(TaxonomySetWrapper wrpTaxonomySet, UnresolvedAnchor orgAnchor)
		{
			m_wrpTaxonomySet = wrpTaxonomySet;
			m_orgAnchor = orgAnchor;
		}

		public String FragmentIdentifier
		{
			get { return m_orgAnchor.FragmentIdentifier; }
			set { throw new NotSupportedException(); }
		}

		public String SystemId
		{
			get { return m_orgAnchor.SystemId; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Read from the wrapped anchor, as are the fragment identifier and system id.
		/// </summary>
		public AnchorType AnchorType
		{
			get { return m_orgAnchor.AnchorType; }
		}

		public override String ToString()
		{
			return m_orgAnchor.ToString();
		}
	}
}
