using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Xml;

namespace shoebox
{
    /// <summary>
    /// Client of the Shoeboxed XML web service. Every call posts one Request document (the API
    /// user token, the user's token once logged in, and the call) as the form field "xml", and
    /// reads the records from the attributes of the response elements. Failures come back as a
    /// string starting with "ERROR" from the login and register calls, and as an exception from
    /// the list calls.
    /// </summary>
    public class ShoeBoxAPI
    {
        public const string ApiUrl = "https://api.shoeboxed.com/v1/ws/api.htm";
        /// <summary>The application's token with the service, issued to the vendor.</summary>
        public const string ApiUserToken = "SHOEBOXED_API_TOKEN_PLACEHOLDER";
        const string Ns = "urn:sbx:apis:SbxBaseComponents";

        /// <summary>Returns the user's token, or "ERROR: ..." when the service refuses the login.</summary>
        public string GetLoginCall(string username, string password)
        {
            XmlDocument res = Call(null, "<GetLoginCall><UserName>" + Esc(username) + "</UserName><UserPassword>" + Esc(password) + "</UserPassword></GetLoginCall>");
            string err = Error(res);
            if (err != null) return err;
            XmlNode token = res.SelectSingleNode("//*[local-name()='SbxUserToken']");
            return token == null ? "ERROR: no user token in the response" : token.InnerText;
        }

        /// <summary>Opens a do-it-yourself account; returns the new user's token, or "ERROR: ...".</summary>
        public string RegisterDiyUserCall(string firstName, string lastName, string email, string phone, string password, string username)
        {
            XmlDocument res = Call(null, "<RegisterDiyUserCall><FirstName>" + Esc(firstName) + "</FirstName><LastName>" + Esc(lastName) +
                "</LastName><Email>" + Esc(email) + "</Email><Phone>" + Esc(phone) + "</Phone><UserName>" + Esc(username) +
                "</UserName><UserPassword>" + Esc(password) + "</UserPassword></RegisterDiyUserCall>");
            string err = Error(res);
            if (err != null) return err;
            XmlNode token = res.SelectSingleNode("//*[local-name()='SbxUserToken']");
            return token == null ? "ERROR: no user token in the response" : token.InnerText;
        }

        public List<Receipt> ListReceipt(string token, DateTime modifiedSince)
        {
            return List(token, "GetReceiptCall", "Receipt", modifiedSince, Receipt.getReceiptFromXml);
        }

        public List<Bill> ListBills(string token, DateTime modifiedSince)
        {
            return List(token, "GetBillCall", "Bill", modifiedSince, Bill.getBillFromXml);
        }

        public List<BusinessCard> ListBusinessCard(string token, DateTime modifiedSince)
        {
            return List(token, "GetBusinessCardCall", "BusinessCard", modifiedSince, BusinessCard.getBusinessCardFromXml);
        }

        public List<Category> ListCategory(string token)
        {
            return List(token, "GetCategoryCall", "Category", null, Category.getCategoryFromXml);
        }

        /// <summary>Asks for the records changed since the date (all records when it is null), up to 1000.</summary>
        List<T> List<T>(string token, string call, string element, DateTime? since, Func<XmlNode, T> read)
        {
            string filter = "<ResultsPerPage>1000</ResultsPerPage><PageNo>1</PageNo>";
            if (since != null)
                filter += "<DateCriteria><DateType>modified</DateType><Start>" + since.Value.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) +
                    "</Start><End>" + DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "</End></DateCriteria>";
            XmlDocument res = Call(token, "<" + call + "><" + element + "Filter>" + filter + "</" + element + "Filter></" + call + ">");
            string err = Error(res);
            if (err != null) throw new InvalidOperationException(err);
            var list = new List<T>();
            foreach (XmlNode node in res.SelectNodes("//*[local-name()='" + element + "' and @id]"))
                list.Add(read(node));
            return list;
        }

        static XmlDocument Call(string userToken, string call)
        {
            string request = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Request xmlns=\"" + Ns + "\"><RequesterCredentials><ApiUserToken>" + ApiUserToken +
                "</ApiUserToken>" + (userToken == null ? "" : "<SbxUserToken>" + Esc(userToken) + "</SbxUserToken>") + "</RequesterCredentials>" + call + "</Request>";
            using (var http = new HttpClient())
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "xml", request } });
                string body = http.PostAsync(ApiUrl, form).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();
                var doc = new XmlDocument();
                doc.LoadXml(body);
                return doc;
            }
        }

        /// <summary>"ERROR: description" when the response holds an Error element, else null.</summary>
        static string Error(XmlDocument res)
        {
            XmlNode err = res.SelectSingleNode("//*[local-name()='Error']");
            if (err == null) return null;
            XmlAttribute desc = err.Attributes["description"];
            return "ERROR: " + (desc != null ? desc.Value : err.InnerText);
        }

        static string Esc(string s)
        {
            return System.Security.SecurityElement.Escape(s ?? "");
        }

        internal static string Attr(XmlNode node, string name)
        {
            XmlAttribute a = node.Attributes[name];
            return a == null ? "" : a.Value;
        }

        internal static DateTime DateAttr(XmlNode node, string name)
        {
            DateTime d;
            return DateTime.TryParse(Attr(node, name), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
        }
    }
}
