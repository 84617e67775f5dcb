/*
 * Shared fixture that points the session at the test data folder and initialises REPORT once,
 * before any test of the "report" collection runs. xUnit creates one TestReport for the collection
 * through ReportCollection, and the constructor writes the session's static configuration, which
 * is why test parallelisation is switched off for the assembly. The constants give the report
 * name, the braced namespace prefix used to build concept keys, and the dimension and member used
 * by context RP01.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Session;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValvoVel.Dradatix.Xbrl.Tests
{
    /// <summary>
    /// Configures the session as the program does (home, properties and taxonomies folders) on the
    /// test report in Data/, and initialises that report once for all tests.
    /// </summary>
    public class TestReport
    {
        public const string REPORT = "TST Request.v1";
        /// <summary>
        /// The braces let TST + local name form the "{namespace}local" keys of ChildElementsMap.
        /// </summary>
        public const string TST = "{http://dradatix.dormezo.au/rprt/tst/tst.0001.request.02.00.report}";
        public const string DIMENSION = TST + "ReportPartyTypeDimension";
        public const string REPORTING_PARTY = TST + "ReportingParty";
        public const string ABN_SCHEME = "http://www.ato.dormezo.au/abn";

        public static readonly string Home = Path.Combine(AppContext.BaseDirectory, "Data");

        public TestReport()
        {
            // Set before Init; home and taxonomies are the Data folder and the properties come
            // from Data/rep.properties.
            DRADATIXSession.ConfigurationProperties = new Dictionary<ConfigurationProperty, string>
            {
                { ConfigurationProperty.HOME_DIR, Home },
                { ConfigurationProperty.PROPERTIES_DIR, Path.Combine(Home, "rep.properties") },
                { ConfigurationProperty.TAXONOMIES_DIR, Home },
            };
            DRADATIXSession.Init(REPORT);
        }

        /// <summary>A new document with context RP01 (reporting party, a quarter) and the name and amount set.</summary>
        public static DRADATIXDocument NewRequest(out DRADATIXContext rp01)
        {
            DRADATIXDocument document = DRADATIXDocumentFactory.GetInstance(REPORT);
            // RP01 covers 1 July to 30 September 2024 and carries one member, the reporting party,
            // for the report's dimension.
            rp01 = document.CreateContext("RP01", "12345678901", ABN_SCHEME,
                document.CreateDurationPeriod(new DateTime(2024, 7, 1), new DateTime(2024, 9, 30)),
                new List<DRADATIXDimensionDomain> { document.CreateDimensionDomain(DIMENSION, REPORTING_PARTY) });
            DRADATIXElement name = document.ChildElementsMap[TST + "Name.Text"];
            name.Context = rp01;
            name.Value = "Test Traders";
            DRADATIXElement income = document.ChildElementsMap[TST + "Income.Amount"];
            income.Context = rp01;
            // Decimals "0" with NumericValue 1500 is written out as "1500" with decimals="0".
            income.Decimals = "0";
            income.NumericValue = 1500;
            return document;
        }

        /// <summary>
        /// Assert.Throws requires exactly this exception type, so no exception or another type
        /// fails the test; otherwise the error code is returned.
        /// </summary>
        public static string ErrorCodeOf(Action action)
        {
            return Assert.Throws<DRADATIXException>(action).ErrorCode;
        }
    }

    /// <summary>
    /// Binds the collection name used by the test classes to the TestReport fixture.
    /// </summary>
    [CollectionDefinition("report")]
    public class ReportCollection : ICollectionFixture<TestReport>
    {
    }
}
