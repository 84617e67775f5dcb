using System.Xml;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Util
{
	/// <summary>
	/// Classifies element declarations and instance elements by their XBRL Dimensions role.
	/// </summary>
	public class DimensionalTaxonomyUtils
	{
		private const string XBRLDT_NS = "http://xbrl.org/2005/xbrldt";
		private const string XBRLDI_NS = "http://xbrl.org/2006/xbrldi";

		private DimensionalTaxonomyUtils()
		{
		}

		/// <summary>An item in the substitution group of xbrldt:hypercubeItem.</summary>
		public static bool isHypercubeItem(ElementDecl decl)
		{
			return decl.ItemDecl && decl.canSubstituteElement(XBRLDT_NS, "hypercubeItem");
		}

		/// <summary>An item in the substitution group of xbrldt:dimensionItem.</summary>
		public static bool isDimensionItem(ElementDecl decl)
		{
			return decl.ItemDecl && decl.canSubstituteElement(XBRLDT_NS, "dimensionItem");
		}

		/// <summary>A dimension item without xbrldt:typedDomainRef.</summary>
		public static bool isExplicitDimensionItem(ElementDecl decl)
		{
			return isDimensionItem(decl) && decl.UserAttrs.getValue(XBRLDT_NS, "typedDomainRef") == null;
		}

		/// <summary>An item that is neither a hypercube nor a dimension.</summary>
		public static bool isPrimaryItem(ElementDecl decl)
		{
			return decl.ItemDecl && !isHypercubeItem(decl) && !isDimensionItem(decl);
		}

		/// <summary>An xbrldi:explicitMember element.</summary>
		public static bool isExplicitDimensionElement(XmlElement e)
		{
			return XBRLDI_NS.Equals(e.NamespaceURI) && "explicitMember".Equals(e.LocalName);
		}

		/// <summary>An xbrldi:typedMember element.</summary>
		public static bool isTypedDimensionElement(XmlElement e)
		{
			return XBRLDI_NS.Equals(e.NamespaceURI) && "typedMember".Equals(e.LocalName);
		}

		/// <summary>
		/// The domain member of the element among the heads of the relationships and, when
		/// recursive, their descendants; only members in the role count unless it is null.
		/// Null when there is none.
		/// </summary>
		public static DomainMember getDomainMember(DimensionDomainRelationshipList rels, string xlinkRole, ElementDecl decl, bool recursive)
		{
			for (int i = 0, n = rels.size(); i < n; i++)
			{
				DomainMember head = rels.get(i).DomainMember;
				if (matches(head, xlinkRole, decl))
				{
					return head;
				}
			}
			if (!recursive)
			{
				return null;
			}
			for (int i = 0, n = rels.size(); i < n; i++)
			{
				DomainMember dm = getDomainMember(rels.get(i).DomainMember.Children, xlinkRole, decl, true);
				if (dm != null)
				{
					return dm;
				}
			}
			return null;
		}

		/// <summary>
		/// The member of the element in the list or, when recursive, below it (depth first).
		/// </summary>
		public static DomainMember getDomainMember(DomainMemberList members, string xlinkRole, ElementDecl decl, bool recursive)
		{
			for (int i = 0, n = members.size(); i < n; i++)
			{
				DomainMember dm = members.get(i);
				if (matches(dm, xlinkRole, decl))
				{
					return dm;
				}
				if (recursive)
				{
					dm = getDomainMember(dm.Children, xlinkRole, decl, true);
					if (dm != null)
					{
						return dm;
					}
				}
			}
			return null;
		}

		private static bool matches(DomainMember dm, string xlinkRole, ElementDecl decl)
		{
			return dm.ElementDecl == decl && (xlinkRole == null || xlinkRole.Equals(dm.XLinkRole));
		}
	}

	/// <summary>
	/// Texts for the parameters of dimension messages.
	/// </summary>
	public class MessageUtils
	{
		private MessageUtils()
		{
		}

		/// <summary>"{namespace}name" of the declaration, or "null".</summary>
		public static string convertElementDeclToString(ElementDecl decl)
		{
			if (decl == null)
			{
				return "null";
			}
			return "{" + decl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema() + "}" + decl.Name;
		}
	}

	public class XBRLDimensionProcessorUtils
	{
		private XBRLDimensionProcessorUtils()
		{
		}

		/// <summary>xbrldt:targetRole of the arc, or null.</summary>
		public static string getTargetRole(Pelvitia.XML.XBRL.XWand.Common.LinkInformation li)
		{
			return li.Arc.UserAttrs.getValue("http://xbrl.org/2005/xbrldt", "targetRole");
		}
	}
}
