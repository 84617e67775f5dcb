/*
 * Validates and registers XBRL calculation links as one concrete TaxonomyRelationLinkProcessor. It
 * accepts only calculationLink elements in the XBRL linkbase namespace and decides from a link's
 * role whether to process it. Creating, listing, adding and removing root links all go to the
 * taxonomy set's calculation-specific members. For each arc it checks that the two elements'
 * balance attributes agree with the sign of the arc weight, and that summation-item arcs join
 * numeric items. Any problem goes to the inherited error handler rather than being thrown.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy {
	using Arc = Pelvitia.XML.XBRL.XWand.Common.Arc;
	using Locator = Pelvitia.XML.XBRL.XWand.Common.Locator;
	using System;
	using Pelvitia.XML.XBRL.Jaxp.Parsers;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
	using Pelvitia.XML.XLink.Dataset;
	using Pelvitia.XML.XBRL.Support;	
	using Pelvitia.XML.XBRL.XWand.Math;

	public sealed class CalculationLinkProcessor : TaxonomyRelationLinkProcessor {

		public override String Name {
			get { return NAME_CALCULATION; }
		}

		public override LinkType LinkType {
			get { return LinkType.LINK_TYPE_CALCULATION; }
		}

		public CalculationLinkProcessor(DocumentBuilder parser, Transformer transformer,
			XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver): base(parser, transformer, errHandler, entResolver, qNameResolver) {
		}

		protected internal override bool isTargetXLinkDecl(System.Xml.XmlElement elem) {
			return XBRLStringManager.isXbrlLinkbaseNsURI(elem.NamespaceURI) && XBRLStringManager.isLocalNameCalculationLink(elem.LocalName);
		}

		/// <summary>
		/// Accepts a null or empty role, or one that maps to the calculation link type. A non-empty
		/// role that maps to LINK_TYPE_UNSPECIFIED is accepted only when user-linkbase processing
		/// is enabled. A role that maps to any other link type is rejected, and href and mode are
		/// never consulted.
		/// </summary>
		public override bool canProcess(String role, String href, String mode) {
			// XBRL-SPEC-v2.1 (3.5.2.7, page 72) states that an XBRL processor SHALL process a simple-type extended link
			// in an extension linkbase containing a linkbase reference to a user-provided [XLINK] role that unambiguously
			// maps to an implied standard extended link role in the link. As a consequence, we determine
			// the process status of an extended-type link(also a simple-type extended link) in an extension linkbase
			// on whether or not the process-user-linkbase option is enabled.
			// This strategy applies to both calculation link and definition link.
			bool processUserLinkbase = ProcessUserLinkbaseEnabled;

			LinkType linkType = LinkbaseUtils.getLinkType(role);
			// Example: a role mapping to LINK_TYPE_DEFINITION makes both clauses false, so the
			// link is rejected. An unrecognised custom role with the option on fails the first
			// clause but passes the second.
			return !(role != null && role.Length > 0 && linkType != LinkType.LINK_TYPE_CALCULATION)
			                   || (processUserLinkbase && linkType == LinkType.LINK_TYPE_UNSPECIFIED);
		}

		public override bool canProcess(XLinkDeclaration xlDecl) {
			String namespaceURI = xlDecl.Definition.NamespaceURI;
			String localName = xlDecl.Definition.LocalName;
			// Both the namespace and the local name of the declaration's definition element must
			// be present. The null tests short-circuit, so the string checks never see null.
			return namespaceURI != null
			       && localName != null
			       && XBRLStringManager.isLocalNameCalculationLink(localName)
			       && XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI);
		}

		protected internal override RelationLink createRelationLink(TaxonomySet taxonomySet) {
			return taxonomySet.createCalculationLink();
		}

		protected internal override LinkList getRootRelationLinks(TaxonomySet taxonomySet) {
			return taxonomySet.RootCalculationLinks;
		}

		protected internal override void addRootRelationLink(TaxonomySet taxonomySet, RelationLink link) {
			// The cast assumes the link is a CalculationLink, such as one made by
			// createRelationLink; any other RelationLink throws InvalidCastException.
			taxonomySet.addRootCalculationLink((CalculationLink) link);
		}

		protected internal override void removeRootRelationLink(TaxonomySet taxonomySet, RelationLink rootRelLink) {
			taxonomySet.removeRootCalculationLink((CalculationLink) rootRelLink);
		}

		protected internal override ArcroleType[] getArcroleTypes(TaxonomySet taxonomySet) {
			// Returns only the arcrole types declared usable on calculation arcs. The cast
			// requires the set to be a TaxonomySetImpl, otherwise InvalidCastException is thrown.
			return ((Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl) taxonomySet).getArcroleTypeByUsedOn(ArcroleType_Fields.USED_ON_CALCULATION_ARC);
		}

		/// <summary>
		/// arcInfo1 must be a CalculationArc, since its weight is read through a cast. Locators
		/// already in locChecker skip the numeric-item test but still go through the balance test.
		/// </summary>
		protected internal override void checkLinkedElements(XBRLDocument xbrlDoc, ElementDecl elemDecl1, ElementDecl elemDecl2,
			Locator locInfo1, Locator locInfo2, Arc arcInfo1, System.Xml.XmlNode node1, System.Xml.XmlNode node2, System.Xml.XmlNode arcNode1,
			SetSupport locChecker) {
			String balance1 = elemDecl1.Balance;
			String balance2 = elemDecl2.Balance;
			BigDecimal linkWeight = ((CalculationArc) arcInfo1).Weight;
			String arcrole = arcInfo1.Arcrole;
			// both elements have balance values
			if (balance1 != null && balance2 != null) {
				bool isSameBalance = balance1.Equals(balance2);
				// A matching balance needs a non-negative weight and a differing balance needs a
				// non-positive one. Examples: debit to debit with weight -1 is reported, debit to
				// credit with weight 1 is reported, debit to credit with -1 passes, and weight 0
				// passes in every case.
				if (isSameBalance && System.Math.Sign(linkWeight.GetDecimal()) < 0) {
					reportError_ERROR_INVALID_BALANCE(xbrlDoc, elemDecl1, elemDecl2, node1, node2, arcNode1, linkWeight);
				} else if (!isSameBalance && System.Math.Sign(linkWeight.GetDecimal()) > 0) {
					reportError_ERROR_INVALID_BALANCE(xbrlDoc, elemDecl1, elemDecl2, node1, node2, arcNode1, linkWeight);
				}
			}
			// check if there is a non-numeric item element pointed from another one by a calculation summation-item link
			if (!locChecker.Contains(locInfo1) && !elemDecl1.NumericItemDecl) {
				if (XBRLStringManager.isArcroleSummationItem(arcrole)) {
					reportError_ERROR_NON_NUMERIC_ITEM_POINTED_BY_CALCULATION_LINK(xbrlDoc, elemDecl1, node1);
				}
			}
			if (!locChecker.Contains(locInfo2) && !elemDecl2.NumericItemDecl) {
				if (XBRLStringManager.isArcroleSummationItem(arcrole)) {
					reportError_ERROR_NON_NUMERIC_ITEM_POINTED_BY_CALCULATION_LINK(xbrlDoc, elemDecl2, node2);
				}
			}
		}

		private void reportError_ERROR_NON_NUMERIC_ITEM_POINTED_BY_CALCULATION_LINK(XBRLDocument xbrlDoc, ElementDecl elemDecl1, System.Xml.XmlNode node1) {
			// The namespace comes from the including schema. Together with the element name it
			// forms the message arguments, while the declaration and node travel as extra data.
			String tns = elemDecl1.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name = elemDecl1.Name;
			String systemID = xbrlDoc.SystemId;
			Object[] args = new Object[] {elemDecl1, node1};
			// Line and column are passed as -1, so only the document's system id locates the
			// error.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12422,
				new String[] {tns, name}, args, null, systemID, -1, -1));
		}

		/// <summary>
		/// The message carries both balances, the weight rendered as text, and each element's
		/// namespace and name. The arc node and both endpoint nodes are attached as extra data.
		/// </summary>
		private void reportError_ERROR_INVALID_BALANCE(XBRLDocument xbrlDoc, ElementDecl elemDecl1, ElementDecl elemDecl2, System.Xml.XmlNode node1, System.Xml.XmlNode node2, System.Xml.XmlNode arcNode1, BigDecimal weight) {
			String balance1 = elemDecl1.Balance;
			String balance2 = elemDecl2.Balance;
			String tns1 = elemDecl1.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name1 = elemDecl1.Name;
			String tns2 = elemDecl2.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name2 = elemDecl2.Name;
			String systemID = xbrlDoc.SystemId;
			Object[] args = new Object[] {arcNode1, node1, node2};
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12417,
				new String[] {balance1, balance2, Pelvitia.XML.XBRL.XWand.Util.Utils.ToString(weight), tns1, name1, tns2, name2}, args, null, systemID, -1, -1));
		}
	}
}
