/*
 * Loads the Link Role Registry through the moderator factory. It checks that one known role and
 * one known arcrole are found and filtered by status and by the element they may be used on. It
 * also checks that a processor with registry processing switched on loads the test taxonomy
 * without reports. Each test loads the registry anew.
 */
using Pelvitia.XML.XBRL.LRR;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Xunit;

namespace Pelvitia.XML.XBRL.Tests
{
    /// <summary>Load the Link Role Registry and filter roles and arcroles by it.</summary>
    public class LrrTests
    {
        private const string LINK_NS = "http://www.xbrl.org/2003/linkbase";
        private const string NEGATED = "http://www.xbrl.org/2009/role/negatedLabel";
        private const string EXPLANATORY = "http://www.xbrl.org/2009/arcrole/fact-explanatoryFact";

        /// <summary>
        /// Goes from factory to moderator to loaded registry. loadLinkRoleRegistry takes no source
        /// argument, so the moderator decides which registry it reads.
        /// </summary>
        private static LinkRoleRegistryDataModel Load()
        {
            LinkRoleRegistryModerator moderator = LinkRoleRegistryModeratorFactory.newInstance().newLinkRoleRegistryModerator();
            return moderator.loadLinkRoleRegistry();
        }

        [Fact]
        public void TheRegistryHoldsItsRoleAndArcrole()
        {
            LinkRoleRegistryDataModel lrr = Load();

            RegisteredRoleList roles = lrr.getRegisteredRoles(NEGATED);
            Assert.Equal(1, roles.size());
            Assert.Equal(NEGATED, roles.get(0).RoleURI);
            Assert.True(roles.get(0).isUsedOn(LINK_NS, "label"));
            Assert.Equal(1, lrr.getRegisteredArcroles(EXPLANATORY).size());
            // An unregistered URI yields an empty list, not null.
            Assert.Equal(0, lrr.getRegisteredRoles("http://example.com/not/registered").size());
        }

        [Fact]
        public void RolesAreFilteredByStatusAndUse()
        {
            LinkRoleRegistryDataModel lrr = Load();

            // The negated label role counts as registered for link:label but not for
            // link:footnote.
            Assert.True(lrr.isRoleRegistered(NEGATED, LINK_NS, "label"));
            Assert.False(lrr.isRoleRegistered(NEGATED, LINK_NS, "footnote"));
            // With the XBRL 2.1 recommendation filter, the role is returned for label use and
            // filtered out for reference use.
            Assert.Equal(1, lrr.getRegisteredRoles(NEGATED, LinkRoleRegistryDataModel_Fields.FILTER_ROLE_XBRL21_REC, LINK_NS, "label").size());
            Assert.Equal(0, lrr.getRegisteredRoles(NEGATED, LinkRoleRegistryDataModel_Fields.FILTER_ROLE_XBRL21_REC, LINK_NS, "reference").size());
            Assert.True(lrr.isArcroleRegistered(EXPLANATORY, LINK_NS, "footnoteArc"));
            Assert.Equal(1, lrr.getRegisteredArcroles(EXPLANATORY, LinkRoleRegistryDataModel_Fields.FILTER_ARCROLE_XBRL21_REC, LINK_NS, "footnoteArc").size());
        }

        [Fact]
        public void TheProcessorLoadsTheTaxonomyWithTheRegistryOn()
        {
            XBRLProcessor processor = new XBRLProcessor();
            CollectingHandler handler = new CollectingHandler();
            processor.ErrorHandler = handler;
            // The property is named by its URI string. It is switched on before the taxonomy load,
            // so the load runs with the registry.
            processor.setProperty("http://www.pelvitia.com/xml/xwand/process-lrr", XBRLProperties_Fields.YES);

            TaxonomySet taxonomySet = processor.loadTaxonomySet(TestData.Source("test.xsd"));

            Assert.NotNull(TestData.Concept(taxonomySet, "Revenue"));
            Assert.True(handler.FatalErrors.Count == 0 && handler.Errors.Count == 0, handler.Describe());
        }
    }
}
