using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Net;
using System.Windows;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Highrise
{
    // Your background class to do the call to Highrise
    public class Billing
    {

        // Holder for our Uri
        private Uri accessUrl;
        // Holder for the return XML from Highrise
        private XmlNodeList actualResponse;
        //Holder for our Highrise authentication token
        private string authenticationToken;
        //Holder for our proxy, can be null to use default
        private WebProxy myProxy;
        // Your Highrise domain prefix
        private string highriseDomain;
        // Your Highrise API token
        private string username;

        #region Constructor

        /// <summary>
        /// proxy is optional; when null the request keeps the default system proxy. A proxy string
        /// must be an absolute URI or the Uri constructor throws. The proxy is authenticated with
        /// the current Windows user's credentials.
        /// </summary>
        public Billing(string _highriseDomain, string _username, string proxy = null)
        {
            highriseDomain = _highriseDomain;
            username = _username;
            if (proxy != null)
            {
                myProxy = new WebProxy();
                myProxy.UseDefaultCredentials = true;
                Uri newUri = new Uri(proxy);
                myProxy.Address = newUri;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The Uri that is the host for the Highrise application
        /// </summary>
        public Uri AccessUrl
        {
            get { return accessUrl; }
            set { accessUrl = value; }
        }

        /// <summary>
        /// The complete XML response from Highrise
        /// </summary>
        public XmlNodeList ActualResponse
        {
            get { return actualResponse; }
            set { actualResponse = value; }
        }

        /// <summary>
        /// This is your key to access Highrise through this API
        /// </summary>
        public string AuthenticationToken
        {
            get { return authenticationToken; }
            set { authenticationToken = value; }
        }

        #endregion

        #region Public
        /// <summary>
        /// The signature fits RemoteCertificateValidationCallback.
        /// </summary>
        public static bool Validator(Object sender,
      X509Certificate certificate,
      X509Chain chain,
      SslPolicyErrors sslPolicyErrors)
        {

            // Only certificates without policy errors are accepted.
            return sslPolicyErrors == SslPolicyErrors.None;
        } 
        /// <summary>
        /// Method performs the work of submitting a GET call to the Highrise
        /// application.  
        /// </summary>
        /// <param name="uri">Address of the Highrise resource.</param>
        /// <param name="token">API token used for basic authentication.</param>
        /// <returns>String response from the Highrise server, or an empty
        /// string on failure</returns>

        public string SubmithighriseCall(string uri, string token)
        {

            HttpWebResponse objResponse = null;
            // Basic auth with the token as user name and "X" as password: token "abc" gives
            // "abc:X", sent as "Basic YWJjOlg=".
            string pm = token + ":X";

            try
            {
                
                HttpWebRequest objWebRequest =
                    HttpWebRequest.Create(uri) as HttpWebRequest;

                objWebRequest.Method = "GET";
                objWebRequest.ContentType = "text/xml";
                //Set up our basic auth
                objWebRequest.ServicePoint.Expect100Continue = false;
                // ASCII turns any non-ASCII character of the token into '?'.
                String encoded =  System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(pm));

                // The header is set directly, so credentials go with the first request instead of
                // waiting for a 401 challenge.
                objWebRequest.Headers.Add("Authorization", "Basic " + encoded);

                // One redirect is followed; a second raises a WebException.
                objWebRequest.MaximumAutomaticRedirections = 1;
                objWebRequest.AllowAutoRedirect = true;

                if (myProxy != null)
                    objWebRequest.Proxy = myProxy;

                objWebRequest.UserAgent = "Nominal Accounting";

                // GetResponse throws WebException for error status codes, so this block only sees
                // successful responses.
                using (HttpWebResponse webresponse = (objResponse = objWebRequest.GetResponse() as HttpWebResponse))
                {

                    if (objWebRequest.HaveResponse && objResponse != null)
                    {
                        // The body is decoded as UTF-8 whatever charset the server declares.
                        StreamReader objResponseReader = new
                            StreamReader(objResponse.GetResponseStream(),
                            System.Text.Encoding.UTF8);
                        StringBuilder strResponse = new
                            StringBuilder(objResponseReader.ReadToEnd());
                        return strResponse.ToString();
                    }

                }
            }
            catch (WebException wex)
            {
                // Response is set for HTTP error statuses and null for name, connection and
                // timeout failures.
                if (wex.Response !=null)
                {
                    using (var errorResponse = (HttpWebResponse)wex.Response)
                    {
                            string error = "The server returned " + errorResponse.StatusDescription + " with the status code: " + errorResponse.StatusCode;
                            // Errors are shown here and "" is returned; exceptions other than
                            // WebException reach the caller.
                            AccountingProject.Message.Show("Error while connecting to Highrise, check URL and Token", error);
                       
                    }
                }
                else
                {
                    AccountingProject.Message.Show("Error while connecting to Highrise", wex.Message);
                }
            }
            finally
            {
                if (objResponse != null)
                    objResponse.Close();
            }
            // "" is the failure signal that every List method checks.
            return "";
        }

        #region ALDETIX

        /// <summary>
        /// Method to get the list of all deal categories in Highrise
        /// </summary>
        /// <returns>List of Highrise deal categories</returns>
        public List<Category> ListCategories()
        {
            string highriseURI = "https://" + highriseDomain + ".highrisehq.com/deal_categories.xml";
            List<Category> returnResults = new List<Category>();
            try
            {
                string response = SubmithighriseCall(highriseURI, username);
                // The failure was already shown by SubmithighriseCall; an empty list is returned.
                if (response =="")
                    return returnResults;

                
                // actualResponse keeps the node list of the latest call on this instance.
                actualResponse = ProcessListResponse(response, "deal-category");
                foreach (XmlNode node in actualResponse)
                {
                    Category thisclient = Category.getCategoryFromXml(node);
                    returnResults.Add(thisclient);
                }
            }
            catch (Exception ex)
            {
                // A parse error is shown, and the categories read before it are still returned.
                AccountingProject.Message.Show("Error while listing categories", ex.Message);
            }
            return returnResults;
        }

        /// <summary>
        /// Method to get the list of all parties in Highrise
        /// </summary>
        /// <returns>List of Highrise parties</returns>
        public List<Party> ListParties()
        {
            string highriseURI = "https://" + highriseDomain + ".highrisehq.com/parties.xml";
            List<Party> returnResults = new List<Party>();
            try
            {
                string response = SubmithighriseCall(highriseURI, username);
                if (response =="")
                    return returnResults;

                
                actualResponse = ProcessListResponse(response, "party");
                foreach (XmlNode node in actualResponse)
                {
                    Party thisclient = Party.getUserFromXml(node);
                    returnResults.Add(thisclient);
                }
            }
            catch (Exception ex)
            {
                AccountingProject.Message.Show("Error while listing parties", ex.Message);
            }
            return returnResults;
        }

        /// <summary>
        /// Method to get the list of all deals in Highrise
        /// </summary>
        /// <returns>List of Highrise deals</returns>
        public List<Invoice> ListInvoices()
        {
            List<Invoice> returnResults = new List<Invoice>();
            String highriseURI = "https://" + highriseDomain + ".highrisehq.com/deals.xml";
            try
            {
                string response = SubmithighriseCall(highriseURI, username);

                if (response =="")
                    return returnResults;
                
                actualResponse = ProcessListResponse(response, "deal");
                foreach (XmlNode node in actualResponse)
                {
                    Invoice newclient = Invoice.getClientFromXml(node);
                    returnResults.Add(newclient);
                }
            }
            catch (Exception ex)
            {
                AccountingProject.Message.Show("Error while listing invoices", ex.Message);
            }
            return returnResults;
        }

        #endregion
        #endregion

        #region Private

        /// <summary>
        /// When a collection is returned it has a root element and then
        /// list item elements.  This returns an XmlNodeList of those list
        /// items.
        /// </summary>
        /// <param name="response">String returned by Highrise</param>
        /// <returns>XmlNodeList of list items within the result element</returns>
        public XmlNodeList ProcessListResponse(string response, string listItem)
        {
            // GetElementsByTagName matches elements by exact name at any depth, not only direct
            // children of the root. Malformed XML throws XmlException to the caller's catch.
            XmlDocument listResponse = new XmlDocument();
            // With no resolver, DTDs and external entities are not fetched while parsing.
            listResponse.XmlResolver = null;
            listResponse.LoadXml(response);
            return listResponse.GetElementsByTagName(listItem);
        }

        #endregion
    }
}
