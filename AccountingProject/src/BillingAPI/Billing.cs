using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Xml;

namespace BillingAPI
{
    /// <summary>
    /// Client of the FreshBooks XML API: each call posts one request document to the account's
    /// API URL, authenticated with the API token, and reads the records out of the response.
    /// </summary>
    public class Billing
    {
        private readonly Uri url;
        private readonly string token;
        private readonly IWebProxy proxy;

        public Billing(Uri url, string token, IWebProxy proxy)
        {
            this.url = url;
            this.token = token;
            this.proxy = proxy;
        }

        public List<Item> ListItems(string folder)
        {
            return List(Item.GetItemListXml(folder), "item", Item.getClientFromXml);
        }

        public List<Expense> ListExpenses(string folder, string client_id, DateTime date_from, DateTime date_to)
        {
            return List(Expense.GetExpenseListXml(folder, client_id, date_from, date_to), "expense", Expense.getExpenseFromXml);
        }

        public List<Invoice> ListInvoices(string client_id, string recurring_id, string status, string folder,
            DateTime date_from, DateTime date_to, DateTime updated_from, DateTime updated_to)
        {
            return List(Invoice.GetInvoiceListXml(client_id, recurring_id, status, folder, date_from, date_to, updated_from, updated_to),
                "invoice", Invoice.getInvoiceFromXml);
        }

        public List<Client> ListClients(string folder)
        {
            return List(new ClientList() { Folder = folder }.GetListClientXml(), "client", Client.getClientFromXml);
        }

        public List<Category> ListCategories()
        {
            return List(Category.GetCategoryListXml(), "category", Category.getCategoryFromXml);
        }

        /// <summary>
        /// Posts the request and reads every record element of the response. A response whose
        /// status is not "ok" throws with the service's error text.
        /// </summary>
        private List<T> List<T>(string request, string record, Func<XmlNode, T> read)
        {
            // The request builders decode the bytes they wrote, so the text can carry a byte
            // order mark in front.
            request = request.Trim('\0', '\uFEFF');
            var handler = new HttpClientHandler();
            if (proxy != null) handler.Proxy = proxy;
            using (var http = new HttpClient(handler))
            {
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(token + ":X")));
                var answer = http.PostAsync(url, new StringContent(request, Encoding.UTF8, "application/xml")).GetAwaiter().GetResult();
                var doc = new XmlDocument();
                doc.LoadXml(answer.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                var nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("fb", "http://www.freshbooks.com/api/");
                XmlElement root = doc.DocumentElement;
                if (root.GetAttribute("status") != "ok")
                {
                    XmlNode error = root.SelectSingleNode("fb:error", nsmgr);
                    throw new InvalidOperationException(error != null ? error.InnerText : "FreshBooks answered: " + answer.StatusCode);
                }
                var list = new List<T>();
                foreach (XmlNode node in root.SelectNodes("*/fb:" + record, nsmgr))
                    list.Add(read(node));
                return list;
            }
        }

        /// <summary>Text of the child element in the FreshBooks namespace, or "" when it is absent.</summary>
        internal static string Text(XmlNode node, string name)
        {
            var nsmgr = new XmlNamespaceManager(new NameTable());
            nsmgr.AddNamespace("fb", "http://www.freshbooks.com/api/");
            XmlNode child = node.SelectSingleNode("fb:" + name, nsmgr);
            return child == null ? "" : child.InnerText;
        }

        internal static double Number(XmlNode node, string name)
        {
            string text = Text(node, name);
            return text.Length == 0 ? 0 : Convert.ToDouble(text, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
