/*
 * Supplies the presentation-link specifics to the taxonomy relation-link writer. These are the
 * loc, presentationArc and presentationLink element names, the taxonomy set's root presentation
 * links, the arcrole types used on presentation arcs for the cycle check, and a check that
 * parent-child arcs join only items or tuples. Every error found is raised as fatal with code
 * 12421.
 */
using System;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	/**
	 * <P>The functionality to create presentation links to Taxonomy.</P>
	 */
	public sealed class PresentationLinkMaker
		: TaxonomyRelationLinkMaker, XBRLNamespaceURIs, XBRLWords
	{
		protected internal override LinkType LinkType
		{
			get { return XWand.Common.LinkType.LINK_TYPE_PRESENTATION; }
		}

		public PresentationLinkMaker(DocumentBuilder parser, Transformer transformer,
			XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
			: base(parser, transformer, errHandler, entResolver)
		{
		}

		protected internal override String getLocatorName(Locator loc)
		{
			return XBRLWords_Fields.W_LOC;
		}

		protected internal override String getArcName(Arc arc)
		{
			return XBRLWords_Fields.W_PRESENTATIONARC;
		}

		protected internal override String getXLinkDeclName(XLinkDecl xlDecl)
		{
			return XBRLWords_Fields.W_PRESENTATIONLINK;
		}

		protected internal override LinkList getRootRelationLinks(TaxonomySet taxonomySet)
		{
			return taxonomySet.RootPresentationLinks;
		}

		protected internal override ArcroleType[] getArcroleTypes(TaxonomySetImpl taxonomySet)
		{
			// Only arcrole types declared as used on presentation arcs are given to the cycle
			// check.
			return taxonomySet.getArcroleTypeByUsedOn(ArcroleType_Fields.USED_ON_PRESENTATION_ARC);
		}

		/// <summary>
		/// Both ends of a parent-child arc must be items or tuples (12421, as when reading).
		/// </summary>
		protected internal override void checkLinkedElements(
			XBRLDocument xbrlDoc, ElementDecl elemDecl1, ElementDecl elemDecl2,
			Locator fromLoc, Locator toLoc, Arc arc)
		{
			// Arcs with any other arcrole are not checked. For parent-child arcs each end is
			// tested on its own, so an arc whose two ends are both neither item nor tuple reports
			// twice.
			if (XBRLStringManager.isArcroleParentChild(arc.Arcrole))
			{
				if (!elemDecl1.ItemDecl && !elemDecl1.TupleDecl)
				{
					reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_PRESENTATION_LINK(xbrlDoc, elemDecl1);
				}
				if (!elemDecl2.ItemDecl && !elemDecl2.TupleDecl)
				{
					reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_PRESENTATION_LINK(xbrlDoc, elemDecl2);
				}
			}
		}

		private void reportError_ERROR_NON_XBRL_ELEMENT_POINTED_BY_PRESENTATION_LINK(XBRLDocument xbrlDoc, ElementDecl elemDecl)
		{
			// The message parameters are the namespace given by
			// getTargetNamespaceOfIncludingSchema and the element's name; the declaration itself
			// travels with the exception as an object.
			String[] params1 = { elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema(), elemDecl.Name };
			Object[] params2 = { elemDecl };
			// Reported as fatal, carrying the document's system id and -1 for both position
			// arguments.
			fatalError(new XBRLProcessorException(12421, params1, params2, null, xbrlDoc.SystemId, -1, -1));
		}
	}
}
