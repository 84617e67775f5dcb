/*
 * Checks that the dimension processor builds a dimensional model from the taxonomy in dim.xsd and
 * judges instance documents against it. xUnit makes a new class instance for each test, so every
 * test starts with the taxonomy loaded and an empty error list. The first test walks the model
 * from hypercube to dimensions, domain members and the primary item. The other tests load an
 * instance and check both the boolean from validateInstance and the error codes the handler
 * collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Xunit;

namespace Pelvitia.XML.XBRL.Dimension.Tests
{
    public class XBRLDimensionProcessorTests
    {
        /// <summary>
        /// Puts error and fatal error reports into one list so tests can assert on their count and
        /// code. Warnings and messages are dropped, so they can never make a test fail.
        /// </summary>
        private class CollectingHandler : XBRLDimensionErrorHandler
        {
            public readonly List<XBRLDimensionException> Errors = new List<XBRLDimensionException>();
            public void error(XBRLDimensionException e) { Errors.Add(e); }
            public void warning(XBRLDimensionException e) { }
            public void fatalError(XBRLDimensionException e) { Errors.Add(e); }
            public void message(string message) { }
        }

        /// <summary>
        /// Turns a data file name into a file URI under the Data folder beside the test assembly,
        /// for example "valid.xml" becomes the absolute URI of BaseDirectory/Data/valid.xml.
        /// </summary>
        private static StreamSource Source(string file)
        {
            return new StreamSource(new Uri(Path.Combine(AppContext.BaseDirectory, "Data", file)).AbsoluteUri);
        }

        private readonly XBRLProcessor processor = new XBRLProcessor();
        private readonly TaxonomySet taxonomySet;
        private readonly XBRLDimensionProcessor dimensionProcessor = new XBRLDimensionProcessor();
        private readonly CollectingHandler handler = new CollectingHandler();

        public XBRLDimensionProcessorTests()
        {
            // The handler sits only on the dimension processor, so anything the XBRL processor
            // reports while loading dim.xsd is not collected here.
            taxonomySet = processor.loadTaxonomySet(new Source[] { Source("dim.xsd") }, new Source[0]);
            // This must be set before any createDimensionalTaxonomy call, because tests assert the
            // list is empty right after creation.
            dimensionProcessor.ErrorHandler = handler;
        }

        /// <summary>
        /// Returns null for a missing declaration, so the assertion fails with a clear mismatch
        /// instead of a NullReferenceException.
        /// </summary>
        private static string Name(ElementDecl decl)
        {
            return decl == null ? null : decl.Name;
        }

        [Fact]
        public void TaxonomyHasOneClosedHypercubeWithAnExplicitAndATypedDimension()
        {
            DimensionalTaxonomy dimTax = dimensionProcessor.createDimensionalTaxonomy(taxonomySet);

            Assert.Empty(handler.Errors);
            HypercubeList hypercubes = dimTax.HypercubeSet.Hypercubes;
            Assert.Equal(1, hypercubes.size());
            HypercubeDimensionRelationshipList dims = hypercubes.get(0).HypercubeDimensionRelationships;
            Assert.Equal(2, dims.size());
            // The casts rely on relationship order: the explicit dimension comes first and the
            // typed one second. If dim.xsd orders them differently, the casts throw
            // InvalidCastException.
            var region = (ExplicitDimensionItem)dims.get(0).DimensionItem;
            Assert.Equal("RegionAxis", Name(region.ElementDecl));
            Assert.Equal("AllRegions", Name(region.DefaultDomainMemberDecl));
            DomainMember domain = region.DimensionDomainRelationships.get(0).DomainMember;
            Assert.Equal("AllRegions", Name(domain.ElementDecl));
            // Compares the first two domain children in order, so North must come before South.
            Assert.Equal(new[] { "North", "South" }, new[] { Name(domain.Children.get(0).ElementDecl), Name(domain.Children.get(1).ElementDecl) });
            var customer = (TypedDimensionItem)dims.get(1).DimensionItem;
            Assert.Equal(DimensionItemType.TYPED, customer.Type);
            Assert.Equal("CustomerId", Name(customer.DomainElementDecl));

            PrimaryItem sales = dimTax.RootPrimaryItems.get(0);
            Assert.Equal("Sales", Name(sales.ElementDecl));
            // Takes the first inherited has-hypercube relationship of the first root primary item
            // and expects it closed and bound to the segment.
            HasHypercubeRelationship all = sales.InheritedHasHypercubeRelationships.get(0);
            Assert.True(all.Closed);
            Assert.Equal(ContextElementType.SEGMENT, all.ContextElement);
        }

        [Fact]
        public void InstanceWithMembersOfTheHypercubeIsValid()
        {
            DimensionalTaxonomy dimTax = dimensionProcessor.createDimensionalTaxonomy(taxonomySet);
            var instance = processor.loadInstance(taxonomySet, Source("valid.xml"));

            Assert.True(dimensionProcessor.validateInstance(dimTax, instance));
            Assert.Empty(handler.Errors);
        }

        /// <summary>
        /// Each row pairs an instance file with the one code it must raise. Assert.Single also
        /// fails if a file raises more than one error.
        /// </summary>
        [Theory]
        [InlineData("outside-domain.xml", XBRLDimensionException.XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR)]
        [InlineData("closed-extra.xml", XBRLDimensionException.XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR)]
        [InlineData("default-given.xml", XBRLDimensionException.XBRLDIE_DEFAULT_VALUE_USED_IN_INSTANCE_ERROR)]
        public void InvalidContextIsReported(string file, int code)
        {
            DimensionalTaxonomy dimTax = dimensionProcessor.createDimensionalTaxonomy(taxonomySet);
            var instance = processor.loadInstance(taxonomySet, Source(file));

            Assert.False(dimensionProcessor.validateInstance(dimTax, instance));
            XBRLDimensionException e = Assert.Single(handler.Errors);
            Assert.Equal(code, e.Code);
        }
    }
}
