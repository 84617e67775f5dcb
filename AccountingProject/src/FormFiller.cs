/*
 * Produces a filled copy of a .docx template as bytes. GetWordReport opens an in-memory copy as a
 * zip. For each XML part under word/ that has content controls, it fills plain fields from
 * formValues by name, has fillRows repeat table rows for the row objects, and writes the part
 * back. fieldName and setText serve both passes, so field controls and row controls are named and
 * filled alike.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace AccountingProject
{
    /// <summary>
    /// Fills a Word (.docx) template. Each content control whose tag (or title) names a field
    /// gets the field's text. A table row whose controls name properties of the row objects
    /// (invoice lines, invoices of a statement) is repeated once per object and filled from it.
    /// </summary>
    public static class FormFiller
    {
        static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        public static byte[] GetWordReport(string templatePath, List<object> rows, Dictionary<string, string> formValues)
        {
            byte[] template = File.ReadAllBytes(templatePath);
            using (MemoryStream ms = new MemoryStream())
            {
                // The archive is opened in Update mode, which needs a readable, writable and
                // seekable stream, hence the in-memory copy.
                ms.Write(template, 0, template.Length);
                // leaveOpen is true so the memory stream outlives the archive; the archive writes
                // its changes when disposed, which is why ToArray runs only after this block.
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Update, true))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries.Where(e => e.FullName.StartsWith("word/") && e.FullName.EndsWith(".xml")).ToList())
                    {
                        XDocument doc;
                        using (Stream s = entry.Open())
                            doc = XDocument.Load(s);
                        if (!doc.Descendants(w + "sdt").Any()) continue;
                        foreach (XElement sdt in doc.Descendants(w + "sdt").ToList())
                        {
                            string value;
                            if (formValues.TryGetValue(fieldName(sdt), out value))
                                setText(sdt, value);
                        }
                        // Rows are filled after the plain fields, so a row control whose tag is
                        // also a formValues key takes the row object's value.
                        fillRows(doc, rows);
                        using (Stream s = entry.Open())
                        {
                            s.SetLength(0);
                            doc.Save(s);
                        }
                    }
                }
                return ms.ToArray();
            }
        }

        static string fieldName(XElement sdt)
        {
            XElement pr = sdt.Element(w + "sdtPr");
            if (pr == null) return "";
            XElement tag = pr.Element(w + "tag") ?? pr.Element(w + "alias");
            // The fallback to an empty string keeps the name non-null, which TryGetValue needs,
            // since a null key throws.
            return tag == null ? "" : (string)tag.Attribute(w + "val") ?? "";
        }

        /// <summary>Replaces the text of a content control with the value, one paragraph per line.</summary>
        static void setText(XElement sdt, string value)
        {
            XElement content = sdt.Element(w + "sdtContent");
            if (content == null) return;
            List<XElement> texts = content.Descendants(w + "t").ToList();
            if (texts.Count == 0)
            {
                content.Add(new XElement(w + "r", new XElement(w + "t", value)));
                return;
            }
            // CRLF is normalised so both kinds of line end split the same way, and a null value
            // becomes one empty line; "A\r\nB" gives A, a break, then B.
            string[] lines = (value ?? "").Replace("\r\n", "\n").Split('\n');
            XElement first = texts[0];
            first.Value = lines[0];
            first.SetAttributeValue(XNamespace.Xml + "space", "preserve");
            XElement run = first.Parent;
            for (int i = 1; i < lines.Length; i++)
            {
                // Extra lines go into the first run, so they take its formatting.
                run.Add(new XElement(w + "br"));
                run.Add(new XElement(w + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), lines[i]));
            }
            foreach (XElement t in texts.Skip(1))
                t.Remove();
            // A control showing its placeholder keeps the placeholder look until filled.
            XElement pr = sdt.Element(w + "sdtPr");
            if (pr != null && pr.Element(w + "showingPlcHdr") != null)
                pr.Element(w + "showingPlcHdr").Remove();
        }

        /// <summary>Repeats each template row that shows row object properties, once per object of that type.</summary>
        static void fillRows(XDocument doc, List<object> rows)
        {
            foreach (IGrouping<Type, object> group in rows.GroupBy(r => r.GetType()))
            {
                HashSet<string> properties = new HashSet<string>(group.Key.GetProperties().Select(p => p.Name));
                foreach (XElement tr in doc.Descendants(w + "tr").ToList())
                {
                    List<XElement> controls = tr.Descendants(w + "sdt").ToList();
                    // A table row is a template for this type when any of its controls names one
                    // of the type's properties; other rows are skipped.
                    if (controls.Count == 0 || !controls.Any(c => properties.Contains(fieldName(c)))) continue;
                    // Each copy goes after the previous one, so three invoices give three rows, in
                    // their list order, where the template row was.
                    XElement last = tr;
                    foreach (object row in group)
                    {
                        XElement copy = new XElement(tr);
                        foreach (XElement sdt in copy.Descendants(w + "sdt").ToList())
                        {
                            string name = fieldName(sdt);
                            if (properties.Contains(name))
                                setText(sdt, UseTemplates.getStringValuefromObject(row, name));
                        }
                        last.AddAfterSelf(copy);
                        last = copy;
                    }
                    // The template row is removed only after its copies are made, since each copy
                    // is cloned from it.
                    tr.Remove();
                }
            }
        }
    }
}
