/*
 * Validates and registers XBRL definition links in the same way, accepting only definitionLink
 * elements in the XBRL linkbase namespace. A link's role decides whether it is processed, and
 * root-link bookkeeping goes to the taxonomy set's definition-specific members. For each arc the
 * arcrole selects which element kinds the endpoints must be: general-special and essence-alias
 * need items, similar-tuples needs tuples, and requires-element accepts either. Essence-alias arcs
 * must also join elements whose item type, period type and any declared balances match. Every
 * violation is passed to the inherited error handler, and checking continues.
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

	public sealed class DefinitionLinkProcessor: TaxonomyRelationLinkProcessor {

		public override String Name {
			get { return NAME_DEFINITION; }
		}

		public override LinkType LinkType {
			get { return LinkType.LINK_TYPE_DEFINITION; }
		}

		public DefinitionLinkProcessor(DocumentBuilder parser, Transformer transformer,
			XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver): base(parser, transformer, errHandler, entResolver, qNameResolver) {
		}

		protected internal override bool isTargetXLinkDecl(System.Xml.XmlElement elem) {
			return XBRLStringManager.isXbrlLinkbaseNsURI(elem.NamespaceURI) && XBRLStringManager.isLocalNameDefinitionLink(elem.LocalName);
		}

		/// <summary>
		/// Accepts a null or empty role, or one that maps to the definition link type. A non-empty
		/// role mapping to LINK_TYPE_UNSPECIFIED is accepted only when user-linkbase processing is
		/// enabled, and any other link type is rejected. For example, a calculation role is
		/// rejected, while an unrecognised role passes only with the option on.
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
			return !(role != null && role.Length > 0 && linkType != LinkType.LINK_TYPE_DEFINITION)
			                   || (processUserLinkbase && linkType == LinkType.LINK_TYPE_UNSPECIFIED);
		}

		public override bool canProcess(XLinkDeclaration xlDecl) {
			String namespaceURI = xlDecl.Definition.NamespaceURI;
			String localName = xlDecl.Definition.LocalName;
			// Null namespace or local name yields false before any string comparison runs.
			return namespaceURI != null
			       && localName != null
			       && XBRLStringManager.isLocalNameDefinitionLink(localName)
			       && XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI);
		}

		protected internal override RelationLink createRelationLink(TaxonomySet taxonomySet) {
			return taxonomySet.createDefinitionLink();
		}

		protected internal override LinkList getRootRelationLinks(TaxonomySet taxonomySet) {
			return taxonomySet.RootDefinitionLinks;
		}

		protected internal override void addRootRelationLink(TaxonomySet taxonomySet, RelationLink link) {
			// The cast assumes a DefinitionLink, such as one made by createRelationLink; any other
			// RelationLink throws InvalidCastException.
			taxonomySet.addRootDefinitionLink((DefinitionLink) link);
		}

		protected internal override void removeRootRelationLink(TaxonomySet taxonomySet, RelationLink rootRelLink) {
			taxonomySet.removeRootDefinitionLink((DefinitionLink) rootRelLink);
		}

		protected internal override ArcroleType[] getArcroleTypes(TaxonomySet taxonomySet) {
			// Returns only the arcrole types declared usable on definition arcs. The cast throws
			// InvalidCastException unless the set is a TaxonomySetImpl.
			return ((Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl) taxonomySet).getArcroleTypeByUsedOn(ArcroleType_Fields.USED_ON_DEFINITION_ARC);
		}

		/// <summary>
		/// The arcrole blocks are independent ifs, so one arc can hit several. An essence-alias arc
		/// is checked for item endpoints and then for matching attributes. locChecker exempts a
		/// locator only from the kind checks.
		/// </summary>
		protected internal override void checkLinkedElements(XBRLDocument xbrlDoc, ElementDecl elemDecl1, ElementDecl elemDecl2,
			Locator locInfo1, Locator locInfo2, Arc arcInfo1,
			System.Xml.XmlNode node1, System.Xml.XmlNode node2, System.Xml.XmlNode arcNode1, SetSupport locChecker) {
			String arcrole = arcInfo1.Arcrole;
			if (XBRLStringManager.isArcroleGeneralSpecial(arcrole)
			    || XBRLStringManager.isArcroleEssenceAlias(arcrole)) {
				// Each end is tested separately, so an arc whose two ends are both non-items
				// reports two errors.
				if (!locChecker.Contains(locInfo1) && !elemDecl1.ItemDecl) {
					reportError_ERROR_NON_ITEM_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl1, node1);
				}
				if (!locChecker.Contains(locInfo2) && !elemDecl2.ItemDecl) {
					reportError_ERROR_NON_ITEM_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl2, node2);
				}
			}
			if (XBRLStringManager.isArcroleSimilarTuples(arcrole)) {
				if (!locChecker.Contains(locInfo1) && !elemDecl1.TupleDecl) {
					reportError_ERROR_NON_TUPLE_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl1, node1);
				}
				if (!locChecker.Contains(locInfo2) && !elemDecl2.TupleDecl) {
					reportError_ERROR_NON_TUPLE_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl2, node2);
				}
			}
			if (XBRLStringManager.isArcroleRequiresElement(arcrole)) {
				// Requires-element fails only for an element that is neither an item nor a tuple.
				if (!locChecker.Contains(locInfo1) && !elemDecl1.ItemDecl && !elemDecl1.TupleDecl) {
					reportError_ERROR_NON_ITEM_TUPLE_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl1, node1);
				}
				if (!locChecker.Contains(locInfo2) && !elemDecl2.ItemDecl && !elemDecl2.TupleDecl) {
					reportError_ERROR_NON_ITEM_TUPLE_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl2, node2);
				}
			}
			// These comparisons ignore locChecker. Although both declarations are compared, errors
			// name only the second element and its node.
			if (XBRLStringManager.isArcroleEssenceAlias(arcrole)) {
				if (!XMLSchemaUtils.isItemTypeSame(elemDecl1, elemDecl2)) {
					reportError_ERROR_ESSENCE_ITEM_TYPE_AND_ALIAS_ITEM_TYPE_ARE_DIFFERENT(xbrlDoc, elemDecl2, node2);
				}
				if (!XBRLUtils.equals(elemDecl1.PeriodType, elemDecl2.PeriodType)) {
					reportError_ERROR_ESSENCE_PERIOD_TYPE_AND_ALIAS_PERIOD_TYPE_ARE_DIFFERENT(xbrlDoc, elemDecl2, node2);
				}
				// Balance is compared only when both elements declare one. For example, an essence
				// with a debit balance and an alias with no balance passes.
				if (elemDecl1.Balance != null && elemDecl2.Balance != null && !XBRLUtils.equals(elemDecl1.Balance, elemDecl2.Balance)) {
					reportError_ERROR_ESSENCE_BALANCEE_AND_ALIAS_BALANCE_ARE_DIFFERENT(xbrlDoc, elemDecl2, node2);
				}
			}
		}

		/// <summary>
		/// Each reporter uses the same layout: the including schema's target namespace and the
		/// element name as message arguments, and the declaration and node as extra data. Line and
		/// column are -1, so only the system id locates the error. The reporters differ only in the
		/// error code.
		/// </summary>
		private void reportError_ERROR_NON_ITEM_POINTED_BY_DEFINITION_LINK(XBRLDocument xbrlDoc, ElementDecl elemDecl1, System.Xml.XmlNode node1) {
			String tns = elemDecl1.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name = elemDecl1.Name;
			String systemID = xbrlDoc.SystemId;
			Object[] args = new Object[] {elemDecl1, node1};
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12423,
				new String[] {tns, name}, args, null, systemID, -1, -1));
		}

		private void reportError_ERROR_NON_TUPLE_POINTED_BY_DEFINITION_LINK(XBRLDocument xbrlDoc, ElementDecl elemDecl1, System.Xml.XmlNode node1) {
			String tns = elemDecl1.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name = elemDecl1.Name;
			String systemID = xbrlDoc.SystemId;
			Object[] args = new Object[] {elemDecl1, node1};
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12424,
				new String[] {tns, name}, args, null, systemID, -1, -1));
		}

		private void reportError_ERROR_NON_ITEM_TUPLE_POINTED_BY_DEFINITION_LINK(XBRLDocument xbrlDoc, ElementDecl elemDecl1, System.Xml.XmlNode node1) {
			String tns = elemDecl1.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name = elemDecl1.Name;
			String systemID = xbrlDoc.SystemId;
			Object[] args = new Object[] {elemDecl1, node1};
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12426,
				new String[] {tns, name}, args, null, systemID, -1, -1));
		}

		/// <summary>
		/// The three essence-alias reporters receive the second element, so their messages name it
		/// rather than the first.
		/// </summary>
		private void reportError_ERROR_ESSENCE_ITEM_TYPE_AND_ALIAS_ITEM_TYPE_ARE_DIFFERENT(XBRLDocument xbrlDoc, ElementDecl elemDecl2, System.Xml.XmlNode node2) {
			String tns = elemDecl2.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name = elemDecl2.Name;
			String systemID = xbrlDoc.SystemId;
			Object[] args = new Object[] { elemDecl2, node2 };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12425,
				new String[] { tns, name }, args, null, systemID, -1, -1));
		}

		private void reportError_ERROR_ESSENCE_PERIOD_TYPE_AND_ALIAS_PERIOD_TYPE_ARE_DIFFERENT(XBRLDocument xbrlDoc, ElementDecl elemDecl2, System.Xml.XmlNode node2) {
			String tns = elemDecl2.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name = elemDecl2.Name;
			String systemID = xbrlDoc.SystemId;
			Object[] args = new Object[] { elemDecl2, node2 };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12427,
				new String[] { tns, name }, args, null, systemID, -1, -1));
		}

		private void reportError_ERROR_ESSENCE_BALANCEE_AND_ALIAS_BALANCE_ARE_DIFFERENT(XBRLDocument xbrlDoc, ElementDecl elemDecl2, System.Xml.XmlNode node2) {
			String tns = elemDecl2.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			String name = elemDecl2.Name;
			String systemID = xbrlDoc.SystemId;
			Object[] args = new Object[] { elemDecl2, node2 };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12428,
				new String[] { tns, name }, args, null, systemID, -1, -1));
		}
	}
}
