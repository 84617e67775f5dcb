/*
 * Exercises the document model against the test report: reading an instance into contexts and
 * facts, writing one back out, taxonomy checks on contexts and values, validation, copying and
 * clearing. Every test belongs to the "report" collection, so TestReport's constructor has
 * configured the session and initialised REPORT before any document is created from the factory.
 * Variant instances are built by text replacement on tst.instance.xml and written to uniquely
 * named temporary files. NewRequest supplies a filled document with context RP01, and ErrorCodeOf
 * turns an expected exception into its error code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Metadata;
using Xunit;
using static ValvoVel.Dradatix.Xbrl.Tests.TestReport;

namespace ValvoVel.Dradatix.Xbrl.Tests
{
    /// <summary>
    /// Joins the collection whose fixture sets up the session; without it GetInstance would run on
    /// an unconfigured session.
    /// </summary>
    [Collection("report")]
    public class DocumentTests
    {
        /// <summary>
        /// The sample instance in the Data folder; tests only read it or derive changed copies from
        /// its text.
        /// </summary>
        private static readonly FileInfo Instance = new FileInfo(Path.Combine(Home, "tst.instance.xml"));

        /// <summary>
        /// A GUID-named path in the temporary folder keeps tests apart; the file is written only
        /// when text is given, otherwise it does not exist until Produce writes it.
        /// </summary>
        private static FileInfo TempFile(string text = null)
        {
            FileInfo file = new FileInfo(Path.Combine(Path.GetTempPath(), "dradatix-tests-" + Guid.NewGuid().ToString("N") + ".xml"));
            if (text != null)
                File.WriteAllText(file.FullName, text);
            return file;
        }

        [Fact]
        public void ConsumeReadsContextsAndFacts()
        {
            DRADATIXDocument document = DRADATIXDocumentFactory.GetInstance(REPORT);
            // With true, Consume returns the errors it found instead of throwing, so an empty list
            // means the sample loaded cleanly.
            Assert.Empty(document.Consume(Instance, true));

            DRADATIXContext rp01 = document.ContextsMap["RP01"];
            Assert.Equal("12345678901", rp01.EntityIdentifier);
            Assert.Equal(ABN_SCHEME, rp01.EntityScheme);
            // The cast holds because RP01 has start and end dates, so its period is a duration.
            Assert.Equal(new DateTime(2024, 7, 1), ((DRADATIXDurationPeriod)rp01.Period).DurationStartAsDateObject);
            Assert.Equal(new DateTime(2024, 9, 30), ((DRADATIXDurationPeriod)rp01.Period).DurationEndAsDateObject);
            DRADATIXDimensionDomain party = rp01.Segment.DimensionDomains.Single();
            Assert.Equal(DIMENSION, party.Dimension);
            Assert.Equal(REPORTING_PARTY, party.Domain);

            // Facts of RP01 keyed by local name, with no namespace; ToDictionary would throw on a
            // repeated name.
            Dictionary<string, string> facts = document.ElementsByContextId["RP01"].ToDictionary(e => e.Name, e => e.Value);
            Assert.Equal("Test Traders", facts["Name.Text"]);
            Assert.Equal("1500", facts["Income.Amount"]);
            Assert.Equal("true", facts["Accepted.Indicator"]);
            // ChildElementsMap keys are "{namespace}local" names, hence the TST prefix;
            // NumericValue gives the amount as a decimal.
            Assert.Equal(1500m, document.ChildElementsMap[TST + "Income.Amount"].NumericValue);
        }

        [Fact]
        public void ConsumeReadsAContextWithATypedMember()
        {
            // Replaces the first "<xbrli:unit " with a new context TD followed by the same text,
            // so TD sits before the unit; its segment holds a typedMember for the dimension the
            // report declares as explicit.
            FileInfo typed = TempFile(File.ReadAllText(Instance.FullName).Replace("<xbrli:unit ",
                "<xbrli:context id=\"TD\"><xbrli:entity><xbrli:identifier scheme=\"" + ABN_SCHEME + "\">12345678901</xbrli:identifier>"
                + "<xbrli:segment><xbrldi:typedMember dimension=\"tst:ReportPartyTypeDimension\"><b:Branch xmlns:b=\"urn:branch\">North</b:Branch></xbrldi:typedMember></xbrli:segment></xbrli:entity>"
                + "<xbrli:period><xbrli:startDate>2024-07-01</xbrli:startDate><xbrli:endDate>2024-09-30</xbrli:endDate></xbrli:period></xbrli:context>\n  <xbrli:unit "));
            DRADATIXDocument document = DRADATIXDocumentFactory.GetInstance(REPORT);
            // the dimension is explicit, so the typed member is listed as an error, not thrown
            Assert.NotEmpty(document.Consume(typed, true));

            DRADATIXDimensionDomain member = document.ContextsMap["TD"].Segment.DimensionDomains.Single();
            Assert.Equal(DIMENSION, member.Dimension);
            // A typed member gives no domain, yet the rest of the instance still loads, as the
            // Name.Text check shows.
            Assert.Null(member.Domain);
            Assert.Equal("Test Traders", document.ChildElementsMap[TST + "Name.Text"].Value);
        }

        [Fact]
        public void ConsumeListsInvalidFactsOrFailsWhenErrorsAreNotAllowed()
        {
            // Turning ">1500<" into ">abc<" makes the income amount non-numeric; the same file
            // yields a list of errors with true and an exception with false.
            FileInfo bad = TempFile(File.ReadAllText(Instance.FullName).Replace(">1500<", ">abc<"));
            IList<DRADATIXValidationError> errors = DRADATIXDocumentFactory.GetInstance(REPORT).Consume(bad, true);
            Assert.NotEmpty(errors);
            Assert.Equal("ERROR_XBRL_INSTANCE_DOCUMENT_LOAD",
                ErrorCodeOf(() => DRADATIXDocumentFactory.GetInstance(REPORT).Consume(bad, false)));
        }

        [Fact]
        public void CreatedDocumentIsWrittenAsAnInstance()
        {
            DRADATIXDocument document = NewRequest(out DRADATIXContext rp01);
            DRADATIXElement declaration = document.ChildElementsMap[TST + "Declaration"];
            // The Declaration tuple's items get their context through ContextForTupleItems before
            // its indicator is given a value.
            declaration.ContextForTupleItems = rp01;
            declaration.ChildElementsMap[TST + "Accepted.Indicator"].Value = "true";
            FileInfo file = TempFile();
            // With true, Produce returns the errors found while writing; empty means the file was
            // written.
            Assert.Empty(document.Produce(file, true));

            XmlDocument xml = new XmlDocument();
            xml.Load(file.FullName);
            // These prefixes serve only the XPath queries; XPath matches by namespace URI, so they
            // need not equal the prefixes in the file.
            XmlNamespaceManager ns = new XmlNamespaceManager(xml.NameTable);
            ns.AddNamespace("xbrli", "http://www.xbrl.org/2003/instance");
            ns.AddNamespace("link", "http://www.xbrl.org/2003/linkbase");
            ns.AddNamespace("xbrldi", "http://xbrl.org/2006/xbrldi");
            ns.AddNamespace("tst", "http://dradatix.dormezo.au/rprt/tst/tst.0001.request.02.00.report");
            ns.AddNamespace("xlink", "http://www.w3.org/1999/xlink");
            Assert.Equal("http://dradatix.dormezo.au/taxonomy/dradatix_au_reports/tst/tst_0001/tst.0001.request.02.00.report.xsd",
                xml.SelectSingleNode("/xbrli:xbrl/link:schemaRef/@xlink:href", ns).Value);
            XmlElement context = (XmlElement)xml.SelectSingleNode("//xbrli:context[@id='RP01']", ns);
            Assert.Equal("12345678901", context.SelectSingleNode("xbrli:entity/xbrli:identifier", ns).InnerText);
            Assert.Equal("2024-07-01", context.SelectSingleNode("xbrli:period/xbrli:startDate", ns).InnerText);
            XmlElement member = (XmlElement)context.SelectSingleNode(".//xbrldi:explicitMember", ns);
            // EndsWith, because the prefix chosen by the writer is not fixed by the test.
            Assert.EndsWith(":ReportPartyTypeDimension", member.GetAttribute("dimension"));
            Assert.EndsWith(":ReportingParty", member.InnerText);
            XmlElement income = (XmlElement)xml.SelectSingleNode("//tst:Income.Amount", ns);
            Assert.Equal("1500", income.InnerText);
            Assert.Equal("0", income.GetAttribute("decimals"));
            // Follows unitRef to its unit element; NewRequest sets no unit, so the AUD measure
            // comes from the document itself.
            Assert.EndsWith(":AUD", xml.SelectSingleNode("//xbrli:unit[@id='" + income.GetAttribute("unitRef") + "']/xbrli:measure", ns).InnerText);
            // The tuple's child carries the context set through ContextForTupleItems.
            Assert.Equal("RP01", ((XmlElement)xml.SelectSingleNode("//tst:Declaration/tst:Accepted.Indicator", ns)).GetAttribute("contextRef"));

            // what was written reads back
            DRADATIXDocument read = DRADATIXDocumentFactory.GetInstance(REPORT);
            Assert.Empty(read.Consume(file, true));
            Assert.Equal("Test Traders", read.ChildElementsMap[TST + "Name.Text"].Value);
        }

        [Fact]
        public void ContextsAndValuesAreCheckedAgainstTheTaxonomy()
        {
            DRADATIXDocument document = DRADATIXDocumentFactory.GetInstance(REPORT);
            DRADATIXPeriod quarter = document.CreateDurationPeriod("2024-07-01", "2024-09-30");
            // CreateContext throws for a member the taxonomy does not allow in the dimension, and
            // the next assertion shows no context "X" is left registered.
            Assert.Equal("ERROR_INVALID_DIMENSION_DOMAIN", ErrorCodeOf(() => document.CreateContext("X", "12345678901", ABN_SCHEME, quarter,
                new List<DRADATIXDimensionDomain> { document.CreateDimensionDomain(DIMENSION, TST + "Nobody") })));
            Assert.False(document.ContextsMap.ContainsKey("X"));

            DRADATIXContext instant = document.CreateContext("I", "12345678901", ABN_SCHEME, document.CreateInstantPeriod("2024-09-30"));
            // Name.Text accepts the duration context RP01 elsewhere, so assigning an instant
            // context is rejected for the mismatched period type.
            Assert.Equal("ERROR_UNMATCHED_ITEM_AND_CONTEXT_PERIOD_TYPE", ErrorCodeOf(() => document.ChildElementsMap[TST + "Name.Text"].Context = instant));
            // The Value setter checks the text against the item's type, so "abc" fails for an
            // amount.
            Assert.Equal("ERROR_INVALID_ITEM_VALUE", ErrorCodeOf(() => document.ChildElementsMap[TST + "Income.Amount"].Value = "abc"));
        }

        [Fact]
        public void ValidateFindsNoErrorInACompleteDocument()
        {
            // The filled request from NewRequest is complete enough that Validate returns no
            // errors.
            Assert.Empty(NewRequest(out _).Validate());
        }

        [Fact]
        public void ValidateReportsAFactOutsideTheReportingPartyDimension()
        {
            DRADATIXDocument document = DRADATIXDocumentFactory.GetInstance(REPORT);
            // A context with no segment, so the fact lacks the reporting party member and Validate
            // returns at least one error.
            DRADATIXContext plain = document.CreateContext("P", "12345678901", ABN_SCHEME, document.CreateDurationPeriod("2024-07-01", "2024-09-30"));
            DRADATIXElement name = document.ChildElementsMap[TST + "Name.Text"];
            name.Context = plain;
            name.Value = "Test Traders";
            Assert.NotEmpty(document.Validate());
        }

        [Fact]
        public void CopyToNewDocumentCarriesContextsAndValues()
        {
            DRADATIXDocument document = NewRequest(out _);
            // A fresh document of the same report; changing the copy's name afterwards leaves the
            // original's value as it was.
            DRADATIXDocument copy = document.CopyToNewDocument(REPORT);
            Assert.Equal("12345678901", copy.ContextsMap["RP01"].EntityIdentifier);
            Assert.Equal(REPORTING_PARTY, copy.ContextsMap["RP01"].Segment.DimensionDomains.Single().Domain);
            Assert.Equal(1500m, copy.ChildElementsMap[TST + "Income.Amount"].NumericValue);
            Assert.Empty(copy.Validate());

            copy.ChildElementsMap[TST + "Name.Text"].Value = "Other Traders";
            Assert.Equal("Test Traders", document.ChildElementsMap[TST + "Name.Text"].Value);
        }

        [Fact]
        public void ResetItemsCanBeFilledAgainAndAreWrittenWithTheDefaultUnit()
        {
            DRADATIXDocument document = NewRequest(out DRADATIXContext rp01);
            DRADATIXElement name = document.ChildElementsMap[TST + "Name.Text"];
            Assert.Empty(name.UserDefinedAttributes);
            name.Reset();
            name.Context = rp01;
            name.Value = "Other Traders";

            DRADATIXElement income = document.ChildElementsMap[TST + "Income.Amount"];
            // The amount already has a unit although NewRequest never set one.
            Assert.NotNull(income.Unit);
            // After Reset the item needs its context and decimals again before a value; it is
            // still written with the AUD unit.
            income.Reset();
            income.Context = rp01;
            income.Decimals = "0";
            income.NumericValue = 2000;
            FileInfo file = TempFile();
            Assert.Empty(document.Produce(file, true));

            XmlDocument xml = new XmlDocument();
            xml.Load(file.FullName);
            XmlNamespaceManager ns = new XmlNamespaceManager(xml.NameTable);
            ns.AddNamespace("xbrli", "http://www.xbrl.org/2003/instance");
            ns.AddNamespace("tst", "http://dradatix.dormezo.au/rprt/tst/tst.0001.request.02.00.report");
            Assert.Equal("Other Traders", xml.SelectSingleNode("//tst:Name.Text", ns).InnerText);
            XmlElement written = (XmlElement)xml.SelectSingleNode("//tst:Income.Amount", ns);
            Assert.Equal("2000", written.InnerText);
            Assert.EndsWith(":AUD", xml.SelectSingleNode("//xbrli:unit[@id='" + written.GetAttribute("unitRef") + "']/xbrli:measure", ns).InnerText);
        }

        [Fact]
        public void ClearValuesResetAndFree()
        {
            DRADATIXDocument document = NewRequest(out _);
            // ClearValues empties the fact values but keeps the contexts, Reset then removes
            // contexts and the facts by context, and after Free any access throws
            // ERROR_ILLEGAL_STATE.
            document.ClearValues();
            Assert.Null(document.ChildElementsMap[TST + "Name.Text"].Value);
            Assert.True(document.ContextsMap.ContainsKey("RP01"));

            document.Reset();
            Assert.Empty(document.ContextsMap);
            Assert.Empty(document.ElementsByContextId);

            document.Free();
            // Reading Count is just a way to touch the freed document inside the action.
            Assert.Equal("ERROR_ILLEGAL_STATE", ErrorCodeOf(() => document.ContextsMap.Count.ToString()));
        }
    }
}
