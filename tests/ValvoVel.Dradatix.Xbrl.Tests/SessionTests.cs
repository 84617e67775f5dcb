/*
 * Exercises the static session: initialising a report by name or from a properties file, turning
 * timing and tracing on and off, parsing report properties files, and caching a serialised
 * taxonomy. Because session state is static and shared, the class belongs to the "report"
 * collection. Each test writes its files under its own temporary directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Session;
using Xunit;

namespace ValvoVel.Dradatix.Xbrl.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so tests that touch the shared
    /// static session do not overlap.
    /// </summary>
    [Collection("report")]
    public class SessionTests
    {
        private static string NewTempDir()
        {
            // The GUID suffix gives each call a distinct directory.
            string dir = Path.Combine(Path.GetTempPath(), "dradatix-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void InitLoadsTheReportTaxonomyAndTimesIt()
        {
            string dir = NewTempDir();
            // Timing is switched on before Init and off after GetInstance, so both the taxonomy
            // load and the session start fall inside it. DisableTiming writes to dir, which must
            // then hold exactly one file for Single to pass.
            DRADATIXSession.EnableTiming();
            DRADATIXSession.Init(TestReport.REPORT);
            DRADATIXDocument document = DRADATIXDocumentFactory.GetInstance(TestReport.REPORT);
            DRADATIXSession.DisableTiming(dir);

            // the concrete elements under the report's presentation role, in presentation order
            Assert.Equal(new[] { TestReport.TST + "Name.Text", TestReport.TST + "Income.Amount", TestReport.TST + "Declaration" },
                document.ChildElementsMap.Keys.ToArray());
            // The third concrete element is a tuple rather than an item.
            Assert.True(document.ChildElementsMap[TestReport.TST + "Declaration"].IsTuple);
            string timings = File.ReadAllText(Directory.GetFiles(dir).Single());
            Assert.Contains("LOAD_TAXONOMY", timings);
            Assert.Contains("INIT_SESSION_BY_REPORT_PROPERTIES_FILE", timings);
        }

        [Fact]
        public void InitAgainReloadsTheReportAndTracesTheWarning()
        {
            string trace = Path.Combine(NewTempDir(), "trace.log");
            // The trace is written at WARN level into a fresh folder. The finally block switches
            // tracing off again, so later tests do not write to this file.
            DRADATIXSession.SetTracingLevel(trace, TraceLevel.WARN);
            try
            {
                // the wizards initialise their report each time they open a document
                DRADATIXSession.Init(TestReport.REPORT);
            }
            finally
            {
                DRADATIXSession.SetTracingLevel(null, TraceLevel.OFF);
            }
            Assert.NotNull(DRADATIXDocumentFactory.GetInstance(TestReport.REPORT));
            // Every file in the trace folder is read and joined, so the check does not depend on
            // the exact file name used.
            string text = string.Join("\n", Directory.GetFiles(Path.GetDirectoryName(trace)).Select(File.ReadAllText));
            Assert.Contains("WARN", text);
            Assert.Contains("Force cache of report resources to be reloaded: " + TestReport.REPORT, text);
        }

        [Fact]
        public void ReportPropertiesFileRules()
        {
            string dir = NewTempDir();
            string file = Path.Combine(dir, "rules.xml");
            // Observed rules: a non-numeric poolSize yields 1, "yes" does not count as
            // serialisation required, "1" switches on the label linkbase, and a linkbase left
            // unnamed stays off.
            File.WriteAllText(file, "<SdkXbrlApiProperties><Report reportName=\"A\" taxonomySet=\"a.xsd\" poolSize=\"x\" serialisationRequired=\"yes\" loadLabelLinkbase=\"1\"/></SdkXbrlApiProperties>");
            DRADATIXReportProperties a = DRADATIXSession.GetReportProperties(file, "A");
            Assert.Equal(1, a.PoolSize);
            Assert.False(a.IsSerialisationRequired);
            Assert.True(a.LinkbaseInfo[Linkbase.LABEL]);
            Assert.False(a.LinkbaseInfo[Linkbase.FOOTNOTE]);

            File.WriteAllText(file, "<SdkXbrlApiProperties><Report reportName=\"A\" taxonomySet=\"a.xsd\"/><Report reportName=\"A\" taxonomySet=\"b.xsd\"/></SdkXbrlApiProperties>");
            // Two entries with the same reportName are refused.
            Assert.Equal("ERROR_MULTIPLE_PROPERTY_SETTINGS_FOR_SAME_REPORT", TestReport.ErrorCodeOf(() => DRADATIXSession.GetReportProperties(file)));

            File.WriteAllText(file, "<SdkXbrlApiProperties><Report reportName=\"A\"/></SdkXbrlApiProperties>");
            // An entry without a taxonomySet makes the file fail to load.
            Assert.Equal("ERROR_PROPERTIES_FILE_LOAD", TestReport.ErrorCodeOf(() => DRADATIXSession.GetReportProperties(file)));

            // Asking the factory for a report name that no loaded properties define gives this
            // code.
            Assert.Equal("ERROR_REPORT_NOT_DEFINED", TestReport.ErrorCodeOf(() => DRADATIXDocumentFactory.GetInstance("No Such Report.v1")));
        }

        [Fact]
        public void StoredFileMeetsReportsCachedOnlyInMemory()
        {
            string file = Path.Combine(NewTempDir(), "stored.xml");
            File.WriteAllText(file, "<SdkXbrlApiProperties><Report reportName=\"TST Memory.v1\" taxonomySet=\"m.xsd\" poolSize=\"0\"/></SdkXbrlApiProperties>");
            // A null file path caches these properties in memory only.
            DRADATIXSession.SetReportProperties(DRADATIXSession.CreateReportProperties("TST Memory.v1", "m.xsd"), null);
            DRADATIXSession.Init(file); // first store: the file's report takes the memory-only one's place
            DRADATIXSession.SetReportProperties(DRADATIXSession.CreateReportProperties("TST Memory.v2", "m.xsd"), null);
            DRADATIXSession.Init(file); // stored again while a memory-only report is cached
            // After the second store, the v1 entry read back from the file still records that file
            // as its PropertiesFilePath.
            Assert.Equal(file, DRADATIXSession.GetReportProperties(file)["TST Memory.v1"].PropertiesFilePath);
        }

        [Fact]
        public void SerialisedTaxonomyIsWrittenAndReadBack()
        {
            string taxonomy = Path.Combine(TestReport.Home, "dradatix_au_reports/tst/tst_0001/tst.0001.request.02.00.report.xsd");
            // Any earlier cache file is removed, so the first Init has to write it.
            File.Delete(taxonomy + ".xwpser");
            string properties = Path.Combine(NewTempDir(), "cached.xml");
            File.WriteAllText(properties, "<SdkXbrlApiProperties><Report reportName=\"TST Cached.v1\" taxonomySet=\"dradatix_au_reports/tst/tst_0001/tst.0001.request.02.00.report.xsd\" serialisationRequired=\"true\"/></SdkXbrlApiProperties>");

            DRADATIXSession.Init(properties);
            Assert.True(File.Exists(taxonomy + ".xwpser"));
            // Moving the cache's write time past the taxonomy's makes the second Init read the
            // pool from the cache.
            File.SetLastWriteTime(taxonomy + ".xwpser", DateTime.Now.AddMinutes(1));
            // the cache file is now newer than the taxonomy: this time the pool is built from it
            DRADATIXSession.Init(properties);
            DRADATIXDocument document = DRADATIXDocumentFactory.GetInstance("TST Cached.v1");
            // The same three concrete elements as in the first test come back through the cached
            // path.
            Assert.Equal(3, document.ChildElementsMap.Count);
        }
    }
}
