/*
 * Covers three ways the XBRL processor writes a loaded taxonomy. The whole set is serialized to
 * bytes and deserialized by a second processor. One schema and one label linkbase are written to
 * memory streams. A changed schema is saved to disk with saveTaxonomy and loaded again. The disk
 * test works on a temporary copy and removes it in finally.
 */
using System;
using System.IO;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Xunit;

namespace Pelvitia.XML.XBRL.Tests
{
    /// <summary>Cache a taxonomy set and save taxonomy documents.</summary>
    public class CacheAndSaveTests
    {
        [Fact]
        public void ATaxonomySetSerializesAndLoadsBack()
        {
            XBRLProcessor processor = new XBRLProcessor();
            TaxonomySet taxonomySet = processor.loadTaxonomySet(TestData.Source("test.xsd"));

            // The written stream's position is left at its end. Copying out the bytes and wrapping
            // them in a new MemoryStream hands the deserializer a stream that starts at zero.
            MemoryStream cache = new MemoryStream();
            processor.serializeTaxonomySet(taxonomySet, cache);
            byte[] bytes = cache.ToArray();
            Assert.True(bytes.Length > 0);
            // A separate processor reads the bytes, so the only thing carried across is the
            // serialized data.
            TaxonomySet back = new XBRLProcessor().deserializeTaxonomySet(new MemoryStream(bytes));

            // Round-trip equality is judged by schema and element counts plus one concept's
            // balance and Dutch label, not by object identity.
            Assert.Equal(taxonomySet.AllSchemas.size(), back.AllSchemas.size());
            Assert.Equal(
                TestData.Schema(taxonomySet, TestData.T_NS).ElementDecls.size(),
                TestData.Schema(back, TestData.T_NS).ElementDecls.size());
            ElementDecl revenue = TestData.Concept(back, "Revenue");
            Assert.Equal("credit", revenue.Balance);
            Assert.Equal("Omzet", back.LabelLink.getStandardLabel(revenue, "nl").LabelElementsAsString);
        }

        [Fact]
        public void SchemasAndLinkbasesAreWrittenOut()
        {
            XBRLProcessor processor = new XBRLProcessor();
            TaxonomySet taxonomySet = processor.loadTaxonomySet(TestData.Source("test.xsd"));
            XMLSchema schema = TestData.Schema(taxonomySet, TestData.T_NS);

            MemoryStream xsdOut = new MemoryStream();
            processor.saveXMLSchema(schema, new StreamResult(xsdOut));
            // The output is decoded as UTF-8, and only the presence of the concept name and the
            // custom role URI is checked, not the document structure.
            string xsd = System.Text.Encoding.UTF8.GetString(xsdOut.ToArray());
            Assert.Contains("Revenue", xsd);
            Assert.Contains("http://example.com/t/role/Statement", xsd);

            // Takes the first label linkbase; the set holds exactly one, as TaxonomyTests asserts.
            Linkbase labels = (Linkbase)taxonomySet.getAllLinkbases(LinkType.LINK_TYPE_LABEL).get(0);
            MemoryStream labOut = new MemoryStream();
            processor.saveLinkbase(labels, new StreamResult(labOut));
            Assert.Contains("Omzet", System.Text.Encoding.UTF8.GetString(labOut.ToArray()));
        }

        [Fact]
        public void ATaxonomyIsSavedWithItsLinkbasesAndLoadsAgain()
        {
            // Work on a copy, since saveTaxonomy writes every document back to its place.
            string dir = Path.Combine(Path.GetTempPath(), "xbrl-save-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Copies the schema and all five linkbases, so the linkbases the schema points to
                // sit beside it in the temporary folder.
                foreach (string f in new[] { "test.xsd", "test-lab.xml", "test-pre.xml", "test-cal.xml", "test-def.xml", "test-ref.xml" })
                    File.Copy(TestData.Path(f), Path.Combine(dir, f));
                XBRLProcessor processor = new XBRLProcessor();
                // The same entry URI is used to load, and later reload, the copy.
                string entry = new Uri(Path.Combine(dir, "test.xsd")).AbsoluteUri;
                TaxonomySet taxonomySet = processor.loadTaxonomySet(new StreamSource(entry));
                XMLSchema schema = TestData.Schema(taxonomySet, TestData.T_NS);

                ElementDecl added = schema.createElementDecl("Added", "t_Added");
                // The type, substitution group and period type are set in the XBRL instance
                // namespace, which makes Added a string item concept with a duration period.
                added.setType("http://www.xbrl.org/2003/instance", "stringItemType");
                added.setSubstitutionGroup("http://www.xbrl.org/2003/instance", "item");
                added.PeriodType = "duration";
                schema.addElementDecl(added);
                // Writes the changed schema back over the copy. The reload below must find Added
                // and still read the Dutch label, which shows the linkbases still load after the
                // save.
                processor.saveTaxonomy(schema);

                // A fresh processor reads from disk, so nothing is served from the first
                // processor's memory.
                TaxonomySet again = new XBRLProcessor().loadTaxonomySet(new StreamSource(entry));
                Assert.NotNull(TestData.Concept(again, "Added"));
                Assert.Equal("Omzet", again.LabelLink.getStandardLabel(TestData.Concept(again, "Revenue"), "nl").LabelElementsAsString);
            }
            finally
            {
                // Recursive delete removes the copied files even when an assertion failed.
                Directory.Delete(dir, true);
            }
        }
    }
}
