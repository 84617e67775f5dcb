using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using AccountingProject;
using Xunit;

namespace Nominal.Tests
{
    /// <summary>The document templates shipped in Templates/ beside the program, filled as printing fills them.</summary>
    public class TemplateTests
    {
        /// <summary>
        /// An invoice line as the fill code reads it: by the type's name and its properties. (The
        /// program's SaleItem raises its change notices through the WPF dispatcher, which Linux lacks.)
        /// </summary>
        class SaleItem
        {
            public string item { get; set; }
            public string desc { get; set; }
            public decimal quantity { get; set; }
            public decimal price { get; set; }
            public string taxCode { get; set; }
            public decimal amount { get; set; }
        }

        static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        static string template(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "Templates", name);
        }

        /// <summary>The main document part of a filled .docx.</summary>
        static XDocument mainDocument(byte[] docx)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(docx)))
            using (Stream s = zip.GetEntry("word/document.xml").Open())
                return XDocument.Load(s);
        }

        [Fact]
        public void InvoiceTemplateFillsThroughFormFiller()
        {
            List<object> lines = new List<object> { new SaleItem { desc = "Consulting", quantity = 2 }, new SaleItem { desc = "Travel", quantity = 1 } };
            XDocument doc = mainDocument(FormFiller.GetWordReport(template("Invoice-template.docx"), lines, new Dictionary<string, string> { { "invoiceid", "7" }, { "name", "Walk-in" } }));
            List<string> rows = doc.Descendants(w + "tr").Select(tr => string.Join("|", tr.Descendants(w + "t").Select(t => t.Value))).ToList();
            Assert.Equal("Consulting", rows[1].Split('|')[1]);
            Assert.Equal("Travel", rows[2].Split('|')[1]);
            Assert.Equal(3, rows.Count);
            string text = string.Concat(doc.Descendants(w + "t").Select(t => t.Value));
            Assert.Contains("Invoice number: 7", text);
            Assert.Contains("Bill to: Walk-in", text);

            // Every field names a property of the objects an invoice passes (SaleRecord.templateObjects).
            HashSet<string> properties = new HashSet<string>(new[] { typeof(SaleRecord), typeof(AccountingProject.SaleItem), typeof(Cards), typeof(CompanyInfo) }
                .SelectMany(t => t.GetProperties()).Select(p => p.Name));
            Assert.All(doc.Descendants(w + "tag").Select(t => (string)t.Attribute(w + "val")), name => Assert.Contains(name, properties));
        }

        [Fact]
        public void StatementRowsKeepTheirOwnInvoices()
        {
            // As printToTemplateWordX passes them: the last invoice's properties are whole-form values too.
            List<object> invoices = new List<object> { new InvoiceItem { Id = "3", Due = 286m }, new InvoiceItem { Id = "4", Due = 55m } };
            XDocument doc = mainDocument(FormFiller.GetWordReport(template("Statement-template.docx"), invoices, new Dictionary<string, string> { { "Id", "4" }, { "Due", "55.00" }, { "customer", "Walk-in" } }));
            List<string> ids = doc.Descendants(w + "sdt").Where(c => (string)c.Descendants(w + "tag").First().Attribute(w + "val") == "Id")
                .Select(c => string.Concat(c.Descendants(w + "t").Select(t => t.Value))).ToList();
            Assert.Equal(new[] { "3", "4" }, ids);
        }

        [Fact]
        public void OpenOfficeInvoiceKeepsEveryLine()
        {
            Odt odt = new Odt(template("Invoice-template.odt"));
            UseTemplates.fillTemplateOO(odt, new List<object> { new SaleItem { desc = "Consulting" }, new SaleItem { desc = "Travel" }, new SaleItem { desc = "Postage" } });
            Assert.Equal(new[] { "Consulting", "Travel", "Postage", "" }, new[] { "desc", "desc1", "desc2", "desc3" }.Select(f => odt.Inputs[f]));
        }
    }
}
