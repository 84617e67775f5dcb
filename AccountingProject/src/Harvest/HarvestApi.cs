/*
 * Fetches lists from the Harvest web API over HTTPS and turns the XML replies into model objects.
 * Billing keeps the domain, credentials and optional proxy given to its constructor. Each List
 * method builds a URL from the domain and passes it to SubmitHarvestCall, which returns the reply
 * body or an empty string. The body then goes to ProcessListResponse, which picks out elements by
 * tag name, and each element goes to a static parser on the model type. Every List method that
 * gets as far as parsing stores its node list in the shared actualResponse field, so that field
 * holds the most recent list. Category is one such model, read from an expense-category element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;
using System.Windows;
using AccountingProject;

namespace Harvest
{
    public class Billing
    {
        
        private Uri accessUrl;
        /// <summary>
        /// Overwritten by each List method that parses a reply, including the nested contact calls
        /// made from ListClients.
        /// </summary>
        private XmlNodeList actualResponse;
        private string authenticationToken;
        /// <summary>
        /// Null unless the constructor receives a proxy address; SubmitHarvestCall attaches it to a
        /// request only when it is set.
        /// </summary>
        private WebProxy myProxy;
        
        private string harvestDomain;
        private string username;
        private string password;
        
        public Billing(string _harvestDomain,string _username,string _password, string proxy=null)
        {
            this.harvestDomain = _harvestDomain;
            this.username = _username;
            this.password = _password;
            // With no proxy argument the constructor stops here, and requests use WebRequest's
            // default proxy handling.
            if (proxy == null) return;
            this.myProxy = new WebProxy();
            // The proxy authenticates with the current Windows user's default credentials. new Uri
            // throws UriFormatException for text that is not an absolute URI, so a bad proxy
            // setting fails at construction.
            this.myProxy.UseDefaultCredentials = true;
            Uri uri = new Uri(proxy);
            this.myProxy.Address = uri;
        }

        /// <summary>
        /// Certificate callback installed by SubmitHarvestCall: a server certificate is accepted
        /// only when the platform reported no SSL policy errors for it.
        /// </summary>
        public static bool Validator(Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Performs an authenticated GET and returns the body read as UTF-8. If the request fails
        /// with a WebException, it shows an error message and returns an empty string. Other
        /// exceptions propagate to the caller, and every List method catches them. Callers read the
        /// empty string as no data.
        /// </summary>
        public string SubmitHarvestCall(string uri, string username, string password)
        {
            // Basic authentication sends 'user:password' in Base64; for user 'a' and password 'b'
            // the text 'a:b' is encoded. ASCIIEncoding turns characters outside ASCII into '?'
            // before encoding.
            string userPasswordPreEncoding = username + ":" + password;
          
            // The callback is set on ServicePointManager, so it applies to every HTTPS connection
            // in the process, not only this request.
            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(Validator);
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
                // At most one redirect is followed; a longer chain ends in a WebException, which
                // is handled below.
                request.MaximumAutomaticRedirections = 1;
                request.AllowAutoRedirect = true;
                if (this.myProxy != null)
                {
                    request.Proxy = this.myProxy;
                }
                request.Accept = "application/xml";
                request.ContentType = "application/xml";
                request.UserAgent = "Nominal Accounting";
                request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(new ASCIIEncoding().GetBytes(userPasswordPreEncoding)));
                using (response = request.GetResponse() as HttpWebResponse)
                {
                    // Get the response stream
                    if (request.HaveResponse && response != null)
                    {
                        StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                        StringBuilder builder = new StringBuilder(reader.ReadToEnd());
                        return builder.ToString();
                    }
                }
            }
            catch (WebException e)
            {
                // When the server sent a response, such as an HTTP error status, its status text
                // and code are shown. Without one, as with a DNS failure or timeout, only the
                // exception message is shown.
                if(e.Response!=null)
                {
                using (HttpWebResponse r = (HttpWebResponse)e.Response)
                    {
                        Message.Show("Error while connecting to Harvest, possibly wrong credentials or URL", "The server returned " + r.StatusDescription + " with the status code" + r.StatusCode);
                    }
                }
                else
                    Message.Show("Error while connecting to Harvest" , e.Message);

            }
            finally
            {
                if (response != null) 
                    response.Close();
            }

            // Reached after any WebException or when no response object was obtained; the List
            // methods treat this empty string as no data.
            return "";
        }

        public List<Contact> ListContactsPerClient(int clientId)
        {
            // The account's subdomain goes in front of harvestapp.com, and the client id goes into
            // the path.
            string uri = "https://" + harvestDomain + ".harvestapp.com/clients/" + clientId + "/contacts";
            List<Contact> CList = new List<Contact>();
            try
            {
                string response = this.SubmitHarvestCall(uri, this.username, this.password);
                // An empty reply means the request failed, and a reply containing '<head>' is an
                // HTML page rather than the XML list. Either one yields an empty list without
                // parsing; the other List methods apply the same check.
                if (response == "" || response.Contains("<head>")) return CList;
                this.actualResponse = this.ProcessListResponse(response, "contact");
                foreach (XmlNode node in actualResponse)
                {
                    Contact con = Contact.getContactsForClient(node);
                    CList.Add(con);
                }

            }
            catch (Exception e)
            {
                // XML parse errors and parser exceptions land here; contacts added before the
                // failure are still returned.
                Message.ShowInfo("Error while listing contacts", e.Message);
            }
            return CList;
        }

        public List<InvoiceItem> ListInvoiceLinesPerInvoice(int invoiceId)
        {
            string uri = "https://" + harvestDomain + ".harvestapp.com/invoices/" + invoiceId;
            List<InvoiceItem> CList = new List<InvoiceItem>();
            try
            {
                string response = this.SubmitHarvestCall(uri, this.username, this.password);
                if (response == "" || response.Contains("<head>")) return CList;
                // The whole invoice document is fetched, but only its csv-line-items elements are
                // parsed. InvoiceItem.getListfromXml turns one element into a complete list of
                // lines, so CList is replaced rather than appended to.
                this.actualResponse = this.ProcessListResponse(response, "csv-line-items");
                foreach (XmlNode node in actualResponse)
                {
                    CList = InvoiceItem.getListfromXml(node);
                }

            }
            catch (Exception e)
            {
                Message.ShowInfo("Error while listing invoice lines", e.Message);
            }
            return CList;
        }

        public List<Expense> ListExpensesPerUser(int userId,DateTime fromDate, DateTime toDate)
        {
            // Dates are sent as yyyyMMdd. The import window passes DateTime.MinValue and MaxValue,
            // which gives from=00010101 and to=99991231.
            string uri = "https://" + harvestDomain + ".harvestapp.com/people/" + userId+"/expenses?from="+fromDate.ToString("yyyyMMdd")+"&to="+toDate.ToString("yyyyMMdd");
            List<Expense> CList = new List<Expense>();
            try
            {
                string response = this.SubmitHarvestCall(uri, this.username, this.password);
                if (response == "" || response.Contains("<head>")) return CList;
                this.actualResponse = this.ProcessListResponse(response, "expense");
                foreach (XmlNode node in actualResponse)
                {
                    Expense exp = Expense.getExpenseFromXml(node);
                    CList.Add(exp);
                }

            }
            catch (Exception e)
            {
                Message.ShowInfo("Error while listing expenses", e.Message);
            }
            return CList;
        }


        public List<Client> ListClients()
        {
            string uri = "https://" + harvestDomain + ".harvestapp.com/clients";
            List<Client> CList = new List<Client>();
            try
            {
                string response = this.SubmitHarvestCall(uri, this.username, this.password);
                if (response == "" || response.Contains("<head>")) return CList;
                this.actualResponse = this.ProcessListResponse(response, "client");
                foreach (XmlNode node in actualResponse)
                {
                    Client cli = Client.getClientFromXml(node);
                    // Costs one extra request per client, so n clients take n + 1 calls. The
                    // nested call reassigns actualResponse, but foreach already holds the client
                    // node list it started with, so this loop is not disturbed. Afterwards
                    // ActualResponse holds the last client's contacts.
                    cli.contacts= ListContactsPerClient(cli.Id);
                    CList.Add(cli);
                }
              
            }
            catch (Exception e)
            {
                Message.ShowInfo("Error while listing clients", e.Message);
            }
            return CList;
        }
        public List<Category> ListCategories()
        {
            string uri = "https://" + harvestDomain + ".harvestapp.com//expense_categories";
            List<Category> CList = new List<Category>();
            try
            {
                string response = this.SubmitHarvestCall(uri, this.username, this.password);
                if (response == "" || response.Contains("<head>")) return CList;
                // Matches expense-category elements, and Category.getCategoryFromXml below reads
                // each one.
                this.actualResponse = this.ProcessListResponse(response, "expense-category");
                foreach (XmlNode node in actualResponse)
                {
                    Category ack = Category.getCategoryFromXml(node);
                    CList.Add(ack);
                }
            }
            catch (Exception e)
            {
                Message.ShowInfo("Error while listing categories", e.Message);
            }
            return CList;
        }
        public List<User> ListUsers()
        {
            string uri = "https://" + harvestDomain + ".harvestapp.com/people";
            List<User> CList = new List<User>();
            try
            {
                string response = this.SubmitHarvestCall(uri, this.username, this.password);
                if (response == "" || response.Contains("<head>")) return CList;
                this.actualResponse = this.ProcessListResponse(response, "user");
                foreach (XmlNode node in actualResponse)
                {
                    User ack = User.getUserFromXml(node);
                    CList.Add(ack);
                }
            }
            catch (Exception e)
            {
                Message.ShowInfo("Error while listing users", e.Message);
            }
            return CList;
        }
        public List<Invoice> ListInvoices()
        {
            List<Invoice> DList = new List<Invoice>();
            string uri = "https://" + harvestDomain + ".harvestapp.com/invoices";
            try
            {
              
                string response = this.SubmitHarvestCall(uri, this.username, this.password);
                if (response == "" || response.Contains("<head>")) return DList;
                this.actualResponse = this.ProcessListResponse(response, "invoice");
                foreach (XmlNode node in actualResponse)
                {
                    Invoice quo = Invoice.getClientFromXml(node);
                    DList.Add(quo);
                }

            }
            catch (Exception e)
            {
                Message.ShowInfo("Error while listing invoices", e.Message);
            }
            return DList;
        }

        /// <summary>
        /// Parses the whole reply with XmlDocument.LoadXml, which throws XmlException on malformed
        /// text. Returns every element with the given tag name at any depth, in document order; the
        /// callers' catch blocks handle the exception.
        /// </summary>
        public XmlNodeList ProcessListResponse(string response, string listItem)
        {
            XmlDocument xmlDoc = new XmlDocument();    
            // Load the XML response.
            xmlDoc.LoadXml(response);    
            // Retrieve the nodes with the name we area looking for.
            return xmlDoc.GetElementsByTagName(listItem);

        }
 
        #region Properties

        /// <summary>
        /// AccessUrl and AuthenticationToken are only stored and returned here. ActualResponse
        /// exposes the list set by the last List method.
        /// </summary>
        public Uri AccessUrl
        {
            set { this.accessUrl = value; }
            get { return this.accessUrl; }
        }

        public XmlNodeList ActualResponse
        {
            set { this.actualResponse = value; }
            get { return this.actualResponse; }
        }

        public String AuthenticationToken
        {
            set { this.authenticationToken = value; }
            get { return this.authenticationToken; }
        }
        #endregion
    }



    public class Category
    {
        public bool deactivated { get; set; }
        public string unitName { get; set; }
        public decimal unitPrice { get; set; }
        public string category { get; set; }
        public DateTime updatedat { get; set; }
        public DateTime createdat { get; set; }
        public int id { get; set; }
        /// <summary>
        /// Builds a Category from one expense-category element. Every child it looks up must exist,
        /// because InnerText is read straight from the result of SelectSingleNode. A child with
        /// empty text leaves its property at the default, for instance id 0 or DateTime.MinValue.
        /// The names carry no prefix, so the namespace registered on nsmgr plays no part in which
        /// children match.
        /// </summary>
        public static Category getCategoryFromXml(XmlNode node)
        {
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("fb", "http://www.freshbooks.com/api/");

            Category cat = new Category();
            
                // Convert.ToBoolean accepts only 'true' or 'false' in any letter case. Any other
                // text throws FormatException, which ends the whole list in ListCategories.
                if (node.SelectSingleNode("deactivated", nsmgr).InnerText != "")
                    cat.deactivated = Convert.ToBoolean(node.SelectSingleNode("deactivated", nsmgr).InnerText);

                cat.unitName = node.SelectSingleNode("unit-name", nsmgr).InnerText;

                // The unit price is parsed with invariant formats; other numbers and dates with the current culture's formats.
                if (node.SelectSingleNode("unit-price", nsmgr).InnerText != "")
                    cat.unitPrice = Convert.ToDecimal(node.SelectSingleNode("unit-price", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);

                if (node.SelectSingleNode("id", nsmgr).InnerText != "")
                    cat.id = Convert.ToInt32(node.SelectSingleNode("id", nsmgr).InnerText);

                cat.category = node.SelectSingleNode("name", nsmgr).InnerText;

                // A date text the current culture cannot read throws FormatException, and that
                // aborts the category list at this element.
                if(node.SelectSingleNode("updated-at",nsmgr).InnerText!="")
                    cat.updatedat =Convert.ToDateTime( node.SelectSingleNode("updated-at", nsmgr).InnerText);

                if (node.SelectSingleNode("created-at", nsmgr).InnerText != "")
                    cat.createdat = Convert.ToDateTime(node.SelectSingleNode("created-at", nsmgr).InnerText);

               
            return cat;
        }


    }

}
