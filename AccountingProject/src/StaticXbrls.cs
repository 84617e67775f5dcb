/*
 * Builds XBRL request documents as text from two fixed XML templates by swapping placeholder
 * tokens for an ABN, a reporting period and, in the prefill request, a government-generated
 * identifier. Each public builder starts from its template, chains string replacements and returns
 * the result. Strings are immutable, so the stored templates stay unchanged and can be reused on
 * every call. The period dates are written as year-month-day with two-digit month and day. A
 * separate Threshold class holds one integer and two doubles, set through its constructor.
 */
using System;

namespace AccountingProject
{
    /// <summary>
    /// Holds the request templates as private static strings, exposed only through the two builder
    /// methods.
    /// </summary>
    public static class StaticXbrls
    {
        /// <summary>
        /// List request template: the context id C001_RP must match the contextRef on both fact
        /// elements, so renaming one means renaming all three. The search status All and branch
        /// code 1 are fixed in the text and are not placeholders.
        /// </summary>
        private static string ListRequest =
@"<?xml version=""1.0"" encoding=""UTF-8"" ?>
                        <?xml-stylesheet type=""text/xsl"" href=""http://xml.dormezo.au/schema/dradatix/samples/SimpleXBRLInstanceViewer.0.1.xslt""?>
                        <xbrli:xbrl xmlns:as.0001=""http://dradatix.dormezo.au/rprt/ato/as/as.0001.list.request.02.00.report"" xmlns:as.0001.prv=""http://dradatix.dormezo.au/rprt/ato/as/as.0001.private.02.00.module"" xmlns:ref=""http://www.xbrl.org/2006/ref"" xmlns:xbrldt=""http://xbrl.org/2005/xbrldt"" xmlns:rvctc2.02.02=""http://dradatix.dormezo.au/icls/rvc/rvctc/rvctc2.02.00.data"" xmlns:pyin.02.02=""http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data"" xmlns:pyid.02.02=""http://dradatix.dormezo.au/icls/py/pyid/pyid.02.00.data"" xmlns:h03.02.02=""http://dradatix.dormezo.au/dims/LiabEstMethod.02.00.dims"" xmlns:h04.02.02=""http://dradatix.dormezo.au/dims/RprtPyType.02.00.dims"" xmlns:h05.02.02=""http://dradatix.dormezo.au/dims/TaxOblgtn.02.00.dims"" xmlns:link=""http://www.xbrl.org/2003/linkbase"" xmlns:xlink=""http://www.w3.org/1999/xlink"" xmlns:pyde.02.02=""http://dradatix.dormezo.au/icls/py/pyde/pyde.02.00.data"" xmlns:iso4217=""http://www.xbrl.org/2003/iso4217"" xmlns:tech_01.02=""http://dradatix.dormezo.au/fdtn/dradatix.01.02.tech"" xmlns:xbrldi=""http://xbrl.org/2006/xbrldi"" xmlns:xbrli=""http://www.xbrl.org/2003/instance"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
	                        <link:schemaRef xlink:type=""simple"" xlink:href=""http://dradatix.dormezo.au/taxonomy/dradatix_au_reports/ato/as/as_0001/as.0001.list.request.02.00.report.xsd""/>
	                        <xbrli:context id=""C001_RP"">
		                        <xbrli:entity>
			                        <xbrli:identifier scheme=""http://www.ato.dormezo.au/abn"">##ABN##</xbrli:identifier>
			                        <xbrli:segment>
				                        <xbrldi:explicitMember dimension=""h04.02.02:ReportPartyTypeDimension"">h04.02.02:ReportingParty</xbrldi:explicitMember>
			                        </xbrli:segment>
		                        </xbrli:entity>
		                        <xbrli:period>
			                        <xbrli:startDate>##STARTDT##</xbrli:startDate>
			                        <xbrli:endDate>##ENDDT##</xbrli:endDate>
		                        </xbrli:period>
	                        </xbrli:context>
	                        <pyin.02.02:Report.Statement.SearchCriteriaGroupStatus.Code contextRef=""C001_RP"">All</pyin.02.02:Report.Statement.SearchCriteriaGroupStatus.Code>
	                        <pyde.02.02:OrganisationDetails.OrganisationBranch.Code contextRef=""C001_RP"">1</pyde.02.02:OrganisationDetails.OrganisationBranch.Code>
                        </xbrli:xbrl>";
        /// <summary>
        /// Prefill request template, shaped like the list template but with context id RP. It also
        /// carries the ##GGID## token, which only getPrefillRequest fills.
        /// </summary>
        private static string PrefillRequest =
@"<?xml version=""1.0"" encoding=""UTF-8"" ?>
                                    <?xml-stylesheet type=""text/xsl"" href=""http://xml.dormezo.au/schema/dradatix/samples/SimpleXBRLInstanceViewer.0.1.xslt""?>
                                    <xbrli:xbrl xmlns:as.0001=""http://dradatix.dormezo.au/rprt/ato/as/as.0001.prefill.request.02.00.report"" xmlns:as.0001.prv=""http://dradatix.dormezo.au/rprt/ato/as/as.0001.private.02.00.module"" xmlns:ref=""http://www.xbrl.org/2006/ref"" xmlns:xbrldt=""http://xbrl.org/2005/xbrldt"" xmlns:rvctc2.02.02=""http://dradatix.dormezo.au/icls/rvc/rvctc/rvctc2.02.00.data"" xmlns:pyin.02.02=""http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data"" xmlns:pyid.02.02=""http://dradatix.dormezo.au/icls/py/pyid/pyid.02.00.data"" xmlns:h03.02.02=""http://dradatix.dormezo.au/dims/LiabEstMethod.02.00.dims"" xmlns:h04.02.02=""http://dradatix.dormezo.au/dims/RprtPyType.02.00.dims"" xmlns:h05.02.02=""http://dradatix.dormezo.au/dims/TaxOblgtn.02.00.dims"" xmlns:link=""http://www.xbrl.org/2003/linkbase"" xmlns:xlink=""http://www.w3.org/1999/xlink"" xmlns:pyde.02.02=""http://dradatix.dormezo.au/icls/py/pyde/pyde.02.00.data"" xmlns:iso4217=""http://www.xbrl.org/2003/iso4217"" xmlns:tech_01.02=""http://dradatix.dormezo.au/fdtn/dradatix.01.02.tech"" xmlns:xbrldi=""http://xbrl.org/2006/xbrldi"" xmlns:xbrli=""http://www.xbrl.org/2003/instance"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
	                                    <link:schemaRef xlink:type=""simple"" xlink:href=""http://dradatix.dormezo.au/taxonomy/dradatix_au_reports/ato/as/as_0001/as.0001.prefill.request.02.00.report.xsd"" />
	                                    <xbrli:context id=""RP"">
		                                    <xbrli:entity>
			                                    <xbrli:identifier scheme=""http://www.ato.dormezo.au/abn"">##ABN##</xbrli:identifier>
			                                    <xbrli:segment>
				                                    <xbrldi:explicitMember dimension=""h04.02.02:ReportPartyTypeDimension"">h04.02.02:ReportingParty</xbrldi:explicitMember>
			                                    </xbrli:segment>
		                                    </xbrli:entity>
		                                    <xbrli:period>
			                                    <xbrli:startDate>##STARTDT##</xbrli:startDate>
			                                    <xbrli:endDate>##ENDDT##</xbrli:endDate>
		                                    </xbrli:period>
	                                    </xbrli:context>
	                                    <pyde.02.02:OrganisationDetails.OrganisationBranch.Code contextRef=""RP"">1</pyde.02.02:OrganisationDetails.OrganisationBranch.Code>
	                                    <pyin.02.02:BusinessDocument.GovernmentGeneratedIdentifier.Text contextRef=""RP"">##GGID##</pyin.02.02:BusinessDocument.GovernmentGeneratedIdentifier.Text>
                                    </xbrli:xbrl>";
        /// <summary>
        /// Returns the list request with the ABN and both period bounds filled in. The ABN is
        /// inserted as given, with no formatting or checking here.
        /// </summary>
        public static string getListRequest(string abn, DateTime startDate, DateTime endDate)
        {
            // String.Replace swaps every occurrence of the token, and each token appears once in
            // the template.
            string xml = ListRequest.Replace("##ABN##", abn);
            // Month and day are padded with the "00" format, so month 7 and day 1 become "07" and
            // "01". The year is written as its plain integer. Only the date part is used, and the
            // time of day is dropped.
            xml = xml.Replace("##STARTDT##", startDate.Year + "-" + startDate.Month.ToString("00") + "-" + startDate.Day.ToString("00"));
            xml = xml.Replace("##ENDDT##", endDate.Year + "-" + endDate.Month.ToString("00") + "-" + endDate.Day.ToString("00"));
            return xml;
        }
        /// <summary>
        /// Fills the prefill template the same way as getListRequest, then also inserts ggid. The
        /// four replacements touch different tokens, so their order does not change the result
        /// unless a supplied value itself contains a later token.
        /// </summary>
        public static string getPrefillRequest(string abn, DateTime startDate, DateTime endDate, string ggid)
        {
            string xml = PrefillRequest.Replace("##ABN##", abn);
            xml = xml.Replace("##STARTDT##", startDate.Year + "-" + startDate.Month.ToString("00") + "-" + startDate.Day.ToString("00"));
            xml = xml.Replace("##ENDDT##", endDate.Year + "-" + endDate.Month.ToString("00") + "-" + endDate.Day.ToString("00"));
            // This is the only placeholder that the list template lacks, so it applies only to the
            // prefill text.
            xml = xml.Replace("##GGID##", ggid);
            return xml;
        }
    }
    /// <summary>
    /// A plain data holder with one int and two double properties, all publicly settable after
    /// construction.
    /// </summary>
    public class Threshold {

        /// <summary>
        /// Copies the three arguments straight into the matching properties with no validation.
        /// </summary>
        public Threshold(int _w, double _a, double _b)
        {
            weekearn = _w;
            a = _a;
            b = _b;
        }
        /// <summary>
        /// Settable auto-properties, so callers can change a value after the constructor has set
        /// it.
        /// </summary>
        public int weekearn { get; set; }
        public double a { get;  set; }
        public double b { get;  set; }
    }
}
