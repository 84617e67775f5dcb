/*
 * Runs a four-step activity statement exchange with a web service from one WPF window: list the
 * statements for an ABN and date range, prefill a chosen statement, prelodge the edited figures,
 * then lodge them. Each step writes an XBRL request to fixed paths under TEMP and sends it through
 * submitSBRrequest, signed with the certificate that buttonApply_Click loaded from the keystore.
 * It then serialises the response message and its first instance back to TEMP and parses them into
 * the message grids and a tab of generated controls. The steps share several pieces of state:
 * clientCertificate, credentials, keyStore, basResposneList, and the DateTime Tags that
 * showContext puts on the period labels. The order is fixed: Apply must succeed before any submit,
 * and a listed and selected statement must exist before prefill. Prelodge rebuilds from the last
 * prefill response plus the prefill tab's boxes. Lodge rebuilds from the last prelodge response
 * plus the prelodge tab's boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.IO.Packaging;
using valvovel.aldetix.auth.KeyStore;
using System.Security;
using Dradatix.Core.Lodge;
using Dradatix.Core.Services;
using System.Xml;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Session;
using ValvoVel.Dradatix.Xbrl.Error;
using System.Web;
using System.Xml.Linq;
using System.Windows.Media.Animation;
using System.Windows.Interop;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinBASWizard.xaml
    /// </summary>
    public partial class WinBASWizard : Window
    {
        /// <summary>
        /// Set only when GetPrivateKey succeeds in buttonApply_Click. Every submit button and
        /// valiteBASfield test this for null before building a request, so a failed Apply keeps
        /// whatever certificate an earlier Apply loaded.
        /// </summary>
        private X509Certificate2 clientCertificate=null;
        /// <summary>
        /// Kept in the same order as the items of comboBoxCredentials, so a combo SelectedIndex
        /// indexes this list directly. It is refilled by buttonLoadStore_Click or restored by
        /// loadLastSBRfields in the constructor, and buttonLodge_Click reads the selected entry
        /// again to name the signatory.
        /// </summary>
        private List<AldetixCredential> credentials=null;
        /// <summary>
        /// Opened from the path in dlg.FileName. buttonApply_Click asks it for the private key of
        /// the selected credential's alias.
        /// </summary>
        private AldetixKeyStore keyStore=null;
        /// <summary>
        /// Filled once by populateConversionTable in the constructor, keyed by element name plus
        /// any withholding suffix. getValueForBASfield reads it to find the ledger figure for a
        /// box, and buttonMiniReportClick reads it to pick the accounts for the transaction report.
        /// </summary>
        private Dictionary<string, string> convertSBRtoBAS = new Dictionary<string, string>();


        /// <summary>
        /// Holds the last parsed list response. It is null until the first list call succeeds, and
        /// showContext reads its statements by the index of comboBoxContext.
        /// </summary>
        private basListResponse basResposneList=null;

        /// <summary>
        /// Each service uses three fixed TEMP paths: the request instance that is sent, the whole
        /// serialised response message, and the response's first XBRL instance. submitSBRrequest
        /// also writes the whole wrapped request next to the request path with "full.xml" appended.
        /// Every run overwrites these files.
        /// </summary>
        private String listreq = Environment.GetEnvironmentVariable("TEMP") + "\\listreq.xml";
        private String listres = Environment.GetEnvironmentVariable("TEMP") + "\\listres.xml";
        private String listresins = Environment.GetEnvironmentVariable("TEMP") + "\\listres.instance.xml";

        /// <summary>
        /// The prefill response instance written here is the input that buttonPrelodge_Click later
        /// copies into the prelodge request.
        /// </summary>
        private String prefillreq = Environment.GetEnvironmentVariable("TEMP") + "\\prefillreq.xml";
        private String prefillres = Environment.GetEnvironmentVariable("TEMP") + "\\prefillres.xml";
        private String prefillresins = Environment.GetEnvironmentVariable("TEMP") + "\\prefillres.instance.xml";

        /// <summary>
        /// The prelodge response instance written here is the input that buttonLodge_Click later
        /// copies into the lodge request.
        /// </summary>
        private String prelodgereq = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgereq.xml";
        private String prelodgeres = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgeres.xml";
        private String prelodgeresins = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgeres.instance.xml";

        /// <summary>
        /// The lodge request is produced here, edited as text and then sent from this same path.
        /// </summary>
        private String lodgereq = Environment.GetEnvironmentVariable("TEMP") + "\\lodgereq.xml";
        private String lodgeres = Environment.GetEnvironmentVariable("TEMP") + "\\lodgeres.xml";
        private String lodgeresins = Environment.GetEnvironmentVariable("TEMP") + "\\lodgeres.instance.xml";

        /// <summary>
        /// Shared by the constructor, buttonLoadStore_Click and buttonApply_Click. Its FileName is
        /// the keystore path that saveSBRfields stores. buttonPrelodge_Click declares a local
        /// dialog of the same name, so picking a request file there does not change this path.
        /// </summary>
        Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
 
        // Constants to be used within the BAS wizard
        private const String NS_DECLARATION1_02_00 = "{http://dradatix.dormezo.au/comnmdle/comnmdle.declaration1.02.00.module}";
        /// <summary>
        /// Each namespace is written in "{namespace}local" form, so concatenating a local name
        /// yields the qualified key used by ChildElementsMap lookups in the prelodge and lodge
        /// steps.
        /// </summary>
        private const string NS_PYIN_02_00 = "{http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data}";
        private const string NS_PYID_02_00 = "{http://dradatix.dormezo.au/icls/py/pyid/pyid.02.00.data}";
        private const string NS_RPRTPYTYPE_02_00 = "{http://dradatix.dormezo.au/dims/RprtPyType.02.00.dims}";

        private const string ABN_SCHEME = "http://www.ato.dormezo.au/abn";
        /// <summary>
        /// The declaration tuple is looked up by this key in the lodge document. The four keys that
        /// follow are looked up among its children.
        /// </summary>
        private const string DECLARATION =
            NS_DECLARATION1_02_00 + "Declaration";
        private const string DECLARATION_STATEMENTTYPE_CODE =
            NS_PYIN_02_00 + "Declaration.StatementType.Code";
        private const string DECLARATION_STATEMENTACCEPTED_INDICATOR =
            NS_PYIN_02_00 + "Declaration.StatementAccepted.Indicator";
        private const string DECLARATION_SIGNATURE_DATE =
            NS_PYIN_02_00 + "Declaration.Signature.Date";
        private const string DECLARATION_SIGNATORYIDENTIFIER_TEXT =
            NS_PYIN_02_00 + "Declaration.SignatoryIdentifier.Text";
        private const string IDENTIFIERS_TAXAGENTNUMBER_IDENTIFIER =
            NS_PYID_02_00 + "Identifiers.TaxAgentNumber.Identifier";
        private const string REPORT_SUBMISSION_DATE =
            NS_PYIN_02_00 + "Report.Submission.Date";
        private const string REPORTINGPARTY_DIMENSION =
            NS_RPRTPYTYPE_02_00 + "ReportPartyTypeDimension";

        private const string REPORTINGPARTY_DOMAIN =
            NS_RPRTPYTYPE_02_00 + "ReportingParty";

        /// <summary>
        /// The default period runs from five years before the start of this year to three months
        /// ahead. The password box is pre-filled, temp files from earlier sessions are removed, and
        /// the DRADATIX paths are set. The last keystore selection is then restored if one was
        /// saved.
        /// </summary>
        public WinBASWizard()
        {

            // This runs first so that the named date pickers, password box and combos exist before
            // they are assigned.
            InitializeComponent();
            // The start date is 1 January of the current year, then moved back five years. For
            // example, if today is 2024-03-15, the start becomes 2019-01-01.
            datePickerStart.SelectedDate = DateTime.Today.AddDays(-DateTime.Today.DayOfYear + 1);
            datePickerStart.SelectedDate = datePickerStart.SelectedDate.Value.AddYears(-5);  
            // buttonApply_Click only checks that this box is not empty. Whether the text is right
            // is decided by GetPrivateKey when the key is loaded.
            passwordBox1.Password = "KEYSTORE_PASSWORD";
            // The end date is three months after today. For example, 2024-03-15 gives 2024-06-15,
            // so the list request also covers statements that fall due soon.
            datePickerEnd.SelectedDate = DateTime.Today.AddMonths(3);
            // The table must be filled before any prefill runs. Because Dictionary.Add throws on a
            // repeated key, it is filled only here, once per window.
            populateConversionTable();
            // This clears the responses of any earlier session, so stale files are not parsed.
            // File.Delete does not throw when a file is missing.
            deleteTempFiles();

            // These paths are assigned on the DRADATIXSession type itself. Every
            // DRADATIXSession.Init call in the parse, prelodge and lodge methods relies on them
            // being set first.
            Dictionary<ConfigurationProperty, string> configProps = new Dictionary<ConfigurationProperty, string>();
            // The DRADATIX API resolves taxonomies and properties from the dradatix_au folder next to the
            // executable.
            configProps[ConfigurationProperty.HOME_DIR] = AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au";
            configProps[ConfigurationProperty.PROPERTIES_DIR] = AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au\\rep.properties";
            configProps[ConfigurationProperty.TAXONOMIES_DIR] = AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au";
            DRADATIXSession.ConfigurationProperties = configProps;
            // If the last keystore, credential and password were restored, the certificate is
            // loaded at once, as if Apply had been pressed.
            if (CommonFunctions.loadLastSBRfields(out credentials, comboBoxCredentials, passwordBox1, out keyStore, dlg))
            {
                // The handler does not read its arguments, so null is passed for both. A failure
                // inside it is reported by its own message boxes and does not stop the window from
                // opening.
                buttonApply_Click(null, null);
            }
        }
        /// <summary>
        /// Deletes the twelve fixed request and response paths. The "full.xml" copies that
        /// submitSBRrequest writes are not among them and stay in place.
        /// </summary>
        private void deleteTempFiles()
        {
            File.Delete(listreq);
            File.Delete(listres);
            File.Delete(listresins);

            File.Delete(prefillreq);
            File.Delete(prefillres);
            File.Delete(prefillresins);
            
            File.Delete(prelodgereq);
            File.Delete(prelodgeres);
            File.Delete(prelodgeresins);

            File.Delete(lodgereq);
            File.Delete(lodgeres);
            File.Delete(lodgeresins);
            
        }
        /// <summary>
        /// Turns a context id into the caption that parseFormResult shows above each group of
        /// fields. The estimation-method ids are matched with Contains, so any id that includes,
        /// for example, "RP.GST.BV" gets the same caption. A null code throws at the first
        /// Contains.
        /// </summary>
        private String convertCodeToText(String code)
        {
            if (code.Contains("RP.GST.CC"))
            {
                return "GST Liab EstMethod Commissioner Chosen";
            }
            if (code.Contains("RP.GST.BV"))
            {
                return "GST Liab EstMethod Business Variation";
            }
            if (code.Contains("RP.GST.BE"))
            {
                return "GST Liab EstMethod Business Estimation";
            }
            if (code.Contains("RP.GST.CAL"))
            {
                return "GST Liab EstMethod Calculation";
            }
            if (code.Contains("RP.FBT.CC"))
            {
                return "FBT Liab EstMethod Commissioner Chosen";
            }
            if (code.Contains("RP.FBT.BV"))
            {
                return "FBT Liab EstMethod Business Variation";
            }
            if (code.Contains("RP.FBT.BE"))
            {
                return "FBT Liab EstMethod Business Estimation";
            }
            if (code.Contains("RP.PAYGI.CC"))
            {
                return "PAYGI Liab EstMethod Commissioner Chosen";
            }
            if (code.Contains("RP.PAYGI.BV"))
            {
                return "PAYGI Liab EstMethod Business Variation";
            }
            if (code.Contains("RP.PAYGI.BE"))
            {
                return "PAYGI Liab EstMethod Business Estimation";
            }
            if (code.Contains("RP.PAYGI.CAL"))
            {
                return "PAYGI Liab EstMethod Calculation";
            }
            // The plain tax-type and party ids are matched exactly. "RP.PAYGI" does not contain
            // any of the "RP.PAYGI." patterns above, so it reaches this check.
            if (code == "RP.PAYGW")
            {
                return "Pay As You Go Witholding";
            }
            if (code == "RP.PAYGI")
            {
                return "Pay As You Go Instalments";
            }
            if (code == "RP.GST")
            {
                return "Goods and services tax (GST)";
            }
            if (code == "RP01")
            {
                return "Reporting Party Details";
            }
            if (code == "GA01")
            {
                return "Goverment Agency Details";
            }
            if (code == "RP02")
            {
                return "Reporting Party Address";
            }
            // Unknown ids are shown unchanged. For example, "RP.FBT" on its own comes back as
            // "RP.FBT".
            return code;
        }

        /*
         * submitSBRrequest performs the calling to the ATO webservice and saves in file all the relevant
         * data for debugging
         */
        public StandardBusinessDocumentMessageType submitSBRrequest(Dradatix.Core.Services.ServiceType serviceType, 
            String messegeType, X509Certificate2 stored, String xbrlFile, System.Xml.XmlElement instance=null)
        {
            // The request message holds one header and one body. Each describes exactly one
            // business document, and the header entry and the body instance both carry sequence
            // number "1", which pairs them.
            StandardBusinessDocumentMessageType requestMessage = new StandardBusinessDocumentMessageType();
            StandardBusinessDocumentHeaderType standardBusinessDocumentHeader = new StandardBusinessDocumentHeaderType();
            PartyType receiver = new PartyType();
            // The receiver is identified by its internet domain name rather than by a business
            // identifier.
            receiver.IdentificationDetailsIdentifierDesignationText = "ato.dormezo.au";
            receiver.IdentificationDetailsIdentifierNameText = IdentificationDetailsIdentifierNameTextType.AgencyInternetDomainName;

            // Every request carries the same fixed software name and version in its header.
            SoftwareInformationType softwareInformation = new SoftwareInformationType();
            softwareInformation.OrganisationNameDetailsOrganisationalNameText = "welreVia Consulting Pty Ltd";
            softwareInformation.SoftwareInformationProductNameText = "Nominal Accounting";
            softwareInformation.SoftwareInformationProductVersionText = "2.0";
            
            // There is a single timestamp, taken in UTC and marked as generated by the business
            // entity.
            MessageTimestampType[] messageTimestampArray = new MessageTimestampType[1];
            MessageTimestampType messageTimestamp = new MessageTimestampType();
            messageTimestampArray[0] = messageTimestamp;
            messageTimestamp.MessageTimestampGenerationDatetime = DateTime.UtcNow;
            messageTimestamp.MessageTimestampGenerationSourceCode = MessageTimestampGenerationSourceCodeType.BusinessEntity;

            // messegeType is used twice: as the header's message type here, and inside the
            // validation URI built below.
            standardBusinessDocumentHeader.MessageTypeText = messegeType;
            standardBusinessDocumentHeader.MessageTimestamps = messageTimestampArray;
            standardBusinessDocumentHeader.Receiver = receiver;
            standardBusinessDocumentHeader.SoftwareInformation = softwareInformation;
 
            List<BusinessDocumentType> businessDocumentTypeList = new List<BusinessDocumentType>();            
            List<BusinessDocumentInstanceType> businessDocumentList = new List<BusinessDocumentInstanceType>();

            BusinessDocumentType businessDocumentType = new BusinessDocumentType();
            BusinessDocumentInstanceType businessDocument = new BusinessDocumentInstanceType();

            businessDocument.BusinessDocumentSequenceNumber = "1";

            // A prepared XmlElement is preferred over the file. The file is loaded with the
            // resolver turned off, so no external entities or DTDs are fetched.
            if (instance == null)
            {
                //Load the Instance XML as XMLElement
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xbrlFile);
                businessDocument.BusinessDocumentInstanceText = xmlDoc.DocumentElement;
            }
            else
            {
                businessDocument.BusinessDocumentInstanceText = instance;
            }

            // The validation URI is built from the message type. For example,
            // "as.0001.list.request.02.00" gives
            // .../as_0001/as.0001.list.request.02.00.report.xsd.
            businessDocumentType.BusinessDocumentValidationUniformResourceIdentifierText = "http://dradatix.dormezo.au/taxonomy/dradatix_au_reports/ato/as/as_0001/"+messegeType+".report.xsd";
            businessDocumentType.BusinessDocumentCreationDatetime = DateTime.UtcNow;
            // Every request carries the same fixed business-generated identifier text.
            businessDocumentType.BusinessDocumentBusinessGeneratedIdentifierText = "BIZ_GUID";
            businessDocumentType.BusinessDocumentSequenceNumber = "1";

            // Add BusinessDocumentType and BusinessDocument to their respective lists.
            businessDocumentTypeList.Add(businessDocumentType);
            businessDocumentList.Add(businessDocument);
            // Both lists hold exactly one entry, so each array gets one element.
            standardBusinessDocumentHeader.BusinessDocuments = businessDocumentTypeList.ToArray();
                
                // Construct the StandardBusinessDocumentBodyType object.
            StandardBusinessDocumentBodyType standardBusinessDocumentBody = new StandardBusinessDocumentBodyType();
            standardBusinessDocumentBody.BusinessDocumentInstances = businessDocumentList.ToArray();

            requestMessage.StandardBusinessDocumentHeader = standardBusinessDocumentHeader;
            requestMessage.StandardBusinessDocumentBody = standardBusinessDocumentBody;

            // This local variable hides the field of the same name, so the certificate passed in
            // as stored is the one used for the call.
            X509Certificate2 clientCertificate = stored;
            StandardBusinessDocumentMessageType wholeMessage = requestMessage;
            // A wait cursor is shown for the duration of the call. Every path resets it, including
            // a successful return inside a case.
            Mouse.OverrideCursor = ((TextBlock)this.Resources["CursorGrab"]).Cursor;
            try
            {
                // Each case stores the unwrapped response message here before returning it.
                StandardBusinessDocumentMessageType listResulteBusinessDocumentMessage = null;
                // A serviceType other than the four cases below makes no call. It falls through to
                // the end and returns the empty message with the cursor reset.
                switch (serviceType)
                {
                    case (Dradatix.Core.Services.ServiceType.List):
                        {
                            // List Request
                            Dradatix.Core.List.RequestList listRequest = new Dradatix.Core.List.RequestList();
                            listRequest.StandardBusinessDocumentMessage = wholeMessage;
                            // The constructor argument names a client endpoint configuration, so
                            // the address and binding come from the application's configuration
                            // file.
                            Dradatix.Core.List.List02Client listClient = new Dradatix.Core.List.List02Client("List.02.Port");
                            try
                            {
                                // The certificate is attached before the first operation call,
                                // because the channel is opened with these credentials when the
                                // call runs.
                                listClient.ClientCredentials.ClientCertificate.Certificate = clientCertificate;
                                Dradatix.Core.List.ResponseList listResponse = listClient.List(listRequest);
                                listResulteBusinessDocumentMessage = listResponse.StandardBusinessDocumentMessage;

 
                                // write the request xml to the temp folder
                                System.IO.StreamWriter file = new System.IO.StreamWriter(listreq + "full.xml");
                                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(listRequest.GetType());
                                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                                // The same extra prefix declaration is passed to every serializer
                                // in this window, so all saved files share that namespace header.
                                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                                writer.Serialize(file, listRequest,ns);
                                file.Close();



                                // The channel is closed only after the request copy has been
                                // written. A failure while writing ends in Abort through the catch
                                // below.
                                listClient.Close();

                                Mouse.OverrideCursor = null;
                                return listResulteBusinessDocumentMessage;
                            }
                            catch (Exception ex)
                            {
                                // The channel is aborted rather than closed, because Close can
                                // throw on a faulted channel. Rethrowing with "throw ex" resets
                                // the stack trace, unlike the bare throw in the other cases.
                                listClient.Abort();
                                throw ex;
                            }
                        }
                    case (Dradatix.Core.Services.ServiceType.Lodge):
                        {
                            // Lodge Request
                            Dradatix.Core.Lodge.RequestLodgeReport lodgeRequest = new Dradatix.Core.Lodge.RequestLodgeReport();
                            lodgeRequest.StandardBusinessDocumentMessage = wholeMessage;
                            Dradatix.Core.Lodge.Lodge02Client lodgeClient = new Dradatix.Core.Lodge.Lodge02Client("Lodge.02.Port");

                            try
                            {
                                lodgeClient.ClientCredentials.ClientCertificate.Certificate = clientCertificate;

                                // write the request xml to the temp folder
                                System.IO.StreamWriter file = new System.IO.StreamWriter(lodgereq + "full.xml");
                                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(lodgeRequest.GetType());
                                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                                writer.Serialize(file, lodgeRequest, ns);
                                file.Close();



                                Dradatix.Core.Lodge.ResponseLodgeReport lodgeResponse = lodgeClient.LodgeReport(lodgeRequest);
                                NonRepudiationType nonRepudiationInformation = lodgeResponse.NonRepudiation;
                                
                                listResulteBusinessDocumentMessage = lodgeResponse.StandardBusinessDocumentMessage;
                                lodgeClient.Close();

                                Mouse.OverrideCursor = null;
                                return listResulteBusinessDocumentMessage;
                            }
                            catch
                            {
                                lodgeClient.Abort();
                                throw;
                            }
                        }
                    case (Dradatix.Core.Services.ServiceType.Prefill):
                        {
                            // Prefill follows the same pattern as List: call first, then save the
                            // full request, then close.
                            Dradatix.Core.PreFill.RequestPreFillReport prefillRequest = new Dradatix.Core.PreFill.RequestPreFillReport();
                            prefillRequest.StandardBusinessDocumentMessage = wholeMessage;
                            Dradatix.Core.PreFill.PreFill02Client prefillClient = new Dradatix.Core.PreFill.PreFill02Client("PreFill.02.Port");
                            try
                            {
                                prefillClient.ClientCredentials.ClientCertificate.Certificate = clientCertificate;
                                Dradatix.Core.PreFill.ResponsePreFillReport prefillResponse = prefillClient.PreFillReport(prefillRequest);
                                listResulteBusinessDocumentMessage = prefillResponse.StandardBusinessDocumentMessage;

                                // write the request xml to the temp folder
                                System.IO.StreamWriter file = new System.IO.StreamWriter(prefillreq + "full.xml");
                                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(prefillRequest.GetType());
                                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                                writer.Serialize(file, prefillRequest, ns);
                                file.Close();

                                prefillClient.Close();

                                Mouse.OverrideCursor = null;
                                return listResulteBusinessDocumentMessage;
                            }
                            catch
                            {
                                prefillClient.Abort();
                                throw;
                            }
                        }
                    case(Dradatix.Core.Services.ServiceType.Prelodge):
                        {
                            // Prelodge follows the same pattern as Lodge: save the full request
                            // first, then call.
                            Dradatix.Core.PreLodge.RequestPreLodgeReport prelodgeRequest = new Dradatix.Core.PreLodge.RequestPreLodgeReport();
                            prelodgeRequest.StandardBusinessDocumentMessage = wholeMessage;
                            Dradatix.Core.PreLodge.PreLodge02Client prelodgeClient = new Dradatix.Core.PreLodge.PreLodge02Client("PreLodge.02.Port");
                            try
                            {
                                prelodgeClient.ClientCredentials.ClientCertificate.Certificate = clientCertificate;

                                // write the request xml to the temp folder
                                System.IO.StreamWriter file = new System.IO.StreamWriter(prelodgereq + "full.xml");
                                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(prelodgeRequest.GetType());
                                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                                writer.Serialize(file, prelodgeRequest, ns);
                                file.Close();

                                Dradatix.Core.PreLodge.ResponsePreLodgeReport prelodgeResponse = prelodgeClient.PreLodgeReport(prelodgeRequest);
                                listResulteBusinessDocumentMessage = prelodgeResponse.StandardBusinessDocumentMessage;
                                prelodgeClient.Close();

                                Mouse.OverrideCursor = null;
                                return listResulteBusinessDocumentMessage;
                            }
                            catch
                            {
                                prelodgeClient.Abort();
                                throw;
                            }
                                
                        }
                }
            }
            catch (Exception e1)
            {
                // The error text gathers the messages of the exception and of up to two nested
                // inner exceptions, one per line.
                String x = "Error while submitting request:\n";
                x += e1.Message + "\n";
                if (e1.InnerException != null)
                {
                    x += e1.InnerException.Message + "\n";
                    if (e1.InnerException.InnerException != null)
                    {
                        x += e1.InnerException.InnerException.Message;
                    }
                }
                // This heuristic matches the word "connecting" anywhere in the combined messages
                // from up to three exception levels.
                if (x.Contains("connecting"))
                {
                    x = "Possible connection problem, make sure connection to the network is working properly\n" + x;
                }
                // After the message is shown, execution goes on to the shared return below, so
                // callers see an empty message rather than an exception.
                Message.ShowInfo(x);
            }

            Mouse.OverrideCursor = null;
            // The empty message has a null header. Callers test for that to stop further
            // processing.
            return new StandardBusinessDocumentMessageType();
        }

        private void ButtonDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handler is attached to every Details cell through the cell style. It toggles
                // the popup and renders the detail text as HTML.
                if (sender.GetType() != typeof(DataGridCell))
                    return;
                // The cell's Content must be exactly a TextBlock. Because of the exact GetType
                // comparison, a derived type would not match.
                DataGridCell clicked = (DataGridCell)sender;
                // The popup state is flipped before the cell is read. A click while the popup is
                // open only closes it.
                PopupWeb.IsOpen = !PopupWeb.IsOpen;
                if (PopupWeb.IsOpen)
                {
                    if (clicked.Content.GetType() != typeof(TextBlock))
                    {
                        return;
                    }
                    TextBlock text = (TextBlock)clicked.Content;
                    if (text == null || text.Text == null || text.Text.Length == 0)
                    {
                        return;
                    }
                    // NavigateToString renders the detail text directly in the browser control.
                    webBrowser1.NavigateToString(text.Text);
                }
            }
            catch (Exception x)
            {
                // Any failure here, for example a cell with null Content, is caught and shown
                // rather than escaping the click handler.
                Message.Show("Error in DRADATIX details", x.Message);
            }
        }


        /// <summary>
        /// Lets the user pick a keystore file, opens it, and lists its credentials by organisation
        /// ABN. The certificate itself is not loaded until Apply is pressed.
        /// </summary>
        private void buttonLoadStore_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                Nullable<bool> result = true;
                // The dialog starts at a keystore.xml under the roaming application data folder,
                // but any .xml file can be chosen.
                dlg.FileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\AUSkey\\keystore.xml";
                dlg.DefaultExt = ".xml";
                dlg.Filter = "Keystore(.xml)|*.xml";
                // ShowDialog returns a nullable bool. Cancelling gives false, which leaves the
                // earlier keyStore, credentials and combo items as they were.
                result = dlg.ShowDialog();
                int i;
                // Process open file dialog box results 
                if (result == true && result != null)
                {
                    // The store and credential list are replaced before the combo is refilled, so
                    // the two stay aligned by index.
                    keyStore = AldetixKeyStore.GetInstance(new FileInfo(dlg.FileName));
                    credentials = keyStore.GetAllCredentials().ToList();
                    if (credentials == null)
                    {
                        return;
                    }
                    
                    comboBoxCredentials.Items.Clear();
                    for (i = 0; i < credentials.Count; i++)
                    {
                        // Several credentials may share an ABN, so it is the combo index, not the
                        // shown text, that identifies the credential.
                        comboBoxCredentials.Items.Add(credentials[i].OrganisationAbn);
                    }
                    // Selecting index 0 raises comboBoxCredentials_SelectionChanged, which copies
                    // that credential's ABN into textBoxABN for the list request.
                    comboBoxCredentials.SelectedIndex = 0;        
                }
            }
            catch (Exception x)
            {
                Message.Show("Error in DRADATIX load store", x.Message);
            }
        }

        /// <summary>
        /// Checks the selection, dates and password in that order. Each failed check turns the
        /// button red and returns without touching clientCertificate.
        /// </summary>
        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (comboBoxCredentials.SelectedItem == null)
                {
                    Message.ShowInfo("Credentials must be selected from the list");
                    // Red marks a failed Apply and light green marks a loaded certificate. This
                    // gives the user a visible state for the certificate step.
                    buttonApply.Background = new SolidColorBrush(Colors.Red);
                    return;
                }
                if (!datePickerStart.SelectedDate.HasValue)
                {
                    Message.ShowInfo("Please select period start date");
                    buttonApply.Background = new SolidColorBrush(Colors.Red);
                    return;
                }
                if (!datePickerEnd.SelectedDate.HasValue)
                {
                    Message.ShowInfo("Please select period end date");
                    buttonApply.Background = new SolidColorBrush(Colors.Red);
                    return;
                }
                if (passwordBox1.Password == null || passwordBox1.Password.Length == 0)
                {
                    Message.ShowInfo("Please enter the password for the selected credentials");
                    buttonApply.Background = new SolidColorBrush(Colors.Red);
                    return;
                }
                // The combo index is used to index credentials, so both lists must stay the same
                // length and in the same order.
                if (credentials.Count != comboBoxCredentials.Items.Count || credentials[comboBoxCredentials.SelectedIndex] == null)
                {
                    Message.ShowInfo("Can't locate selected credential from combobox in the credentials list");
                    buttonApply.Background = new SolidColorBrush(Colors.Red);
                    return;
                }
                // The selected credential supplies the Alias under which the store keeps its
                // private key.
                AldetixCredential c = credentials[comboBoxCredentials.SelectedIndex];
                // The password is copied into a SecureString because GetPrivateKey takes one. The
                // original text still stays in the PasswordBox and is passed on to saveSBRfields.
                SecureString pass = new SecureString();
                foreach (char x in passwordBox1.Password)
                {
                    pass.AppendChar(x);
                }
                try
                {
                    // GetPrivateKey returns the certificate together with its private key for that
                    // alias. A wrong password makes it throw, and the inner catch below handles
                    // that.
                    clientCertificate = keyStore.GetPrivateKey(c.Alias, pass);
                    buttonApply.Background = new SolidColorBrush(Colors.LightGreen);
                    // The fields are saved only after the key loads, so a wrong password is never
                    // stored.
                    CommonFunctions.saveSBRfields(dlg.FileName, comboBoxCredentials.Text, passwordBox1.Password);
                }
                catch (Exception x)
                {
                    Message.Show("Error while trying to get private key from store, possibly wrong password.\n" + x.Message, "Certificate Error");
                    buttonApply.Background = new SolidColorBrush(Colors.Red);
                    return;
                }
            }
            catch (Exception x)
            {
                // This outer catch covers failures outside key loading. In that case the button
                // keeps whatever colour it had before.
                Message.Show("Error in DRADATIX apply", x.Message);
            }
        }

        /// <summary>
        /// This fills the timestamp and message grids from any SBDM response file. Message
        /// sub-elements that are absent leave their column null.
        /// </summary>
        private void parseSBDMHeader(XDocument loaded)
        {
            // Descendants finds timestamps at any depth of the response document, so the grid gets
            // one row per timestamp element found.
            IEnumerable<XElement> timestamps = loaded.Descendants("{http://dradatix.dormezo.au/comn/sbdm.02.data}MessageTimestamp");
            List<basTimestamp> datasource = new List<basTimestamp>();
            foreach (var c in timestamps)
            {
                basTimestamp s = new basTimestamp();
                // Timestamps are parsed with the current culture's rules. A missing element throws
                // a NullReferenceException.
                s.Timestamp = Convert.ToDateTime(c.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Timestamp.Generation.Datetime").Value);
                s.Source = c.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Timestamp.GenerationSource.Code").Value;
                datasource.Add(s);
            }
            // ItemsSource is replaced, not appended to, so the grids always show the most recent
            // response only.
            dataGridTimeStamps.ItemsSource = datasource;

            // Each message event item becomes one row of the messages grid. buttonLodge_Click
            // later reads those rows back to decide whether to lock the period.
            IEnumerable<XElement> messages = loaded.Descendants("{http://dradatix.dormezo.au/comn/sbdm.02.data}MessageEventItem");
            basMessage y;
            XElement subelement;
            List<basMessage> datasource2 = new List<basMessage>();
            foreach (var c in messages)
            {
                y = new basMessage();
                subelement = c.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Error.Code");
                if (subelement != null)
                {
                    y.Error = subelement.Value;
                }
                subelement = c.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Severity.Code");
                if (subelement != null)
                {
                    y.Severity = subelement.Value;
                }
                subelement = c.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Short.Description");
                if (subelement != null)
                {
                    y.Description = subelement.Value;
                }
                subelement = c.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Detailed.Description");
                if (subelement != null)
                {
                    y.Details = subelement.Value;
                }
                datasource2.Add(y);
            }
            dataGridMessages.ItemsSource = datasource2;
        }
        /// <summary>
        /// Reads a list response instance with the DRADATIX API. It builds one statement entry per
        /// context other than RP, and fills the organisation fields from whichever contexts carry
        /// them.
        /// </summary>
        private basListResponse parseListResponseWithTool(String filename)
        {
            String c = "ATO Activity Statement List Response.v1";
            String f = "ATO Activity Statement List Response.v1";
            // The session must be initialised with the taxonomy before the factory can create a
            // document of that type.
            DRADATIXSession.Init(c);
            basListResponse result = new basListResponse();
            DRADATIXDocument c2 = DRADATIXDocumentFactory.GetInstance(f);
            FileInfo file = new FileInfo(filename);
            try
            {
                c2.Consume(file, true);
            }
            catch (DRADATIXException e)
            {
                // Any load error is shown, and parsing then goes on with whatever the document
                // holds. InnerException is read with no null check.
                Message.ShowInfo("An error occurred when loading " + filename + " : " + e.Message + "\n" + e.InnerException.Message);
            }
            // Contexts are looked up by the ids that key ElementsByContextId. An element context
            // with no matching entry throws at the lookup below.
            IDictionary<String, DRADATIXContext> contextsMap=c2.ContextsMap;

            IDictionary<String, IList<DRADATIXElement>> elements=c2.ElementsByContextId;
            IEnumerator<String> keys = elements.Keys.GetEnumerator();
            DRADATIXElement element;
            basStmtContext tmpStmtContext;
            // The statement list follows the key order of this dictionary. That order sets the
            // order of comboBoxContext and the index showContext later receives.
            while (keys.MoveNext())
            {
                // A fresh entry is made for every context, including RP. The RP entry is built but
                // not added.
                tmpStmtContext = new basStmtContext();
                String key = keys.Current;
                DRADATIXContext Current = contextsMap[key];
                IList<DRADATIXElement> elements1 = elements[key];
                for (int i = 0; i < elements1.Count; i++)
                {
                    // Element names that no case matches are ignored, and a name that appears
                    // twice in one context keeps the last value.
                    switch (elements1[i].Name)
                    {
                        case "BusinessDocument.GovernmentGeneratedIdentifier.Text":
                            {
                                tmpStmtContext.GovernmentGeneratedIdentifier = elements1[i].Value;
                                break;
                            }
                        case "Report.Name.Text":
                            {
                                tmpStmtContext.ReportName = elements1[i].Value;
                                break;
                            }
                        case "Report.TypeVariation.Code":
                            {
                                tmpStmtContext.TypeVariationCode = elements1[i].Value;
                                break;
                            }
                        case "PaymentRecord.Due.Date":
                            {
                                tmpStmtContext.PaymentRecordDueDate = elements1[i].Value;
                                break;
                            }
                        case "Report.Statement.Revision.Indicator":
                            {
                                tmpStmtContext.StatementRevisionIndicator = elements1[i].Value;
                                break;
                            }
                        case "Report.Statement.PeriodSequence.Number":
                            {
                                tmpStmtContext.StatementPeriodSequenceNumber = elements1[i].Value;
                                break;
                            }
                        case "Report.ProcessStatus.Code":
                            {
                                tmpStmtContext.ProcessStatusCode = elements1[i].Value;
                                break;
                            }
                        case "Lodgment.Due.Date":
                            {
                                tmpStmtContext.LodgmentDueDate = elements1[i].Value;
                                break;
                            }
                        case "OrganisationDetails.OrganisationBranch.Code":
                            {
                                // Organisation fields are stored on the result, not on the
                                // statement, so the last context that has one wins.
                                result.orgBranch = elements1[i].Value;
                                break;
                            }
                        case "OrganisationNameDetails.OrganisationalNameType.Code":
                            {
                                result.orgCode = elements1[i].Value;
                                break;
                            }
                        case "OrganisationNameDetails.OrganisationalName.Text":
                            {
                                result.orgName = elements1[i].Value;
                                break;
                            }
                        case "Identifiers.TaxFileNumber.Identifier":
                            {
                                result.orgTFN = elements1[i].Value;
                                break;
                            }
                    }
                }
                // The context id is kept so that comboBoxContext can show it, and the ABN comes
                // from the context's entity identifier.
                tmpStmtContext.contextId = key;
                tmpStmtContext.abn = Current.EntityIdentifier;
                // The casts assume every context has a duration period. A context with an instant
                // period throws here.
                tmpStmtContext.startDate = ((DRADATIXDurationPeriod)Current.Period).DurationStartAsDateObject;
                tmpStmtContext.endDate = ((DRADATIXDurationPeriod)Current.Period).DurationEndAsDateObject;
                // The RP context only supplies organisation details. Every other context counts as
                // a statement.
                if (tmpStmtContext.contextId != "RP")
                {
                    result.statements.Add(tmpStmtContext);
                }
            }
            return result;
        }
        /// <summary>
        /// Copies one parsed statement into the labels of the statement panel. The DateTime values
        /// go into the Tags, because getValueForBASfield, buttonMiniReportClick and the lodge lock
        /// read the period from there.
        /// </summary>
        private void showContext(int index)
        {
            // Indexes past the end are ignored. A negative index from an empty combo is not
            // checked and fails in the list indexer.
            if (basResposneList.statements.Count - 1 >= index)
            {
                basStmtContext current = basResposneList.statements[index];
                textBoxAbnC.Content = current.abn;
                textBoxEndDate.Content = current.endDate.ToShortDateString();
                // The label text is a short date in the current culture. The Tag keeps the exact
                // DateTime so that later steps do not need to parse text.
                textBoxEndDate.Tag = current.endDate;
                textBoxExplicit.Content = current.explicitMemeber;
                textBoxStartDate.Content = current.startDate.ToShortDateString();
                textBoxStartDate.Tag = current.startDate;

                textBoxGID.Content = current.GovernmentGeneratedIdentifier;
                textBoxLodgeDue.Content = current.LodgmentDueDate;
                textBoxPmnDue.Content = current.PaymentRecordDueDate;
                textBoxStatCode.Content = current.ProcessStatusCode;
                textBoxRepName.Content = current.ReportName;
                textBoxSeqNum.Content = current.StatementPeriodSequenceNumber;
                textBoxStmtRevis.Content = current.StatementRevisionIndicator;
                textBoxTypeCode.Content = current.TypeVariationCode;
            }
        }

        /// <summary>
        /// Fills the header grids from the whole response file, then parses the instance file into
        /// statements, organisation labels and the context combo.
        /// </summary>
        private void parseServiceResult(String wholefile,String instance)
        {
            XDocument loaded = XDocument.Load(wholefile);
            parseSBDMHeader(loaded);
            basResposneList = parseListResponseWithTool(instance);
            // These fields hold values from the last context that carried them, as gathered in
            // parseListResponseWithTool.
            textBoxorgBranch.Content = basResposneList.orgBranch;
            textBoxOrgCode.Content = basResposneList.orgCode;
            textBoxOrgName.Content = basResposneList.orgName;
            textBoxTFN.Content = basResposneList.orgTFN;

            



            // Clearing raises comboBoxContext_SelectionChanged with no SelectedItem, and that
            // handler returns at once.
            comboBoxContext.Items.Clear();
            for (int i = 0; i < basResposneList.statements.Count; i++)
            {
                comboBoxContext.Items.Add(basResposneList.statements[i].contextId);
            }

            // This triggers comboBoxContext_SelectionChanged, which fills the statement labels for
            // the first context. When the list is empty, SelectedItem stays null and nothing is
            // shown.
            comboBoxContext.SelectedIndex = 0;

        }
        /// <summary>
        /// Builds the editable form for a prefill, prelodge or lodge response in that type's grid.
        /// Each field gets a label and a control whose Tag is the DRADATIXElement, and later steps
        /// read values back from those controls. Contexts go into two columns, alternating left and
        /// right.
        /// </summary>
        private void parseFormResult(String filename,Dradatix.Core.Services.ServiceType type, String instanceFile = null)
        {
            String cDoc = "";
            String nDoc = "";
            // Any other type keeps this detached grid and empty taxonomy names, so nothing visible
            // is changed.
            Grid gridToUse=new Grid();
            if (type == Dradatix.Core.Services.ServiceType.Prefill)
            {
                cDoc = "ATO Activity Statement PreFill Response.v1";
                nDoc = "ATO Activity Statement PreFill Response.v1";
                gridToUse = prefillGrid;
            }
            if (type == Dradatix.Core.Services.ServiceType.Prelodge)
            {
                cDoc = "ATO Activity Statement PreLodge Response.v1";
                nDoc = "ATO Activity Statement PreLodge Response.v1";
                gridToUse = prelodgeGrid;
            }
            if (type == Dradatix.Core.Services.ServiceType.Lodge)
            {
                cDoc = "ATO Activity Statement Lodge Response.v1";
                nDoc = "ATO Activity Statement Lodge Response.v1";
                gridToUse = lodgeGrid;
            }
            // This keeps child 0, the caption TextBlock from the XAML, and clears every control
            // added by earlier runs.
            gridToUse.Children.RemoveRange(1,gridToUse.Children.Count - 1);
            // The whole response file is parsed for the header grids before any XBRL work starts.
            XDocument loaded = XDocument.Load(filename);
            parseSBDMHeader(loaded);

            DRADATIXSession.Init(cDoc);
            // The document is created even when the instance check below then returns early.
            DRADATIXDocument prefillDocument = DRADATIXDocumentFactory.GetInstance(nDoc);
            // The SBDM header grids are refreshed before this point, so messages still show even
            // when there is no instance to lay out.
            if (instanceFile == null)
                return;
            FileInfo instance = new FileInfo(instanceFile);
            // A response without an instance, or with an empty instance file, leaves only the
            // caption in the grid.
            if (!instance.Exists || instance.Length==0)
                return;
            try
            {
                prefillDocument.Consume(instance, true);
            }
            catch (DRADATIXException e)
            {
                Message.ShowInfo("An error occurred when loading " + instanceFile + " : " + e.Message + "\n" + e.InnerException.Message);
            }
            IDictionary<String, DRADATIXContext> contextsMap = prefillDocument.ContextsMap;

            IDictionary<String, IList<DRADATIXElement>> elements = prefillDocument.ElementsByContextId;
            // xround counts rows in the left column and yround in the right. For the first
            // context, xround moves from 0 to 1 for the caption at top 26, then to 2, so its first
            // field sits at 52 and its second at 78.
            int xround = 0;
            int yround = 0;

            SolidColorBrush blue = new SolidColorBrush(Colors.LightBlue);
            SolidColorBrush green = new SolidColorBrush(Colors.LightGreen);
            SolidColorBrush red = new SolidColorBrush(Colors.LightCoral);

            // The == comparisons below test references. They work because blue, green and red are
            // the same three brush objects for the whole loop.
            SolidColorBrush brushToUse = new SolidColorBrush();
            IEnumerator<String> keys = elements.Keys.GetEnumerator();
            // Contexts alternate between the two grid columns, even j on the left and odd j on the
            // right. Each column keeps its own row counter, and each row is 26 px tall, so row 3
            // sits at top margin 78.
            for (int j = 0; j < elements.Keys.Count; j++)
            {
                // The brush cycles through blue, green and red per context. The first pass starts
                // from a fresh brush that matches neither, so the first context is blue.
                if (brushToUse == blue)
                {
                    brushToUse = green;
                }
                else if (brushToUse == green)
                {
                    brushToUse = red;
                }
                else
                {
                    brushToUse = blue;
                }
                // ElementAt walks the key collection again on each pass. j therefore matches the
                // dictionary's key order.
                String key = elements.Keys.ElementAt(j);
                DRADATIXContext Current = contextsMap[key];
                if (j % 2 == 0)
                {
                    xround++;
                }
                else
                {
                    yround++;
                }
                TextBlock context = new TextBlock();
                // The caption text comes from convertCodeToText, so unknown context ids appear as
                // the raw id.
                context.Text = convertCodeToText(Current.Id);
                context.Background = brushToUse;
                if (j % 2 == 0)
                {
                    context.Margin = new Thickness(10, xround * 26, 0, 0);
                }
                else
                {
                    context.Margin = new Thickness(10, yround * 26, 0, 0);
                }
                context.HorizontalAlignment = HorizontalAlignment.Left;
                context.VerticalAlignment = VerticalAlignment.Top;
                context.FontSize = 12;
                context.FontWeight = FontWeights.Bold;

                gridToUse.Children.Add(context);
                // The column is 0 for contexts with an even j and 1 for contexts with an odd j.
                // Every control of a context goes into the same column.
                Grid.SetColumn(context, j % 2);

                if (j % 2 == 0)
                {
                    xround++;
                }
                else
                {
                    yround++;
                }

                IList<DRADATIXElement> elements1 = elements[key];
                for (int i = 0; i < elements1.Count; i++)
                {
                    DRADATIXElement el = elements1[i];

                    // The first label is used as the field name, so every element must have at
                    // least one label.
                    Label name = new Label();
                    name.Content = el.Labels[0];
                    name.Background = brushToUse;
                    name.Height = 25;
                    
                    if (j % 2 == 0)
                    {
                        name.Margin = new Thickness(10, xround * 26, 0, 0);
                    }
                    else
                    {
                        name.Margin = new Thickness(10, yround * 26, 0, 0);
                    }
                    name.Width = 350;
                    name.HorizontalAlignment = HorizontalAlignment.Left;
                    name.VerticalAlignment = VerticalAlignment.Top;

                    gridToUse.Children.Add(name);
                    Grid.SetColumn(name, j % 2);
                    // The other labels, from index 1 on, form a tooltip with one label per line.
                    // An element with a single label gets an empty tooltip.
                    String toolTipAct = "";
                    for (int t = 1; t < el.Labels.Count; t++)
                    {
                        toolTipAct += el.Labels[t] + "\n";
                    }
                    if (el.Name == "Income.SaleOfGoodsAndServices.TaxIncluded.Indicator")
                    {
                        // The indicator is shown as a true/false choice that always starts on
                        // "true", whatever value the response held. Prelodge and lodge copy the
                        // combo text into the element.
                        ComboBox cb = new ComboBox();
                        ToolTipService.SetShowDuration(cb, 10000);
                        cb.Items.Add("true");
                        cb.Items.Add("false");
                        cb.SelectedIndex = 0;
                        cb.Height = 25;
                        cb.Width = 250;
                        cb.HorizontalAlignment = HorizontalAlignment.Left;
                        cb.VerticalAlignment = VerticalAlignment.Top;
                        cb.Tag = el;
                        cb.ToolTip = toolTipAct;
                        for (int t = 1; t < el.Labels.Count; t++)
                        {
                            cb.ToolTip += el.Labels[t] + "\n";
                        }
                        if (j % 2 == 0)
                        {
                            cb.Margin = new Thickness(360, xround * 26, 0, 0);
                        }
                        else
                        {
                            cb.Margin = new Thickness(360, yround * 26, 0, 0);
                        }

                        gridToUse.Children.Add(cb);
                        Grid.SetColumn(cb, j % 2);
                    }
                    else if (el.Name == "GoodsAndServicesTax.SelectedReportingOption.Code")
                    {
                        // The reporting option always starts on "1", whatever value the response
                        // held.
                        ComboBox cb = new ComboBox();
                        ToolTipService.SetShowDuration(cb, 10000);
                        cb.Items.Add("1");
                        cb.Items.Add("2");
                        cb.SelectedIndex = 0;
                        cb.Width = 250;
                        cb.HorizontalAlignment = HorizontalAlignment.Left;
                        cb.VerticalAlignment = VerticalAlignment.Top;
                        cb.Tag = el;

                        for (int t = 1; t < el.Labels.Count; t++)
                        {
                            cb.ToolTip += el.Labels[t] + "\n";
                        }
                        if (j % 2 == 0)
                        {
                            cb.Margin = new Thickness(360, xround * 26, 0, 0);
                        }
                        else
                        {
                            cb.Margin = new Thickness(360, yround * 26, 0, 0);
                        }
                        // This assignment replaces the tooltip built in the loop above, so only
                        // toolTipAct is shown.
                        cb.ToolTip = toolTipAct;
                        gridToUse.Children.Add(cb);
                        Grid.SetColumn(cb, j % 2);
                    }
                    else if(el.Name== "IncomeTax.LiabilityVariationReason.Code")
                    {
                        // The first item has empty content, meaning no variation. The prelodge and
                        // lodge loops skip combos whose Text is empty, so choosing it leaves the
                        // element untouched.
                        ComboBox cb = new ComboBox();
                        ToolTipService.SetShowDuration(cb, 10000);
                        ComboBoxItem cbi = new ComboBoxItem();
                        cbi.Content = "";
                        cbi.ToolTip = "No Variation";
                        cb.Items.Add(cbi);
                        ComboBoxItem cbi21 = new ComboBoxItem();
                        cbi21.Content = "21";
                        cbi21.ToolTip = "Change in investments";
                        cb.Items.Add(cbi21);
                        ComboBoxItem cbi22 = new ComboBoxItem();
                        cbi22.Content = "22";
                        cbi22.ToolTip = "Current business structure not continuing";
                        cb.Items.Add(cbi22);
                        ComboBoxItem cbi23 = new ComboBoxItem();
                        cbi23.Content = "23";
                        cbi23.ToolTip = "Significant change in trading conditions";
                        cb.Items.Add(cbi23);
                        ComboBoxItem cbi24 = new ComboBoxItem();
                        cbi24.Content = "24";
                        cbi24.ToolTip = "Internal business restructure";
                        cb.Items.Add(cbi24);
                        ComboBoxItem cbi25 = new ComboBoxItem();
                        cbi25.Content = "25";
                        cbi25.ToolTip = "Change in legislation or product mix";
                        cb.Items.Add(cbi25);
                        ComboBoxItem cbi26 = new ComboBoxItem();
                        cbi26.Content = "26";
                        cbi26.ToolTip = "Financial market changes";
                        cb.Items.Add(cbi26);
                        ComboBoxItem cbi27 = new ComboBoxItem();
                        cbi27.Content = "27";
                        cbi27.ToolTip = "Use of income tax losses";
                        cb.Items.Add(cbi27);
                        cb.SelectedIndex = 0;
                        cb.Width = 250;
                        cb.HorizontalAlignment = HorizontalAlignment.Left;
                        cb.VerticalAlignment = VerticalAlignment.Top;
                        cb.Tag = el;
                        cb.ToolTip = toolTipAct;
                        if (j % 2 == 0)
                        {
                            cb.Margin = new Thickness(360, xround * 26, 0, 0);
                        }
                        else
                        {
                            cb.Margin = new Thickness(360, yround * 26, 0, 0);
                        }
                        gridToUse.Children.Add(cb);
                        Grid.SetColumn(cb, j % 2);
                    }
                    else
                    {
                        // By default a field is a read-only grey box with the response value. The
                        // prelodge and lodge loops skip read-only boxes, so only the editable
                        // boxes below are ever sent back.
                        TextBox t = new TextBox();
                        ToolTipService.SetShowDuration(t, 10000);
                        t.Text = el.Value;
                        t.Width = 250;
                        t.Height = 25;
                        // Every generated box gets the same Name. The boxes are found later by
                        // scanning grid children and reading their Tags, never by name.
                        t.Name = "txtbox";
                        t.HorizontalAlignment = HorizontalAlignment.Left;
                        t.VerticalAlignment = VerticalAlignment.Top;
                        t.Tag = el;
                        
                        t.ToolTip = toolTipAct;
                        if (j % 2 == 0)
                        {
                            t.Margin = new Thickness(360, xround * 26, 0, 0);
                        }
                        else
                        {
                            t.Margin = new Thickness(360, yround * 26, 0, 0);
                        }
                        t.IsReadOnly = true;
                        t.Background = new SolidColorBrush(Colors.LightGray);

                        // Attribute 0 is read as "editable numeric" and attribute 1 is tested for
                        // "false" further down. Both reads index the attribute list directly, so
                        // an element with fewer attributes throws.
                        if (el.UserDefinedAttributes[0].Value.ToLower() == "true")
                        {
                            // The attached property from TextBoxService restricts typing to digits
                            // in editable fields.
                            t.SetValue(TextBoxService.IsNumericOnlyProperty, true);
                            String val = "";
                            // For withholding amounts, the sibling's first child value is added to
                            // the conversion key and to the label. For example, a "W2" value turns
                            // the key into "IncomeTax.PayAsYouGoWithholding.TaxWithheld.AmountW2".
                            if (el.Name == "IncomeTax.PayAsYouGoWithholding.TaxWithheld.Amount" && el.ParentTuple != null)
                            {
                                if (el.ParentTuple.ChildElements != null)
                                {
                                    name.Content = el.ParentTuple.ChildElements[0].Value + " " + el.Labels[0];
                                    val = el.ParentTuple.ChildElements[0].Value;
                                }
                            }
                            // Ledger balances are pulled in only on the prefill tab. Prelodge and
                            // lodge show the service's values as returned.
                            if (type == Dradatix.Core.Services.ServiceType.Prefill)
                            {
                                // On the prefill tab the response value is replaced by the
                                // whole-number ledger figure. For example, a mapped "GST G1"
                                // balance of 5000.4 shows as 5000.
                                t.Text = getValueForBASfield(el, val).ToString();
                            }
                            t.IsReadOnly = false;
                            // The handler is attached after Text is set, so the initial fill does
                            // not trigger the withholding total recalculation.
                            t.TextChanged += new TextChangedEventHandler(txt_TextChanged);
                            t.Background = new SolidColorBrush(Colors.AntiqueWhite);
                            // A completion field does not get the report button, because it has no
                            // ledger mapping.
                            if (!el.Name.StartsWith("Report.Completion"))
                            {
                                Button b = new Button();
                                b.Content = "...";
                                b.ToolTip = "Click here to launch account transaction report for accounts associated with this BAS field\n"+
                                    "Select the required BAS field for each account under the Manage->Accounts \n";
                                // The tag holds the conversion key, the same name + val string
                                // used by getValueForBASfield. This lets the mini report find the
                                // mapped BAS field.
                                b.Tag = el.Name + val;
                                b.HorizontalAlignment = HorizontalAlignment.Left;
                                b.VerticalAlignment = VerticalAlignment.Top;
                                b.Click += new RoutedEventHandler(buttonMiniReportClick);
                                // The button sits just right of the box, at left 360 + 250 = 610,
                                // on the same row.
                                b.Margin = new Thickness(t.Margin.Left + t.Width, t.Margin.Top, t.Margin.Right, t.Margin.Bottom);
                                b.Height = 25;
                                gridToUse.Children.Add(b);
                                Grid.SetColumn(b, j % 2);
                            }                          
                        }
                        // The box is added after its button, so a grid's children run label,
                        // optional button, then box. Scans elsewhere pick controls out by type, so
                        // this order does not matter to them.
                        gridToUse.Children.Add(t);
                        Grid.SetColumn(t, j % 2);

                        // An element whose second attribute is "false" is painted dark grey. This
                        // happens after the editable colour is set, so it overrides the
                        // AntiqueWhite.
                        if (el.UserDefinedAttributes[1].Value.ToLower() == "false")
                        {
                            t.Background = new SolidColorBrush(Colors.DarkGray);
                        }
                    }
                    // Every field takes one 26 px row in its column, whatever control was chosen
                    // for it.
                    if (j % 2 == 0)
                    {
                        xround++;
                    }
                    else
                    {
                        yround++;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the prefill value of a field as a whole number from the ledger, using the
        /// statement's period.
        /// </summary>
        private int getValueForBASfield(DRADATIXElement field,String val)
        {
            // The period comes from the Tags that showContext sets. Without a selected statement,
            // Tag is null and GetType throws.
            if (textBoxStartDate.Tag.GetType() != typeof(DateTime) || textBoxEndDate.Tag.GetType() != typeof(DateTime))
            {
                return 0;
            }
            // Report.Completion fields are given 1 rather than a ledger figure.
            if (field.Name.StartsWith("Report.Completion"))
            {
                return 1;
            }
            // Keys are the element name plus the withholding suffix. Fields without a mapping are
            // prefilled as 0.
            if (!convertSBRtoBAS.ContainsKey(field.Name + val))
            {
                return 0;
            }
            // The mapped BAS field code names the ledger accounts whose balance over the period is
            // summed by GLedger.
            String acode = convertSBRtoBAS[field.Name + val];
            float value=GLedger.getBASAccountsBalanceForPeriod(acode, (DateTime)textBoxStartDate.Tag, (DateTime)textBoxEndDate.Tag);
            // The balance is a float rounded to a whole number. For example, 1234.5 becomes 1234,
            // because Convert.ToInt32 rounds halves to the even number.
            return Convert.ToInt32(value);
        }
        /// <summary>
        /// Opens the transaction report for the "..." button of a field. If the button's key maps
        /// to a BAS field code, the report shows the accounts linked to that code for the statement
        /// period. Otherwise it shows a general mini-report dialog for the same period.
        /// </summary>
        private void buttonMiniReportClick(object sender,RoutedEventArgs r)
        {
            if (sender.GetType() != typeof(Button))
                return;
            // The Tag is the string key that parseFormResult stored, for example
            // "IncomeTax.PayAsYouGoWithholding.TaxWithheld.AmountW2".
            String tag=(String)((Button)sender).Tag;
            if (convertSBRtoBAS.ContainsKey(tag))
            {
                String val = convertSBRtoBAS[tag];
                // The report is modal and covers only the accounts that GLedger links to this BAS
                // field, between the two period Tags.
                new ReportSimpleSQLX(false) { repKey = "repAccountTrnasactions", useDateRange = true, dateRangeReport = { dateFrom = (DateTime)textBoxStartDate.Tag, dateTo = (DateTime)textBoxEndDate.Tag }, accountId = GLedger.getAccountsForBASField(val), Title = "Account Transactions Report" }.ShowDialog();
            }
            else
            {
                WinMiniReport repAccountTrnasactionsDialogue = new WinMiniReport();
                // The unmapped case still reads the period from the statement labels. Without a
                // selected statement, the DateTime unboxing throws.
                repAccountTrnasactionsDialogue.dateRangeReport.dateFrom = (DateTime)textBoxStartDate.Tag;
                repAccountTrnasactionsDialogue.dateRangeReport.dateTo = (DateTime)textBoxEndDate.Tag;
                if (repAccountTrnasactionsDialogue.ShowDialog() == true)
                {
                    // The button's Tag is always a String from parseFormResult, so this check
                    // returns before writing the result to any box.
                    if (sender.GetType() != typeof(Button) || ((Button)sender).Tag.GetType() != typeof(TextBox))
                        return;
                    TextBox t = (TextBox)((Button)sender).Tag;
                    t.Text = repAccountTrnasactionsDialogue.result;
                }
            }
        }
        /// <summary>
        /// Recalculates the PAYG withholding total on a tab whenever one of its withholding boxes
        /// changes. Only editable numeric boxes have this handler attached.
        /// </summary>
        private void txt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender.GetType() != typeof(TextBox))
                return;
            TextBox t = (TextBox)sender;
            // The parent is the tab's grid. All text boxes in that grid are scanned, so every
            // TextBox child must carry an DRADATIXElement in Tag, or the cast below throws.
            Grid g = (Grid)t.Parent;
            if (g == null)
                return;
            DRADATIXElement t1 = (DRADATIXElement)t.Tag;
            DRADATIXElement t2 =null;
            TextBox t3 = null;
            int x = 0;
            // Only boxes inside the withholding tuple start a recalculation. Other edits leave the
            // total unchanged.
            if (t1.ParentTuple!=null && t1.ParentTuple.Name == "ITPAYGWithholdingDetails")
            {
                // The scan covers every box on the same tab. It finds the total box by element
                // name and sums every TaxWithheld box. For example, 100, "abc" and 250 give 350.
                for (int i = 0; i < g.Children.Count; i++)
                {
                    if (g.Children[i].GetType() == typeof(TextBox))
                    {
                        DRADATIXElement t5 = (DRADATIXElement)((TextBox)g.Children[i]).Tag;
                        if (t5.Name == "IncomeTax.PayAsYouGoWithholding.Total.Amount")
                        {
                            t2 = t5;
                            t3 = (TextBox)g.Children[i];
                        }
                        if (t5.Name == "IncomeTax.PayAsYouGoWithholding.TaxWithheld.Amount")
                        {
                            try
                            {
                                if (((TextBox)g.Children[i]).Text.Length>0)
                                {
                                    // Boxes that are empty or not numeric add nothing. A failed
                                    // parse is swallowed, so the total only counts boxes that
                                    // parse.
                                    x += Convert.ToInt32(((TextBox)g.Children[i]).Text);
                                }
                            }catch{}
                        }
                    }
                }
                // Without a total box on the tab, the sum is worked out but written nowhere.
                if (t2 != null)
                {
                    if (t2.IsNil)
                    {
                        t2.IsNil = false;
                    }
                    t2.Decimals = "0";
                    // The withholding total is rewritten both in the DRADATIX element and in its box
                    // each time any withholding box changes. Decimals "0" marks it as a
                    // whole-number figure.
                    t2.NumericValue = x;
                    t3.Text = x.ToString();
                    // The total box is made editable, so the prelodge and lodge loops, which skip
                    // read-only boxes, send the new total.
                    t3.IsReadOnly = false;
                }
            }
        }

        private void comboBoxCredentials_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared combo reports index -1. Returning early avoids indexing credentials with
            // -1.
            if (comboBoxCredentials.SelectedIndex < 0)
                return;
            try
            {
                // textBoxABN is the ABN that the list request is built with. The user can change
                // it before listing.
                textBoxABN.Text = credentials[comboBoxCredentials.SelectedIndex].OrganisationAbn;
            }catch  (Exception x)
            {
                // An index past the end of credentials is caught here and shown as a message.
                Message.Show("Error in selection, please consider contacting Nominal support at support@accounting-support.example",x.Message);
            }
        }

        /// <summary>
        /// Sends the list request for the ABN and period on screen, saves the response, and shows
        /// the statements it returns.
        /// </summary>
        private void buttonSubmitList_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (clientCertificate == null)
                {
                    Message.ShowInfo("Client Certificate is empty, please load your AUSkey and validate password first");
                    return;
                }
                StreamWriter file = new System.IO.StreamWriter(listreq);
                // SelectedDate.Value throws if a date picker was cleared. The catch below then
                // reports it.
                file.Write(StaticXbrls.getListRequest(textBoxABN.Text,datePickerStart.SelectedDate.Value,datePickerEnd.SelectedDate.Value));
                file.Close();

                // The whole request is the one written to listreq just above. If the call fails,
                // the empty response has no header, and processing stops before anything is
                // parsed.
                StandardBusinessDocumentMessageType list = submitSBRrequest(Dradatix.Core.Services.ServiceType.List, "as.0001.list.request.02.00", clientCertificate,listreq);
                if (list.StandardBusinessDocumentHeader == null)
                    return;

                // write the response xml to the temp folder
                file = new System.IO.StreamWriter(listres);
                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(list.GetType());
                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                writer.Serialize(file, list,ns);
                file.Close();

                // Only the first business document instance is saved for XBRL parsing.
                if (list.StandardBusinessDocumentBody != null)
                {
                    file = new System.IO.StreamWriter(listresins);
                    // ElementAt(0) throws if the body holds no instances, and the catch below then
                    // shows the error.
                    writer = new System.Xml.Serialization.XmlSerializer(list.StandardBusinessDocumentBody.BusinessDocumentInstances.ElementAt(0).BusinessDocumentInstanceText.GetType());
                    ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                    ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                    writer.Serialize(file, list.StandardBusinessDocumentBody.BusinessDocumentInstances.ElementAt(0).BusinessDocumentInstanceText,ns);
                    file.Close();
                }
                parseServiceResult(listres, listresins);
            }
            catch (Exception x)
            {
                Message.Show("Error while trying to list BAS form\n", x.Message);
            }
        }

        /// <summary>
        /// Shows the chosen statement in the labels that prefill, prelodge and lodge read their
        /// ABN, period and identifier from.
        /// </summary>
        private void comboBoxContext_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (comboBoxContext.SelectedItem == null)
                    return;
                showContext(comboBoxContext.SelectedIndex);
            }catch (Exception x)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at support@accounting-support.example", x.Message);
            }
        }
        /// <summary>
        /// Used by prefill, prelodge and lodge. It checks, in order, the certificate and then the
        /// ABN, start, end and identifier labels that showContext fills, and reports the first one
        /// that is missing.
        /// </summary>
        private bool valiteBASfield()
        {
            if (clientCertificate == null)
            {
                Message.ShowInfo("Client Certificate is empty, please load your AUSkey and validate password first");
                return false;
            }
            // These checks rely on the empty Content of the XAML labels until a statement is
            // shown.
            if (textBoxAbnC.Content.ToString() == "")
            {
                Message.ShowInfo("ABN not selected from Activity Statment list, return to step one and choose a valid statement");
                return false;
            }
            if (textBoxStartDate.Content.ToString() == "")
            {
                Message.ShowInfo("Start Date not selected from Activity Statment list, return to step one and choose a valid statement");
                return false;
            }
            if (textBoxEndDate.Content.ToString() == "")
            {
                Message.ShowInfo("End Date not selected from Activity Statment list, return to step one and choose a valid statement");
                return false;
            }
            if (textBoxGID.Content.ToString() == "")
            {
                Message.ShowInfo("Statement Id not selected from Activity Statment list, return to step one and choose a valid statement");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Asks the service for the prefilled form of the selected statement, then lays the
        /// response out on the prefill tab with ledger figures in the editable boxes.
        /// </summary>
        private void buttonPrefill_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!valiteBASfield())
                    return;
                // The dates are parsed back from the displayed short-date text in the current
                // culture, rather than taken from the Tags.
                DateTime start = Convert.ToDateTime(textBoxStartDate.Content.ToString());
                DateTime end = Convert.ToDateTime(textBoxEndDate.Content.ToString());
                StreamWriter file = new System.IO.StreamWriter(prefillreq);

                // The request is built from the statement's ABN, period and government identifier,
                // all read from the labels of the chosen statement.
                file.Write(StaticXbrls.getPrefillRequest(textBoxAbnC.Content.ToString(), start, end, textBoxGID.Content.ToString()));
                file.Close();

                StandardBusinessDocumentMessageType prefill = submitSBRrequest(Dradatix.Core.Services.ServiceType.Prefill, "as.0001.prefill.request.02.00", clientCertificate,prefillreq);
                if (prefill.StandardBusinessDocumentHeader == null)
                    return;
                // write the response xml to the temp folder
                file = new System.IO.StreamWriter(prefillres);
                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(prefill.GetType());
                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                writer.Serialize(file, prefill,ns);
                file.Close();


                // Unlike the other steps, the body is not checked for null here. A response with
                // no body throws and ends in the catch below.
                file = new System.IO.StreamWriter(prefillresins);
                writer = new System.Xml.Serialization.XmlSerializer(prefill.StandardBusinessDocumentBody.BusinessDocumentInstances.ElementAt(0).BusinessDocumentInstanceText.GetType());
                ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                writer.Serialize(file, prefill.StandardBusinessDocumentBody.BusinessDocumentInstances.ElementAt(0).BusinessDocumentInstanceText,ns);
                file.Close();

                // The type given here makes parseFormResult pull ledger balances into the editable
                // boxes.
                parseFormResult(prefillres, Dradatix.Core.Services.ServiceType.Prefill, prefillresins);
            }
            catch (Exception x)
            {
                Message.Show("Error while trying to pre fill BAS form\n", x.Message);
            }
        }

        /// <summary>
        /// Builds a prelodge request from the last saved prefill response and the values entered on
        /// the prefill tab, validates it, sends it, and shows the response on the prelodge tab. The
        /// document is rebuilt from the saved prefill file, not from the element objects held in
        /// the grid Tags.
        /// </summary>
        private void buttonPrelodge_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!valiteBASfield())
                    return;

                String cDoc2 = "ATO Activity Statement PreFill Response.v1";
                String nDoc2 = "ATO Activity Statement PreFill Response.v1";
                String cDoc = "ATO Activity Statement PreLodge Request.v1";
                String nDoc = "ATO Activity Statement PreLodge Request.v1";
                // Both taxonomies are initialised before the prefill response is copied into the
                // prelodge request document.
                DRADATIXSession.Init(cDoc2);
                DRADATIXSession.Init(cDoc);
                DRADATIXDocument doc = DRADATIXDocumentFactory.GetInstance(nDoc2);

                // prefillresins is the file written by the last successful prefill. After a
                // startup with no prefill it is missing, and loading it fails.
                FileInfo input = new FileInfo(prefillresins);
                try
                {
                    doc.Consume(input, true);
                }
                catch (DRADATIXException a)
                {
                    Message.Show(a.Message, a.InnerException.Message);
                    return;
                }

                // The copy is a request-type document. Fields are matched to the prefill boxes by
                // their Base keys, because the Tags belong to the document parsed when the grid
                // was built.
                DRADATIXDocument doc2 = doc.CopyToNewDocument(nDoc);

                // Read-only boxes and empty boxes leave the copied element as it came from the
                // prefill response.
                for (int i = 0; i < prefillGrid.Children.Count; i++)
                {
                    if (prefillGrid.Children[i].GetType() == typeof(TextBox))
                    {
                        TextBox t = (TextBox)prefillGrid.Children[i];
                        DRADATIXElement t1 = (DRADATIXElement)t.Tag;
                        if (t1.ParentTuple!=null && t1.ParentTuple.Name == "ITPAYGWithholdingDetails")
                        {
                            if (!doc2.ElementsMap.ContainsKey(t1.BaseTupleNamesString))
                            {
                                throw new Exception("Couldn't find payg parent tuple in output document");
                            }
                            // The whole PAYG tuple is looked up by its base tuple name. The
                            // missing case throws above, which stops prelodge through the outer
                            // catch.
                            DRADATIXElement paygTuple = doc2.ElementsMap[t1.BaseTupleNamesString];
                            // Each PAYG withholding box fills the occurrence its own tuple had
                            // in the response it was shown from, so an empty box shifts nothing.
                            DRADATIXElement paygTuple2 = paygTuple.Occurrences[t1.ParentTuple.OccurrenceIndex];
                            DRADATIXElement paygTupleChild = paygTuple2.ChildElementsMap[t1.QualifiedName];
                            if (!t.IsReadOnly && t.Text.Length > 0)
                            {
                                paygTupleChild.IsNil = false;
                                paygTupleChild.Precision = "INF";
                                // Convert.ToDecimal parses with the current culture. A value it
                                // cannot parse throws and stops the whole prelodge with an error
                                // message.
                                Decimal val = Convert.ToDecimal(t.Text);
                                paygTupleChild.NumericValue = val;
                            }
                        }
                        else
                        {
                            // Fields are matched by BaseUniqueID. Boxes with no counterpart in the
                            // request are skipped without notice.
                            if (doc2.ElementsMap.ContainsKey(t1.BaseUniqueID))
                            {
                                DRADATIXElement element = doc2.ElementsMap[t1.BaseUniqueID];
                                if (!t.IsReadOnly && t.Text.Length > 0)
                                {
                                    // Monetary, numeric and fraction items take a decimal value.
                                    // Any other item takes the box text as it is.
                                    if (element.IsMonetaryType || element.IsNumericType || element.IsFractionNumericType)
                                    {
                                        element.IsNil = false;
                                        if (element.IsNumericType)
                                        {
                                            // Numeric, non-monetary items are set to 0 decimals.
                                            // Monetary and fraction items keep their existing
                                            // settings.
                                            element.Decimals = "0";
                                        }
                                        Decimal val = Convert.ToDecimal(t.Text);
                                        element.NumericValue = val;
                                    }
                                    else
                                    {
                                        if (element.IsNil)
                                        {
                                            element.IsNil = false;
                                        }
                                        element.Value = t.Text;
                                    }
                                }
                            }
                        }
                    }
                    else if (prefillGrid.Children[i].GetType() == typeof(ComboBox))
                    {
                        // All three kinds of generated combo are handled alike. A non-empty Text
                        // is written as the element value.
                        ComboBox t = (ComboBox)prefillGrid.Children[i];
                        DRADATIXElement t1 = (DRADATIXElement)t.Tag;
                        if (doc2.ElementsMap.ContainsKey(t1.BaseUniqueID))
                        {
                            DRADATIXElement element = doc2.ElementsMap[t1.BaseUniqueID];
                            if (t.Text != "")
                            {
                                element.IsNil = false;
                                element.Value = t.Text;
                            }
                        }
                    }
                }

                // This throws KeyNotFoundException when the prefill response has no RP01 context.
                DRADATIXContext RP01 = doc2.ContextsMap["RP01"];
                // The report name and the sequence number are attached to the RP01 context.
                DRADATIXElement rp01NameElement = doc2.ChildElementsMap[NS_PYIN_02_00 + "Report.Name.Text"];
                rp01NameElement.Value = "Activity Statement";
                rp01NameElement.Context = RP01;


                DRADATIXElement rp01SeqNum = doc2.ChildElementsMap[NS_PYIN_02_00 + "Report.Statement.PeriodSequence.Number"];
                // The sequence number comes from the statement chosen in the list step.
                rp01SeqNum.Value = textBoxSeqNum.Content.ToString();
                rp01SeqNum.Context = rp01NameElement.Context;

                // Validation runs on the in-memory document before anything is written. Every
                // error is shown in turn, in its own message box.
                IList<DRADATIXValidationError> errors = doc2.Validate();
                FileInfo output;
                if (errors.Count == 0)
                {
                    output = new FileInfo(prelodgereq);
                    doc2.Produce(output, false);
                }
                else
                {
                    for (int i = 0; i < errors.Count; i++)
                    {
                        Message.ShowInfo("Code: " + errors[i].ErrorCode + "\nDescription : " + errors[i].DetailedDescription);
                    }
                    // Nothing is sent: prelodgereq is produced only from a valid document.
                    return;
                }
                StreamReader read = new StreamReader(prelodgereq);
                String text = read.ReadToEnd();
                String startRemove ="<xbrli:context id=\"GA01\">";
                String endRemove = "</xbrli:context>";
                // The GA01 context is cut out of the produced XML as plain text. This depends on
                // the exact serialised spelling of the start tag and on the next closing context
                // tag belonging to that same context.
                int indexBegin = text.IndexOf(startRemove);
                // This search runs before the -1 check below. When GA01 is absent, indexBegin is
                // -1, and the search starts at startRemove.Length - 1.
                int indexEnd = text.IndexOf(endRemove,indexBegin+startRemove.Length);
                if (indexBegin != -1)
                {
                    // The removal runs from the GA01 start tag through the end of the next closing
                    // tag. For example, a start at 500 and a close at 900 remove 900 - 500 + 16 =
                    // 416 characters, the closing tag being 16 characters long.
                    text = text.Remove(indexBegin, indexEnd - indexBegin + endRemove.Length);
                }
                String startRemove1 = "<xbrli:context id=\"RP02\">";
                indexBegin = text.IndexOf(startRemove1);
                if (indexBegin != -1)
                {
                    indexEnd = text.IndexOf(endRemove, indexBegin + startRemove1.Length);
                    text = text.Remove(indexBegin, indexEnd - indexBegin + endRemove.Length);
                    // After the RP02 context is removed, every remaining "RP02" text is renamed to
                    // RP01. This includes contextRef attributes, so facts from RP02 end up under
                    // RP01. Any other text containing "RP02" changes too.
                    text = text.Replace("RP02", "RP01");
                }
                // The reader is closed before the same path is opened for writing, so the file is
                // not held open twice.
                read.Close();
                StreamWriter write = new StreamWriter(prelodgereq);
                write.Write(text);
                write.Close();

                String requestFile = prelodgereq;
                // When the box is ticked, the user can send any file in place of the generated
                // one. Cancelling the dialog stops before anything is sent.
                if (checkBox1.IsChecked.Value)
                {
                    Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                    Nullable<bool> result = dlg.ShowDialog();
                    if (result == false)
                        return;
                    // The chosen file is sent this run only; later runs write the temp file again.
                    requestFile = dlg.FileName;
                }


                // The message type selects the prelodge service and also forms the validation URI
                // inside the request.
                StandardBusinessDocumentMessageType prelodge = submitSBRrequest(Dradatix.Core.Services.ServiceType.Prelodge, "as.0001.prelodge.request.02.00", clientCertificate,requestFile);
                if (prelodge.StandardBusinessDocumentHeader == null)
                    return;
                // write the response xml to the temp folder
                StreamWriter file = new System.IO.StreamWriter(prelodgeres);
                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(prelodge.GetType());
                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                writer.Serialize(file, prelodge,ns);
                file.Close();
                if (prelodge.StandardBusinessDocumentBody != null)
                {
                    file = new System.IO.StreamWriter(prelodgeresins);
                    writer = new System.Xml.Serialization.XmlSerializer(prelodge.StandardBusinessDocumentBody.BusinessDocumentInstances.ElementAt(0).BusinessDocumentInstanceText.GetType());
                    ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                    ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                    writer.Serialize(file, prelodge.StandardBusinessDocumentBody.BusinessDocumentInstances.ElementAt(0).BusinessDocumentInstanceText,ns);
                    file.Close();
                }

                // The prelodge tab is rebuilt from this response. The lodge step reads its boxes,
                // together with prelodgeresins, to build the lodge request.
                parseFormResult(prelodgeres, Dradatix.Core.Services.ServiceType.Prelodge, prelodgeresins);
            }
            catch (Exception x)
            {
                Message.Show("Error while trying to pre lodge BAS form\n", x.Message);
            }
        }

        /// <summary>
        /// Builds the lodge request from the last prelodge response and the prelodge tab. It adds
        /// the declaration, validates, sends, and shows the response. When every message row
        /// reports OK, it records the period as locked.
        /// </summary>
        private void buttonLodge_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!valiteBASfield())
                    return;
                // In demo mode the method stops before any document is built or sent.
                if (((MainWindow)Application.Current.MainWindow).isDemo)
                {
                    Message.ShowInfo("Lodgement of DRADATIX forms is only available in the full version of Nominal Accounting\nPlease visit our website at http://www.accounting-software.example to purchase your license");
                    return;
                }

                String cDoc2 = "ATO Activity Statement PreLodge Response.v1";
                String nDoc2 = "ATO Activity Statement PreLodge Response.v1";
                String cDoc = "ATO Activity Statement Lodge Request.v1";
                String nDoc = "ATO Activity Statement Lodge Request.v1";
                DRADATIXSession.Init(cDoc2);
                DRADATIXSession.Init(cDoc);
                DRADATIXDocument doc = DRADATIXDocumentFactory.GetInstance(nDoc2);

                FileInfo input = new FileInfo(prelodgeresins);
                try
                {
                    doc.Consume(input, true);
                }
                catch (DRADATIXException a)
                {
                    Message.Show(a.Message, a.InnerException.Message);
                    return;
                }

                DRADATIXDocument doc2 = doc.CopyToNewDocument(nDoc);

                // The pure unit is given to non-monetary numeric facts below. Monetary facts keep
                // their own unit.
                DRADATIXSimpleUnit x = doc2.CreateSimpleUnit("pure", DRADATIXUnit_StandardMeasure.XBRLI_PURE);
                for (int i = 0; i < prelodgeGrid.Children.Count; i++)
                {
                    if (prelodgeGrid.Children[i].GetType() == typeof(TextBox))
                    {
                        TextBox t = (TextBox)prelodgeGrid.Children[i];
                        // Read-only and empty boxes are skipped before their Tag is read, so only
                        // editable entries reach the document.
                        if (t.IsReadOnly || t.Text.Length == 0)
                        {
                            continue;
                        }
                        DRADATIXElement t1 = (DRADATIXElement)t.Tag;
                        if (t1.ParentTuple != null && t1.ParentTuple.Name == "ITPAYGWithholdingDetails")
                        {
                            if (!doc2.ElementsMap.ContainsKey(t1.BaseTupleNamesString))
                            {
                                throw new Exception("Couldn't find payg parent tuple in output document");
                            }
                            DRADATIXElement paygTuple = doc2.ElementsMap[t1.BaseTupleNamesString];
                            // As in prelodge, the box fills the occurrence its own tuple had in
                            // the prelodge response.
                            DRADATIXElement paygTuple2 = paygTuple.Occurrences[t1.ParentTuple.OccurrenceIndex];
                            DRADATIXElement paygTupleChild = paygTuple2.ChildElementsMap[t1.QualifiedName];
                            // A PAYG withholding box is always written, even over a value the
                            // service returned. Other fields only fill elements that are still
                            // nil.
                            paygTupleChild.IsNil = false;
                            // A value that does not parse throws a FormatException that the inner
                            // catch does not handle, so the whole lodge stops with the outer error
                            // message.
                            Decimal val = Convert.ToDecimal(t.Text);
                            paygTupleChild.NumericValue = val;
                        }
                        else
                        {
                            if (doc2.ElementsMap.ContainsKey(t1.BaseUniqueID))
                            {
                                DRADATIXElement element = doc2.ElementsMap[t1.BaseUniqueID];
                                // Only elements that are still nil in the copied prelodge response
                                // are overwritten. A value the service already returned is kept,
                                // even if the user edited the box.
                                if (element.IsNil && t.Text.Length>0)
                                {
                                    // A DRADATIXException for one field is shown and the loop goes
                                    // on with the next. IsNil has already been cleared for that
                                    // element by then.
                                    try
                                    {
                                        element.IsNil = false;
                                        if (element.IsMonetaryType || element.IsNumericType || element.IsFractionNumericType)
                                        {

                                            Decimal val = Convert.ToDecimal(t.Text);
                                            element.NumericValue = val;
                                            if (!element.IsFractionNumericType)
                                            {
                                                // Non-fraction numbers are marked with precision
                                                // INF, which declares the entered value exact.
                                                element.Precision = "INF";
                                            }
                                            if (!element.IsMonetaryType)
                                            {
                                                element.Unit = x;
                                            }
                                        }
                                        else
                                        {
                                            element.Value = t.Text;
                                        }
                                    }
                                    catch (DRADATIXException h)
                                    {
                                        Message.Show("Error in field: " + t1.Name + " value: " + t.Text + "\n", h.Message);
                                    }
                                }
                            }
                            else
                            {
                                // Fields present in prelodge but missing from the lodge request
                                // are only logged to the console.
                                Console.WriteLine("Field in prelodge and not in lodge:" + t1.QualifiedName);
                            }
                        }
                    }
                    else if (prelodgeGrid.Children[i].GetType() == typeof(ComboBox))
                    {
                        ComboBox t = (ComboBox)prelodgeGrid.Children[i];
                        DRADATIXElement t1 = (DRADATIXElement)t.Tag;
                        if (doc2.ElementsMap.ContainsKey(t1.BaseUniqueID))
                        {
                            DRADATIXElement element = doc2.ElementsMap[t1.BaseUniqueID];
                            if (t.Text != "")
                            {
                                element.IsNil = false;
                                element.Value = t.Text;
                            }
                        }
                    }
                }

                DRADATIXContext RP01 = doc2.ContextsMap["RP01"];
                // This key is the same qualified name that prelodge builds from NS_PYIN_02_00 and
                // "Report.Name.Text".
                DRADATIXElement rp01NameElement = doc2.ChildElementsMap["{http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data}Report.Name.Text"];
                rp01NameElement.Value = "Activity Statement";
                rp01NameElement.Context = RP01;

                // The declaration: fixed statement type and acceptance, signed today by the holder
                // of the chosen credential.
                DRADATIXElement dec = doc2.ChildElementsMap[DECLARATION];
                DRADATIXElement t2 = dec.ChildElementsMap[DECLARATION_STATEMENTTYPE_CODE];
                t2.Context = RP01;
                t2.Value = "TrueAndCorrect";
                DRADATIXElement t3 = dec.ChildElementsMap[DECLARATION_STATEMENTACCEPTED_INDICATOR];
                t3.Context = RP01;
                t3.Value = "true";
                DRADATIXElement t4 = dec.ChildElementsMap[DECLARATION_SIGNATURE_DATE];
                t4.Context = RP01;
                t4.Value = DateTime.Today.ToString("yyyy-MM-dd");
                DRADATIXElement t5 = dec.ChildElementsMap[DECLARATION_SIGNATORYIDENTIFIER_TEXT];
                t5.Context = RP01;
                // A user credential gives the signatory's given names and family name joined by a
                // space. Any other credential type gives the organisation's legal name.
                AldetixUserCredential holder = credentials[comboBoxCredentials.SelectedIndex] as AldetixUserCredential;
                t5.Value = holder != null ? holder.GivenNames + " " + holder.FamilyName : credentials[comboBoxCredentials.SelectedIndex].OrganisationLegalName;


                // As in prelodge, a document with validation errors is never produced or sent.
                // Each error is shown in turn.
                IList<DRADATIXValidationError> errors = doc2.Validate();
                FileInfo output;
                if (errors.Count == 0)
                {
                    output = new FileInfo(lodgereq);
                    doc2.Produce(output, false);
                }
                else
                {
                    for (int i = 0; i < errors.Count; i++)
                    {
                        Message.ShowInfo("Code: " + errors[i].ErrorCode + "\nDescription: " + errors[i].DetailedDescription);
                    }
                    return;
                }
                // The same text edits as in prelodge are applied: the GA01 context is removed, and
                // the RP02 context is removed with RP02 renamed to RP01.
                StreamReader read = new StreamReader(lodgereq);
                String text = read.ReadToEnd();
                String startRemove ="<xbrli:context id=\"GA01\">";
                String endRemove = "</xbrli:context>";
                int indexBegin = text.IndexOf(startRemove);
                int indexEnd = text.IndexOf(endRemove, indexBegin + startRemove.Length);
                if (indexBegin != -1)
                {
                    text = text.Remove(indexBegin, indexEnd - indexBegin + endRemove.Length);
                }
                String startRemove1 = "<xbrli:context id=\"RP02\">";
                indexBegin = text.IndexOf(startRemove1);
                if (indexBegin != -1)
                {
                    indexEnd = text.IndexOf(endRemove, indexBegin + startRemove1.Length);
                    text = text.Remove(indexBegin, indexEnd - indexBegin + endRemove.Length);
                    text = text.Replace("RP02", "RP01");
                }
                read.Close();
                StreamWriter write = new StreamWriter(lodgereq);
                write.Write(text);
                write.Close();

                // The lodge request is always read from the temp lodgereq path. The manual file
                // choice applies to prelodge only.
                StandardBusinessDocumentMessageType lodge = submitSBRrequest(Dradatix.Core.Services.ServiceType.Lodge, "as.0001.lodge.request.02.00", clientCertificate, lodgereq);
                if (lodge.StandardBusinessDocumentHeader == null)
                    return;
                // write the response xml to the temp folder
                StreamWriter file = new System.IO.StreamWriter(lodgeres);
                System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(lodge.GetType());
                System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                writer.Serialize(file, lodge,ns);
                file.Close();
                if (lodge.StandardBusinessDocumentBody != null)
                {
                    file = new System.IO.StreamWriter(lodgeresins);
                    writer = new System.Xml.Serialization.XmlSerializer(lodge.StandardBusinessDocumentBody.BusinessDocumentInstances.ElementAt(0).BusinessDocumentInstanceText.GetType());
                    ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                    ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
                    writer.Serialize(file, lodge.StandardBusinessDocumentBody.BusinessDocumentInstances.ElementAt(0).BusinessDocumentInstanceText,ns);
                    file.Close();
                }

                // This shows the lodge response on the lodge tab and replaces the message grid
                // rows with this response's messages.
                parseFormResult(lodgeres, Dradatix.Core.Services.ServiceType.Lodge, lodgeresins);
                bool okToRecord = true;
                // This reads the rows that parseFormResult has just placed in dataGridMessages, so
                // it must run after that call.
                foreach (basMessage m in dataGridMessages.Items)
                {
                    if (m.Error != "DRADATIX.GEN.GEN.OK")
                    {
                        okToRecord = false;
                    }
                }
                // The period is locked only when every message row carries DRADATIX.GEN.GEN.OK. If
                // there are no message rows at all, the loop sets nothing and okToRecord stays
                // true.
                if (okToRecord && textBoxStartDate.Tag.GetType() == typeof(DateTime) && textBoxEndDate.Tag.GetType() == typeof(DateTime))
                {
                    // The locked period is the statement's own period, taken from the DateTime
                    // Tags that showContext set.
                    CommonFunctions.recordLockedPeriod((DateTime)textBoxStartDate.Tag, (DateTime)textBoxEndDate.Tag);
                }
            }
            catch (Exception x)
            {
                Message.Show("Error while trying to lodge BAS form\n", x.Message);
            }
        }

        /// <summary>
        /// This maps DRADATIX element names, some with a withholding suffix, to the BAS field codes used
        /// to look up ledger accounts. Add throws on a duplicate key, so each key may appear only
        /// once.
        /// </summary>
        private void populateConversionTable()
        {
            //Goods and services tax    
            convertSBRtoBAS.Add("Income.SaleOfGoodsAndServices.Whole.Amount", "GST G1");

            // The right-hand codes are the BAS field names that GLedger uses to find the accounts
            // mapped to each field.
            convertSBRtoBAS.Add("GoodsAndServicesTax.ExemptSales.Amount", "GST G3");

            convertSBRtoBAS.Add("GoodsAndServicesTax.ExportSales.Amount", "GST G2");

            convertSBRtoBAS.Add("Expense.Capital.Amount", "GST G10");
            convertSBRtoBAS.Add("Expense.NonCapital.Amount", "GST G11");
            convertSBRtoBAS.Add("GoodsAndServicesTax.Payable.Amount", "GST 1A");
            convertSBRtoBAS.Add("GoodsAndServicesTax.ClaimableCredits.Amount", "GST 1B");

            // PAYG W1 maps a plain element name. The keys below add the suffix that
            // parseFormResult takes from the sibling value in the withholding tuple.
            convertSBRtoBAS.Add("Remuneration.WagesAndSalaries.PlusPaymentsOther.Amount", "PAYG W1");
            // These keys match only when that sibling value is exactly W2, W3 or DNOABN. A
            // withholding row with any other value gets no ledger figure and no report mapping.
            convertSBRtoBAS.Add("IncomeTax.PayAsYouGoWithholding.TaxWithheld.AmountW2", "PAYG W2");
            convertSBRtoBAS.Add("IncomeTax.PayAsYouGoWithholding.TaxWithheld.AmountW3", "PAYG W3");
            convertSBRtoBAS.Add("IncomeTax.PayAsYouGoWithholding.TaxWithheld.AmountDNOABN", "PAYG DNOABN");
        }
    }
}
