/*
 * Loads test.xsd with its five linkbases and checks the model the processor builds. This covers
 * concept attributes, labels by language and role, the presentation, calculation and definition
 * trees, references, and the custom role and arcrole types. Each test gets a new class instance
 * that reloads the taxonomy, with the handler attached first. Two tests load a taxonomy of their
 * own, one from a rewritten temporary copy and one from a missing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Xunit;

namespace Pelvitia.XML.XBRL.Tests
{
    /// <summary>Load the test taxonomy and walk it.</summary>
    public class TaxonomyTests
    {
        /// <summary>
        /// Custom role declared in test.xsd; the presentation tree lives under it.
        /// </summary>
        private const string STATEMENT_ROLE = "http://example.com/t/role/Statement";
        /// <summary>
        /// Standard link role, under which the calculation and definition trees are looked up.
        /// </summary>
        private const string STANDARD_ROLE = "http://www.xbrl.org/2003/role/link";

        private readonly CollectingHandler handler = new CollectingHandler();
        private readonly TaxonomySet taxonomySet;

        public TaxonomyTests()
        {
            XBRLProcessor processor = new XBRLProcessor();
            processor.ErrorHandler = handler;
            taxonomySet = processor.loadTaxonomySet(TestData.Source("test.xsd"));
        }

        [Fact]
        public void TheTaxonomyIsLoadedWithItsSchemasAndLinkbases()
        {
            Assert.True(handler.FatalErrors.Count == 0 && handler.Errors.Count == 0, handler.Describe());
            // Besides the entry schema, the set must also hold the XBRL instance and linkbase
            // schemas.
            Assert.NotNull(TestData.Schema(taxonomySet, TestData.T_NS));
            Assert.NotNull(TestData.Schema(taxonomySet, "http://www.xbrl.org/2003/instance"));
            Assert.NotNull(TestData.Schema(taxonomySet, "http://www.xbrl.org/2003/linkbase"));
            // Exactly one linkbase of each of the five standard types must be found.
            Assert.Equal(1, taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_LABEL).size());
            Assert.Equal(1, taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_PRESENTATION).size());
            Assert.Equal(1, taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_CALCULATION).size());
            Assert.Equal(1, taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_DEFINITION).size());
            Assert.Equal(1, taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_REFERENCE).size());
        }

        [Fact]
        public void ElementDeclarationsCarryTypePeriodTypeBalanceAndSubstitutionGroup()
        {
            ElementDecl revenue = TestData.Concept(taxonomySet, "Revenue");
            Assert.Equal("monetaryItemType", revenue.TypeLocalName);
            Assert.Equal("http://www.xbrl.org/2003/instance", revenue.TypeNamespaceURI);
            Assert.Equal("duration", revenue.PeriodType);
            Assert.Equal("credit", revenue.Balance);
            Assert.Equal("item", revenue.SubstitutionGroupLocalName);
            // Revenue is a monetary item, so all three derived flags are true; Employees below is
            // numeric but not monetary.
            Assert.True(revenue.ItemDecl);
            Assert.True(revenue.NumericItemDecl);
            Assert.True(revenue.MonetaryItemDecl);

            ElementDecl employees = TestData.Concept(taxonomySet, "Employees");
            Assert.Equal("instant", employees.PeriodType);
            Assert.True(employees.NumericItemDecl);
            Assert.False(employees.MonetaryItemDecl);

            ElementDecl name = TestData.Concept(taxonomySet, "Name");
            Assert.False(name.NumericItemDecl);
            Assert.True(name.Nillable);

            Assert.True(TestData.Concept(taxonomySet, "Statement").Abstract);
            // Statement must be abstract and Ratio a pure item.
            Assert.True(TestData.Concept(taxonomySet, "Ratio").PureItemDecl);

            ElementDecl branch = TestData.Concept(taxonomySet, "Branch");
            Assert.True(branch.TupleDecl);
            Assert.False(branch.ItemDecl);
            // Branch is a tuple, not an item, and must have a content model.
            Assert.NotNull(branch.ContentType);

            ElementDecl code = TestData.Concept(taxonomySet, "Code");
            Assert.Equal("codeItemType", code.TypeLocalName);
        }

        [Fact]
        public void LabelsComeInTwoLanguagesAndSeveralRoles()
        {
            LabelLink labels = taxonomySet.LabelLink;
            ElementDecl revenue = TestData.Concept(taxonomySet, "Revenue");

            Assert.Equal("Revenue", labels.getStandardLabel(revenue, "en").LabelElementsAsString);
            Assert.Equal("Omzet", labels.getStandardLabel(revenue, "nl").LabelElementsAsString);
            // The terse label role is asked for explicitly and gives a different English text than
            // the standard label.
            Assert.Equal("Sales", labels.getLabel(revenue, "http://www.xbrl.org/2003/role/terseLabel", "en").LabelElementsAsString);
            Assert.Equal("Winst", labels.getStandardLabel(TestData.Concept(taxonomySet, "Profit"), "nl").LabelElementsAsString);
        }

        /// <summary>
        /// Returns the element names of a link's children in list order. Children are cast by link
        /// type to reach ElementDecl. A child of any other type is skipped, so it shows up as a
        /// missing name in the assertions.
        /// </summary>
        private static List<string> ChildNames(RelationLink link)
        {
            var names = new List<string>();
            LinkList children = link.getChildrenList();
            for (int i = 0; i < children.size(); i++)
            {
                Link child = children.get(i);
                if (child is PresentationLink p) names.Add(p.ElementDecl.Name);
                else if (child is CalculationLink c) names.Add(c.ElementDecl.Name);
                else if (child is DefinitionLink d) names.Add(d.ElementDecl.Name);
            }
            return names;
        }

        [Fact]
        public void ThePresentationTreeHasTheStatementAsRoot()
        {
            // The third argument is null here, while the definition test passes an arcrole URI.
            LinkList roots = taxonomySet.getRootRelationLinks(LinkType.LINK_TYPE_PRESENTATION, STATEMENT_ROLE, null);
            Assert.Equal(1, roots.size());
            PresentationLink root = (PresentationLink)roots.get(0);
            Assert.Equal("Statement", root.ElementDecl.Name);
            // Child order is checked, so Revenue, Cost, Profit must come back in that order.
            Assert.Equal(new[] { "Revenue", "Cost", "Profit" }, ChildNames(root));
        }

        [Fact]
        public void TheCalculationSumsRevenueMinusCost()
        {
            LinkList roots = taxonomySet.getRootRelationLinks(LinkType.LINK_TYPE_CALCULATION, STANDARD_ROLE, null);
            Assert.Equal(1, roots.size());
            CalculationLink profit = (CalculationLink)roots.get(0);
            Assert.Equal("Profit", profit.ElementDecl.Name);
            Assert.Equal(new[] { "Revenue", "Cost" }, ChildNames(profit));

            var weights = new List<string>();
            LinkList children = profit.getChildrenList();
            for (int i = 0; i < children.size(); i++)
            {
                // For each child, the first link information entry supplies the calculation arc
                // from Profit to that child.
                LinkInformationList infos = profit.getLinkInformationList((RelationLink)children.get(i));
                CalculationArc arc = (CalculationArc)infos.get(0).Arc;
                weights.Add(arc.Weight.ToString());
            }
            // Weights 1 and -1 give Profit = Revenue - Cost, for example 1000 - 400 = 600.
            // Comparing as strings avoids depending on the weight's numeric type.
            Assert.Equal(new[] { "1", "-1" }, weights);
        }

        [Fact]
        public void DefinitionLinksUseTheCustomArcrole()
        {
            // The custom arcrole picks out the one definition tree, rooted at Ratio.
            LinkList roots = taxonomySet.getRootRelationLinks(LinkType.LINK_TYPE_DEFINITION, STANDARD_ROLE, "http://example.com/t/arcrole/explains");
            Assert.Equal(1, roots.size());
            DefinitionLink ratio = (DefinitionLink)roots.get(0);
            Assert.Equal("Ratio", ratio.ElementDecl.Name);
            Assert.Equal(new[] { "Profit" }, ChildNames(ratio));
        }

        [Fact]
        public void ReferencesHaveTheirParts()
        {
            ResourceList refs = taxonomySet.ReferenceLink.getResources(TestData.Concept(taxonomySet, "Revenue"));
            Assert.Equal(1, refs.size());
            // Revenue has one reference with two parts, in the order Name then the value 12.
            PartList parts = ((Reference)refs.get(0)).Parts;
            Assert.Equal(2, parts.size());
            Assert.Equal("Name", parts.get(0).LocalName);
            Assert.Equal("Accounting Act", parts.get(0).Value);
            Assert.Equal("12", parts.get(1).Value);
        }

        [Fact]
        public void TheCustomRoleAndArcroleTypesAreDeclared()
        {
            XMLSchema schema = TestData.Schema(taxonomySet, TestData.T_NS);
            RoleTypeList roleTypes = schema.RoleTypes;
            // One custom role type with three usedOn entries, and one custom arcrole type that
            // allows no cycles.
            Assert.Equal(1, roleTypes.size());
            RoleType role = roleTypes.get(0);
            Assert.Equal(STATEMENT_ROLE, role.RoleURI);
            Assert.Equal("Statement of profit", role.Definition.Value);
            Assert.Equal(3, role.UsedOns.size());

            ArcroleTypeList arcroleTypes = schema.ArcroleTypes;
            Assert.Equal(1, arcroleTypes.size());
            Assert.Equal("http://example.com/t/arcrole/explains", arcroleTypes.get(0).ArcroleURI);
            Assert.Equal("none", arcroleTypes.get(0).CyclesAllowed);

            // The role type can also be found through the taxonomy set by its URI.
            Assert.Equal(1, taxonomySet.getRoleTypesByRoleURI(STATEMENT_ROLE).size());
        }

        [Fact]
        public void AnExplicitXmlPrefixDeclarationIsNoError()
        {
            // A copy of the taxonomy whose schema and linkbases declare xmlns:xml.
            string dir = Path.Combine(Path.GetTempPath(), "xbrl-xmlns-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Inserts an explicit xmlns:xml declaration before every xmlns:xlink attribute. A
                // file without xmlns:xlink is copied unchanged. XML Namespaces allows this prefix
                // to be bound to that exact URI.
                foreach (string f in new[] { "test.xsd", "test-lab.xml", "test-pre.xml", "test-cal.xml", "test-def.xml", "test-ref.xml" })
                    File.WriteAllText(Path.Combine(dir, f), File.ReadAllText(TestData.Path(f))
                        .Replace("xmlns:xlink=", "xmlns:xml=\"http://www.w3.org/XML/1998/namespace\" xmlns:xlink="));
                XBRLProcessor processor = new XBRLProcessor();
                CollectingHandler local = new CollectingHandler();
                processor.ErrorHandler = local;
                TaxonomySet set = processor.loadTaxonomySet(new StreamSource(new Uri(Path.Combine(dir, "test.xsd")).AbsoluteUri));

                // No reports are expected, and the Dutch label shows that the linkbases still load
                // with the extra declaration.
                Assert.True(local.FatalErrors.Count == 0 && local.Errors.Count == 0, local.Describe());
                Assert.Equal("Omzet", set.LabelLink.getStandardLabel(TestData.Concept(set, "Revenue"), "nl").LabelElementsAsString);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AMissingEntrySchemaIsAFatalError()
        {
            XBRLProcessor processor = new XBRLProcessor();
            CollectingHandler local = new CollectingHandler();
            processor.ErrorHandler = local;
            // A missing entry schema throws out of loadTaxonomySet. The handler is attached but
            // not checked.
            Assert.ThrowsAny<System.Exception>(() => processor.loadTaxonomySet(TestData.Source("no-such.xsd")));
        }
    }
}
