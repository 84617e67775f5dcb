/*
 * Loads instance documents against the test.xsd taxonomy and checks how contexts, units, facts,
 * tuples and footnotes are read, and which error codes are reported for faulty files. The handler
 * is attached before the taxonomy is loaded, so taxonomy reports are collected too. xUnit creates
 * a new class instance for each test, so each test starts with empty handler lists. Two tests
 * build their own processor with schema validation switched on.
 */
using System.Linq;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Xunit;
using Tuple = Pelvitia.XML.XBRL.XWand.Instance.Tuple;

namespace Pelvitia.XML.XBRL.Tests
{
    /// <summary>Read instances with their taxonomy, walk and validate them.</summary>
    public class InstanceTests
    {
        private readonly XBRLProcessor processor = new XBRLProcessor();
        private readonly CollectingHandler handler = new CollectingHandler();
        private readonly TaxonomySet taxonomySet;

        public InstanceTests()
        {
            processor.ErrorHandler = handler;
            taxonomySet = processor.loadTaxonomySet(TestData.Source("test.xsd"));
        }

        /// <summary>
        /// Scans linearly and returns the first context with a matching id, or null. Callers
        /// dereference the result, so a missing id surfaces as a NullReferenceException.
        /// </summary>
        internal static Context ContextById(Instance instance, string id)
        {
            ContextList contexts = instance.Contexts;
            for (int i = 0; i < contexts.size(); i++)
                if (contexts.get(i).Id == id)
                    return contexts.get(i);
            return null;
        }

        /// <summary>
        /// Same linear scan over units; returns null when no unit has the id.
        /// </summary>
        internal static Unit UnitById(Instance instance, string id)
        {
            UnitList units = instance.Units;
            for (int i = 0; i < units.size(); i++)
                if (units.get(i).Id == id)
                    return units.get(i);
            return null;
        }

        [Fact]
        public void ContextsCarryEntityPeriodSegmentAndScenario()
        {
            Instance instance = processor.loadInstance(taxonomySet, TestData.Source("valid.xml"));

            // valid.xml holds three contexts: D2024, I2024 and D2024_North.
            Assert.Equal(3, instance.Contexts.size());
            Context d = ContextById(instance, "D2024");
            Assert.Equal("ACME", d.Entity.Identifier.Value);
            Assert.Equal("http://example.com/id", d.Entity.Identifier.Scheme);
            // IsAssignableFrom returns the period already cast and fails if it is not a Duration.
            Duration duration = Assert.IsAssignableFrom<Duration>(d.Period);
            Assert.Equal("2024-01-01", duration.StartDate);
            Assert.Equal("2024-12-31", duration.EndDate);
            Assert.Null(d.Entity.Segment);
            Assert.Null(d.Scenario);

            Instant instant = Assert.IsAssignableFrom<Instant>(ContextById(instance, "I2024").Period);
            Assert.Equal("2024-12-31", instant.Date);

            Context north = ContextById(instance, "D2024_North");
            Assert.NotNull(north.Entity.Segment);
            // The segment is checked through its raw inner XML, so any element text containing
            // North passes.
            Assert.Contains("North", north.Entity.Segment.SegmentElements.InnerXml);
            Assert.NotNull(north.Scenario);
        }

        [Fact]
        public void UnitsIncludeADivide()
        {
            Instance instance = processor.loadInstance(taxonomySet, TestData.Source("valid.xml"));

            Assert.Equal(3, instance.Units.size());
            Assert.Equal(UnitType.UNIT_TYPE_MULTIPLY, UnitById(instance, "EUR").UnitType);
            // The EURperShare unit must be a Divide with EUR as its first numerator measure and
            // shares as its first denominator measure.
            Divide perShare = Assert.IsAssignableFrom<Divide>(UnitById(instance, "EURperShare"));
            Assert.Equal("EUR", perShare.NumeratorMeasures.get(0).LocalName);
            Assert.Equal("shares", perShare.DenominatorMeasures.get(0).LocalName);
        }

