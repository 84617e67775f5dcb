// Stand-in for the Outlook contact folders (Outlook is not here): the default contacts folder is
// the user's Contacts folder, its subfolders are the subdirectories, and each vCard (.vcf) file in
// a folder is one contact item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderContacts = 10 }

    public partial class Application
    {
        public NameSpace Session { get; } = new NameSpace();
    }

    public class NameSpace
    {
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Contacts");
            Directory.CreateDirectory(dir);
            return new MAPIFolder(dir);
        }
    }

    public class MAPIFolder
    {
        readonly string dir;
        internal MAPIFolder(string dir) { this.dir = dir; }
        public string Name { get { return Path.GetFileName(dir); } }
        public IEnumerable Folders { get { return Directory.GetDirectories(dir).OrderBy(d => d).Select(d => new MAPIFolder(d)).ToList(); } }

        /// <summary>One ContactItem per card of the folder's .vcf files.</summary>
        public IEnumerable Items
        {
            get
            {
                var items = new List<ContactItem>();
                foreach (string file in Directory.GetFiles(dir, "*.vcf").OrderBy(f => f))
                    items.AddRange(ContactItem.ReadVCards(File.ReadAllText(file)));
                return items;
            }
        }
    }

    public class ContactItem
    {
        public string FullName { get; set; }
        public string CompanyName { get; set; }
        public string JobTitle { get; set; }
        public string ManagerName { get; set; }
        public string Email1Address { get; set; }
        public string WebPage { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressCountry { get; set; }

        /// <summary>
        /// Reads the cards of a vCard text: FN, ORG, TITLE, EMAIL, URL, TEL (the first two
        /// voice numbers, and a FAX one), ADR (street;city;state;postcode;country, a WORK one first)
        /// and X-MANAGER.
        /// </summary>
        internal static List<ContactItem> ReadVCards(string text)
        {
            var items = new List<ContactItem>();
            ContactItem c = null;
            bool workAddress = false;
            // folded lines continue with a leading space
            foreach (string line in text.Replace("\r\n ", "").Replace("\n ", "").Split('\n').Select(l => l.TrimEnd('\r')))
            {
                int colon = line.IndexOf(':');
                if (colon < 0) continue;
                string[] head = line.Substring(0, colon).ToUpperInvariant().Split(';');
                string value = line.Substring(colon + 1).Replace("\\,", ",").Replace("\\n", " ");
                string types = string.Join(";", head.Skip(1));
                switch (head[0])
                {
                    case "BEGIN": c = new ContactItem(); workAddress = false; break;
                    case "END": if (c != null) items.Add(c); c = null; break;
                    case "FN": if (c != null) c.FullName = value; break;
                    case "ORG": if (c != null) c.CompanyName = value.Split(';')[0]; break;
                    case "TITLE": if (c != null) c.JobTitle = value; break;
                    case "X-MANAGER": if (c != null) c.ManagerName = value; break;
                    case "EMAIL": if (c != null && c.Email1Address == null) c.Email1Address = value; break;
                    case "URL": if (c != null) c.WebPage = value; break;
                    case "TEL":
                        if (c == null) break;
                        // Every TEL without FAX fills a business number, home and mobile ones too,
                        // whereas Outlook keeps those numbers in their own properties.
                        if (types.Contains("FAX")) c.BusinessFaxNumber = value;
                        else if (c.BusinessTelephoneNumber == null) c.BusinessTelephoneNumber = value;
                        else if (c.Business2TelephoneNumber == null) c.Business2TelephoneNumber = value;
                        break;
                    case "ADR":
                        // Any ADR fills the business address until a WORK one has been read, so a
                        // home address can land in the business fields; Outlook keeps home and
                        // business addresses apart.
                        if (c == null || (workAddress && !types.Contains("WORK"))) break;
                        string[] a = value.Split(';');
                        string part(int i) => i < a.Length ? a[i] : "";
                        c.BusinessAddressStreet = (part(1) + " " + part(2)).Trim();
                        c.BusinessAddressCity = part(3);
                        c.BusinessAddressState = part(4);
                        c.BusinessAddressPostalCode = part(5);
                        c.BusinessAddressCountry = part(6);
                        workAddress = types.Contains("WORK");
                        break;
                }
            }
            return items;
        }
    }
}
