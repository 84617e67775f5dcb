// Stand-in for the reporting service's List, Lodge, PreFill and PreLodge endpoints
// (services/list.02.service, lodge.02.service, prefill.02.service, prelodge.02.service), a small server
// on 127.0.0.1. It takes the SOAP 1.2 request signed by Dradatix.Core's signing inspector, checks both
// signatures (RequestSignature) and the XBRL instance the message carries, keeps the statements it has
// issued and the documents lodged for them in memory, and answers each request from what it holds:
//   List     - issues a statement for each calendar quarter inside the period asked for that it does not
//              hold yet, and lists the statements held for the entity, report and period (identifier,
//              period sequence, status);
//   PreFill  - gives back the document lodged under the identifier asked for or, for a statement not
//              lodged yet, the empty activity statement form for its entity and period;
//   PreLodge - checks the instance and gives it back;
//   Lodge    - keeps a valid instance under its statement (the one named by its identifier, else the
//              outstanding one for its period, else a new one) and gives it back with the statement's
//              identifier.
// Every fact of a PreFill, PreLodge or Lodge answer carries two form attributes, in this order:
// form:editable (the business enters it: a numeric fact) and form:valued (the fact is not nil).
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
    public static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    public static readonly XNamespace Iso4217 = "http://www.xbrl.org/2003/iso4217";
    public static readonly XNamespace Pyin = "http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data";
    public static readonly XNamespace Rvctc2 = "http://dradatix.dormezo.au/icls/rvc/rvctc/rvctc2.02.00.data";
    public static readonly XNamespace Prv = "http://dradatix.dormezo.au/rprt/ato/as/as.0001.private.02.00.module";
    public static readonly XNamespace Form = "urn:stubs:ReportingService:form";
    private const string GovernmentIdentifier = "BusinessDocument.GovernmentGeneratedIdentifier.Text";
    private const string Accepted = "DRADATIX.GEN.GEN.OK";

    // The activity statement form: the amounts asked for, then one withholding line per payment type.
    private static readonly string[] FormAmounts = { "Income.SaleOfGoodsAndServices.Whole.Amount", "GoodsAndServicesTax.ExportSales.Amount",
      "GoodsAndServicesTax.ExemptSales.Amount", "Expense.Capital.Amount", "Expense.NonCapital.Amount", "GoodsAndServicesTax.Payable.Amount",
      "GoodsAndServicesTax.ClaimableCredits.Amount", "Remuneration.WagesAndSalaries.PlusPaymentsOther.Amount" };
    private static readonly string[] WithholdingTypes = { "W2", "W3", "DNOABN" };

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
      HeldDocument asked = valid ? new HeldDocument(instance.Element(Xbrli + "context"), report) : null;
      string identifier = valid ? (string)instance.Elements().FirstOrDefault(e => e.Name.LocalName == GovernmentIdentifier) : null;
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
              HeldDocument document = held.FirstOrDefault(d => d.Abn == asked.Abn && d.Report == report && (string.IsNullOrEmpty(identifier)
                ? d.Instance == null && d.Start == asked.Start && d.End == asked.End : d.Identifier == identifier));
              if (document == null)
              {
                document = asked;
                document.Identifier = (++lastIdentifier).ToString();
                held.Add(document);
              }
              document.Instance = WithIdentifier(instance, document.Identifier);
              events.Add(Event("Information", Accepted, "Report lodged under " + document.Identifier));
              body = Stamp(document.Instance);
            }
            break;
          case "RequestPreLodgeReport":
            if (valid)
            {
              events.Add(Event("Information", Accepted, "No errors found"));
              body = Stamp(instance);
            }
            break;
          case "RequestList":
            if (valid)
            {
              Issue(asked);
              body = ListInstance(held.Where(d => d.Abn == asked.Abn && d.Report == report
                && string.CompareOrdinal(d.Start, asked.Start) >= 0 && string.CompareOrdinal(d.End, asked.End) <= 0).OrderBy(d => d.Start));
            }
            break;
          case "RequestPreFillReport":
            if (valid)
            {
              HeldDocument found = held.FirstOrDefault(d => d.Abn == asked.Abn && d.Report == report && d.Identifier == identifier);
              if (found == null)
                events.Add(Event("Error", "PREFILL.NotFound", "No document is held under identifier " + identifier));
              else
                body = Stamp(found.Instance ?? EmptyForm(instance, found));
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
    /// Issues a statement, under a new identifier, for each calendar quarter inside the period asked
    /// for that is not held yet for the entity and report.
    /// </summary>
    private void Issue(HeldDocument asked)
    {
      DateTime start = XmlConvert.ToDateTime(asked.Start, XmlDateTimeSerializationMode.Unspecified);
      DateTime end = XmlConvert.ToDateTime(asked.End, XmlDateTimeSerializationMode.Unspecified);
      DateTime quarter = new DateTime(start.Year, (start.Month - 1) / 3 * 3 + 1, 1);
      if (quarter < start)
        quarter = quarter.AddMonths(3);
      for (; quarter.AddMonths(3).AddDays(-1) <= end; quarter = quarter.AddMonths(3))
      {
        string first = XmlConvert.ToString(quarter, "yyyy-MM-dd");
        string last = XmlConvert.ToString(quarter.AddMonths(3).AddDays(-1), "yyyy-MM-dd");
        if (!held.Any(d => d.Abn == asked.Abn && d.Report == asked.Report && d.Start == first && d.End == last))
          held.Add(new HeldDocument(asked.Abn, asked.Scheme, asked.Report, first, last) { Identifier = (++lastIdentifier).ToString() });
      }
    }

    /// <summary>
    /// A copy of a lodged instance whose government identifier fact (added in its first context if
    /// missing) holds the statement's identifier.
    /// </summary>
    private static XElement WithIdentifier(XElement instance, string identifier)
    {
      XElement copy = new XElement(instance);
      XElement fact = copy.Elements().FirstOrDefault(e => e.Name.LocalName == GovernmentIdentifier);
      if (fact == null)
        copy.Add(fact = new XElement(Pyin + GovernmentIdentifier, new XAttribute("contextRef", (string)copy.Element(Xbrli + "context").Attribute("id"))));
      fact.SetAttributeValue(Xsi + "nil", null);
      fact.Value = identifier;
      return copy;
    }

    /// <summary>
    /// The empty activity statement form of a statement not lodged yet: the request's namespaces, its
    /// context as RP01 over the statement's period, the request's facts, the period sequence, and nil
    /// amounts and withholding lines.
    /// </summary>
    private static XElement EmptyForm(XElement request, HeldDocument statement)
    {
      XElement form = new XElement(request.Name, request.Attributes());
      if (form.GetPrefixOfNamespace(Iso4217) == null)
        form.Add(new XAttribute(XNamespace.Xmlns + "iso4217", Iso4217));
      if (form.GetPrefixOfNamespace(Xsi) == null)
        form.Add(new XAttribute(XNamespace.Xmlns + "xsi", Xsi));
      XElement context = new XElement(request.Element(Xbrli + "context"));
      context.SetAttributeValue("id", "RP01");
      context.Element(Xbrli + "period").ReplaceNodes(new XElement(Xbrli + "startDate", statement.Start), new XElement(Xbrli + "endDate", statement.End));
      form.Add(context, new XElement(Xbrli + "unit", new XAttribute("id", "AUD"), new XElement(Xbrli + "measure", form.GetPrefixOfNamespace(Iso4217) + ":AUD")));
      foreach (XElement fact in request.Elements().Where(e => e.Attribute("contextRef") != null))
        form.Add(new XElement(fact.Name, new XAttribute("contextRef", "RP01"), fact.Nodes()));
      form.Add(new XElement(Pyin + "Report.Statement.PeriodSequence.Number", new XAttribute("contextRef", "RP01"), statement.Sequence));
      form.Add(FormAmounts.Select(NilAmount));
      form.Add(WithholdingTypes.Select(type => new XElement(Prv + "ITPAYGWithholdingDetails",
        new XElement(Rvctc2 + "IncomeTax.PayAsYouGoWithholding.PaymentType.Code", new XAttribute("contextRef", "RP01"), type),
        NilAmount("IncomeTax.PayAsYouGoWithholding.TaxWithheld.Amount"))));
      form.Add(NilAmount("IncomeTax.PayAsYouGoWithholding.Total.Amount"));
      return form;
    }

    private static XElement NilAmount(string name)
    {
      return new XElement(Rvctc2 + name, new XAttribute("contextRef", "RP01"), new XAttribute("unitRef", "AUD"), new XAttribute(Xsi + "nil", "true"));
    }

    /// <summary>
    /// A copy of an instance whose facts carry the form attributes form:editable and form:valued, in
    /// that order.
    /// </summary>
    private static XElement Stamp(XElement instance)
    {
      XElement copy = new XElement(instance);
      if (copy.GetPrefixOfNamespace(Form) == null)
        copy.Add(new XAttribute(XNamespace.Xmlns + "form", Form));
      foreach (XElement fact in copy.Descendants().Where(e => e.Attribute("contextRef") != null))
      {
        fact.Attributes().Where(a => a.Name.Namespace == Form).Remove();
        fact.Add(new XAttribute(Form + "editable", XmlConvert.ToString(fact.Attribute("unitRef") != null)),
          new XAttribute(Form + "valued", XmlConvert.ToString(!XmlConvert.ToBoolean((string)fact.Attribute(Xsi + "nil") ?? "false"))));
      }
      return copy;
    }

    /// <summary>
    /// An instance with one context per statement (its entity and period) and the statement's
    /// identifier, report name, period sequence and status.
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
          new XElement(Pyin + "Report.Statement.PeriodSequence.Number", new XAttribute("contextRef", id), document.Sequence),
          new XElement(Pyin + "Report.ProcessStatus.Code", new XAttribute("contextRef", id), document.Instance == null ? "Outstanding" : "Lodged"));
      }
      return xbrl;
    }
  }

  /// <summary>
  /// A statement held for an entity, report and period: issued under an identifier, and lodged once it
  /// has an instance.
  /// </summary>
  public class HeldDocument
  {
    public HeldDocument(string abn, string scheme, string report, string start, string end)
    {
      Abn = abn;
      Scheme = scheme;
      Report = report;
      Start = start;
      End = end;
    }

    /// <summary>
    /// The entity and period of an instance's context.
    /// </summary>
    public HeldDocument(XElement context, string report)
    {
      XElement entity = context.Element(ReportingEndpoints.Xbrli + "entity").Element(ReportingEndpoints.Xbrli + "identifier");
      XElement period = context.Element(ReportingEndpoints.Xbrli + "period");
      Abn = entity.Value.Trim();
      Scheme = (string)entity.Attribute("scheme");
      Report = report;
      Start = ((string)period.Element(ReportingEndpoints.Xbrli + "startDate") ?? (string)period.Element(ReportingEndpoints.Xbrli + "instant") ?? "").Trim();
      End = ((string)period.Element(ReportingEndpoints.Xbrli + "endDate") ?? (string)period.Element(ReportingEndpoints.Xbrli + "instant") ?? "").Trim();
    }

    public XElement Instance { get; set; }
    public string Report { get; private set; }
    public string Identifier { get; set; }
    public string Abn { get; private set; }
    public string Scheme { get; private set; }
    public string Start { get; private set; }
    public string End { get; private set; }

    /// <summary>
    /// The quarter of the financial year (from July) in which the period starts.
    /// </summary>
    public string Sequence
    {
      get { return ((XmlConvert.ToDateTime(Start, XmlDateTimeSerializationMode.Unspecified).Month + 5) % 12 / 3 + 1).ToString(); }
    }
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
