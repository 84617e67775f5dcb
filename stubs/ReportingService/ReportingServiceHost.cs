// Stand-in for the reporting service's List, Lodge, PreFill and PreLodge endpoints
// (services/list.02.service, lodge.02.service, prefill.02.service, prelodge.02.service), a small server
// on 127.0.0.1. It takes the SOAP 1.2 request signed by Dradatix.Core's signing inspector, checks both
// signatures (RequestSignature) and the XBRL instance the message carries, keeps lodged documents in
// memory and answers each request from what it holds:
//   Lodge    - keeps a valid instance, gives it a government identifier, answers a receipt instance;
//   PreLodge - checks the instance only;
//   List     - lists the documents held for the entity, report and period asked for;
//   PreFill  - gives back the document held under the identifier asked for.
// Faults in the instance come back as message events of severity Error; a request that fails the
// signature check, or carries no message or instance, gets a SOAP fault.
namespace ReportingService
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Threading.Tasks;
  using System.Xml;
  using System.Xml.Linq;
  using Microsoft.AspNetCore.Builder;
  using Microsoft.AspNetCore.Hosting;
  using Microsoft.AspNetCore.Http;
  using Microsoft.Extensions.Logging;

  public static class ReportingServiceHost
  {
    public const string DefaultUrl = "http://127.0.0.1:8088";

    /// <summary>
    /// Builds the server; "--urls" picks the address (default DefaultUrl; port 0 takes a free port).
    /// </summary>
    public static WebApplication Build(string[] args)
    {
      WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
      if (string.IsNullOrEmpty(builder.Configuration["urls"]))
        builder.WebHost.UseUrls(DefaultUrl);
      builder.Logging.SetMinimumLevel(LogLevel.Warning);
      WebApplication app = builder.Build();
      ReportingEndpoints endpoints = new ReportingEndpoints();
      app.MapPost("/services/{name}", endpoints.HandleAsync);
      return app;
    }
  }

  public class RequestRefusedException : Exception
  {
    public RequestRefusedException(string message) : base(message)
    {
    }
  }

  public class ReportingEndpoints
  {
    public static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
    public static readonly XNamespace Sbdm = "http://dradatix.dormezo.au/comn/sbdm.02.data";
    public static readonly XNamespace Core = "http://dradatix.dormezo.au/comn/core.02.data";
    public static readonly XNamespace Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
    public static readonly XNamespace Xbrli = "http://www.xbrl.org/2003/instance";
    public static readonly XNamespace Pyin = "http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data";
    private const string GovernmentIdentifier = "BusinessDocument.GovernmentGeneratedIdentifier.Text";

    private readonly List<HeldDocument> held = new List<HeldDocument>();
    private int lastIdentifier = 1000000;

    public async Task HandleAsync(HttpContext context)
    {
      MemoryStream buffer = new MemoryStream();
      await context.Request.Body.CopyToAsync(buffer);
      buffer.Position = 0;
      string reply;
      try
      {
        XmlDocument request = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
        request.Load(buffer);
        RequestSignature.Check(request);
        reply = Answer(XDocument.Parse(request.OuterXml, LoadOptions.PreserveWhitespace).Root).ToString(SaveOptions.DisableFormatting);
      }
      catch (Exception e) when (e is RequestRefusedException || e is XmlException || e is System.Security.Cryptography.CryptographicException)
      {
        context.Response.StatusCode = 500;
        reply = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
          new XElement(Soap + "Body", new XElement(Soap + "Fault",
            new XElement(Soap + "Code", new XElement(Soap + "Value", "s:Sender")),
            new XElement(Soap + "Reason", new XElement(Soap + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), e.Message))))).ToString();
      }
      context.Response.ContentType = "application/soap+xml; charset=utf-8";
      await context.Response.WriteAsync(reply);
    }

    private XElement Answer(XElement envelope)
    {
      XElement wrapper = envelope.Element(Soap + "Body").Elements().FirstOrDefault();
      XElement sbdm = wrapper == null ? null : wrapper.Element(Sbdm + "StandardBusinessDocumentMessage");
      if (sbdm == null)
        throw new RequestRefusedException("The request carries no StandardBusinessDocumentMessage.");
      string messageType = (string)sbdm.Descendants(Sbdm + "Message.Type.Text").FirstOrDefault() ?? "";
      XElement instance = sbdm.Descendants(Sbdm + "BusinessDocument.Instance.Text").Elements().FirstOrDefault();
      if (instance == null)
        throw new RequestRefusedException("The request carries no XBRL instance.");
      string report = string.Join(".", messageType.Split('.').Take(2));

      List<XElement> events = InstanceCheck.Check(instance);
      bool valid = events.Count == 0;
      XElement body = null;
      XElement header = null;
      lock (held)
      {
        switch (wrapper.Name.LocalName)
        {
          case "RequestLodgeReport":
            header = new XElement(Core + "NonRepudiation");
            if (valid)
            {
              HeldDocument document = new HeldDocument(instance, report, (++lastIdentifier).ToString());
              held.Add(document);
              events.Add(Event("Information", "0", "Report lodged under " + document.Identifier));
              body = ListInstance(new[] { document });
            }
            break;
          case "RequestPreLodgeReport":
            if (valid)
              events.Add(Event("Information", "0", "No errors found"));
            break;
          case "RequestList":
            if (valid)
            {
              HeldDocument asked = new HeldDocument(instance, report, null);
              body = ListInstance(held.Where(d => d.Abn == asked.Abn && d.Report == report
                && string.CompareOrdinal(d.Start, asked.Start) >= 0 && string.CompareOrdinal(d.End, asked.End) <= 0));
            }
            break;
          case "RequestPreFillReport":
            if (valid)
            {
              HeldDocument asked = new HeldDocument(instance, report, null);
              string identifier = (string)instance.Elements().FirstOrDefault(e => e.Name.LocalName == GovernmentIdentifier);
              HeldDocument found = held.FirstOrDefault(d => d.Abn == asked.Abn && d.Report == report && d.Identifier == identifier);
              if (found == null)
                events.Add(Event("Error", "PREFILL.NotFound", "No document is held under identifier " + identifier));
              else
                body = new XElement(found.Instance);
            }
            break;
          default:
            throw new RequestRefusedException("Unknown request " + wrapper.Name.LocalName);
        }
      }

      XElement reply = new XElement(Sbdm + "StandardBusinessDocumentMessage",
        new XAttribute(XNamespace.Xmlns + "wsu", Wsu),
        new XAttribute(Wsu + "Id", "sbdm-" + Guid.NewGuid()),
        new XElement(Sbdm + "StandardBusinessDocumentHeader",
          new XElement(Sbdm + "Message.Type.Text", messageType.Replace(".request.", ".response.")),
          new XElement(Sbdm + "MessageTimestamps", new XElement(Sbdm + "MessageTimestamp",
            new XElement(Sbdm + "Message.Timestamp.Generation.Datetime", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)),
            new XElement(Sbdm + "Message.Timestamp.GenerationSource.Code", "GovernmentAgency"))),
          new XElement(Sbdm + "MessageEvent", events)),
        body == null ? null : new XElement(Sbdm + "StandardBusinessDocumentBody",
          new XElement(Sbdm + "BusinessDocumentInstances", new XElement(Sbdm + "BusinessDocumentInstance",
            new XElement(Sbdm + "BusinessDocument.Sequence.Number", "1"),
            new XElement(Sbdm + "BusinessDocument.Instance.Text", body)))));

      return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
        new XElement(Soap + "Header", header),
        new XElement(Soap + "Body",
          new XElement(wrapper.Name.Namespace + ("Response" + wrapper.Name.LocalName.Substring("Request".Length)), reply)));
    }

    public static XElement Event(string severity, string code, string description)
    {
      return new XElement(Sbdm + "MessageEventItem",
        new XElement(Sbdm + "Message.Event.Item.Error.Code", code),
        new XElement(Sbdm + "Message.Event.Item.Severity.Code", severity),
        new XElement(Sbdm + "Message.Event.Item.Short.Description", description));
    }

    /// <summary>
    /// An instance with one context per document (its entity and period) and the document's
    /// identifier, report name and status.
    /// </summary>
    private static XElement ListInstance(IEnumerable<HeldDocument> documents)
    {
      XElement xbrl = new XElement(Xbrli + "xbrl", new XAttribute(XNamespace.Xmlns + "xbrli", Xbrli), new XAttribute(XNamespace.Xmlns + "pyin", Pyin));
      int number = 0;
      foreach (HeldDocument document in documents)
      {
        string id = "S" + (++number);
        xbrl.Add(new XElement(Xbrli + "context", new XAttribute("id", id),
            new XElement(Xbrli + "entity", new XElement(Xbrli + "identifier", new XAttribute("scheme", document.Scheme), document.Abn)),
            new XElement(Xbrli + "period", new XElement(Xbrli + "startDate", document.Start), new XElement(Xbrli + "endDate", document.End))),
          new XElement(Pyin + GovernmentIdentifier, new XAttribute("contextRef", id), document.Identifier),
          new XElement(Pyin + "Report.Name.Text", new XAttribute("contextRef", id), document.Report),
          new XElement(Pyin + "Report.ProcessStatus.Code", new XAttribute("contextRef", id), "Lodged"));
      }
      return xbrl;
    }
  }

  /// <summary>
  /// A lodged instance, with the entity and period of its first context.
  /// </summary>
  public class HeldDocument
  {
    public HeldDocument(XElement instance, string report, string identifier)
    {
      XElement context = instance.Element(ReportingEndpoints.Xbrli + "context");
      XElement entity = context.Element(ReportingEndpoints.Xbrli + "entity").Element(ReportingEndpoints.Xbrli + "identifier");
      XElement period = context.Element(ReportingEndpoints.Xbrli + "period");
      Instance = new XElement(instance);
      Report = report;
      Identifier = identifier;
      Abn = entity.Value.Trim();
      Scheme = (string)entity.Attribute("scheme");
      Start = ((string)period.Element(ReportingEndpoints.Xbrli + "startDate") ?? (string)period.Element(ReportingEndpoints.Xbrli + "instant") ?? "").Trim();
      End = ((string)period.Element(ReportingEndpoints.Xbrli + "endDate") ?? (string)period.Element(ReportingEndpoints.Xbrli + "instant") ?? "").Trim();
    }

    public XElement Instance { get; private set; }
    public string Report { get; private set; }
    public string Identifier { get; private set; }
    public string Abn { get; private set; }
    public string Scheme { get; private set; }
    public string Start { get; private set; }
    public string End { get; private set; }
  }

  /// <summary>
  /// Checks an instance without its taxonomy: an xbrli:xbrl root, contexts with an entity identifier
  /// and a period, and every contextRef and unitRef naming a context or unit of the instance.
  /// </summary>
  public static class InstanceCheck
  {
    public static List<XElement> Check(XElement xbrl)
    {
      XNamespace xbrli = ReportingEndpoints.Xbrli;
      List<XElement> errors = new List<XElement>();
      if (xbrl.Name != xbrli + "xbrl")
      {
        errors.Add(ReportingEndpoints.Event("Error", "XBRL.Root", "The business document is not an XBRL instance."));
        return errors;
      }
      HashSet<string> contexts = new HashSet<string>();
      foreach (XElement context in xbrl.Elements(xbrli + "context"))
      {
        string id = (string)context.Attribute("id");
        XElement identifier = context.Elements(xbrli + "entity").Elements(xbrli + "identifier").FirstOrDefault();
        if (identifier == null || identifier.Value.Trim().Length == 0 || context.Element(xbrli + "period") == null)
          errors.Add(ReportingEndpoints.Event("Error", "XBRL.Context", "Context " + id + " needs an entity identifier and a period."));
        if (!contexts.Add(id))
          errors.Add(ReportingEndpoints.Event("Error", "XBRL.Context", "Context " + id + " is declared more than once."));
      }
      if (contexts.Count == 0)
        errors.Add(ReportingEndpoints.Event("Error", "XBRL.Context", "The instance has no context."));
      HashSet<string> units = new HashSet<string>(xbrl.Elements(xbrli + "unit").Select(u => (string)u.Attribute("id")));
      foreach (XElement fact in xbrl.Descendants())
      {
        string contextRef = (string)fact.Attribute("contextRef");
        string unitRef = (string)fact.Attribute("unitRef");
        if (contextRef != null && !contexts.Contains(contextRef))
          errors.Add(ReportingEndpoints.Event("Error", "XBRL.ContextRef", fact.Name.LocalName + " refers to context " + contextRef + ", which the instance does not declare."));
        if (unitRef != null && !units.Contains(unitRef))
          errors.Add(ReportingEndpoints.Event("Error", "XBRL.UnitRef", fact.Name.LocalName + " refers to unit " + unitRef + ", which the instance does not declare."));
      }
      return errors;
    }
  }
}
