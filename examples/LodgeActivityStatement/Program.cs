// Does the activity statement wizard's part (WinBASWizard) without WPF: opens the keystore (valvovel.aldetix.auth), builds
// the activity statement with the XBRL document API (ValvoVel.Dradatix.Xbrl) from a few values, validates it, and sends it as a
// PreLodge and then as a Lodge request through the service clients (Dradatix.Core), printing the service's answers.
// usage: LodgeActivityStatement <keystore.xml> <password> <alias> [service URL]
// The service URL defaults to the appSetting Dradatix.ServiceUrl, else the reporting service stand-in on
// 127.0.0.1:8088.
namespace LodgeActivityStatement
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Security;
  using System.Security.Cryptography.X509Certificates;
  using System.Xml;
  using Dradatix.Core.Configuration;
  using Dradatix.Core.Lodge;
  using Dradatix.Core.PreLodge;
  using Dradatix.Core.Services;
  using valvovel.aldetix.auth.KeyStore;
  using ValvoVel.Dradatix.Xbrl.Document;
  using ValvoVel.Dradatix.Xbrl.Error;
  using ValvoVel.Dradatix.Xbrl.Metadata;
  using ValvoVel.Dradatix.Xbrl.Session;

  public static class Program
  {
    /// <summary>
    /// Namespace prefixes in {namespace} form; appending a local name gives the key that
    /// ChildElementsMap is looked up by.
    /// </summary>
    private const string PYIN = "{http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data}";
    private const string RVCTC2 = "{http://dradatix.dormezo.au/icls/rvc/rvctc/rvctc2.02.00.data}";
    /// <summary>
    /// The full expanded name of the declaration tuple, used as a key on its own.
    /// </summary>
    private const string DECLARATION = "{http://dradatix.dormezo.au/comnmdle/comnmdle.declaration1.02.00.module}Declaration";
    private const string RPRTPYTYPE = "{http://dradatix.dormezo.au/dims/RprtPyType.02.00.dims}";
    /// <summary>
    /// The two report types. Each must be passed to Init before a document of that type is made,
    /// whether from the factory or by CopyToNewDocument.
    /// </summary>
    private const string PRELODGE_REQUEST = "ATO Activity Statement PreLodge Request.v1";
    private const string LODGE_REQUEST = "ATO Activity Statement Lodge Request.v1";

    /// <summary>
    /// Returns 2 for too few arguments, 1 when validation or the service reports an error, and 0
    /// when the lodge answer has no Error event.
    /// </summary>
    public static int Main(string[] args)
    {
      if (args.Length < 3)
      {
        Console.WriteLine("usage: LodgeActivityStatement <keystore.xml> <password> <alias> [service URL]");
        return 2;
      }
      // The optional fourth argument overrides the service URL setting before any client is
      // created.
      if (args.Length > 3)
        ServiceEndpoints.Settings["Dradatix.ServiceUrl"] = args[3];

      AldetixKeyStore keyStore = AldetixKeyStore.GetInstance(new FileInfo(args[0]));
      // First throws InvalidOperationException when no credential in the keystore has the given
      // alias.
      AldetixCredential credential = keyStore.GetAllCredentials().First(c => c.Alias == args[2]);
      // GetPrivateKey takes the password as a SecureString, so the argument is copied into one
      // character by character.
      SecureString password = new SecureString();
      foreach (char c in args[1])
        password.AppendChar(c);
      X509Certificate2 certificate = keyStore.GetPrivateKey(credential.Alias, password);

      // The session configuration must be in place before Init. The home folder under the
      // program's base directory serves as both home and taxonomy folder, and holds the
      // properties.
      string home = Path.Combine(AppContext.BaseDirectory, "dradatix_au");
      DRADATIXSession.ConfigurationProperties = new Dictionary<ConfigurationProperty, string>
      {
        { ConfigurationProperty.HOME_DIR, home },
        { ConfigurationProperty.PROPERTIES_DIR, Path.Combine(home, "rep.properties") },
        { ConfigurationProperty.TAXONOMIES_DIR, home },
      };
      // Both types are initialised up front because the lodge document is later made as a copy of
      // the prelodge one.
      DRADATIXSession.Init(PRELODGE_REQUEST);
      DRADATIXSession.Init(LODGE_REQUEST);

      // the last full quarter, for the credential's ABN as reporting party
      DateTime end = new DateTime(DateTime.Today.Year, (DateTime.Today.Month - 1) / 3 * 3 + 1, 1).AddDays(-1);
      DRADATIXDocument prelodge = DRADATIXDocumentFactory.GetInstance(PRELODGE_REQUEST);
      // The period is the quarter ending at end. On 15 May, (5 - 1) / 3 * 3 + 1 = 4, so end is 1
      // April less a day, 31 March. The start is end plus one day, 1 April, less three months: 1
      // January. In January the month part is 1, which gives an end of 31 December of the year
      // before. The context is identified by the credential's ABN and carries the reporting-party
      // dimension.
      DRADATIXContext rp01 = prelodge.CreateContext("RP01", credential.OrganisationAbn, "http://www.ato.dormezo.au/abn",
        prelodge.CreateDurationPeriod(end.AddDays(1).AddMonths(-3), end),
        new List<DRADATIXDimensionDomain> { prelodge.CreateDimensionDomain(RPRTPYTYPE + "ReportPartyTypeDimension", RPRTPYTYPE + "ReportingParty") });
      // Each fact gets the RP01 context before its value, through Set or Amount.
      Set(prelodge.ChildElementsMap[PYIN + "Report.Name.Text"], rp01, "Activity Statement");
      Set(prelodge.ChildElementsMap[RVCTC2 + "Income.SaleOfGoodsAndServices.TaxIncluded.Indicator"], rp01, "true");
      Amount(prelodge.ChildElementsMap[RVCTC2 + "Income.SaleOfGoodsAndServices.Whole.Amount"], rp01, 11000);
      Amount(prelodge.ChildElementsMap[RVCTC2 + "GoodsAndServicesTax.Payable.Amount"], rp01, 1000);
      Amount(prelodge.ChildElementsMap[RVCTC2 + "GoodsAndServicesTax.ClaimableCredits.Amount"], rp01, 200);
      // On failure, Main returns 1 here, so the lodge request is sent only after the prelodge
      // passed both validation and the service.
      if (!Send(ServiceType.Prelodge, "as.0001.prelodge.request.02.00", prelodge, certificate))
        return 1;

      // as in the wizard, the lodge request is a copy of what was prelodged with the declaration added
      DRADATIXDocument lodge = prelodge.CopyToNewDocument(LODGE_REQUEST);
      // The declaration tuple is found by its expanded name. Its child items take their context
      // from ContextForTupleItems rather than each having one set.
      DRADATIXElement declaration = lodge.ChildElementsMap[DECLARATION];
      // The copy's own context with id RP01 is used, not rp01, which was created on the prelodge
      // document.
      declaration.ContextForTupleItems = lodge.ContextsMap["RP01"];
      declaration.ChildElementsMap[PYIN + "Declaration.StatementType.Code"].Value = "TrueAndCorrect";
      declaration.ChildElementsMap[PYIN + "Declaration.StatementAccepted.Indicator"].Value = "true";
      // Today's local date, written in yyyy-MM-dd form.
      declaration.ChildElementsMap[PYIN + "Declaration.Signature.Date"].Value = DateTime.Today.ToString("yyyy-MM-dd");
      declaration.ChildElementsMap[PYIN + "Declaration.SignatoryIdentifier.Text"].Value = credential.Alias;
      return Send(ServiceType.Lodge, "as.0001.lodge.request.02.00", lodge, certificate) ? 0 : 1;
    }

    /// <summary>
    /// Sets the context first and then the textual value.
    /// </summary>
    private static void Set(DRADATIXElement element, DRADATIXContext context, string value)
    {
      element.Context = context;
      element.Value = value;
    }

    /// <summary>
    /// Decimals "0" declares the amount as accurate to whole units; the value itself is set through
    /// NumericValue.
    /// </summary>
    private static void Amount(DRADATIXElement element, DRADATIXContext context, decimal value)
    {
      element.Context = context;
      element.Decimals = "0";
      element.NumericValue = value;
    }

    /// <summary>
    /// Validates and writes the document, sends it in a message built as the wizard builds it, and prints
    /// the answer's events; true when none is an error.
    /// </summary>
    private static bool Send(ServiceType service, string messageType, DRADATIXDocument document, X509Certificate2 certificate)
    {
      Console.WriteLine(messageType + ":");
      // Every validation error is printed. Any error stops Send before a file is written or a
      // message sent.
      IList<DRADATIXValidationError> errors = document.Validate();
      foreach (DRADATIXValidationError error in errors)
        Console.WriteLine("  invalid: " + error.ErrorCode + " " + error.DetailedDescription);
      if (errors.Count > 0)
        return false;
      // The file is named after the message type in the temp folder, so each run with the same
      // type writes to the same path.
      FileInfo file = new FileInfo(Path.Combine(Path.GetTempPath(), messageType + ".xml"));
      document.Produce(file, false);
      // With XmlResolver null, loading does not fetch external resources that the written instance
      // may refer to.
      XmlDocument instance = new XmlDocument { XmlResolver = null };
      instance.Load(file.FullName);

      // The header names the message type, receiver, software and timestamps. Its business
      // document and the body instance share sequence number "1", which ties the instance to the
      // header entry. The validation URI is built from the message type.
      StandardBusinessDocumentMessageType request = new StandardBusinessDocumentMessageType
      {
        StandardBusinessDocumentHeader = new StandardBusinessDocumentHeaderType
        {
          MessageTypeText = messageType,
          Receiver = new PartyType { IdentificationDetailsIdentifierDesignationText = "ato.dormezo.au", IdentificationDetailsIdentifierNameText = IdentificationDetailsIdentifierNameTextType.AgencyInternetDomainName },
          SoftwareInformation = new SoftwareInformationType { OrganisationNameDetailsOrganisationalNameText = "welreVia Consulting Pty Ltd", SoftwareInformationProductNameText = "Nominal Accounting", SoftwareInformationProductVersionText = "2.0" },
          MessageTimestamps = new[] { new MessageTimestampType { MessageTimestampGenerationDatetime = DateTime.UtcNow, MessageTimestampGenerationSourceCode = MessageTimestampGenerationSourceCodeType.BusinessEntity } },
          BusinessDocuments = new[] { new BusinessDocumentType { BusinessDocumentSequenceNumber = "1", BusinessDocumentCreationDatetime = DateTime.UtcNow, BusinessDocumentBusinessGeneratedIdentifierText = "BIZ_GUID",
            BusinessDocumentValidationUniformResourceIdentifierText = "http://dradatix.dormezo.au/taxonomy/dradatix_au_reports/ato/as/as_0001/" + messageType + ".report.xsd" } },
        },
        StandardBusinessDocumentBody = new StandardBusinessDocumentBodyType
        {
          BusinessDocumentInstances = new[] { new BusinessDocumentInstanceType { BusinessDocumentSequenceNumber = "1", BusinessDocumentInstanceText = instance.DocumentElement } },
        },
      };

      StandardBusinessDocumentMessageType answer;
      // The service picks the client; each is created from the endpoint configuration named in its
      // constructor and signs with the keystore certificate.
      if (service == ServiceType.Lodge)
      {
        Lodge02Client client = new Lodge02Client("Lodge.02.Port");
        client.ClientCredentials.ClientCertificate.Certificate = certificate;
        ResponseLodgeReport response = client.LodgeReport(new RequestLodgeReport { StandardBusinessDocumentMessage = request });
        client.Close();
        // Only the lodge answer can carry a non-repudiation receipt; whether one came is printed.
        Console.WriteLine("  non-repudiation receipt: " + (response.NonRepudiation != null ? "yes" : "no"));
        answer = response.StandardBusinessDocumentMessage;
      }
      else
      {
        PreLodge02Client client = new PreLodge02Client("PreLodge.02.Port");
        client.ClientCredentials.ClientCertificate.Certificate = certificate;
        answer = client.PreLodgeReport(new RequestPreLodgeReport { StandardBusinessDocumentMessage = request }).StandardBusinessDocumentMessage;
        client.Close();
      }
      bool ok = true;
      // A missing MessageEvent counts as no events, so such an answer is a success.
      foreach (MessageEventItemType item in answer.StandardBusinessDocumentHeader.MessageEvent ?? new MessageEventItemType[0])
      {
        Console.WriteLine("  " + item.MessageEventItemSeverityCode + " " + item.MessageEventItemErrorCode + ": " + item.MessageEventItemShortDescription);
        // Every event is printed, but only Error severity makes the result false; once false, &=
        // keeps it so.
        ok &= item.MessageEventItemSeverityCode != MessageEventItemSeverityCodeType.Error;
      }
      return ok;
    }
  }
}
