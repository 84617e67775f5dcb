using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;

namespace AccountingProject.salesforceAPI
{
	/// <summary>
	/// Client of the Salesforce partner SOAP API: login, query and queryMore. Each call posts a
	/// SOAP envelope to Url, carrying the session and query options headers once they are set.
	/// </summary>
	public class SforceService
	{
		const string Urn = "urn:partner.soap.sforce.com";

		public string Url { get; set; }
		public SessionHeader SessionHeaderValue { get; set; }
		public QueryOptions QueryOptionsValue { get; set; }

		public SforceService()
		{
			Url = "https://login.salesforce.com/services/Soap/u/20.0";
		}

		public LoginResult login(string username, string password)
		{
			XmlElement result = Call("login", "<urn:username>" + Esc(username) + "</urn:username><urn:password>" + Esc(password) + "</urn:password>");
			return new LoginResult { serverUrl = Child(result, "serverUrl"), sessionId = Child(result, "sessionId") };
		}

		public QueryResult query(string queryString)
		{
			return ReadQueryResult(Call("query", "<urn:queryString>" + Esc(queryString) + "</urn:queryString>"));
		}

		public QueryResult queryMore(string queryLocator)
		{
			return ReadQueryResult(Call("queryMore", "<urn:queryLocator>" + Esc(queryLocator) + "</urn:queryLocator>"));
		}

		/// <summary>Posts the call and returns the result element of its response; a SOAP fault throws with its text.</summary>
		XmlElement Call(string operation, string parameters)
		{
			var header = new StringBuilder();
			if (SessionHeaderValue != null)
				header.Append("<urn:SessionHeader><urn:sessionId>" + Esc(SessionHeaderValue.sessionId) + "</urn:sessionId></urn:SessionHeader>");
			if (QueryOptionsValue != null && QueryOptionsValue.batchSizeSpecified)
				header.Append("<urn:QueryOptions><urn:batchSize>" + QueryOptionsValue.batchSize + "</urn:batchSize></urn:QueryOptions>");
			string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:urn=\"" + Urn + "\">" +
				"<soapenv:Header>" + header + "</soapenv:Header><soapenv:Body><urn:" + operation + ">" + parameters + "</urn:" + operation + "></soapenv:Body></soapenv:Envelope>";
			using (var http = new HttpClient())
			{
				var content = new StringContent(envelope, Encoding.UTF8, "text/xml");
				content.Headers.Add("SOAPAction", "\"\"");
				string answer = http.PostAsync(Url, content).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();
				var doc = new XmlDocument();
				doc.LoadXml(answer);
				XmlNode fault = doc.SelectSingleNode("//*[local-name()='Fault']/*[local-name()='faultstring']");
				if (fault != null) throw new InvalidOperationException(fault.InnerText);
				return (XmlElement)doc.SelectSingleNode("//*[local-name()='" + operation + "Response']/*[local-name()='result']");
			}
		}

		static QueryResult ReadQueryResult(XmlElement result)
		{
			var records = new List<sObject>();
			foreach (XmlElement rec in result.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "records"))
			{
				var fields = rec.ChildNodes.OfType<XmlElement>().ToList();
				var obj = new sObject { type = fields.Where(f => f.LocalName == "type").Select(f => f.InnerText).FirstOrDefault() };
				XmlElement id = fields.FirstOrDefault(f => f.LocalName == "Id");
				obj.Id = id == null ? null : id.InnerText;
				// The first Id and the type are the object's own; every other field, a selected Id too, is in Any.
				obj.Any = fields.Where(f => f != id && f.LocalName != "type").ToArray();
				records.Add(obj);
			}
			return new QueryResult
			{
				done = Child(result, "done") == "true",
				queryLocator = Child(result, "queryLocator"),
				size = Convert.ToInt32(Child(result, "size")),
				records = records.ToArray()
			};
		}

		static string Child(XmlElement parent, string name)
		{
			XmlElement e = parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(c => c.LocalName == name);
			return e == null ? "" : e.InnerText;
		}

		static string Esc(string s)
		{
			return System.Security.SecurityElement.Escape(s ?? "");
		}
	}

	public class LoginResult
	{
		public string serverUrl { get; set; }
		public string sessionId { get; set; }
	}

	public class SessionHeader
	{
		public string sessionId { get; set; }
	}

	public class QueryOptions
	{
		public int batchSize { get; set; }
		public bool batchSizeSpecified { get; set; }
	}

	/// <summary>Header naming the calling client; only built by the import window.</summary>
	public class CallOptions
	{
		public string client { get; set; }
	}

	public class QueryResult
	{
		public bool done { get; set; }
		public string queryLocator { get; set; }
		public sObject[] records { get; set; }
		public int size { get; set; }
	}

	/// <summary>One record of a query: its type, its Id and the selected fields as elements.</summary>
	public class sObject
	{
		public string type { get; set; }
		public string Id { get; set; }
		public XmlElement[] Any { get; set; }
	}
}
