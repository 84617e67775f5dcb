using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace AccountingProject
{
    /// <summary>
    /// Reads an OFX bank statement into XML. OFX 2 files are XML already; OFX 1 files are SGML:
    /// a block of KEY:VALUE header lines, then tags whose leaf elements are not closed
    /// (&lt;TRNAMT&gt;-12.50). Those leaves are closed here so the statement parses as XML.
    /// </summary>
    public static class ImportOfx
    {
        public static XElement toXElement(string filename)
        {
            string text = File.ReadAllText(filename);
            int start = text.IndexOf("<OFX>", StringComparison.OrdinalIgnoreCase);
            if (start < 0) throw new FormatException("Not an OFX file: " + filename);
            string body = text.Substring(start);
            if (text.TrimStart().StartsWith("<?xml"))
                return XElement.Parse(body);

            StringBuilder xml = new StringBuilder();
            // Each tag, with the text that follows it up to the next tag.
            foreach (Match m in Regex.Matches(body, @"<(/?)([A-Za-z0-9_.]+)>([^<]*)"))
            {
                bool closing = m.Groups[1].Value == "/";
                string name = m.Groups[2].Value;
                string value = m.Groups[3].Value.Trim();
                if (closing)
                    xml.Append("</").Append(name).Append('>');
                else if (value.Length > 0)
                {
                    xml.Append('<').Append(name).Append('>').Append(System.Security.SecurityElement.Escape(value)).Append("</").Append(name).Append('>');
                }
                else
                    xml.Append('<').Append(name).Append('>');
            }
            // A leaf that the file closes as well is closed only once.
            string result = Regex.Replace(xml.ToString(), @"(</([A-Za-z0-9_.]+)>)</\2>", "$1");
            return XElement.Parse(result);
        }
    }
}
