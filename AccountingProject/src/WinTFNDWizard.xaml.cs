/*
 * Collects tax file number declaration details in a WPF window, builds an XBRL report from them
 * through the DRADATIX document API and sends it to a prelodge or lodge web service, authenticated
 * with a client certificate taken from a key store. The constructor sets the DRADATIX session
 * paths, prefills the business fields and tooltips, and reapplies saved credentials when they
 * load. Loading a key store fills the credential list, and applying a password puts the
 * certificate into a field that both submit buttons check first. Each submit writes the report to
 * a TEMP file, wraps it in a standard business document message, serialises the reply to another
 * TEMP file and reads that file back to fill the timestamp and message grids. ConstructDocument
 * rebuilds _Document and _ContextList on each call, and its helpers depend on
 * CreateContextsAndUnits running first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using valvovel.aldetix.auth.KeyStore;
using System.Linq;
using System.IO;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using ValvoVel.Dradatix.Xbrl.Session;
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Metadata;
using Dradatix.Core.Lodge;
using Dradatix.Core.Services;
using ValvoVel.Dradatix.Xbrl.Error;
using System.Xml.Linq;
using System.Xml;
using Dradatix.Core.PreLodge;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.Xml.Serialization;


namespace AccountingProject
{
    public partial class WinTFNDWizard : Window   
    {
        /// <summary>
        /// Request and response files sit in the TEMP folder under fixed names, so each submission
        /// overwrites the file left by the previous one of the same kind.
        /// </summary>
        string prelodgereq = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgereq.tfn.xml";
        string prelodgeres = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgeres.tfn.xml";
        string prelodgeresins = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgeres.instance.tfn.xml";
        string lodgereq = Environment.GetEnvironmentVariable("TEMP") + "\\lodgereq.tfn.xml";
        string lodgeres = Environment.GetEnvironmentVariable("TEMP") + "\\lodgeres.tfn.xml";
        string lodgeresins = Environment.GetEnvironmentVariable("TEMP") + "\\lodgeres.instance.tfn.xml";
        /// <summary>
        /// One dialog instance is shared: the key store button sets its FileName, loadLastSBRfields
        /// receives it, and buttonApply_Click saves dlg.FileName as the key store path for the next
        /// session.
        /// </summary>
        OpenFileDialog dlg = new OpenFileDialog();

        /// <summary>
        /// For submitting request message to ATO
        /// </summary>
        public StandardBusinessDocumentMessageType submitSBRrequest(ServiceType serviceType, string messegeType, X509Certificate2 stored, string xbrlFile, XmlElement instance = null)
        {
            // Builds the message header from a receiver party, software details, one generation
            // timestamp and the caller's message type, then attaches exactly one business document
            // and one instance, both numbered "1".
            StandardBusinessDocumentMessageType stdBusiness = new StandardBusinessDocumentMessageType();
            PartyType partyReceiver = new PartyType();
            partyReceiver.IdentificationDetailsIdentifierDesignationText = "ato.dormezo.au";
            partyReceiver.IdentificationDetailsIdentifierNameText = IdentificationDetailsIdentifierNameTextType.AgencyInternetDomainName;
 
            SoftwareInformationType stdSoft = new SoftwareInformationType();
            stdSoft.OrganisationNameDetailsOrganisationalNameText = "welreVia Consulting Pty Ltd"; 
            stdSoft.SoftwareInformationProductNameText = "Nominal Accounting";
            
            stdSoft.SoftwareInformationProductVersionText = "2.0";

            MessageTimestampType[] time = new MessageTimestampType[1];
            MessageTimestampType timestamp = new MessageTimestampType();
            // The timestamp object is stored in the array before its fields are set; the array
            // holds that same object, so the values set afterwards are the ones sent.
            time[0] = timestamp;
            timestamp.MessageTimestampGenerationDatetime = System.DateTime.UtcNow;
            timestamp.MessageTimestampGenerationSourceCode = MessageTimestampGenerationSourceCodeType.BusinessEntity;

            StandardBusinessDocumentHeaderType stdHeader = new StandardBusinessDocumentHeaderType();
            // The header keeps the message type exactly as passed in; the rename below only
            // changes the schema URI.
            stdHeader.MessageTypeText = messegeType;
            stdHeader.MessageTimestamps = time;
            stdHeader.Receiver = partyReceiver;
            stdHeader.SoftwareInformation = stdSoft;

            List<BusinessDocumentType> stdDocuments = new List<BusinessDocumentType>();
            List<BusinessDocumentInstanceType> docInstances = new List<BusinessDocumentInstanceType>();
            BusinessDocumentType stdBusinessDoc = new BusinessDocumentType();
            BusinessDocumentInstanceType docInstance = new BusinessDocumentInstanceType();
            docInstance.BusinessDocumentSequenceNumber = "1";

            // With no ready-made instance, the report file is loaded and its root element becomes
            // the payload; when an instance is passed, xbrlFile is not read at all.
            if (instance == null)
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(xbrlFile);
                docInstance.BusinessDocumentInstanceText = xDoc.DocumentElement;
            }
            else
            {
                docInstance.BusinessDocumentInstanceText = instance;
            }

            // A prelodge message type is swapped for the lodge one before the validation URI is
            // built, so both services name the lodge report schema while the header still carries
            // the prelodge type.
            if (messegeType == "tfnd.0001.prelodge.request.02.00")
            {
                //bug in their code
                messegeType = "tfnd.0001.lodge.request.02.00";
            }
            stdBusinessDoc.BusinessDocumentValidationUniformResourceIdentifierText = "http://dradatix.dormezo.au/taxonomy/dradatix_au_reports/ato/tfnd/tfnd_0001/" + messegeType + ".report.xsd";
            stdBusinessDoc.BusinessDocumentCreationDatetime = System.DateTime.UtcNow;
            // Both generated identifiers are fixed strings, and the sequence number "1" pairs this
            // document entry with the single instance added below.
            stdBusinessDoc.BusinessDocumentBusinessGeneratedIdentifierText = "BIZ_GUID";
            stdBusinessDoc.BusinessDocumentGovernmentGeneratedIdentifierText = "DORMEZO_GUID";
            stdBusinessDoc.BusinessDocumentSequenceNumber = "1";
            stdDocuments.Add(stdBusinessDoc);
            docInstances.Add(docInstance);

            stdHeader.BusinessDocuments = stdDocuments.ToArray();
            StandardBusinessDocumentBodyType stdDocBody = new StandardBusinessDocumentBodyType();

            stdDocBody.BusinessDocumentInstances = docInstances.ToArray();

            //XML REQUEST MESSAGE
            stdBusiness.StandardBusinessDocumentHeader = stdHeader;
            stdBusiness.StandardBusinessDocumentBody = stdDocBody;

            X509Certificate2 cert = stored;
            StandardBusinessDocumentMessageType docMessage = stdBusiness;
            // The busy cursor comes from the TextBlock resource keyed CursorGrab; it is cleared
            // before the successful return in each branch and again at the end for the error path.
            Mouse.OverrideCursor = ((TextBlock)Resources["CursorGrab"]).Cursor;

            // Inner catches abort the client and rethrow, and this outer catch turns any failure
            // into a message box plus an empty message. Callers therefore detect failure by a null
            // StandardBusinessDocumentHeader rather than by an exception. A serviceType that is
            // neither Lodge nor Prelodge also ends with the empty message.
            try
            {
                if (serviceType == ServiceType.Lodge)
                {
                    RequestLodgeReport LodgeReq = new RequestLodgeReport();
                    LodgeReq.StandardBusinessDocumentMessage = docMessage;

                    // The string names a WCF endpoint configuration, so an endpoint with this name
                    // must exist in the application configuration or construction fails.
                    Lodge02Client LodgeClient = new Lodge02Client("Lodge.02.Port");
                    try
                    {
                        // The certificate is set before the first call, because the client reads
                        // its credentials when the channel opens.
                        LodgeClient.ClientCredentials.ClientCertificate.Certificate = cert;

                        ResponseLodgeReport response = LodgeClient.LodgeReport(LodgeReq);
                        NonRepudiationType nonRepudiation = response.NonRepudiation;
                        StandardBusinessDocumentMessageType docResponse = response.StandardBusinessDocumentMessage;
                        // Close is reached only after a successful call; on any exception the
                        // catch below uses Abort instead, since closing a faulted channel throws
                        // again.
                        LodgeClient.Close();
                        Mouse.OverrideCursor = null;
                        return docResponse;
                    }
                    catch (Exception)
                    {
                        LodgeClient.Abort();
                        throw;
                    }
                }
                else if (serviceType == ServiceType.Prelodge)
                {
                    RequestPreLodgeReport Req = new RequestPreLodgeReport();
                    Req.StandardBusinessDocumentMessage = docMessage;

                    // Same pattern as the lodge branch, but with the prelodge endpoint name and
                    // request type; the response is handled the same way.
                    PreLodge02Client LodgeClient = new PreLodge02Client("PreLodge.02.Port");
                    try
                    {
                        LodgeClient.ClientCredentials.ClientCertificate.Certificate = cert;

                        ResponsePreLodgeReport response = LodgeClient.PreLodgeReport(Req);
                        StandardBusinessDocumentMessageType docResponse = response.StandardBusinessDocumentMessage;
                        LodgeClient.Close();
                        Mouse.OverrideCursor = null;
                        return docResponse;
                    }
                    catch (Exception)
                    {
                        LodgeClient.Abort();
                        throw;
                    }
                }
            }
            catch (Exception exp)
            {
                // Collects the outer message and up to two levels of inner exception messages, one
                // per line. If any of them contains "connecting", a network hint is placed at the
                // front of the text.
                string errorText = "Error while submitting request:\n" + exp.Message + "\n";
                if (exp.InnerException != null)
                {
                    errorText = errorText + exp.InnerException.Message + "\n";
                    if (exp.InnerException.InnerException != null)
                    {
                        errorText += exp.InnerException.InnerException.Message;
                    }
                }
                if (errorText.Contains("connecting"))
                {
                    errorText = errorText.Insert(0, "Possible connection problem, make sure connection to the network is working properly\n");
                }
                Message.ShowInfo(errorText);
            }
            Mouse.OverrideCursor = null;
            return new StandardBusinessDocumentMessageType();
        }

        /// <summary>
        /// Holds the contexts for the document being built; CreateContextsAndUnits adds exactly
        /// one, and the Create helpers read it as _ContextList[0].
        /// </summary>
        IList<DRADATIXContext> _ContextList;

        /// <summary>
        /// The report under construction, replaced on each ConstructDocument call.
        /// </summary>
        DRADATIXDocument _Document;
        private void parseSBDMHeader(XDocument loaded)
        {
            // Looks for timestamp elements anywhere in the serialised response. Each must have
            // both child elements, because .Value is read without a null check; the date text is
            // parsed by Convert.ToDateTime with the current culture.
            IEnumerable<XElement> query = loaded.Descendants("{http://dradatix.dormezo.au/comn/sbdm.02.data}MessageTimestamp");
            List<basTimestamp> stamps = new List<basTimestamp>();
            basTimestamp stamp;
            foreach (XElement item in query)
            {
                stamp = new basTimestamp();
                stamp.Timestamp = Convert.ToDateTime(item.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Timestamp.Generation.Datetime").Value);
                stamp.Source = item.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Timestamp.GenerationSource.Code").Value;
                stamps.Add(stamp);
            }
            dataGridTimeStamps.ItemsSource = stamps;

            // In each event item, any of the four children may be missing and the matching
            // property then keeps its default. Every item still adds one row, so the grid shows
            // one row per event even when the item is empty.
            IEnumerable<XElement> queryErrors = loaded.Descendants("{http://dradatix.dormezo.au/comn/sbdm.02.data}MessageEventItem");
            List<basMessage> messages = new List<basMessage>();
            basMessage message;
            XElement element;
            foreach (XElement item in queryErrors)
            {
                message = new basMessage();
                element = item.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Error.Code");
                if (element != null)
                {
                    message.Error = element.Value;
                }

                element = item.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Severity.Code");
                if (element != null)
                {
                    message.Severity = element.Value;
                }

                element = item.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Short.Description");
                if (element != null)
                {
                    message.Description = element.Value;
                }

                element = item.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Detailed.Description");
                if (element != null)
                {
                    message.Details = element.Value;
                }
                messages.Add(message);
            }
            dataGridMessages.ItemsSource = messages;
        }

        public WinTFNDWizard()
        {
            InitializeComponent();
            
            // Moves today back by (DayOfYear - 1) days to reach the first of January. For example,
            // day 74 of the year minus 73 days gives day 1.
            datePickerStart.SelectedDate = DateTime.Today.AddDays(-System.DateTime.Today.DayOfYear+1);
            // The start date is then moved back five years, so the default period runs from the
            // first of January five years ago to today.
            datePickerStart.SelectedDate = datePickerStart.SelectedDate.Value.AddYears(-5);
            passwordBox1.Password = "Password1!";
            datePickerEnd.SelectedDate = DateTime.Today;
            PersonDemographicDetails_Birth_Date.SelectedDate = DateTime.Today;
           
            // The three paths are built from the application base directory, so the dradatix_au
            // data folder and its rep.properties must be deployed beside the executable.
            Dictionary<ConfigurationProperty, string> CONFIGURATION_EXAMPLE = new Dictionary<ConfigurationProperty, string>();
            // The home directory of the DRADATIX data.
            CONFIGURATION_EXAMPLE[ConfigurationProperty.HOME_DIR] = AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au";
            // Location of the report properties files.
            CONFIGURATION_EXAMPLE[ConfigurationProperty.PROPERTIES_DIR] = AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au\\rep.properties";
          
            // Location of the report taxonomies.
            CONFIGURATION_EXAMPLE[ConfigurationProperty.TAXONOMIES_DIR] = AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au";

            // Assigned before fillToolTips, so the session already has its paths when fillToolTips
            // initialises it and loads the report.
            DRADATIXSession.ConfigurationProperties = CONFIGURATION_EXAMPLE;
            getTFNDFields();
            fillToolTips();
            cbemployees.ItemsSource = globalvars.getEmployees();
            // On success this fills credentials, keyStore, the combo, the password box and dlg
            // from saved values. The Apply handler then runs with null arguments, which it does
            // not read, to fetch the certificate straight away.
            if (CommonFunctions.loadLastSBRfields(out credentials, comboBoxCredentials, passwordBox1, out keyStore, dlg))
            {
                buttonApply_Click(null, null);
            }
            
        }

        /// <summary>
        /// REPORT_PROPERTY_FILE is passed to DRADATIXSession.Init and REPORT_NAME to
        /// DRADATIXDocumentFactory.GetInstance, both in fillToolTips and in ConstructDocument.
        /// </summary>
        const string REPORT_PROPERTY_FILE = "ATO Tax File Number Declaration Report.v1";
        const string REPORT_NAME = "ATO Tax File Number Declaration Request.v1";
        
        /// <summary>
        /// The reporting party dimension and domain qualify the single context built in
        /// CreateContextsAndUnits.
        /// </summary>
        const string REPORTINGPARTY_DIMENSION = "{http://dradatix.dormezo.au/dims/RprtPyType.02.00.dims}ReportPartyTypeDimension";
        const string REPORTINGPARTY_DOMAIN = "{http://dradatix.dormezo.au/dims/RprtPyType.02.00.dims}ReportingParty";
        const string INTERMEDIARY_DOMAIN = "{http://dradatix.dormezo.au/dims/RprtPyType.02.00.dims}Intermediary";

        const String TRUE = "true";
        const String FALSE = "false";

        /// <summary>
        /// Scheme URI for the context's entity identifier, which is the ABN text from textBoxABN.
        /// </summary>
        const String ABN_SCHEME = "http://www.ato.dormezo.au/abn";

        /// <summary>
        /// Namespace prefixes in {uri}local form; joining one with an element's local name gives
        /// the key used to look it up in ChildElementsMap.
        /// </summary>
        const string PYDE = "{http://dradatix.dormezo.au/icls/py/pyde/pyde.02.00.data}";
        const string PYID = "{http://dradatix.dormezo.au/icls/py/pyid/pyid.02.00.data}";
        const string PYIN = "{http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data}";
        const string ADDR = "{http://dradatix.dormezo.au/comnmdle/comnmdle.addressdetails1.02.00.module}";
        const string PYLK = "{http://dradatix.dormezo.au/icls/py/pylk/pylk.02.00.data}";
        const string TFND = "{http://dradatix.dormezo.au/rprt/ato/tfnd/tfnd.0001.lodge.request.02.00.report}";
        const string LRLA = "{http://dradatix.dormezo.au/icls/lr/lrla/lrla.02.00.data}";
        const string GFAT = "{http://dradatix.dormezo.au/icls/gfa/gfati/gfati.02.00.data}";
        const string EDTE = "{http://dradatix.dormezo.au/icls/ed/edte/edte.02.00.data}";

        const string PRSN = "{http://dradatix.dormezo.au/comnmdle/comnmdle.personstructuredname2.02.00.module}";
        const string DECL = "{http://dradatix.dormezo.au/comnmdle/comnmdle.declaration1.02.00.module}";

        const string ORGANISATION_DETAILS_BRANCHCODE = PYDE + "OrganisationDetails.OrganisationBranch.Code";
        const string TAX_AGENT_NUMBER = PYID + "Identifiers.TaxAgentNumber.Identifier";

        /// <summary>
        /// Used both for the business-level address tuple and for the address inside the payee
        /// tuple; the child keys below serve both.
        /// </summary>
        const string ADDRESS_DETAILS_TUPLE = ADDR + "AddressDetails";
        const string ADDRESS_DETAILS_OVERSEASINDICATOR = PYDE + "AddressDetails.OverseasAddress.Indicator";
        const string ADDRESS_DETAILS_USAGECODE = PYDE + "AddressDetails.Usage.Code";
        const string ADDRESS_DETAILS_ATTENTIONTO = PYDE + "AddressDetails.AttentionTo.Text";
        const string ADDRESS_DETAILS_LINE1 = PYDE + "AddressDetails.Line1.Text";
        const string ADDRESS_DETAILS_LINE2 = PYDE + "AddressDetails.Line2.Text";
        const string ADDRESS_DETAILS_LOCALITYNAME = PYDE + "AddressDetails.LocalityName.Text";
        const string ADDRESS_DETAILS_POSTCODE = PYDE + "AddressDetails.Postcode.Text";
        const string ADDRESS_DETAILS_STATEORTERRITORYCODE = PYDE + "AddressDetails.StateOrTerritory.Code";
        const string ADDRESS_DETAILS_COUNTRYNAME = PYDE + "AddressDetails.CountryName.Text";
        const string ADDRESS_DETAILS_COUNTRYCODE = PYDE + "AddressDetails.Country.Code";

        const string PAYEE_TUPLE = TFND + "Payee";

        const string UNNAME_TUPLE = "{http://dradatix.dormezo.au/comnmdle/comnmdle.personunstructuredname1.02.00.module}PersonUnstructuredName";
        const string UNNAME_USAGE_CODE = PYDE + "PersonUnstructuredName.Usage.Code";
        const string UNNAME_FULLNAME = PYDE + "PersonUnstructuredName.FullName.Text";

        const string ORGNAME_TUPLE = "{http://dradatix.dormezo.au/comnmdle/comnmdle.organisationname1.02.00.module}OrganisationNameDetails";
        const string ORGNAMECODE = PYDE + "OrganisationNameDetails.OrganisationalNameType.Code";
        const string ORGNAMETEXT = PYDE + "OrganisationNameDetails.OrganisationalName.Text";

        const string TFN_EXEMPTIONTYPE = PYID + "IdentificationExemptionDetails.TFNExemptionType.Code";
        const string TFN = PYID + "Identifiers.TaxFileNumber.Identifier";
        const string BIRTH_DATE = PYDE + "PersonDemographicDetails.Birth.Date";
        const string PAYROLL_NUMBER = LRLA + "EmploymentIdentification.PayrollNumber.Identifier";
        const string RESIDENCY_STATUS = PYDE + "Residency.TaxPurposesPersonStatus.Indicator";

        const string PAYMENT_BASIS = PYLK + "PaymentArrangement.PaymentBasis.Code";

        const string TAX_FREE_THRESHOLD_INDICATOR = GFAT + "TaxOffsetClaim.TaxFreeThreshold.Indicator";
        const string SENIORS_TAX_OFFSET_INDICATOR = GFAT + "TaxOffsetClaim.SeniorAustraliansTaxOffset.Indicator";
        const string TAX_ZONE_INDICATOR = GFAT + "TaxOffsetClaim.Zone.Indicator";
        const string OVERSEAS_FORCES_INDICATOR = GFAT + "TaxOffsetClaim.OverseasForces.Indicator";
        const string DEPENDENT_SPOUSE_INDICATOR = GFAT + "TaxOffsetClaim.DependantSpouse.Indicator";
        const string INVALID_INDICATOR = GFAT + "TaxOffsetClaim.ParentSpouseOrInvalidRelative.Indicator";

        const string HECS_INDICATOR = EDTE + "StudentLoan.HigherEducationLoanProgramme.Indicator";
        const string SFSS_INDICATOR = EDTE + "StudentLoan.StudentFinancialSupplementScheme.Indicator";


        const string PERSON_NAME_DETAILS_TUPLE    = PRSN + "PersonNameDetails";
        const string PERSON_NAME_TYPE             = PYDE + "PersonNameDetails.PersonNameType.Code";
        const string PERSON_NAME_CURRENCY         = PYDE + "PersonNameDetails.Currency.Code";
        const string PERSON_NAME_FAMILYNAME       = PYDE + "PersonNameDetails.FamilyName.Text";
        const string PERSON_NAME_GIVENNAME        = PYDE + "PersonNameDetails.GivenName.Text";
        const string PERSON_NAME_OTHERNAME        = PYDE + "PersonNameDetails.OtherGivenName.Text";
     
        const string DECLARATION_TUPLE            = DECL + "Declaration";
        const string DECLARATION_TYPE             = PYIN + "Declaration.StatementType.Code";
        const string DECLARATION_ACCEPTED         = PYIN + "Declaration.StatementAccepted.Indicator";
        const string DECLARATION_SIGNATUREDATE    = PYIN + "Declaration.Signature.Date";
        const string DECLARATION_SIGNATORYIDENTIFIER = PYIN + "Declaration.SignatoryIdentifier.Text";


        /// <summary>
        /// Stays null until buttonApply_Click succeeds; validateTFNfield blocks both submissions
        /// while it is null.
        /// </summary>
        X509Certificate2 clientCertificate;
        /// <summary>
        /// Filled in the same order as comboBoxCredentials.Items, so a combo index also indexes
        /// this list.
        /// </summary>
        List<AldetixCredential> credentials;
        AldetixKeyStore keyStore;

        /// <summary>
        /// Sets the keyStore field as a side effect, so a later GetPrivateKey call works against
        /// the store opened here. On any failure it shows the error and returns null, and the
        /// caller then leaves the combo unchanged.
        /// </summary>
        private List<AldetixCredential> getCredentialsFromStore(string filename)
        {
            try
            {
                keyStore = AldetixKeyStore.GetInstance(new FileInfo(filename));
                AldetixConfig aldetixConfig = keyStore.Config;
                string sysKeyStoreLocation = aldetixConfig.GetKeyStoreLocation().FullName;

                ReadOnlyCollection<AldetixCredential> credentials = keyStore.GetAllCredentials();
                return credentials.ToList<AldetixCredential>();
            }
            catch (Exception exp)
            {
                Message.Show("Error while getting credentials from store\n", exp.Message);
            }
           return null;
        }

        private void buttonLoadStore_Click(object sender, RoutedEventArgs e)
        {
            // The dialog opens on the default key store path under the roaming application data
            // folder.
            dlg.FileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\AUSkey\\keystore.xml";
            dlg.DefaultExt = ".xml";
            dlg.Filter = "Keystore(.xml)|*.xml";

            if (dlg.ShowDialog() == false)
                return;

            credentials = getCredentialsFromStore(dlg.FileName);
            if (credentials == null)
                return;

            // Items are added in the same order as credentials, which the index lookups in
            // buttonApply_Click and comboBoxCredentials_SelectionChanged depend on. Selecting
            // index 0 raises SelectionChanged, which fills the ABN box.
            comboBoxCredentials.Items.Clear();

            for (int i = 0; i < credentials.Count; i++)
                comboBoxCredentials.Items.Add("Name: " + credentials[i].OrganisationLegalName + " ABN: " + credentials[i].OrganisationAbn);
            comboBoxCredentials.SelectedIndex = 0;

        }

        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            // Each failed check turns the Apply button red and returns before any key store
            // access, so clientCertificate keeps its previous value.
            if (comboBoxCredentials.SelectedItem == null)
            {
                Message.ShowInfo("Credentials must be selected from the list");
                buttonApply.Background = new SolidColorBrush(Colors.Red);
                return;
            }

            if (datePickerStart.SelectedDate == null)
            {
                Message.ShowInfo("Please select period start date");
                buttonApply.Background = new SolidColorBrush(Colors.Red);
                return;
            }
            if (datePickerEnd.SelectedDate == null)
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

            // Guards the index pairing: counts must match before SelectedIndex is used on the
            // credentials list.
            if (credentials.Count != comboBoxCredentials.Items.Count || credentials[comboBoxCredentials.SelectedIndex] == null)
            {
                Message.ShowInfo("Can't locate selected credential from combobox in the credentials list");
                buttonApply.Background = new SolidColorBrush(Colors.Red);
                return;
            }

            AldetixCredential selectedCredential = credentials[comboBoxCredentials.SelectedIndex];
            // The password is copied one character at a time into a SecureString, which is the
            // form GetPrivateKey takes.
            var password = new System.Security.SecureString();
            foreach (var c in passwordBox1.Password)
            {
                password.AppendChar(c);
            }
            try
            {

                // The alias of the selected credential together with the password opens the
                // private key. A wrong password throws, and the catch below turns the button red.
                clientCertificate = keyStore.GetPrivateKey(selectedCredential.Alias, password);
                buttonApply.Background = new SolidColorBrush(Colors.LightGreen);
                // Saved only after the key is read successfully, so the next window opening
                // reapplies credentials known to work.
                CommonFunctions.saveSBRfields(dlg.FileName, comboBoxCredentials.Text, passwordBox1.Password);
            }
            catch (Exception exp)
            {
                Message.Show("Error while trying to get private key from store, possibly wrong password.\n" + exp.Message, "Certificate Error");
                buttonApply.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Turns a control name into a fragment of an element name. For example,
        /// "BIZ_AddressDetails_Line1_Text" becomes "biz.addressdetails.line1.text", and with "biz."
        /// removed it becomes "addressdetails.line1.text". The first element whose lower-case name
        /// contains that fragment wins, and its last label is returned. Because the match is a
        /// substring test, a short control name can match a longer element that comes earlier in
        /// the list.
        /// </summary>
        private string getToolTipByName(string name, DRADATIXDocument t)
        {
            string def = "No further details";

            string lowName = name.ToLower().Replace("_", ".");
           
            if (lowName.StartsWith("biz."))
            {
                lowName = lowName.Substring(4);
            }

            for (int i = 0; i < t.Elements.Count; i++)
            {
                if (t.Elements[i].Name.ToLower().Contains(lowName))
                {
                    IList<string> labs = t.Elements[i].Labels;
                    return labs[labs.Count - 1];
                }
            }
            return def;
        }

        private void fillToolTips()
        {
            // Initialises the session and creates a separate document used only to read element
            // labels; _Document is not touched here.
            DRADATIXSession.Init(REPORT_PROPERTY_FILE);
            DRADATIXDocument dradatix = DRADATIXDocumentFactory.GetInstance(REPORT_NAME);

            List<UIElement> uiControls = new List<UIElement>();
            uiControls.AddRange(globalvars.FindChildren<TextBox>(prelodgeGrid));
            uiControls.AddRange(globalvars.FindChildren<CheckBox>(prelodgeGrid));
            uiControls.AddRange(globalvars.FindChildren<ComboBox>(prelodgeGrid));
            uiControls.AddRange(globalvars.FindChildren<DatePicker>(prelodgeGrid));

            uiControls.AddRange(globalvars.FindChildren<TextBox>(lodgeGrid));
            uiControls.AddRange(globalvars.FindChildren<CheckBox>(lodgeGrid));
            uiControls.AddRange(globalvars.FindChildren<ComboBox>(lodgeGrid));
            uiControls.AddRange(globalvars.FindChildren<DatePicker>(lodgeGrid));

            for (int i = 0; i < uiControls.Count; i++)
            {
                UIElement go = uiControls[i];
                // Tooltips stay visible for 10000 milliseconds.
                ToolTipService.SetShowDuration(go, 10000);
                // Exact type comparison, so subclasses of these controls get no tooltip. A
                // ComboBox keeps a tooltip that is already set.
                if (go.GetType() == typeof(TextBox))
                {
                     ((TextBox)go).ToolTip = getToolTipByName(((TextBox)go).Name, dradatix);
                }
                else if (go.GetType() == typeof(CheckBox))
                {
                    ((CheckBox)go).ToolTip = getToolTipByName(((CheckBox)go).Name, dradatix);
                }
                else if (go.GetType() == typeof(ComboBox) && ((ComboBox)go).ToolTip == null)
                {
                    ((ComboBox)go).ToolTip = getToolTipByName(((ComboBox)go).Name, dradatix);
                }
                else if (go.GetType() == typeof(DatePicker))
                {
                    ((DatePicker)go).ToolTip = getToolTipByName(((DatePicker)go).Name, dradatix);
                }
            }
        }

        /// <summary>
        /// Reads the response back from the file the button handler has just written, then fills
        /// both grids from it.
        /// </summary>
        private void parseServiceResult(string filename)
        {
            XDocument loaded = XDocument.Load(filename);
            parseSBDMHeader(loaded);
        }
        /// <summary>
        /// Prefills the business side of the form from the company record. The postcode is joined
        /// with an empty string to turn it into text, and the country is stored in lower case.
        /// </summary>
        private void getTFNDFields()
        {
            BIZ_AddressDetails_Line1_Text.Text = globalvars.mycompany.companyAddress1;
            BIZ_AddressDetails_Line2_Text.Text = globalvars.mycompany.companyAddress2;
            BIZ_AddressDetails_CountryName_Text.Text = globalvars.mycompany.companyCountry.ToLower();
            BIZ_AddressDetails_LocalityName_Text.Text = globalvars.mycompany.companyCity;
            BIZ_AddressDetails_Postcode_Text.Text = "" + globalvars.mycompany.companyPostCode;

            // IndexOf compares against the combo's items. When no item equals the stored state, it
            // returns -1 and the selection is left unchanged.
            int i = BIZ_AddressDetails_StateOrTerritory_Code.Items.IndexOf(globalvars.mycompany.companyState);
            if (i != -1)
            {
                BIZ_AddressDetails_StateOrTerritory_Code.SelectedIndex = i;
            }

            BIZ_Declaration_Signature_Date.SelectedDate = DateTime.Today;
            Declaration_Signature_Date.SelectedDate = DateTime.Today;
            // The identifier box gets the company ABN, while the context entity comes from
            // textBoxABN, which is filled from the selected credential.
            identifier.Text = globalvars.mycompany.companyABN;
            OrganisationNameDetails_OrganisationalName_Text.Text = globalvars.mycompany.companyName;
        }

        private void comboBoxCredentials_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the item list reports an index of -1; this guard skips that case before the
            // credentials lookup.
            if (comboBoxCredentials.SelectedIndex < 0)
                return;
            try
            {
                textBoxABN.Text = credentials[comboBoxCredentials.SelectedIndex].OrganisationAbn;
            }
            catch (Exception exp)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at support@accounting-software.example", exp.Message);
            }
        }

        /// <summary>
        /// The only check is that a certificate has been loaded; form fields are checked later by
        /// _Document.Validate in ConstructDocument.
        /// </summary>
        private Boolean validateTFNfield()
        {
            if (clientCertificate == null)
            {
                Message.ShowInfo("Client Certificate is empty, please load your AUSkey and validate password first");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs in this order: certificate check, build and validate the report file, submit, check
        /// the header, serialise the reply to prelodgeres, then fill the grids from that file. A
        /// null header means submitSBRrequest has already shown its error.
        /// </summary>
        private void buttonPrelodge_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (validateTFNfield() == false)
                    return;
                if (!ConstructDocument(prelodgereq))
                    return;
                StandardBusinessDocumentMessageType response = submitSBRrequest(ServiceType.Prelodge, "tfnd.0001.prelodge.request.02.00", clientCertificate, prelodgereq);
                if (response.StandardBusinessDocumentHeader == null)
                    return;
                // StreamWriter overwrites any earlier response file.
                StreamWriter writeIt = new StreamWriter(prelodgeres);
                XmlSerializer xer = new XmlSerializer(response.GetType());
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Adds one extra prefix declaration to the serialised root; elements keep the
                // namespaces of the response type.
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");

                xer.Serialize(writeIt, response, ns);
                writeIt.Close();

                parseServiceResult(prelodgeres);
            }
            catch (DRADATIXException dradatixExp)
            {
                // Library messages are split onto separate lines at each comma and bracket so that
                // long validation text is readable.
                Message.Show("DRADATIX error while preloding TFN declaration", dradatixExp.Message.Replace(",", "\n").Replace("(", "\n").Replace(")", "\n"));
            }
            catch (Exception exp)
            {
                Message.Show("Generic error while prelodging TFN declaration\n", exp.Message);
            }
        }

        private void buttonLodge_Click(object sender, RoutedEventArgs e)
        {
            // The demo check comes before the certificate check and outside the try, so demo users
            // see only this notice.
            if (((MainWindow)Application.Current.MainWindow).isDemo)
            {
                Message.ShowInfo("Lodgement of DRADATIX forms is only available in the full version of Nominal Accounting\n"+
                                    "Please visit our website at http://www.accounting-software.example to purchase your license");
                return;
            }
            if (validateTFNfield() == false)
                return;
            try
            {
                if (!ConstructDocument(lodgereq))
                    return;
                // Same order as the prelodge handler, but using the lodge service, lodgereq and
                // lodgeres.
                StandardBusinessDocumentMessageType response = submitSBRrequest(ServiceType.Lodge, "tfnd.0001.lodge.request.02.00", clientCertificate, lodgereq);
                if (response.StandardBusinessDocumentHeader == null)
                    return;
                StreamWriter writeIt = new StreamWriter(lodgeres);
                XmlSerializer xer = new XmlSerializer(response.GetType());
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");

                xer.Serialize(writeIt, response, ns);
                writeIt.Close();

                parseServiceResult(lodgeres);
            }
            catch (DRADATIXException dradatixExp)
            {
                Message.Show("DRADATIX error while loding TFN declaration", dradatixExp.Message.Replace(",", "\n").Replace("(", "\n").Replace(")", "\n"));
            }
            catch (Exception exp)
            {
                Message.Show("Error while lodging TFN declaration\n", exp.Message);
            }
        }
        /// <summary>
        /// Initialises the session and creates a fresh document, then fills it.
        /// CreateContextsAndUnits must run before the three Create helpers, because each of them
        /// reads _ContextList[0]. The file is produced only when validation returns no errors;
        /// otherwise each error is shown in its own message box and false is returned.
        /// </summary>
        public bool ConstructDocument(string filename)
        {

            DRADATIXSession.Init(REPORT_PROPERTY_FILE);

            _Document = DRADATIXDocumentFactory.GetInstance(REPORT_NAME);
            // Called on the new document before any element is filled in.
            _Document.EnableAutoContextSettingForTupleItems();      

            _ContextList = new List<DRADATIXContext>();

            CreateContextsAndUnits();

            IDictionary<string, DRADATIXElement> RootElementsMap = _Document.ChildElementsMap;

            CreateTopLevelItems(RootElementsMap);
            CreateTopLevelTuple(RootElementsMap);
            CreateMultipleLevelTuple(RootElementsMap);

            IList<DRADATIXValidationError> errors = _Document.Validate();
            if (errors.Count == 0)
            {
                FileInfo newTarget = new FileInfo(filename);
                _Document.Produce(newTarget, false);
                return true;
            }
            else
            {
                for (int i = 0; i < errors.Count; ++i)
                {
                    Message.ShowInfo("Code: " + errors[i].ErrorCode + " Description : " + errors[i].DetailedDescription);
                }
                return false;
            }

        }

        private void CreateContextsAndUnits()
        {
            // SelectedDate is cast without a check; a null date throws InvalidOperationException,
            // which the button handlers' general catch reports.
            DRADATIXPeriod finYearPeriod = _Document.CreateDurationPeriod((DateTime)datePickerStart.SelectedDate, (DateTime)datePickerEnd.SelectedDate);
            DRADATIXDimensionDomain reportingParty = _Document.CreateDimensionDomain(REPORTINGPARTY_DIMENSION, REPORTINGPARTY_DOMAIN);

            IList<DRADATIXDimensionDomain> fullyQualifiedDimensions = new List<DRADATIXDimensionDomain>();
            fullyQualifiedDimensions.Add(reportingParty);

            // A single context with id "C001", whose entity is the ABN from textBoxABN, covering
            // the chosen period and qualified by the reporting party dimension.
            DRADATIXContext context = _Document.CreateContext("C001", textBoxABN.Text, ABN_SCHEME, finYearPeriod, fullyQualifiedDimensions);

            _ContextList.Add(context);
        } 

        private void CreateTopLevelItems(IDictionary<string, DRADATIXElement> RootElementsMap)
        {
            // The branch code is the fixed value "1".
            DRADATIXElement branchCode = RootElementsMap[ORGANISATION_DETAILS_BRANCHCODE];
            branchCode.Value = "1";
            branchCode.Context = _ContextList[0];

            DRADATIXElement elementsDeclaration = RootElementsMap[DECLARATION_TUPLE];
            // The declaration tuple receives the context for its items here, instead of having a
            // context set on each child.
            elementsDeclaration.ContextForTupleItems = _ContextList[0];
            IDictionary<string, DRADATIXElement> declarationElementsMap = elementsDeclaration.ChildElementsMap;

            declarationElementsMap[DECLARATION_TYPE].Value = BIZ_Declaration_StatementType_Code.Text;
            // IsChecked is a nullable bool, so ToString gives "True" or "False", and lower-casing
            // turns these into "true" or "false".
            declarationElementsMap[DECLARATION_ACCEPTED].Value = BIZ_Declaration_StatementAccepted_Indicator.IsChecked.ToString().ToLower();
            DateTime dt = (DateTime)BIZ_Declaration_Signature_Date.SelectedDate;
            // The date is written year-month-day with month and day padded to two digits. For
            // example, month 7 and day 5 become "07" and "05".
            declarationElementsMap[DECLARATION_SIGNATUREDATE].Value = dt.Year + "-" + dt.Month.ToString().PadLeft(2, '0') + "-" + dt.Day.ToString().PadLeft(2, '0');
            declarationElementsMap[DECLARATION_SIGNATORYIDENTIFIER].Value = BIZ_Declaration_SignatoryIdentifier_Text.Text;
        }

        private void CreateTopLevelTuple(IDictionary<string, DRADATIXElement> RootElementsMap)
        {
            DRADATIXElement elementsAddressDetails = RootElementsMap[ADDRESS_DETAILS_TUPLE];
            // Three occurrences are created; the map is first taken from the first occurrence and
            // then replaced by the third, so every value below goes into
            // occurrencesAddressDetails[2].
            IList<DRADATIXElement> occurrencesAddressDetails = elementsAddressDetails.CreateOccurrences(3);
            IDictionary<string, DRADATIXElement> AddressDetailsElementsMap = occurrencesAddressDetails[0].ChildElementsMap;
            AddressDetailsElementsMap = occurrencesAddressDetails[2].ChildElementsMap;
            AddressDetailsElementsMap[ADDRESS_DETAILS_OVERSEASINDICATOR].Value = BIZ_AddressDetails_OverseasAddress_Indicator.IsChecked.ToString().ToLower() ;
            // Only the overseas indicator is given a context directly in this tuple.
            AddressDetailsElementsMap[ADDRESS_DETAILS_OVERSEASINDICATOR].Context = _ContextList[0];
            // Attention-to is the fixed text "Attn:" rather than a form field.
            AddressDetailsElementsMap[ADDRESS_DETAILS_ATTENTIONTO].Value = "Attn:" ;
            AddressDetailsElementsMap[ADDRESS_DETAILS_USAGECODE].Value = BIZ_AddressDetails_Usage_Code.Text;
            AddressDetailsElementsMap[ADDRESS_DETAILS_LINE1].Value = BIZ_AddressDetails_Line1_Text.Text;
            AddressDetailsElementsMap[ADDRESS_DETAILS_LINE2].Value = BIZ_AddressDetails_Line2_Text.Text;
            AddressDetailsElementsMap[ADDRESS_DETAILS_POSTCODE].Value = BIZ_AddressDetails_Postcode_Text.Text;
            AddressDetailsElementsMap[ADDRESS_DETAILS_STATEORTERRITORYCODE].Value = BIZ_AddressDetails_StateOrTerritory_Code.Text;
            AddressDetailsElementsMap[ADDRESS_DETAILS_LOCALITYNAME].Value = BIZ_AddressDetails_LocalityName_Text.Text;
            AddressDetailsElementsMap[ADDRESS_DETAILS_COUNTRYNAME].Value = BIZ_AddressDetails_CountryName_Text.Text;
        }

        /// <summary>
        /// Fills the organisation name and unstructured name tuples, then the payee tuple with its
        /// nested person name, address and declaration. In each of the first three tuples a context
        /// is set on one child only.
        /// </summary>
        private void CreateMultipleLevelTuple(IDictionary<string, DRADATIXElement> RootElementsMap)
        {
            DRADATIXElement elementsPayee = RootElementsMap[PAYEE_TUPLE];

            DRADATIXElement elementsUNStructured = RootElementsMap[UNNAME_TUPLE];

            DRADATIXElement elementsORGname = RootElementsMap[ORGNAME_TUPLE];
            IDictionary<string, DRADATIXElement> orgnameElementsMap = elementsORGname.ChildElementsMap;
            orgnameElementsMap[ORGNAMECODE].Context = _ContextList[0];
            orgnameElementsMap[ORGNAMECODE].Value = OrganisationNameDetails_OrganisationalNameType_Code.Text;
            orgnameElementsMap[ORGNAMETEXT].Value = OrganisationNameDetails_OrganisationalName_Text.Text;

            IDictionary<string, DRADATIXElement> unnameElementsMap = elementsUNStructured.ChildElementsMap;
            unnameElementsMap[UNNAME_USAGE_CODE].Context = _ContextList[0];
            unnameElementsMap[UNNAME_USAGE_CODE].Value = PersonUnstructuredName_Usage_Code.Text;
            unnameElementsMap[UNNAME_FULLNAME].Value = PersonUnstructuredName_FullName_Text.Text;

            IDictionary<string, DRADATIXElement> elementsPayeeElementsMap = elementsPayee.ChildElementsMap;
            elementsPayeeElementsMap[TFN].Value = Identifiers_TaxFileNumber_Identifier.Text;
            elementsPayeeElementsMap[TFN].Context = _ContextList[0];
            // The exemption code is written only when the combo text is not empty; otherwise the
            // element is left unset.
            if (IdentificationExemptionDetails_TFNExemptionType_Code.Text != "")
            {
                elementsPayeeElementsMap[TFN_EXEMPTIONTYPE].Value =
                    IdentificationExemptionDetails_TFNExemptionType_Code.Text;
            }

            DateTime dt = (DateTime)PersonDemographicDetails_Birth_Date.SelectedDate;
            elementsPayeeElementsMap[BIRTH_DATE].Value = dt.Year + "-" + dt.Month.ToString().PadLeft(2, '0') + "-" + dt.Day.ToString().PadLeft(2, '0');

            // The payroll number is the fixed value "1".
            elementsPayeeElementsMap[PAYROLL_NUMBER].Value = "1";
            elementsPayeeElementsMap[RESIDENCY_STATUS].Value = Residency_TaxPurposesPersonStatus_Indicator.IsChecked.ToString().ToLower();
            // Only the first character of the combo text is sent; empty text makes Substring
            // throw, and the handler's catch reports it.
            elementsPayeeElementsMap[PAYMENT_BASIS].Value = PaymentArrangement_PaymentBasis_Code.Text.Substring(0,1);

            elementsPayeeElementsMap[TAX_FREE_THRESHOLD_INDICATOR].Value = TaxOffsetClaim_TaxFreeThreshold_Indicator.IsChecked.ToString().ToLower();
            elementsPayeeElementsMap[SENIORS_TAX_OFFSET_INDICATOR].Value = TaxOffsetClaim_SeniorAustraliansTaxOffset_Indicator.IsChecked.ToString().ToLower();
            elementsPayeeElementsMap[TAX_ZONE_INDICATOR].Value = TaxOffsetClaim_Zone_Indicator.IsChecked.ToString().ToLower();
            elementsPayeeElementsMap[OVERSEAS_FORCES_INDICATOR].Value = TaxOffsetClaim_OverseasForces_Indicator.IsChecked.ToString().ToLower();
            elementsPayeeElementsMap[DEPENDENT_SPOUSE_INDICATOR].Value = TaxOffsetClaim_DependantSpouse_Indicator.IsChecked.ToString().ToLower();
            elementsPayeeElementsMap[INVALID_INDICATOR].Value = TaxOffsetClaim_ParentSpouseOrInvalidRelative_Indicator.IsChecked.ToString().ToLower();

            elementsPayeeElementsMap[HECS_INDICATOR].Value = StudentLoan_HigherEducationLoanProgramme_Indicator.IsChecked.ToString().ToLower();
            elementsPayeeElementsMap[SFSS_INDICATOR].Value = StudentLoan_StudentFinancialSupplementScheme_Indicator.IsChecked.ToString().ToLower();

            DRADATIXElement elementsPersonNameDetails = elementsPayeeElementsMap[PERSON_NAME_DETAILS_TUPLE];
            // One person name occurrence is created under the payee, and all name fields go into
            // it.
            IList<DRADATIXElement> occurrencesPersonNameDetails = elementsPersonNameDetails.CreateOccurrences(1);
            IDictionary<string, DRADATIXElement> elementsPersonNameDetailsElementsMap = occurrencesPersonNameDetails[0].ChildElementsMap;

            elementsPersonNameDetailsElementsMap[PERSON_NAME_TYPE].Value = PersonNameDetails_PersonNameType_Code.Text;
            elementsPersonNameDetailsElementsMap[PERSON_NAME_CURRENCY].Value = PersonNameDetails_Currency_Code.Text;
            elementsPersonNameDetailsElementsMap[PERSON_NAME_FAMILYNAME].Value = PersonNameDetails_FamilyName_Text.Text;
            elementsPersonNameDetailsElementsMap[PERSON_NAME_GIVENNAME].Value = PersonNameDetails_GivenName_Text.Text;
            elementsPersonNameDetailsElementsMap[PERSON_NAME_OTHERNAME].Value = PersonNameDetails_OtherGivenName_Text.Text;



            DRADATIXElement elementsAddressDetails = elementsPayeeElementsMap[ADDRESS_DETAILS_TUPLE];
            IDictionary<string, DRADATIXElement> AddressDetailsElementsMap = elementsAddressDetails.ChildElementsMap;
            AddressDetailsElementsMap[ADDRESS_DETAILS_OVERSEASINDICATOR].Value = AddressDetails_OverseasAddress_Indicator.IsChecked.ToString().ToLower();
            AddressDetailsElementsMap[ADDRESS_DETAILS_USAGECODE].Value = AddressDetails_Usage_Code.Text;
            AddressDetailsElementsMap[ADDRESS_DETAILS_LINE1].Value = AddressDetails_Line1_Text.Text;

            AddressDetailsElementsMap[ADDRESS_DETAILS_LOCALITYNAME].Value = AddressDetails_LocalityName_Text.Text;

            AddressDetailsElementsMap[ADDRESS_DETAILS_POSTCODE].Value = AddressDetails_Postcode_Text.Text;
            AddressDetailsElementsMap[ADDRESS_DETAILS_STATEORTERRITORYCODE].Value = AddressDetails_StateOrTerritory_Code.Text;
            


            DRADATIXElement elementsDeclaration = elementsPayeeElementsMap[DECLARATION_TUPLE];
            IDictionary<string, DRADATIXElement> declarationElementsMap = elementsDeclaration.ChildElementsMap;
            
            declarationElementsMap[DECLARATION_TYPE].Value = Declaration_StatementType_Code.Text;
            declarationElementsMap[DECLARATION_ACCEPTED].Value = Declaration_StatementAccepted_Indicator.IsChecked.ToString().ToLower();
            // The same two-digit month and day formatting as the business declaration, applied to
            // the payee declaration date.
            dt = (DateTime)Declaration_Signature_Date.SelectedDate;
            declarationElementsMap[DECLARATION_SIGNATUREDATE].Value = dt.Year + "-" + dt.Month.ToString().PadLeft(2, '0') + "-" + dt.Day.ToString().PadLeft(2, '0');
            declarationElementsMap[DECLARATION_SIGNATORYIDENTIFIER].Value = Declaration_SignatoryIdentifier_Text.Text;


        }

        private void ButtonDetails_Click(object sender, RoutedEventArgs e)
        {
            // Acts only when the event comes from a DataGridCell; any other sender is ignored.
            if (sender.GetType() != typeof(DataGridCell))
            {
                return;
            }
            DataGridCell t = (DataGridCell)sender;

            // Each click toggles the popup. On opening, the cell's text is rendered as HTML in the
            // browser control. If the content is not a TextBlock, the popup opens without new
            // content.
            PopupWeb.IsOpen = !PopupWeb.IsOpen;
            if (PopupWeb.IsOpen == true)
            {
                if (t.Content.GetType() != typeof(TextBlock))
                {
                    return;
                }
                TextBlock tb = (TextBlock)t.Content;
                webBrowser1.NavigateToString(tb.Text);
            }
        }

        private void loadEmpDetails(object sender, RoutedEventArgs e)
        {
            if (cbemployees.SelectedItem == null)
            {
                Message.ShowInfo("Please select employee from the drop down list first");
                return;
            }
            // The selected item is cast to String, so the employee list must hold names; the name
            // is then mapped to a card id through globalvars.cards.
            String employeeName = (String)cbemployees.SelectedItem;

            if (!globalvars.cards.ContainsKey(employeeName))
            {
                // Thrown outside any try in this handler, so a missing name is not shown as a
                // message box here.
                throw new Exception("Could not locate employee:" + employeeName + " in employee map");
            }
            string cardId = globalvars.cards[employeeName];

            Cards card = globalvars.loadCardById(Convert.ToInt32(cardId));
            Employee emp = globalvars.getEmployeebyId(Convert.ToInt32(cardId));

            Identifiers_TaxFileNumber_Identifier.Text = emp.textTFN;

            // The name is split on whitespace: the first word becomes the given name and the
            // second the family name. Any further words are dropped, and a single word fills only
            // the given name.
            if (card.name.Split().Count() > 1)
            {
                PersonNameDetails_GivenName_Text.Text = card.name.Split()[0];
                PersonNameDetails_FamilyName_Text.Text = card.name.Split()[1];
            }
            else
            {
                PersonNameDetails_GivenName_Text.Text = card.name;
            }

            PersonDemographicDetails_Birth_Date.SelectedDate = emp.dateDOB;

            // Only the first location on the card is used; with no locations, the address fields
            // keep their earlier values.
            if (card.locations.Count > 0)
            {
                AddressDetails_CountryName_Text.Text = card.locations[0].country;
                AddressDetails_Line1_Text.Text = card.locations[0].address;
               
                AddressDetails_LocalityName_Text.Text = card.locations[0].city;

                AddressDetails_Postcode_Text.Text = card.locations[0].postcode;
                AddressDetails_StateOrTerritory_Code.Text = card.locations[0].state;
                // This only ever sets the indicator to true; for an Australian address it is left
                // as it was.
                if (card.locations[0].country.ToLower() != "australia")
                {
                    AddressDetails_OverseasAddress_Indicator.IsChecked = true;
                }
            }


        }

        private void BIZ_AddressDetails_CountryName_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The comparison is case-insensitive through ToLower, so "Australia" clears the
            // indicator, while any other text, including an empty box, sets it.
            if (BIZ_AddressDetails_CountryName_Text.Text.ToLower() != "australia")
            {
                BIZ_AddressDetails_OverseasAddress_Indicator.IsChecked = true;
            }
            else
            {
                BIZ_AddressDetails_OverseasAddress_Indicator.IsChecked = false;
            }
        }

        private void AddressDetails_CountryName_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rule as the business country box, applied to the payee's country and overseas
            // indicator.
            if (AddressDetails_CountryName_Text.Text.ToLower() != "australia")
            {
                AddressDetails_OverseasAddress_Indicator.IsChecked = true;
            }
            else
            {
                AddressDetails_OverseasAddress_Indicator.IsChecked = false;
            }
        }

        


    }
}
