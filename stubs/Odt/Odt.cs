// Stand-in for the OpenDocument template library that Nominal uses (not served by any
// registry). An .odt template is a zip whose content.xml holds input fields
// (text:text-input, named by text:description); Inputs reads and sets their text, Save writes a
// copy, and OpenInOo and Print hand the saved file to the program registered for .odt files.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

public class Odt
{
    static readonly XNamespace text = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
    readonly string templatePath;
    readonly XDocument content;
    string savedPath;

    public Odt(string path)
    {
        templatePath = path;
        using (ZipArchive zip = ZipFile.OpenRead(path))
        {
            ZipArchiveEntry entry = zip.GetEntry("content.xml");
            if (entry == null) throw new InvalidDataException("Not an OpenDocument file: " + path);
            using (Stream s = entry.Open())
                content = XDocument.Load(s);
        }
        Inputs = new InputFields(this);
    }

    public InputFields Inputs { get; private set; }

    public class InputFields
    {
        readonly Odt odt;
        internal InputFields(Odt odt) { this.odt = odt; }

        IEnumerable<XElement> fields(string name)
        {
            return odt.content.Descendants(text + "text-input").Where(e => (string)e.Attribute(text + "description") == name);
        }

        public List<string> FieldNames
        {
            get
            {
                return odt.content.Descendants(text + "text-input").Select(e => (string)e.Attribute(text + "description"))
                          .Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
            }
        }

        public string this[string name]
        {
            get { XElement f = fields(name).FirstOrDefault(); return f == null ? null : f.Value; }
            set { foreach (XElement f in fields(name).ToList()) f.Value = value ?? ""; }
        }
    }

    public void Save(string path)
    {
        File.Copy(templatePath, path, true);
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Update))
        {
            zip.GetEntry("content.xml").Delete();
            ZipArchiveEntry entry = zip.CreateEntry("content.xml");
            using (Stream s = entry.Open())
                content.Save(s);
        }
        savedPath = path;
    }

    string saved()
    {
        if (savedPath == null)
            Save(Path.Combine(Path.GetTempPath(), "nominal." + DateTime.Now.Ticks + ".odt"));
        return savedPath;
    }

    public void OpenInOo()
    {
        Process.Start(new ProcessStartInfo(saved()) { UseShellExecute = true });
    }

    public void Print()
    {
        Process.Start(new ProcessStartInfo(saved()) { UseShellExecute = true, Verb = "print" });
    }
}
