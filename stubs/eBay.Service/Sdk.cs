// Stand-in for the eBay .NET SDK (eBay.Service.Core.Sdk, eBay.Service.Call), which no registry
// serves. It keeps the SDK's names and the two Trading API calls Nominal makes: each call is
// posted as a SOAP envelope to the context's server URL with the application keys and the user's
// token in its header, retried as the context's CallRetry says, and its response read back into
// the eBay.Service.Core.Soap types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using eBay.Service.Core.Soap;

namespace eBay.Service.Core.Sdk
{
    public class SdkException : Exception
    {
        public SdkException(string message) : base(message) { }
    }

    /// <summary>The service answered with errors; ErrorCode is the first one's code.</summary>
    public class ApiException : SdkException
    {
        public ApiException(string code, string message) : base(message) { ErrorCode = code; }
        public string ErrorCode { get; private set; }
    }

    public class ApiAccount
    {
        public string Developer { get; set; }
        public string Application { get; set; }
        public string Certificate { get; set; }
    }

    public class eBayAccount
    {
        public string UserName { get; set; }
    }

    public class ApiCredential
    {
        public ApiAccount ApiAccount { get; set; } = new ApiAccount();
        public eBayAccount eBayAccount { get; set; } = new eBayAccount();
        public string eBayToken { get; set; }
    }

    /// <summary>A call is tried again, DelayTime milliseconds later, on these error codes or exception types.</summary>
    public class CallRetry
    {
        public int DelayTime { get; set; }
        public int MaximumRetries { get; set; }
        public StringCollection TriggerErrorCodes { get; set; } = new StringCollection();
        public TypeCollection TriggerExceptions { get; set; } = new TypeCollection();
    }

    public class ApiContext
    {
        public string SoapApiServerUrl { get; set; }
        public ApiCredential ApiCredential { get; set; } = new ApiCredential();
        public SiteCodeType Site { get; set; }
        public CallRetry CallRetry { get; set; }
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; } = 100000;
    }

    /// <summary>The common part of the calls: the envelope, the post, the retries and the errors.</summary>
    public abstract class ApiCall
    {
        const string Version = "967";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        protected static readonly XNamespace Ns = "urn:ebay:apis:eBLBaseComponents";

        protected ApiCall(ApiContext context)
        {
            ApiContext = context;
            Site = context.Site;
        }

        public ApiContext ApiContext { get; private set; }
        public SiteCodeType Site { get; set; }
        public bool EnableCompression { get; set; }

        /// <summary>Posts the call's request fields and returns its response element, names without namespace.</summary>
        protected XElement Execute(string callName, params object[] fields)
        {
            CallRetry retry = ApiContext.CallRetry ?? new CallRetry();
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return Post(callName, fields);
                }
                catch (Exception ex) when (attempt < retry.MaximumRetries &&
                    (retry.TriggerExceptions.Any(t => t.IsInstanceOfType(ex)) ||
                     (ex is ApiException api && retry.TriggerErrorCodes.Contains(api.ErrorCode))))
                {
                    System.Threading.Thread.Sleep(retry.DelayTime);
                }
            }
        }

        XElement Post(string callName, object[] fields)
        {
            ApiCredential cred = ApiContext.ApiCredential;
            var header = new XElement(Ns + "RequesterCredentials",
                string.IsNullOrEmpty(cred.eBayToken) ? null : new XElement(Ns + "eBayAuthToken", cred.eBayToken),
                new XElement(Ns + "Credentials",
                    new XElement(Ns + "AppId", cred.ApiAccount.Application),
                    new XElement(Ns + "DevId", cred.ApiAccount.Developer),
                    new XElement(Ns + "AuthCert", cred.ApiAccount.Certificate),
                    string.IsNullOrEmpty(cred.eBayAccount.UserName) ? null : new XElement(Ns + "Username", cred.eBayAccount.UserName)));
            var envelope = new XElement(Soap + "Envelope", new XElement(Soap + "Header", header),
                new XElement(Soap + "Body", new XElement(Ns + (callName + "Request"), new XElement(Ns + "Version", Version), fields)));
            string url = ApiContext.SoapApiServerUrl + "?callname=" + callName + "&siteid=" + (int)Site +
                "&appid=" + Uri.EscapeDataString(cred.ApiAccount.Application ?? "") + "&version=" + Version + "&routing=default";
            var handler = new HttpClientHandler();
            if (EnableCompression) handler.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
            using (var http = new HttpClient(handler) { Timeout = TimeSpan.FromMilliseconds(ApiContext.Timeout) })
            {
                var content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
                content.Headers.Add("SOAPAction", "\"\"");
                XDocument answer = XDocument.Parse(http.PostAsync(url, content).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult());
                XElement fault = answer.Descendants().FirstOrDefault(e => e.Name.LocalName == "faultstring");
                if (fault != null) throw new SdkException(fault.Value);
                XElement response = LocalNames(answer.Descendants().First(e => e.Name.LocalName == callName + "Response"));
                if ((string)response.Element("Ack") == "Failure")
                {
                    XElement error = response.Element("Errors");
                    throw new ApiException((string)error?.Element("ErrorCode"), (string)error?.Element("LongMessage") ?? "eBay call failed");
                }
                return response;
            }
        }

        protected static T Read<T>(XElement e)
        {
            return (T)new XmlSerializer(typeof(T), new XmlRootAttribute(e.Name.LocalName)).Deserialize(e.CreateReader());
        }

        static XElement LocalNames(XElement e)
        {
            return new XElement(e.Name.LocalName,
                e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None),
                e.Nodes().Select(n => n is XElement x ? LocalNames(x) : n));
        }

        protected static string Time(DateTime t)
        {
            return XmlConvert.ToString(t, XmlDateTimeSerializationMode.Utc);
        }
    }
}

namespace eBay.Service.Call
{
    using eBay.Service.Core.Sdk;

    /// <summary>Gets the user's token once the user has signed in for the secret id.</summary>
    public class FetchTokenCall : ApiCall
    {
        public FetchTokenCall(ApiContext context) : base(context) { }
        public string SecretID { get; set; }
        public string eBayToken { get; private set; }

        public void Execute()
        {
            XElement res = Execute("FetchToken", new XElement(Ns + "SecretID", SecretID));
            eBayToken = (string)res.Element("eBayAuthToken");
            ApiContext.ApiCredential.eBayToken = eBayToken;
        }
    }

    /// <summary>Gets the orders created in a time range, in pages of 100, for one role of the user.</summary>
    public class GetOrdersCall : ApiCall
    {
        public GetOrdersCall(ApiContext context) : base(context) { }

        public OrderTypeCollection GetOrders(TimeFilter createTime, TradingRoleCodeType role, OrderStatusCodeType status)
        {
            var orders = new OrderTypeCollection();
            for (int page = 1; ; page++)
            {
                XElement res = Execute("GetOrders",
                    new XElement(Ns + "CreateTimeFrom", Time(createTime.TimeFrom)),
                    new XElement(Ns + "CreateTimeTo", Time(createTime.TimeTo)),
                    new XElement(Ns + "OrderRole", role.ToString()),
                    new XElement(Ns + "OrderStatus", status.ToString()),
                    new XElement(Ns + "Pagination", new XElement(Ns + "EntriesPerPage", 100), new XElement(Ns + "PageNumber", page)));
                XElement array = res.Element("OrderArray");
                if (array != null)
                    orders.AddRange(array.Elements("Order").Select(Read<OrderType>));
                if ((string)res.Element("HasMoreOrders") != "true") return orders;
            }
        }
    }
}
