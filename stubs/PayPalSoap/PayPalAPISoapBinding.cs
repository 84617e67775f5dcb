// Stand-in for the PayPal SOAP API proxy generated from PayPal's WSDL (com.paypal.soap.api), which
// no registry serves. It keeps the proxy's names and the two calls Nominal makes: the request is
// written as the SOAP envelope PayPal expects, with the API signature credentials in its header,
// and the response is read back into the same types.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace com.paypal.soap.api
{
    public class PayPalAPISoapBinding
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Api = "urn:ebay:api:PayPalAPI";
        static readonly XNamespace Ebl = "urn:ebay:apis:eBLBaseComponents";

        /// <summary>
        /// There is no default address: a proxy generated from the WSDL sets its URL to the service
        /// address in its constructor, but here Url stays null until set.
        /// </summary>
        public string Url { get; set; }
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; } = 100000;
        public CustomSecurityHeaderType RequesterCredentials { get; set; }

        public TransactionSearchResponseType TransactionSearch(TransactionSearchReq req)
        {
            TransactionSearchRequestType r = req.TransactionSearchRequest;
            // Only the version and the date range go out, while PayPal's request type also carries
            // filters such as payer, transaction ID and status, for which this proxy has no
            // fields.
            var body = new XElement(Api + "TransactionSearchReq", new XElement(Api + "TransactionSearchRequest",
                new XElement(Ebl + "Version", r.Version),
                new XElement(Api + "StartDate", XmlConvert.ToString(r.StartDate, XmlDateTimeSerializationMode.Utc)),
                r.EndDateSpecified ? new XElement(Api + "EndDate", XmlConvert.ToString(r.EndDate, XmlDateTimeSerializationMode.Utc)) : null));
            return Call<TransactionSearchResponseType>(body, "TransactionSearchResponse");
        }

        public GetTransactionDetailsResponseType GetTransactionDetails(GetTransactionDetailsReq req)
        {
            GetTransactionDetailsRequestType r = req.GetTransactionDetailsRequest;
            var body = new XElement(Api + "GetTransactionDetailsReq", new XElement(Api + "GetTransactionDetailsRequest",
                new XElement(Ebl + "Version", r.Version),
                new XElement(Api + "TransactionID", r.TransactionID)));
            return Call<GetTransactionDetailsResponseType>(body, "GetTransactionDetailsResponse");
        }

        /// <summary>
        /// Posts the envelope and reads the named response element. Its fields come in two
        /// namespaces; they are read by local name.
        /// </summary>
        T Call<T>(XElement body, string responseName)
        {
            UserIdPasswordType c = RequesterCredentials.Credentials;
            // A null Subject is sent as an empty element, where the generated proxy's
            // XmlSerializer would leave a null member out.
            var envelope = new XElement(Soap + "Envelope",
                new XElement(Soap + "Header", new XElement(Api + "RequesterCredentials", new XElement(Ebl + "Credentials",
                    new XElement(Ebl + "Username", c.Username), new XElement(Ebl + "Password", c.Password),
                    new XElement(Ebl + "Signature", c.Signature), new XElement(Ebl + "Subject", c.Subject ?? "")))),
                new XElement(Soap + "Body", body));
            using (var http = new HttpClient { Timeout = TimeSpan.FromMilliseconds(Timeout) })
            {
                var content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
                content.Headers.Add("SOAPAction", "\"\"");
                XDocument answer = XDocument.Parse(http.PostAsync(Url, content).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult());
                XElement fault = answer.Descendants().FirstOrDefault(e => e.Name.LocalName == "faultstring");
                // A SOAP fault comes out as an InvalidOperationException carrying the fault
                // string, whereas the generated proxy throws a SoapException.
                if (fault != null) throw new InvalidOperationException(fault.Value);
                XElement response = answer.Descendants().First(e => e.Name.LocalName == responseName);
                return (T)new XmlSerializer(typeof(T), new XmlRootAttribute(responseName)).Deserialize(LocalNames(response).CreateReader());
            }
        }

        static XElement LocalNames(XElement e)
        {
            return new XElement(e.Name.LocalName,
                e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None),
                e.Nodes().Select(n => n is XElement x ? LocalNames(x) : n));
        }
    }

    public class CustomSecurityHeaderType
    {
        public UserIdPasswordType Credentials { get; set; }
    }

    public class UserIdPasswordType
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Signature { get; set; }
        public string Subject { get; set; }
    }

    public class TransactionSearchReq
    {
        public TransactionSearchRequestType TransactionSearchRequest { get; set; }
    }

    public class TransactionSearchRequestType
    {
        public string Version { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool EndDateSpecified { get; set; }
    }

    public class GetTransactionDetailsReq
    {
        public GetTransactionDetailsRequestType GetTransactionDetailsRequest { get; set; }
    }

    public class GetTransactionDetailsRequestType
    {
        public string Version { get; set; }
        public string TransactionID { get; set; }
    }

    public class ErrorType
    {
        public string LongMessage { get; set; }
    }

    public class BasicAmountType
    {
        [XmlAttribute] public string currencyID { get; set; }
        [XmlText] public string Value { get; set; }
    }

    public class TransactionSearchResponseType
    {
        [XmlElement("Errors")] public ErrorType[] Errors { get; set; }
        [XmlElement("PaymentTransactions")] public PaymentTransactionSearchResultType[] PaymentTransactions { get; set; }
    }

    public class PaymentTransactionSearchResultType
    {
        public DateTime Timestamp { get; set; }
        public string Timezone { get; set; }
        public string Type { get; set; }
        public string Payer { get; set; }
        public string PayerDisplayName { get; set; }
        public string TransactionID { get; set; }
        public string Status { get; set; }
        public BasicAmountType GrossAmount { get; set; }
        public BasicAmountType FeeAmount { get; set; }
        public BasicAmountType NetAmount { get; set; }
    }

    public class GetTransactionDetailsResponseType
    {
        [XmlElement("Errors")] public ErrorType[] Errors { get; set; }
        public PaymentTransactionType PaymentTransactionDetails { get; set; }
    }

    public class PaymentTransactionType
    {
        public PayerInfoType PayerInfo { get; set; }
        public PaymentInfoType PaymentInfo { get; set; }
        public PaymentItemInfoType PaymentItemInfo { get; set; }
    }

    public class PayerInfoType
    {
        public string ContactPhone { get; set; }
        public AddressType Address { get; set; }
    }

    public class AddressType
    {
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string CityName { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string CountryName { get; set; }
    }

    public class PaymentInfoType
    {
        public string Subject { get; set; }
        public string ShipAmount { get; set; }
    }

    public class PaymentItemInfoType
    {
        [XmlElement("PaymentItem")] public PaymentItemType[] PaymentItem { get; set; }
    }

    public class PaymentItemType
    {
        public string Name { get; set; }
        public string Number { get; set; }
        public string Quantity { get; set; }
        public BasicAmountType Amount { get; set; }
        [XmlElement("Options")] public OptionType[] Options { get; set; }
    }

    public class OptionType
    {
        [XmlAttribute] public string name { get; set; }
        [XmlAttribute] public string value { get; set; }
    }
}
