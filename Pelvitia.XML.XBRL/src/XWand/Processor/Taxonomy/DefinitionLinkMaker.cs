/*
 * Overrides the hooks of TaxonomyRelationLinkMaker with definition-link choices: the link type,
 * the element names for locators, arcs and link containers, the root definition links of a
 * taxonomy set, and the arcrole types allowed on definition arcs. checkLinkedElements checks each
 * arc's two endpoint declarations against the arc's arcrole. Each failed rule is passed to
 * fatalError as an XBRLProcessorException that carries the declaration's namespace and name and
 * the document's system ID.
 */
using System;


using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
    public sealed class DefinitionLinkMaker : TaxonomyRelationLinkMaker
    {
        public DefinitionLinkMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
            : base(parser, transformer, errHandler, entResolver)
        {
        }

        protected internal override Pelvitia.XML.XBRL.XWand.Common.LinkType LinkType
        {
            get
            {
                return Pelvitia.XML.XBRL.XWand.Common.LinkType.LINK_TYPE_DEFINITION;
            }
        }


        /// <summary>
        /// The same locator element name is returned for any locator passed in. getArcName and
        /// getXLinkDeclName below work the same way for arcs and link containers.
        /// </summary>
        protected internal override string getLocatorName(Locator loc)
        {
            return XBRLWords_Fields.W_LOC;
        }

        protected internal override string getArcName(Arc arc)
        {
            return XBRLWords_Fields.W_DEFINITIONARC;
        }

        protected internal override string getXLinkDeclName(XLinkDecl xlDecl)
        {
            return XBRLWords_Fields.W_DEFINITIONLINK;
        }

        protected internal override LinkList getRootRelationLinks(TaxonomySet taxonomySet)
        {
            return taxonomySet.RootDefinitionLinks;
        }
        
        /// <summary>
        /// Only arcrole types declared as usable on definition arcs are returned, so arcrole types
        /// declared for other arc kinds are left out.
        /// </summary>
        protected internal override ArcroleType[] getArcroleTypes(TaxonomySetImpl taxonomySet)
        {
            return taxonomySet.getArcroleTypeByUsedOn(ArcroleType_Fields.USED_ON_DEFINITION_ARC);
        }

        /// <summary>
        /// elemDecl1 and elemDecl2 are the declarations at the two ends of the arc. The arcrole
        /// selects which rules apply, and a single arcrole can match more than one block below.
        /// </summary>
        protected internal override void checkLinkedElements(XBRLDocument xbrlDoc, ElementDecl elemDecl1, ElementDecl elemDecl2, Locator fromLoc, Locator toLoc, Arc arc)
        {
            string arcrole = arc.Arcrole;
            // General-special and essence-alias arcs need items at both ends. Because of the
            // else-if, when both ends fail only elemDecl1 is reported. For example, a tuple linked
            // to a tuple gives one report, for elemDecl1.
            if (XBRLStringManager.isArcroleGeneralSpecial(arcrole) || XBRLStringManager.isArcroleEssenceAlias(arcrole))
            {
                if (!elemDecl1.ItemDecl)
                {
                    reportError_ERROR_NON_ITEM_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl1);
                }
                else if (!elemDecl2.ItemDecl)
                {
                    reportError_ERROR_NON_ITEM_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl2);
                }
            }
            // Similar-tuples arcs need tuples at both ends. The else-if means only the first
            // failing end is reported.
            if (XBRLStringManager.isArcroleSimilarTuples(arcrole))
            {
                if (!elemDecl1.TupleDecl)
                {
                    reportError_ERROR_NON_TUPLE_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl1);
                }
                else if (!elemDecl2.TupleDecl)
                {
                    reportError_ERROR_NON_TUPLE_POINTED_BY_DEFINITION_LINK(xbrlDoc, elemDecl2);
                }
            }
            // Essence-alias arcs also go through the item checks above, then have item type,
            // period type and balance compared. These are separate ifs, each reporting against
            // elemDecl2, so one arc can trigger more than one of them.
            if (XBRLStringManager.isArcroleEssenceAlias(arcrole))
            {
                if (!XMLSchemaUtils.isItemTypeSame(elemDecl1, elemDecl2))
                {
                    reportError_ERROR_ESSENCE_ITEM_TYPE_AND_ALIAS_ITEM_TYPE_ARE_DIFFERENT(xbrlDoc, elemDecl2);
                }
                if (!XBRLUtils.equals(elemDecl1.PeriodType, elemDecl2.PeriodType))
                {
                    reportError_ERROR_ESSENCE_PERIOD_TYPE_AND_ALIAS_PERIOD_TYPE_ARE_DIFFERENT(xbrlDoc, elemDecl2);
                }
                // Balance is compared only when both declarations have one. If either is null the
                // check passes, so an item with a balance may link to an item without one. The
                // object casts make the null tests plain reference checks.
                if ((object)elemDecl1.Balance != null && (object)elemDecl2.Balance != null && !XBRLUtils.equals(elemDecl1.Balance, elemDecl2.Balance))
                {
                    reportError_ERROR_ESSENCE_BALANCEE_AND_ALIAS_BALANCE_ARE_DIFFERENT(xbrlDoc, elemDecl2);
                }
            }
        }

        /// <summary>
        /// Builds the error from the declaration's including-schema target namespace and name, and
        /// passes the document's system ID with -1 for both position arguments. The four reporters
        /// below follow the same pattern and differ only in the numeric code.
        /// </summary>
        private void reportError_ERROR_NON_ITEM_POINTED_BY_DEFINITION_LINK(XBRLDocument xbrlDoc, ElementDecl elemDecl)
        {
            String ns = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            String name = elemDecl.Name;
            String sourceID = xbrlDoc.SystemId;
            fatalError(new XBRLProcessorException(12423, new String[] { ns, name }, new Object[] { elemDecl }, null, sourceID, -1, -1));
        }

        private void reportError_ERROR_NON_TUPLE_POINTED_BY_DEFINITION_LINK(XBRLDocument xbrlDoc, ElementDecl elemDecl)
        {
            String ns = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            String name = elemDecl.Name;
            String sourceID = xbrlDoc.SystemId;
            fatalError(new XBRLProcessorException(12424, new String[] { ns, name }, new Object[] { elemDecl }, null, sourceID, -1, -1));
        }

        private void reportError_ERROR_ESSENCE_ITEM_TYPE_AND_ALIAS_ITEM_TYPE_ARE_DIFFERENT(XBRLDocument xbrlDoc, ElementDecl elemDecl)
        {
            String ns = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            String name = elemDecl.Name;
            String sourceID = xbrlDoc.SystemId;
            fatalError(new XBRLProcessorException(12425, new String[] { ns, name }, new Object[] { elemDecl }, null, sourceID, -1, -1));
        }

        private void reportError_ERROR_ESSENCE_PERIOD_TYPE_AND_ALIAS_PERIOD_TYPE_ARE_DIFFERENT(XBRLDocument xbrlDoc, ElementDecl elemDecl)
        {
            String ns = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            String name = elemDecl.Name;
            String sourceID = xbrlDoc.SystemId;
            fatalError(new XBRLProcessorException(12427, new String[] { ns, name }, new Object[] { elemDecl }, null, sourceID, -1, -1));
        }

        private void reportError_ERROR_ESSENCE_BALANCEE_AND_ALIAS_BALANCE_ARE_DIFFERENT(XBRLDocument xbrlDoc, ElementDecl elemDecl)
        {
            String ns = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            String name = elemDecl.Name;
            String sourceID = xbrlDoc.SystemId;
            fatalError(new XBRLProcessorException(12428, new String[] { ns, name }, new Object[] { elemDecl }, null, sourceID, -1, -1));
        }
    }
}
