/*
 * Turns XML elements into plain data objects for contacts, clients, expenses, invoices, invoice
 * items, catalogue items and users, and builds one XML request string. Most factory methods read
 * named child elements through SelectSingleNode and copy their text into properties, converting
 * numbers, booleans and dates with Convert. A missing child makes InnerText throw
 * NullReferenceException, and unparsable text throws FormatException. These factories pass a
 * namespace manager with no prefixes, so they match children in no namespace, while
 * Item.getClientFromXml binds an fb prefix and matches only that namespace. Invoice items come
 * from comma-separated lines inside one element rather than from child elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using System.Security.Cryptography;
using System.Windows;
using AccountingProject;

namespace Harvest
{
   /// <summary>
   /// Contact details behind get/set properties; strings start empty, ids at 0 and dates at
   /// DateTime.MinValue.
   /// </summary>
   public class Contact
   {
      private string password = string.Empty;
      private int id;
      private int clientId;
      private string scity = string.Empty;
      private string scode = string.Empty;
      private string scountry = string.Empty;
      private string sstate = string.Empty;
      private string sstreet1 = string.Empty;
      private string sstreet2 = string.Empty;
      private string workPhone = string.Empty;
      private string email = string.Empty;
      private string fax = string.Empty;
      private string firstName = string.Empty;
      private string homePhone = string.Empty;
      private string lastName = string.Empty;
      private string mobile = string.Empty;
      private string notes = string.Empty;
      private DateTime updatedat;
      private DateTime createdat;

      /// <summary>
      /// Builds one Contact from one contact element: id and client-id must be integers, updated-at
      /// and created-at must parse as dates under the current culture, and the text children are
      /// copied as they are. HomePhone is not read and stays empty.
      /// </summary>
      public static Contact getContactsForClient(XmlNode node)
      {
         // The document is created only for its name table; the manager gets no prefixes, so a
         // name like "id" matches an unprefixed child element in no namespace.
         XmlDocument doc = new XmlDocument();
         XmlNamespaceManager ns = new XmlNamespaceManager (doc.NameTable);

         // Every listed child must exist, or InnerText throws NullReferenceException before any
         // object is returned.
         Contact contact = new Contact
         {
            Id = Convert.ToInt32(node.SelectSingleNode ("id", ns).InnerText),
            ClientId = Convert.ToInt32(node.SelectSingleNode("client-id", ns).InnerText),
            Email = node.SelectSingleNode("email", ns).InnerText,
            FirstName = node.SelectSingleNode("first-name", ns).InnerText,
            LastName = node.SelectSingleNode("last-name", ns).InnerText,
            WorkPhone = node.SelectSingleNode("phone-office", ns).InnerText,
            Mobile = node.SelectSingleNode("phone-mobile", ns).InnerText,
            Fax = node.SelectSingleNode("fax", ns).InnerText,
            UpdatedAt = Convert.ToDateTime(node.SelectSingleNode("updated-at", ns).InnerText),
            CreatedAt = Convert.ToDateTime(node.SelectSingleNode("created-at", ns).InnerText),
         };

         return contact;
      }

      /// <summary>
      /// Leaves every field at its initializer: strings empty, ids 0, dates DateTime.MinValue.
      /// </summary>
      public Contact()
      {
      }

      public int Id
      {
         get
         {
            return this.id;
         }
         set
         {
            this.id = value;
         }
      }

      public int ClientId
      {
         get
         {
            return this.clientId;
         }
         set
         {
            this.clientId = value;
         }
      }
      public string Email
      {
         get
         {
            return this.email;
         }
         set
         {
            this.email = value;
         }
      }

      public string Fax
      {
         get
         {
            return this.fax;
         }
         set
         {
            this.fax = value;
         }
      }

      public string FirstName
      {
         get
         {
            return this.firstName;
         }
         set
         {
            this.firstName = value;
         }
      }

      public string HomePhone
      {
         get
         {
            return this.homePhone;
         }
         set
         {
            this.homePhone = value;
         }
      }

      public string LastName
      {
         get
         {
            return this.lastName;
         }
         set
         {
            this.lastName = value;
         }
      }

      public string Mobile
      {
         get
         {
            return this.mobile;
         }
         set
         {
            this.mobile = value;
         }
      }

      public string WorkPhone
      {
         get
         {
            return this.workPhone;
         }
         set
         {
            this.workPhone = value;
         }
      }

      public DateTime CreatedAt
      {
         get
         {
            return this.createdat;
         }
         set
         {
            this.createdat = value;
         }
      }

      public DateTime UpdatedAt
      {
         get
         {
            return this.updatedat;
         }
         set
         {
            this.updatedat = value;
         }
      }
   }

   /// <summary>
   /// Client record; getClientFromXml fills the id, name, details, active flag and timestamps, but
   /// never the contacts list.
   /// </summary>
   public class Client
   {
      private string details;

      private bool active;
      /// <summary>
      /// Nothing in this class assigns it, so it stays null until a caller sets it.
      /// </summary>
      public List<Contact> contacts;
      private int id;
      private string organization = string.Empty;
      private DateTime updatedat;
      private DateTime createdat;
      /// <summary>
      /// Reads one client element: the name child goes to Organization and details goes to
      /// AddressDetails.
      /// </summary>
      public static Client getClientFromXml(XmlNode node)
      {
         XmlDocument doc = new XmlDocument();
         XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
         Client client = new Client();

         client.Id = Convert.ToInt32(node.SelectSingleNode("id", ns).InnerText);
         client.Organization = node.SelectSingleNode("name", ns).InnerText;
         client.AddressDetails = node.SelectSingleNode("details", ns).InnerText;
         // Convert.ToBoolean accepts only "true" or "false" in any letter case, allowing
         // surrounding spaces; "1" or empty text throws FormatException.
         client.Active = Convert.ToBoolean(node.SelectSingleNode("active", ns).InnerText);
         // Both timestamps are parsed under the current culture.
         client.UpdatedAt = Convert.ToDateTime(node.SelectSingleNode("updated-at", ns).InnerText);
         client.CreatedAt = Convert.ToDateTime(node.SelectSingleNode("created-at", ns).InnerText);

         return client;
      }

      public int Id
      {
         get
         {
            return this.id;
         }
         set
         {
            this.id = value;
         }
      }

      /// <summary>
      /// Backed by details, which, unlike organization, has no initializer and is null until set.
      /// </summary>
      public string AddressDetails
      {
         get
         {
            return details;
         }
         set
         {

            details = value;
         }
      }

      public bool Active
      {
         get
         {
            return this.active;
         }
         set
         {

            this.active = value;
         }
      }

      public DateTime CreatedAt
      {
         get
         {
            return this.createdat;
         }
         set
         {
            this.createdat = value;
         }
      }

      public DateTime UpdatedAt
      {
         get
         {
            return this.updatedat;
         }
         set
         {
            this.updatedat = value;
         }
      }

      public string Organization
      {
         get
         {
            return this.organization;
         }
         set
         {
            this.organization = value;
         }
      }
   }

   /// <summary>
   /// Expense record with public auto-properties; staff id, project id and amount are kept as raw
   /// text, while id and category are integers.
   /// </summary>
   public class Expense
   {
      public int id { get; set; }
      public bool isClosed { get; set; }
      public DateTime UpdatedAt { get; set; }
      public DateTime CreatedAt { get; set; }

      public string staff_id { get; set; }
      public int category_id { get; set; }
      public string project_id { get; set; }
      public string amount { get; set; }
      public DateTime date { get; set; }
      public string notes { get; set; }

      /// <summary>
      /// Reads one expense element; every child below must exist, and the integer, boolean and date
      /// fields must parse.
      /// </summary>
      public static Expense getExpenseFromXml(XmlNode node)
      {
         XmlDocument doc = new XmlDocument();
         XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
         
         Expense expense = new Expense();

         // id and expense-category-id must be integers, while project-id and user-id stay text, so
         // they may be empty.
         expense.id = Convert.ToInt32 (node.SelectSingleNode("id", ns).InnerText);
         expense.category_id = Convert.ToInt32(node.SelectSingleNode("expense-category-id", ns).InnerText);
         expense.notes = node.SelectSingleNode("notes", ns).InnerText;
         expense.project_id = node.SelectSingleNode("project-id", ns).InnerText;

         // spent-at becomes date, parsed under the current culture.
         expense.date = Convert.ToDateTime(node.SelectSingleNode("spent-at", ns).InnerText);
         // total-cost is stored unparsed, so an empty or non-numeric cost does not throw here.
         expense.amount = node.SelectSingleNode("total-cost", ns).InnerText;
         expense.staff_id = node.SelectSingleNode("user-id", ns).InnerText;
         // is-closed must read true or false in any letter case.
         expense.isClosed = Convert.ToBoolean(node.SelectSingleNode("is-closed", ns).InnerText);
         expense.UpdatedAt = Convert.ToDateTime(node.SelectSingleNode("updated-at", ns).InnerText);
         expense.CreatedAt = Convert.ToDateTime(node.SelectSingleNode("created-at", ns).InnerText);

         return expense;
      }
   }

   /// <summary>
   /// Invoice data: the constructor sets defaults, and getClientFromXml overwrites most of them
   /// from one invoice element.
   /// </summary>
   public class Invoice
   {
      private decimal discount;
      private int clientId;
      /// <summary>
      /// Backs the InvoiceId property, which getClientFromXml fills from the id element.
      /// </summary>
      private int invoiceFreshbooksId;
      private DateTime date;
      private string notes = string.Empty;
      private string number = string.Empty;
      private InvoiceStatus status;
      private string purchaseOrderNumber;
      private string terms = string.Empty;
      /// <summary>
      /// Created empty by the constructor and exposed as InvoceItems; getClientFromXml adds nothing
      /// to it.
      /// </summary>
      private List<InvoiceItem> invoiceItems;
      private string currencyCode = string.Empty;

      public decimal Amount { get; set; }
      public decimal DueAmount { get; set; }
      public DateTime PeriodEnd { get; set; }
      public DateTime PeriodStart { get; set; }
      /// <summary>
      /// Tax and Tax2 hold the raw tax text, while TaxAmount and TaxAmount2 hold parsed amounts.
      /// </summary>
      public string Tax { get; set; }
      public string Subject { get; set; }
      public string Code { get; set; }
      public string Tax2 { get; set; }
      public decimal TaxAmount { get; set; }
      public decimal TaxAmount2 { get; set; }
      public DateTime UpdatedAt { get; set; }
      public DateTime IssuedAt { get; set; }
      public DateTime DueAt { get; set; }

      /// <summary>
      /// Defaults that survive parsing where the element leaves a value unset: status draft, an
      /// empty item list and discount 0. Date starts at the current local time, but
      /// getClientFromXml replaces it with created-at.
      /// </summary>
      public Invoice()
      {
         Status = InvoiceStatus.draft;
         invoiceItems = new List<InvoiceItem>();
         date = DateTime.Now;
         discount = 0;
         invoiceFreshbooksId = 0;
      }

      /// <summary>
      /// Despite the name, this reads one invoice element. Every child named below must exist, or
      /// InnerText on the null result throws NullReferenceException. Among the number and date
      /// fields, only discount, tax-amount, tax2-amount, period-start and period-end may be empty.
      /// All other numbers and dates must parse, numbers in invariant format and dates under the
      /// current culture.
      /// </summary>
      public static Invoice getClientFromXml(XmlNode node)
      {
         XmlDocument doc = new XmlDocument();
         XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);

         Invoice invoice = new Invoice();

         invoice.InvoiceId = Convert.ToInt32(node.SelectSingleNode("id", ns).InnerText);
         invoice.Number = node.SelectSingleNode("number", ns).InnerText;
         // created-at, not issued-at, becomes Date; issued-at goes to IssuedAt further down.
         invoice.Date = Convert.ToDateTime(node.SelectSingleNode("created-at", ns).InnerText);
         
         // Discount is reset to 0 and overwritten only when the discount text is non-empty; the
         // write goes straight to the field that the Discount property wraps.
         invoice.Discount = 0;
         if (node.SelectSingleNode("discount", ns).InnerText.Length > 0)
            invoice.discount = Convert.ToDecimal(node.SelectSingleNode("discount", ns).InnerText, System.Globalization.CultureInfo.InvariantCulture);

         // Terms keeps the due-at-human-format text unparsed.
         invoice.Terms = node.SelectSingleNode("due-at-human-format", ns).InnerText;

         invoice.Subject = node.SelectSingleNode("subject", ns).InnerText;
         invoice.CurrencyCode = node.SelectSingleNode("currency", ns).InnerText;

         invoice.Notes = node.SelectSingleNode("notes", ns).InnerText;
         invoice.PurchaseOrderNumber = node.SelectSingleNode("purchase-order", ns).InnerText;

         // client-id is parsed as an integer, while client-key is kept as text in Code.
         invoice.ClientID = Convert.ToInt32(node.SelectSingleNode("client-id", ns).InnerText);
         invoice.Code = node.SelectSingleNode("client-key", ns).InnerText;

         // Parsed with the invariant culture, so "1234.50" reads as 1234.5 whatever the machine's
         // culture.
         invoice.Amount = Convert.ToDecimal(node.SelectSingleNode("amount", ns).InnerText, System.Globalization.CultureInfo.InvariantCulture);
         invoice.DueAmount = Convert.ToDecimal(node.SelectSingleNode("due-amount", ns).InnerText, System.Globalization.CultureInfo.InvariantCulture);

         // Empty text leaves PeriodEnd at DateTime.MinValue; the test is for the empty string
         // only, so whitespace text still reaches Convert and throws.
         if (node.SelectSingleNode("period-end", ns).InnerText != "")
            invoice.PeriodEnd = Convert.ToDateTime(node.SelectSingleNode("period-end", ns).InnerText);
         
         if (node.SelectSingleNode("period-start", ns).InnerText != "")
            invoice.PeriodStart = Convert.ToDateTime(node.SelectSingleNode("period-start", ns).InnerText);

         invoice.Tax = node.SelectSingleNode("tax", ns).InnerText;
         invoice.Tax2 = node.SelectSingleNode("tax2", ns).InnerText;

         // Each tax amount starts at 0 and keeps it when its text is empty; otherwise the text
         // must parse as an invariant decimal such as 12.50.
         invoice.TaxAmount = 0;
         if (node.SelectSingleNode("tax-amount", ns).InnerText.Length > 0)
            invoice.TaxAmount = Convert.ToDecimal(node.SelectSingleNode("tax-amount", ns).InnerText, System.Globalization.CultureInfo.InvariantCulture);

         invoice.TaxAmount2 = 0;
         if (node.SelectSingleNode("tax2-amount", ns).InnerText.Length > 0)
            invoice.TaxAmount2 = Convert.ToDecimal(node.SelectSingleNode("tax2-amount", ns).InnerText, System.Globalization.CultureInfo.InvariantCulture);

         // These three dates are required and parsed under the current culture, unlike the
         // invariant amounts above.
         invoice.UpdatedAt = Convert.ToDateTime(node.SelectSingleNode("updated-at", ns).InnerText);
         invoice.IssuedAt = Convert.ToDateTime(node.SelectSingleNode("issued-at", ns).InnerText);
         invoice.DueAt = Convert.ToDateTime(node.SelectSingleNode("due-at", ns).InnerText);

         // Matching is exact and case-sensitive; any other text, such as "Paid" or an empty state,
         // falls through and leaves the draft status from the constructor.
         switch (node.SelectSingleNode("state", ns).InnerText)
         {
            case "unpaid":
               invoice.Status = InvoiceStatus.unpaid;
               break;

            case "open":
               invoice.Status = InvoiceStatus.open;
               break;

            case "partial":
               invoice.Status = InvoiceStatus.partial;
               break;

            case "paid":
               invoice.Status = InvoiceStatus.paid;
               break;

            case "draft":
               invoice.Status = InvoiceStatus.draft;
               break;

            case "pastdue":
               invoice.Status = InvoiceStatus.pastdue;
               break;
         }

         return invoice;
      }

      public int ClientID
      {
         get
         {
            return this.clientId;
         }
         set
         {
            this.clientId = value;
         }
      }

      public DateTime Date
      {
         get
         {
            return this.date;
         }
         set
         {
            this.date = value;
         }
      }

      public decimal Discount
      {
         get
         {
            return this.discount;
         }
         set
         {
            this.discount = value;
         }
      }

      /// <summary>
      /// Returns the list the constructor created, or whatever list a caller assigned.
      /// </summary>
      public List<InvoiceItem> InvoceItems
      {
         get
         {
            return this.invoiceItems;
         }
         set
         {
            this.invoiceItems = value;
         }
      }

      public int InvoiceId
      {
         get
         {
            return this.invoiceFreshbooksId;
         }
         set
         {
            this.invoiceFreshbooksId = value;
         }
      }

      public string Notes
      {
         get
         {
            return this.notes;
         }
         set
         {
            this.notes = value;
         }
      }

      public string Number
      {
         get
         {
            return this.number;
         }
         set
         {
            this.number = value;
         }
      }

      public string PurchaseOrderNumber
      {
         get
         {
            return this.purchaseOrderNumber;
         }
         set
         {
            this.purchaseOrderNumber = value;
         }
      }

      public InvoiceStatus Status
      {
         get
         {
            return this.status;
         }
         set
         {
            this.status = value;
         }
      }

      public string Terms
      {
         get
         {
            return this.terms;
         }
         set
         {
            this.terms = value;
         }
      }

      public string CurrencyCode
      {
         get
         {
            return this.currencyCode;
         }
         set
         {
            this.currencyCode = value;
         }
      }
   }

   /// <summary>
   /// One invoice line; getListfromXml builds these from comma-separated text.
   /// </summary>
   public class InvoiceItem
   {
      public string description { get; set; }
      public string kind { get; set; }
      public decimal quantity { get; set; }
      public decimal unit_price { get; set; }
      public decimal amount { get; set; }
      public bool taxed { get; set; }
      public bool taxed2 { get; set; }
      public int project_id { get; set; }

      /// <summary>
      /// Splits the element's inner XML into lines and each line at commas, keeping only lines with
      /// exactly 8 fields whose third field is not the header word "quantity". Fields map in order
      /// to kind, description, quantity, unit price, amount, taxed, taxed2 and project id. For
      /// example "Service,Design,2,50.00,100.00,true,false,7" gives quantity 2, unit price 50.00,
      /// amount 100.00, taxed true, taxed2 false and project 7. A description containing a comma
      /// makes 9 fields, so that line is skipped.
      /// </summary>
      public static List<InvoiceItem> getListfromXml(XmlNode node)
      {
         List<InvoiceItem> itemList = new List<InvoiceItem>();
         // At each position Split tries the separators in array order, so "\r\n" is taken as one
         // break before the single-character forms; RemoveEmptyEntries drops blank lines.
         string[] preseperators = { "\r\n", "\n\r", "\n", "\r" };
         // InnerXml keeps markup, so a character such as & arrives escaped as &amp; rather than
         // decoded.
         string[] invoiceItems = node.InnerXml.Split(preseperators, StringSplitOptions.RemoveEmptyEntries);
         string[] fields;
         InvoiceItem invoiceItem;

         foreach (string line in invoiceItems)
         {
            // A fresh item for each line; lines that fail the field check are not added.
            invoiceItem = new InvoiceItem();
            fields = line.Split(',');
            if (fields.Length == 8 && fields[2] != "quantity")
            {
               invoiceItem.kind = fields[0];
               invoiceItem.description = fields[1];
               // An empty column keeps the default 0 or false. A non-empty column must parse,
               // otherwise Convert throws and no list is returned at all. Numbers are parsed with
               // invariant formats.
               if (fields[2] != "")
                  invoiceItem.quantity = Convert.ToDecimal(fields[2], System.Globalization.CultureInfo.InvariantCulture);
               if (fields[3] != "")
                  invoiceItem.unit_price = Convert.ToDecimal(fields[3], System.Globalization.CultureInfo.InvariantCulture);
               if (fields[4] != "")
                  invoiceItem.amount = Convert.ToDecimal(fields[4], System.Globalization.CultureInfo.InvariantCulture);
               if (fields[5] != "")
                  invoiceItem.taxed = Convert.ToBoolean(fields[5]);
               if (fields[6] != "")
                  invoiceItem.taxed2 = Convert.ToBoolean(fields[6]);
               // project_id is parsed with Convert.ToInt32 under the current culture.
               if (fields[7] != "")
                  invoiceItem.project_id = Convert.ToInt32(fields[7]);

               itemList.Add(invoiceItem);
            }
         }
         return itemList;
      }
   }

   /// <summary>
   /// Catalogue item with name, description, unit cost, quantity and inventory, plus a request
   /// builder and a parser.
   /// </summary>
   public class Item
   {
      private string name;
      private string description;
      private double unit_cost;
      private double quantity;
      private int inventory;

      public string Name
      {
         get
         {
            return name;
         }
         set
         {
            name = value;
         }
      }

      public string Description
      {
         get
         {
            return description;
         }
         set
         {
            description = value;
         }
      }


      public double Unit_cost
      {
         get
         {
            return (unit_cost);
         }
         set
         {
            unit_cost = value;
         }
      }

      public double Quantity
      {
         get
         {
            return quantity;
         }
         set
         {
            quantity = value;
         }
      }

      /// <summary>
      /// Stays 0 when the parsed element had empty inventory text.
      /// </summary>
      public int Inventory
      {
         get
         {
            return inventory;
         }
         set
         {
            inventory = value;
         }
      }
      /// <summary>
      /// Returns request text made of an XML declaration followed by &lt;request
      /// method="item.list"&gt;&lt;folder&gt;value&lt;/folder&gt;&lt;/request&gt;; the folder is
      /// written as element text, so XML special characters in it are escaped.
      /// </summary>
      public static string GetItemListXml(string folder)
      {
         MemoryStream ms = new MemoryStream();
         // The UTF-8 encoding writes a byte order mark to the stream first, which TrimStart
         // removes after decoding.
         XmlTextWriter xmlWriter = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
         xmlWriter.WriteStartDocument();
         xmlWriter.WriteStartElement("request");
         xmlWriter.WriteStartAttribute("method");
         xmlWriter.WriteValue("item.list");
         xmlWriter.WriteEndAttribute();
         xmlWriter.WriteStartElement("folder");
         xmlWriter.WriteValue(folder);
         xmlWriter.WriteEndElement();

         // WriteEndDocument closes the request element that is still open, so no WriteEndElement
         // for it is needed.
         xmlWriter.WriteEndDocument();
         xmlWriter.Flush();
         // GetBuffer can be longer than the written data, so only ms.Length bytes are decoded.
         string result = UTF8Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length).TrimStart('\uFEFF');
         System.Text.RegularExpressions.Regex.Replace(result, "<.* />", "");

         return result;
      }

      /// <summary>
      /// Builds an Item from one item element. Unlike the other parsers, it looks children up
      /// through the fb prefix, so they must be in the namespace bound below. Quantity and
      /// unit_cost must be present and parse as doubles under the current culture, while an empty
      /// inventory leaves Inventory at 0.
      /// </summary>
      public static Item getClientFromXml(XmlNode node)
      {
         XmlDocument doc = new XmlDocument();
         XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
         // Elements in no namespace do not match an fb-prefixed lookup, so SelectSingleNode
         // returns null and InnerText then throws.
         ns.AddNamespace("fb", "http://www.freshbooks.com/api/");

         Item item = new Item();
         item.Description = node.SelectSingleNode("fb:description", ns).InnerText;
         string invtorycount = node.SelectSingleNode("fb:inventory", ns).InnerText;
         if (invtorycount.Length > 0)
            item.Inventory = Convert.ToInt32(invtorycount);
         item.Name = node.SelectSingleNode("fb:name", ns).InnerText;
         item.Quantity = Convert.ToDouble(node.SelectSingleNode("fb:quantity", ns).InnerText);
         item.Unit_cost = Convert.ToDouble(node.SelectSingleNode("fb:unit_cost", ns).InnerText);

         return item;
      }
   }

   /// <summary>
   /// User record; getUserFromXml fills identity, flags, contact text, rate and timestamps, while
   /// ClientId, Fax, HomePhone and Mobile keep their defaults.
   /// </summary>
   public class User
   {
      private int id;
      private int clientId;
      private string password = string.Empty;
      private string scity = string.Empty;
      private string scode = string.Empty;
      private string scountry = string.Empty;
      private string sstate = string.Empty;
      private string sstreet1 = string.Empty;
      private string sstreet2 = string.Empty;
      private string workPhone = string.Empty;
      private string email = string.Empty;
      private string fax = string.Empty;
      private string firstName = string.Empty;
      private string homePhone = string.Empty;
      private string lastName = string.Empty;
      private string mobile = string.Empty;
      private string notes = string.Empty;
      private DateTime updatedat;
      private DateTime createdat;

      /// <summary>
      /// Set only by getUserFromXml or by a caller; each starts at false, 0 or null.
      /// </summary>
      public bool IsActive { get; set; }
      public bool IsAdmin { get; set; }
      public bool IsContractor { get; set; }
      public decimal DefaultHourlyRate { get; set; }
      public string Department { get; set; }
      public string TimeZone { get; set; }

      /// <summary>
      /// Reads one user element; every child below must exist, or InnerText throws
      /// NullReferenceException.
      /// </summary>
      public static User getUserFromXml(XmlNode node)
      {
         XmlDocument doc = new XmlDocument();
         XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);

         User user = new User();

         user.Id = Convert.ToInt32(node.SelectSingleNode("id", ns).InnerText);
         user.Email = node.SelectSingleNode("email", ns).InnerText;
         user.FirstName = node.SelectSingleNode("first-name", ns).InnerText;
         user.LastName = node.SelectSingleNode("last-name", ns).InnerText;
         
         // An empty default-hourly-rate leaves DefaultHourlyRate at 0; otherwise the text is
         // parsed as an invariant decimal, e.g. 85.50.
         if (node.SelectSingleNode("default-hourly-rate", ns).InnerText != "")
         user.DefaultHourlyRate =  Convert.ToDecimal(node.SelectSingleNode("default-hourly-rate", ns).InnerText, System.Globalization.CultureInfo.InvariantCulture);

         // Each flag must be "true" or "false" in any letter case; other text throws
         // FormatException.
         user.IsActive = Convert.ToBoolean(node.SelectSingleNode("is-active", ns).InnerText);
         user.IsAdmin = Convert.ToBoolean(node.SelectSingleNode("is-admin", ns).InnerText);
         user.IsContractor = Convert.ToBoolean(node.SelectSingleNode("is-contractor", ns).InnerText);
         // The telephone element fills WorkPhone.
         user.WorkPhone = node.SelectSingleNode("telephone", ns).InnerText;
         user.Department = node.SelectSingleNode("department", ns).InnerText;
         user.TimeZone = node.SelectSingleNode("timezone", ns).InnerText;
         // Both timestamps are parsed under the current culture.
         user.UpdatedAt = Convert.ToDateTime(node.SelectSingleNode("updated-at", ns).InnerText);
         user.CreatedAt = Convert.ToDateTime(node.SelectSingleNode("created-at", ns).InnerText);

         return user;
      }

      public User()
      {
      }

      public int Id
      {
         get
         {
            return this.id;
         }
         set
         {
            this.id = value;
         }
      }

      public int ClientId
      {
         get
         {
            return this.clientId;
         }
         set
         {
            this.clientId = value;
         }
      }
      public string Email
      {
         get
         {
            return this.email;
         }
         set
         {
            this.email = value;
         }
      }

      public string Fax
      {
         get
         {
            return this.fax;
         }
         set
         {
            this.fax = value;
         }
      }

      public string FirstName
      {
         get
         {
            return this.firstName;
         }
         set
         {
            this.firstName = value;
         }
      }

      public string HomePhone
      {
         get
         {
            return this.homePhone;
         }
         set
         {
            this.homePhone = value;
         }
      }

      public string LastName
      {
         get
         {
            return this.lastName;
         }
         set
         {
            this.lastName = value;
         }
      }

      public string Mobile
      {
         get
         {
            return this.mobile;
         }
         set
         {
            this.mobile = value;
         }
      }

      public string WorkPhone
      {
         get
         {
            return this.workPhone;
         }
         set
         {
            this.workPhone = value;
         }
      }

      public DateTime CreatedAt
      {
         get
         {
            return this.createdat;
         }
         set
         {
            this.createdat = value;
         }
      }

      public DateTime UpdatedAt
      {
         get
         {
            return this.updatedat;
         }
         set
         {
            this.updatedat = value;
         }
      }
   }
}