        [Fact]
        public void FactsTuplesAndFootnotesAreThere()
        {
            Instance instance = processor.loadInstance(taxonomySet, TestData.Source("valid.xml"));

            // Two Revenue facts exist. The first one returned must be the 1000 fact in D2024 with
            // unit EUR.
            InstanceElementList revenues = instance.getUserElementsByElementDecl(TestData.T_NS, "Revenue");
            Assert.Equal(2, revenues.size());
            NumericItem revenue = (NumericItem)revenues.get(0);
            Assert.Equal("1000", revenue.Value.ToString());
            Assert.Equal("0", revenue.Decimals);
            Assert.Equal("EUR", revenue.Unit.Id);
            Assert.Equal("D2024", revenue.Context.Id);

            InstanceElementList names = instance.getUserElementsByElementDecl(TestData.T_NS, "Name");
            // Enumerable.Range adapts the size/get list to a sequence, so Contains can check that
            // at least one Name fact is nil.
            Assert.Contains(Enumerable.Range(0, names.size()).Select(i => (UserElement)names.get(i)), n => n.Nil);

            InstanceElementList branches = instance.getUserElementsByElementDecl(TestData.T_NS, "Branch");
            Assert.Equal(1, branches.size());
            Tuple branch = (Tuple)branches.get(0);
            Assert.Equal(InstanceElementType.ELEMENT_TYPE_TUPLE, branch.ElementType);
            Assert.Equal(2, branch.Children.size());
            // The tuple's first child must be the item whose specified value is Main street.
            Assert.Equal("Main street", ((Item)branch.Children.get(0)).SpecifiedValue);

            // Footnotes are found by passing the fact, cast to Anchor, to the instance's footnote
            // link.
            ResourceList notes = instance.FootnoteLink.getResources((Anchor)revenue);
            Assert.Equal(1, notes.size());
            Footnote note = (Footnote)notes.get(0);
            Assert.Equal("en", note.Language);
            Assert.Contains("one-off", note.FootnoteElementsAsString);
        }

        [Fact]
        public void AValidInstanceGivesNoErrors()
        {
            processor.loadInstance(taxonomySet, TestData.Source("valid.xml"));
            // Describe is passed as the failure message, so a failing run prints what was
            // reported.
            Assert.True(handler.FatalErrors.Count == 0 && handler.Errors.Count == 0, handler.Describe());
        }

        [Fact]
        public void ACalculationInconsistencyIsReported()
        {
            processor.loadInstance(taxonomySet, TestData.Source("calc-error.xml"));
            // 12420: the summation of Profit gives 600, the fact says 700
            XBRLProcessorException e = Assert.Single(handler.All);
            Assert.Equal(12420, e.Code);
        }

        [Fact]
        public void Xbrl21ErrorsAreReported()
        {
            processor.loadInstance(taxonomySet, TestData.Source("xbrl21-errors.xml"));
            // Gathers the codes from every report the load produced.
            int[] codes = handler.All.Select(e => e.Code).ToArray();
            Assert.Contains(12407, codes);   // contextRef to a context that does not exist
            Assert.Contains(12369, codes);   // numeric fact without unitRef
            Assert.Contains(12370, codes);   // instant item in a duration context
            Assert.Contains(12320, codes);   // a value its type does not allow
            Assert.Contains(12429, codes);   // a tuple without a required child
            Assert.Equal(2, codes.Count(c => c == 39321));   // the same context id twice; the bad value
            // Five single codes plus two of 39321 make seven, so any further report fails this
            // count.
            Assert.Equal(7, codes.Length);
        }

        [Fact]
        public void SchemaValidationChecksAttributesValuesAndContentModels()
        {
            XBRLProcessor validating = new XBRLProcessor();
            CollectingHandler local = new CollectingHandler();
            validating.ErrorHandler = local;
            // Set before the taxonomy is loaded, so both loads on this processor run with schema
            // validation.
            validating.setProperty(XBRLProperties_Fields.PERFORM_SCHEMA_VALIDATION, XBRLProperties_Fields.YES);
            TaxonomySet ts = validating.loadTaxonomySet(TestData.Source("test.xsd"));

            validating.loadInstance(ts, TestData.Source("valid.xml"));
            Assert.True(local.Errors.Count == 0, local.Describe());

            // The same handler keeps collecting across both loads. Because valid.xml left Errors
            // empty, the count below covers only this file.
            validating.loadInstance(ts, TestData.Source("xbrl21-errors.xml"));
            // the missing unitRef, the pattern of Code, the tuple without Employees
            Assert.Equal(3, local.Errors.Count(e => e.Code == 36864));
        }

        [Fact]
        public void SchemaValidationReportsATupleMissingItsRequiredChoice()
        {
            XBRLProcessor validating = new XBRLProcessor();
            CollectingHandler local = new CollectingHandler();
            validating.ErrorHandler = local;
            validating.setProperty(XBRLProperties_Fields.PERFORM_SCHEMA_VALIDATION, XBRLProperties_Fields.YES);
            // Uses its own taxonomy and instance, separate from test.xsd.
            TaxonomySet ts = validating.loadTaxonomySet(TestData.Source("choice.xsd"));

            validating.loadInstance(ts, TestData.Source("choice.xml"));
            // the second Address holds neither Street nor Box
            Assert.Equal(1, local.Errors.Count(e => e.Code == 36864));
        }

        [Fact]
        public void ABrokenInstanceFileIsAFatalError()
        {
            // A missing instance file throws instead of being reported to the handler. ThrowsAny
            // accepts any exception type.
            Assert.ThrowsAny<System.Exception>(() => processor.loadInstance(taxonomySet, TestData.Source("no-such.xml")));
        }
    }
}
