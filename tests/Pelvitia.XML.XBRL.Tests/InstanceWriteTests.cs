/*
 * Builds an instance from scratch against test.xsd with two contexts, two units, three facts and a
 * tuple. It saves the instance with saveInstance to a uniquely named file in the test data folder,
 * then loads it back with the same processor and compares. Each object comes from a create call
 * and is attached by a separate add call. Contexts and units are added before the facts that refer
 * to them. The file is removed in finally.
 */
using System;
using System.IO;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Xunit;
using Tuple = Pelvitia.XML.XBRL.XWand.Instance.Tuple;

namespace Pelvitia.XML.XBRL.Tests
{
    /// <summary>Create an instance, write it out with saveInstance and read it back.</summary>
    public class InstanceWriteTests
    {
        /// <summary>
        /// Namespace of the ISO 4217 currency measures, used for the EUR measure.
        /// </summary>
        private const string ISO4217 = "http://www.xbrl.org/2003/iso4217";

        [Fact]
        public void ANewInstanceRoundTripsThroughSaveAndLoad()
        {
            XBRLProcessor processor = new XBRLProcessor();
            CollectingHandler handler = new CollectingHandler();
            processor.ErrorHandler = handler;
            TaxonomySet taxonomySet = processor.loadTaxonomySet(TestData.Source("test.xsd"));

            // The file sits next to test.xsd, so the schemaRef resolves when it is read back.
            string file = TestData.Path("roundtrip-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                // The new instance is given the URI of the file it will be saved to.
                Instance instance = processor.newInstance(taxonomySet, new Uri(file).AbsoluteUri);

                ContextEntity entity = instance.createContextEntity();
                entity.Identifier = instance.createIdentifier("ACME", "http://example.com/id");
                // Revenue, Cost and Profit are duration concepts, so their facts use Y2024.
                // Employees is an instant concept, so its fact uses E2024; putting an instant item
                // in a duration context is reported as 12370.
                Context year = instance.createContext("Y2024", entity, instance.createDuration("2024-01-01", "2024-12-31"));
                instance.addContext(year);
                ContextEntity entity2 = instance.createContextEntity();
                entity2.Identifier = instance.createIdentifier("ACME", "http://example.com/id");
                Context end = instance.createContext("E2024", entity2, instance.createInstant("2024-12-31"));
                instance.addContext(end);

                Multiply eur = instance.createMultiply("EUR");
                eur.addMeasure(instance.createMeasure(ISO4217, "EUR"));
                instance.addUnit(eur);
                Multiply pure = instance.createMultiply("pure");
                pure.addMeasure(instance.createMeasure("http://www.xbrl.org/2003/instance", "pure"));
                instance.addUnit(pure);

                // Values are passed as strings. 1000 times weight 1 plus 400 times weight -1 gives
                // 600, which matches Profit, so the reload raises no calculation error 12420.
                NumericItem revenue = instance.createNumericItem(TestData.Concept(taxonomySet, "Revenue"), year, eur, "1000");
                revenue.Decimals = "0";
                instance.addChild(revenue);
                NumericItem cost = instance.createNumericItem(TestData.Concept(taxonomySet, "Cost"), year, eur, "400");
                cost.Decimals = "0";
                instance.addChild(cost);
                NumericItem profit = instance.createNumericItem(TestData.Concept(taxonomySet, "Profit"), year, eur, "600");
                profit.Decimals = "0";
                instance.addChild(profit);

                // The tuple gets Name and Employees as children before it is added. Employees is a
                // required child, and a tuple without it is reported as 12429.
                Tuple branch = instance.createTuple(TestData.Concept(taxonomySet, "Branch"));
                branch.addChild(instance.createNonNumericItem(TestData.Concept(taxonomySet, "Name"), year, "Shop"));
                NumericItem staff = instance.createNumericItem(TestData.Concept(taxonomySet, "Employees"), end, pure, "3");
                staff.Decimals = "0";
                branch.addChild(staff);
                instance.addChild(branch);

                // The StreamResult takes the file URI, so saveInstance writes straight to disk.
                processor.saveInstance(instance, new StreamResult(new Uri(file).AbsoluteUri));
                Assert.True(File.Exists(file));
                Assert.Contains("Revenue", File.ReadAllText(file));

                Instance read = processor.loadInstance(taxonomySet, new StreamSource(new Uri(file).AbsoluteUri));
                // The handler has collected from the taxonomy load through the reload, so this
                // covers everything reported so far.
                Assert.True(handler.FatalErrors.Count == 0 && handler.Errors.Count == 0, handler.Describe());
                // Two contexts and two units must come back, with no duplicates or extras added by
                // the save.
                Assert.Equal(2, read.Contexts.size());
                Assert.Equal(2, read.Units.size());
                NumericItem readRevenue = (NumericItem)read.getUserElementsByElementDecl(TestData.T_NS, "Revenue").get(0);
                Assert.Equal("1000", readRevenue.Value.ToString());
                Assert.Equal("Y2024", readRevenue.Context.Id);
                Tuple readBranch = (Tuple)read.getUserElementsByElementDecl(TestData.T_NS, "Branch").get(0);
                Assert.Equal(2, readBranch.Children.size());
                // Compares the reloaded context with the in-memory one through s_equals.
                Assert.True(readRevenue.Context.s_equals(year));
            }
            finally
            {
                // Checks existence first, because the save may fail before creating the file.
                if (File.Exists(file))
                    File.Delete(file);
            }
        }
    }
}
