// Stand-in for Spire.Doc (not served by any registry). It turns a Word (.docx) document into a
// PDF that holds the document's text, one paragraph per line, on A4 pages in Helvetica.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Spire.Doc
{
    /// <summary>
    /// Only PDF is defined here, while Spire.Doc's FileFormat also names Word and other formats to
    /// save in.
    /// </summary>
    public enum FileFormat { PDF }

    public class Document
    {
        static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        readonly List<string> paragraphs = new List<string>();

        /// <summary>
        /// Only the word/document.xml part of a .docx zip is read, so a .doc file fails to open
        /// here, unlike Spire.Doc, which loads both.
        /// </summary>
        public Document(string fileName)
        {
            using (ZipArchive zip = ZipFile.OpenRead(fileName))
            {
                ZipArchiveEntry entry = zip.GetEntry("word/document.xml");
                if (entry == null) throw new InvalidDataException("Not a Word document: " + fileName);
                using (Stream s = entry.Open())
                {
                    XDocument doc = XDocument.Load(s);
                    foreach (XElement p in doc.Descendants(w + "p"))
                    {
                        StringBuilder text = new StringBuilder();
                        foreach (XElement e in p.Descendants())
                        {
                            if (e.Name == w + "t") text.Append(e.Value);
                            else if (e.Name == w + "tab") text.Append("    ");
                            else if (e.Name == w + "br") { paragraphs.Add(text.ToString()); text.Clear(); }
                        }
                        paragraphs.Add(text.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The format argument is ignored and a PDF is always written, whereas Spire.Doc saves in
        /// whichever format it is given.
        /// </summary>
        public void SaveToFile(string fileName, FileFormat format)
        {
            File.WriteAllBytes(fileName, Pdf(wrap(paragraphs, 95)));
        }

        static List<string> wrap(IEnumerable<string> lines, int width)
        {
            List<string> result = new List<string>();
            foreach (string line in lines)
            {
                string rest = line;
                while (rest.Length > width)
                {
                    int cut = rest.LastIndexOf(' ', width);
                    if (cut <= 0) cut = width;
                    result.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut).TrimStart();
                }
                result.Add(rest);
            }
            return result;
        }

        static string escape(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else if (c < 32 || c > 126) sb.Append(c > 255 ? '?' : c);
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static byte[] Pdf(List<string> lines)
        {
            const int perPage = 60;
            List<List<string>> pages = new List<List<string>>();
            for (int i = 0; i < Math.Max(lines.Count, 1); i += perPage)
                pages.Add(lines.Skip(i).Take(perPage).ToList());

            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add(null); // pages, filled below
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            List<int> pageIds = new List<int>();
            foreach (List<string> page in pages)
            {
                StringBuilder content = new StringBuilder("BT /F1 10 Tf 12 TL 50 800 Td\n");
                foreach (string l in page) content.Append('(').Append(escape(l)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Length " + Encoding.GetEncoding("ISO-8859-1").GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
                int contentId = objects.Count;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + contentId + " 0 R >>");
                pageIds.Add(objects.Count);
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", pageIds.Select(id => id + " 0 R")) + "] /Count " + pageIds.Count + " >>";

            Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
            using (MemoryStream ms = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                void write(string s) { byte[] b = latin1.GetBytes(s); ms.Write(b, 0, b.Length); }
                write("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(ms.Position);
                    write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = ms.Position;
                write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long o in offsets) write(o.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
                write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                return ms.ToArray();
            }
        }
    }
}
