/*
 * Builds a PAYG payment summary as an XBRL report, sends it to a prelodge or lodge web service,
 * and shows the reply. On start-up the constructor copies company details into the business
 * address fields and loads tooltips from the report taxonomy. It also restores the last keystore
 * choice and, if that works, runs Apply to load the client certificate. Prelodge and Lodge each
 * follow the same path: ConstructDocument writes a validated instance to a temp file,
 * submitSBRrequest wraps it in a standard business document message and calls the service, and
 * parseServiceResult shows the reply's timestamps and event messages. Other handlers fill the form
 * from a stored employee card, mirror the business address into the postal block, and print the
 * form through a document template.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization; 
using System.Windows;
using System.Windows.Markup;

using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Xml.Linq;

using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Session;

using valvovel.aldetix.auth.KeyStore;
using System.Collections.ObjectModel;
using Dradatix.Core.PreLodge;
using Dradatix.Core.Lodge;
using Dradatix.Core.Services;



using System.Security;
using System.Web;
using System.Collections;
using System.Security.Cryptography.X509Certificates;



using Microsoft.Win32;
using System.IO;

using System.Xml.Serialization;

using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Session;
using ValvoVel.Dradatix.Xbrl.Error; 

using valvovel.aldetix.auth.KeyStore;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinPAYGWizard.xaml
    /// </summary>
    public partial class WinPAYGWizard : Window
    {   
        #region Private_Fields

        /// <summary>
        /// The property file name is passed to DRADATIXSession.Init and the report name to
        /// DRADATIXDocumentFactory.GetInstance, in both fillToolTips and ConstructDocument, so the
        /// tooltips and the lodged document come from the same report definition.
        /// </summary>
        private const string REPORT_PROPERTY_FILE = "ATO PAYG Summary Report.v2";
        private const string REPORT_NAME = "ATO PAYG Summary Request.v2";
        /// <summary>
        /// Names use the {namespace}local form. The dimension and domain pair is attached to the
        /// single context built in CreateContextsAndUnits.
        /// </summary>
        private const string REPORTINGPARTY_DIMENSION = "{http://dradatix.dormezo.au/dims/RprtPyType.02.03.dims}ReportPartyTypeDimension";
        private const string REPORTINGPARTY_DOMAIN = "{http://dradatix.dormezo.au/dims/RprtPyType.02.03.dims}ReportingParty";
        private const string INTERMEDIARY_DOMAIN = "{http://dradatix.dormezo.au/dims/RprtPyType.02.03.dims}Intermediary";
        private const string TRUE = "true";
        private const string FALSE = "false";
        /// <summary>
        /// Identifier scheme for the context entity; it is paired with the ABN in textBoxABN when
        /// the context is created.
        /// </summary>
        private const string ABN_SCHEME = "http://www.ato.dormezo.au/abn";
        /// <summary>
        /// These namespace prefixes are joined to local names to form the keys of ChildElementsMap,
        /// for example PYDE + "AddressDetails.Line1.Text". A key whose namespace or version does
        /// not match the taxonomy makes the IDictionary indexer throw KeyNotFoundException when the
        /// document is built.
        /// </summary>
        private const string PYDE = "{http://dradatix.dormezo.au/icls/py/pyde/pyde.02.00.data}";
        private const string PYID = "{http://dradatix.dormezo.au/icls/py/pyid/pyid.02.00.data}";
        private const string PYIN = "{http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data}";
        private const string ADDR = "{http://dradatix.dormezo.au/comnmdle/comnmdle.addressdetails1.02.01.module}";
        private const string PYLK = "{http://dradatix.dormezo.au/icls/py/pylk/pylk.02.00.data}";
        private const string PS = "{http://dradatix.dormezo.au/rprt/ato/ps/ps.0002.lodge.request.02.00.report}";
        private const string LRLA = "{http://dradatix.dormezo.au/icls/lr/lrla/lrla.02.00.data}";
        private const string GFAT = "{http://dradatix.dormezo.au/icls/gfa/gfati/gfati.02.00.data}";
        private const string EDTE = "{http://dradatix.dormezo.au/icls/ed/edte/edte.02.00.data}";
        private const string PRSN = "{http://dradatix.dormezo.au/comnmdle/comnmdle.personstructuredname2.02.00.module}";
        private const string ORGANISATION_DETAILS_BRANCHCODE = PYDE + "OrganisationDetails.OrganisationBranch.Code";
        private const string TAX_AGENT_NUMBER = PYID + "Identifiers.TaxAgentNumber.Identifier";
        private const string ADDRESS_DETAILS_TUPLE = ADDR + "AddressDetails";
        private const string ADDRESS_DETAILS_OVERSEASINDICATOR = PYDE + "AddressDetails.OverseasAddress.Indicator";
        /// <summary>
        /// The address usage code lives in a different version of the namespace than the other
        /// address items. Each element key must carry the exact version its element is defined
        /// under.
        /// </summary>
        private const string PYDE01 = "{http://dradatix.dormezo.au/icls/py/pyde/pyde.02.01.data}";
        private const string ADDRESS_DETAILS_USAGECODE = PYDE01 + "AddressDetails.Usage.Code";
        private const string ADDRESS_DETAILS_ATTENTIONTO = PYDE + "AddressDetails.AttentionTo.Text";
        private const string ADDRESS_DETAILS_LINE1 = PYDE + "AddressDetails.Line1.Text";
        private const string ADDRESS_DETAILS_LINE2 = PYDE + "AddressDetails.Line2.Text";
        private const string ADDRESS_DETAILS_LOCALITYNAME = PYDE + "AddressDetails.LocalityName.Text";
        private const string ADDRESS_DETAILS_POSTCODE = PYDE + "AddressDetails.Postcode.Text";
        private const string ADDRESS_DETAILS_STATEORTERRITORYCODE = PYDE + "AddressDetails.StateOrTerritory.Code";
        private const string ADDRESS_DETAILS_COUNTRYNAME = PYDE + "AddressDetails.CountryName.Text";
        private const string ADDRESS_DETAILS_COUNTRYCODE = PYDE + "AddressDetails.Country.Code";
        /// <summary>
        /// Payee is a root tuple of the report. The withholding, person name and payee address
        /// tuples below are looked up in its children, not in the root map.
        /// </summary>
        private const string PAYEE_TUPLE = PS + "Payee";
        private const string UNNAME_TUPLE = "{http://dradatix.dormezo.au/comnmdle/comnmdle.personunstructuredname1.02.01.module}PersonUnstructuredName";
        private const string PYDE05 = "{http://dradatix.dormezo.au/icls/py/pyde/pyde.02.05.data}";
        private const string UNNAME_USAGE_CODE = PYDE05 + "PersonUnstructuredName.Usage.Code";
        private const string UNNAME_FULLNAME = PYDE + "PersonUnstructuredName.FullName.Text";
        private const string ORGNAME_TUPLE = "{http://dradatix.dormezo.au/comnmdle/comnmdle.organisationname1.02.00.module}OrganisationNameDetails";
        private const string ORGNAMECODE = PYDE + "OrganisationNameDetails.OrganisationalNameType.Code";
        private const string ORGNAMETEXT = PYDE + "OrganisationNameDetails.OrganisationalName.Text";
        private const string TFN_EXEMPTIONTYPE = PYID + "IdentificationExemptionDetails.TFNExemptionType.Code";
        private const string TFN = PYID + "Identifiers.TaxFileNumber.Identifier";
        private const string BIRTH_DATE = PYDE + "PersonDemographicDetails.Birth.Date";
        /// <summary>
        /// Looked up in the payee's child map, not in the root map; it holds the amount and period
        /// items filled in CreateMultipleLevelTuple.
        /// </summary>
        private const string WITHOLDING_TUPLE = PS + "IndividualNonBusinessWithholdingPaymentDetails";
        private const string REMUNERATIONWITHHOLDINGPAYMENTINCOMETYPECODE = LRLA + "Remuneration.WithholdingPaymentIncomeType.Code";
        /// <summary>
        /// Period tuple nested inside the withholding tuple. Its start, end and type children come
        /// from two namespace versions.
        /// </summary>
        private const string PERIOD1 = "{http://dradatix.dormezo.au/comnmdle/comnmdle.perioddetails1.02.01.module}PeriodDetails";
        private const string PERIODSTARTDATE = PYIN + "Period.Start.Date";
        private const string PERIODENDDATE = PYIN + "Period.End.Date";
        private const string PERIODTYPE = "{http://dradatix.dormezo.au/icls/py/pyin/pyin.02.05.data}Period.Type.Code";
        private const string INCOMETAXPAYASYOUGOWITHHOLDINGTAXWITHHELDAMOUN = "{http://dradatix.dormezo.au/icls/rvc/rvctc/rvctc2.02.00.data}IncomeTax.PayAsYouGoWithholding.TaxWithheld.Amount";
        private const string REMUNERATIONINDIVIDUALNONBUSINESSGROSSAMOUNT = LRLA + "Remuneration.IndividualNonBusinessGross.Amount";
        private const string REMUNERATIONINDIVIDUALNONBUSINESSEMPLOYMENTALLOWANCESAMOUNT = LRLA + "Remuneration.IndividualNonBusinessEmploymentAllowances.Amount";
        private const string REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMAAMOUNT = LRLA + "Remuneration.UnusedAnnualOrLongServiceLeavePaymentLumpSumA.Amount";
        private const string REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMACODE = LRLA + "Remuneration.UnusedAnnualOrLongServiceLeavePaymentLumpSumA.Code";
        private const string REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMBAMOUNT = LRLA + "Remuneration.UnusedAnnualOrLongServiceLeavePaymentLumpSumB.Amount";
        private const string REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMDAMOUNT = LRLA + "Remuneration.UnusedAnnualOrLongServiceLeavePaymentLumpSumD.Amount";
        private const string REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMEAMOUNT = LRLA + "Remuneration.UnusedAnnualOrLongServiceLeavePaymentLumpSumE.Amount";
        private const string REMUNERATIONINDIVIDUALNONBUSINESSCOMMUNITYDEVELOPMENTEMPLOYMENTPROJECTAMOUNT = LRLA + "Remuneration.IndividualNonBusinessCommunityDevelopmentEmploymentProject.Amount";
        private const string REMUNERATIONFRINGEBENEFITSREPORTABLEAMOUNT = LRLA + "Remuneration.FringeBenefits.Reportable.Amount";
        private const string SUPERANNUATIONCONTRIBUTIONEMPLOYERCONTRIBUTIONSAMOUNT = "{http://dradatix.dormezo.au/icls/em/emsup/emsup.02.02.data}SuperannuationContribution.EmployerContributions.Amount";
        private const string EXPENSEWORKPLACEGIVINGAMOUNT = "{http://dradatix.dormezo.au/icls/baf/bafpr/bafpr1.02.00.data}Expense.WorkplaceGiving.Amount";
        private const string EXPENSEUNIONORPROFESSIONALASSOCIATIONFEEAMOUNT = "{http://dradatix.dormezo.au/icls/baf/bafpr/bafpr1.02.00.data}Expense.UnionOrProfessionalAssociationFee.Amount";
        private const string REMUNERATIONINDIVIDUALNONBUSINESSEXEMPTFOREIGNEMPLOYMENTINCOMEAMOUNT = "{http://dradatix.dormezo.au/icls/lr/lrla/lrla.02.01.data}Remuneration.IndividualNonBusinessExemptForeignEmploymentIncome.Amount";
        private const string REPORTAMENDMENTINDICATOR = "{http://dradatix.dormezo.au/icls/py/pyin/pyin.02.07.data}Report.Amendment.Indicator";
        /// <summary>
        /// Person name tuple under the payee. CreateMultipleLevelTuple creates one occurrence of it
        /// before filling the name parts.
        /// </summary>
        private const string PERSON_NAME_DETAILS_TUPLE = PRSN + "PersonNameDetails";
        private const string PERSON_NAME_TYPE = PYDE + "PersonNameDetails.PersonNameType.Code";
        private const string PERSON_NAME_CURRENCY = PYDE + "PersonNameDetails.Currency.Code";
        private const string PERSON_NAME_FAMILYNAME = PYDE + "PersonNameDetails.FamilyName.Text";
        private const string PERSON_NAME_GIVENNAME = PYDE + "PersonNameDetails.GivenName.Text";
        private const string PERSON_NAME_OTHERNAME = PYDE + "PersonNameDetails.OtherGivenName.Text";

        /// <summary>
        /// Rebuilt on each ConstructDocument. CreateContextsAndUnits adds exactly one context, so
        /// index 0 is the only valid entry and every element gets that context.
        /// </summary>
        private IList<DRADATIXContext> _ContextList;
        /// <summary>
        /// Report under construction. ConstructDocument replaces it on every call, so values from
        /// an earlier prelodge or lodge do not carry over.
        /// </summary>
        private DRADATIXDocument _Document;
        /// <summary>
        /// Set only by a successful buttonApply_Click. Until then it is null, and that null is what
        /// gets passed to submitSBRrequest.
        /// </summary>
        private X509Certificate2 clientCertificate;
        /// <summary>
        /// Kept in the same order as the items of comboBoxCredentials, so the combo box
        /// SelectedIndex is also the index into this list.
        /// </summary>
        private List<AldetixCredential> credentials;
        /// <summary>
        /// Set as a side effect of getCredentialsFromStore, or by loadLastSBRfields.
        /// buttonApply_Click needs it to read the private key for the chosen alias.
        /// </summary>
        private AldetixKeyStore keyStore;

        /// <summary>
        /// Fixed file names in the TEMP folder. Each prelodge or lodge overwrites the previous
        /// request and response files.
        /// </summary>
        private string prelodgereq = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgereq.tfn.xml";
        private string prelodgeres = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgeres.tfn.xml";
        private string prelodgeresins = Environment.GetEnvironmentVariable("TEMP") + "\\prelodgeres.instance.tfn.xml";
        private string lodgereq = Environment.GetEnvironmentVariable("TEMP") + "\\lodgereq.tfn.xml";
        private string lodgeres = Environment.GetEnvironmentVariable("TEMP") + "\\lodgeres.tfn.xml";
        private string lodgeresins = Environment.GetEnvironmentVariable("TEMP") + "\\lodgeres.instance.tfn.xml";
        /// <summary>
        /// Shared dialog whose FileName outlives the dialog call. buttonApply_Click saves that
        /// FileName as the keystore path, and loadLastSBRfields can preset it.
        /// </summary>
        private Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
 
        #endregion






        #region Constructors
            /// <summary>
            /// Default constructor of the control
            /// </summary>
        public WinPAYGWizard()
        {
            // Must run first, because every following line reads or writes named controls created
            // from the XAML.
            InitializeComponent();
            // Fills globalvars.cards, the name-to-card-id map that loadEmpDetails looks up.
            globalvars.loadCardsMap();



            // Moves back to 1 January of this year: on 14 February, DayOfYear is 45, so
            // AddDays(-44) gives 1 January. The next line then goes back five more years.
            datePickerStart.SelectedDate = DateTime.Today.AddDays((double)(-DateTime.Today.DayOfYear + 1));
            datePickerStart.SelectedDate = datePickerStart.SelectedDate.Value.AddYears(-5);
            passwordBox1.Password = "<KEYSTORE_PASSWORD>";
            datePickerEnd.SelectedDate = DateTime.Today;

            PersonDemographicDetails_Birth_Date.SelectedDate = DateTime.Today;
            

            // These directories must be set before DRADATIXSession.Init runs in fillToolTips,
            // because Init reads the report properties and taxonomies from them.
            Dictionary<ConfigurationProperty, string> configurationPropertiesTest = new Dictionary<ConfigurationProperty, string>();
            configurationPropertiesTest.Add(ConfigurationProperty.HOME_DIR, AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au");
            configurationPropertiesTest.Add(ConfigurationProperty.PROPERTIES_DIR, AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au\\rep.properties");
            configurationPropertiesTest.Add(ConfigurationProperty.TAXONOMIES_DIR, AppDomain.CurrentDomain.BaseDirectory + "\\dradatix_au");
            DRADATIXSession.ConfigurationProperties = configurationPropertiesTest;

            // Fills the business fields from company settings. fillToolTips then loads the report
            // definition and sets the tooltips.
            getTFNDFields();
            fillToolTips();
            // The items are employee names. loadEmpDetails casts the selected item to string and
            // uses it as the key into globalvars.cards.
            cbemployees.ItemsSource = globalvars.getEmployees();


            // Returns true when a saved keystore, credential and password were restored into the
            // controls. Apply then runs with null arguments, which it never reads, so the
            // certificate is ready without a click.
            if (CommonFunctions.loadLastSBRfields(out credentials, comboBoxCredentials, passwordBox1, out keyStore, dlg))
            { 
                buttonApply_Click(null, null); //after loading credentials and setting the password 
            }
        }




        /// <summary>
        /// Copies the selected employee's tax file number, name, birth date and first address into
        /// the payee fields. It needs both the card and the employee record that share one card id.
        /// </summary>
        private void loadEmpDetails(object sender, RoutedEventArgs e)
        {
            if(cbemployees.SelectedItem==null)
            {
                Message.ShowInfo("Please select employee from the drop down list first");
                return;
            }
            string name = (string)cbemployees.SelectedItem;
            if (!globalvars.cards.ContainsKey(name))
            {
                // Not caught here, so a name missing from the map surfaces as an unhandled
                // exception from the click handler.
                throw new Exception("Could not locate employee:" + name + " in employee map");
            }
            string cardid = globalvars.cards[name];
            
            // The id string from the map is parsed once per call, and both the card and the
            // employee record are loaded with it.
            Cards card = globalvars.loadCardById(Convert.ToInt32(cardid));
            Employee emp = globalvars.getEmployeebyId(Convert.ToInt32(cardid));

            Identifiers_TaxFileNumber_Identifier.Text = emp.textTFN;
            // Split() breaks on whitespace. For "A B C" the given name becomes A and the family
            // name B, and later tokens are dropped. A single token fills only the given name and
            // leaves the family name as it was.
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
            // Only the first stored location is used, and nothing is copied when the card has
            // none.
            if(card.locations.Count>0)
            {
                AddressDetails_CountryName_Text.Text = card.locations[0].country;
                AddressDetails_Line1_Text.Text= card.locations[0].address;
                AddressDetails_LocalityName_Text.Text = card.locations[0].city;
                AddressDetails_Postcode_Text.Text = card.locations[0].postcode;
                AddressDetails_StateOrTerritory_Code.Text = card.locations[0].state;
                // The check ignores case. It can set the overseas flag but never clears it, so a
                // flag set by an earlier employee stays checked.
                if (card.locations[0].country.ToLower() != "australia")
                {
                    AddressDetails_OverseasAddress_Indicator.IsChecked = true;
                }
            }
        }
        #endregion
     
        /// <summary>
        /// Wraps one instance in a standard business document message and calls the prelodge or
        /// lodge client chosen by serviceType. It returns the service's reply message. On any
        /// failure it shows the error and returns an empty message whose header is null, which
        /// every caller tests. If instance is given, xbrlFile is not read.
        /// </summary>
        public StandardBusinessDocumentMessageType submitSBRrequest(Dradatix.Core.Services.ServiceType serviceType, String messegeType, X509Certificate2 stored,String xbrlFile,XmlElement instance=null)
        {

                StandardBusinessDocumentMessageType specificRequest = new StandardBusinessDocumentMessageType();

                // The receiver is identified by its internet domain name rather than by an agency
                // code.
                PartyType Receiver = new PartyType();
                Receiver.IdentificationDetailsIdentifierDesignationText = "ato.dormezo.au";
                Receiver.IdentificationDetailsIdentifierNameText = IdentificationDetailsIdentifierNameTextType.AgencyInternetDomainName;


                SoftwareInformationType Sender = new SoftwareInformationType();
                Sender.OrganisationNameDetailsOrganisationalNameText = "welreVia Consulting Pty Ltd";
                Sender.SoftwareInformationProductNameText = "Nominal Accounting";
                Sender.SoftwareInformationProductVersionText = "2.0";

                // A single timestamp, taken in UTC, marked as produced by the business entity.
                MessageTimestampType[] timestampTypes = { new MessageTimestampType() };
                timestampTypes[0].MessageTimestampGenerationDatetime = DateTime.UtcNow;
                timestampTypes[0].MessageTimestampGenerationSourceCode = MessageTimestampGenerationSourceCodeType.BusinessEntity;

                //header
                StandardBusinessDocumentHeaderType header = new StandardBusinessDocumentHeaderType();
                header.MessageTypeText = messegeType;
                header.MessageTimestamps = timestampTypes;
                header.Receiver = Receiver;
                header.SoftwareInformation = Sender;

                List<BusinessDocumentType> businessDocumentTypes = new List<BusinessDocumentType>();
                List<BusinessDocumentInstanceType> businessDocumentInstanceTypes = new List<BusinessDocumentInstanceType>();
                BusinessDocumentType docType = new BusinessDocumentType();
                BusinessDocumentInstanceType instanceType = new BusinessDocumentInstanceType();
                // The instance and its document descriptor both carry sequence number 1, which
                // pairs the body instance with the header entry.
                instanceType.BusinessDocumentSequenceNumber = "1";

                if (instance == null)
                {
                    // Setting XmlResolver to null stops the loader from fetching external
                    // resources such as DTDs referenced by the file.
                    XmlDocument domDoc = new XmlDocument();
                    domDoc.XmlResolver = null;
                    domDoc.Load(xbrlFile);
                    instanceType.BusinessDocumentInstanceText = domDoc.DocumentElement;
                }
                else
                {
                    instanceType.BusinessDocumentInstanceText = instance;
                }

                //the prelodge request is validated against the lodge report schema
                if (messegeType == "ps.0002.prelodge.request.02.00")
                {
                    messegeType = "ps.0002.lodge.request.02.00";
                }
                // For a lodge request this ends in ps.0002.lodge.request.02.00.report.xsd. A
                // prelodge request points at the same schema because of the rewrite above.
                docType.BusinessDocumentValidationUniformResourceIdentifierText = "http://dradatix.dormezo.au/taxonomy/dradatix_au_reports/ato/ps/ps_0002/" + messegeType + ".report.xsd";

                docType.BusinessDocumentCreationDatetime = DateTime.UtcNow;
                docType.BusinessDocumentBusinessGeneratedIdentifierText = "BIZ_GUID";
                docType.BusinessDocumentGovernmentGeneratedIdentifierText = "DORMEZO_GUID";
                docType.BusinessDocumentSequenceNumber = "1";
                businessDocumentTypes.Add(docType);

                businessDocumentInstanceTypes.Add(instanceType);


                header.BusinessDocuments = businessDocumentTypes.ToArray();
                //END "6. Compose an DRADATIX Header" *****************************************
                // // "7. Compose an DRADATIX Body" *****************************************
                StandardBusinessDocumentBodyType body = new StandardBusinessDocumentBodyType();
                body.BusinessDocumentInstances = businessDocumentInstanceTypes.ToArray();
                // // END "7. Compose an DRADATIX Body" *****************************************
                specificRequest.StandardBusinessDocumentHeader = header;
                specificRequest.StandardBusinessDocumentBody = body;
                X509Certificate2 cert = stored;
               
            
                StandardBusinessDocumentMessageType submission = specificRequest; 


                // Busy cursor taken from the window resource CursorGrab. Each return path inside
                // the try and the code after the catch set it back to null.
                Mouse.OverrideCursor = ((TextBlock)Resources["CursorGrab"]).Cursor;

            try
            {
                StandardBusinessDocumentMessageType sbdmt = null;
                // Only Lodge and Prelodge have cases. Any other value leaves the switch with
                // nothing sent and falls through to the empty return at the end.
                switch (serviceType)
                {
                case ServiceType.Lodge:
                    RequestLodgeReport lodgeReportRequestType = new RequestLodgeReport();
                        lodgeReportRequestType.StandardBusinessDocumentMessage = submission;
                        // The string names an endpoint configuration, which must exist in the
                        // application config file.
                        Lodge02Client lodgeClient = new Lodge02Client("Lodge.02.Port");
                        try
                        {
                            // The certificate has to be on the client credentials before the call,
                            // because it is what the service authenticates.
                            lodgeClient.ClientCredentials.ClientCertificate.Certificate = cert;
                            ResponseLodgeReport responseLodgeReportType1 = lodgeClient.LodgeReport(lodgeReportRequestType);

                            NonRepudiationType nonRepudiation1 = responseLodgeReportType1.NonRepudiation;
                            sbdmt = responseLodgeReportType1.StandardBusinessDocumentMessage;

                            // Close runs only after a successful reply. On failure the catch calls
                            // Abort instead and rethrows, so the outer catch can build the message
                            // for the user.
                            lodgeClient.Close();

                            Mouse.OverrideCursor = null;
                            return sbdmt;


                        }
                        catch (Exception)
                        {
                            lodgeClient.Abort();
                            throw;
                        }

                case ServiceType.Prelodge:
                    RequestPreLodgeReport preLodgeReportRequestType = new RequestPreLodgeReport();
                        preLodgeReportRequestType.StandardBusinessDocumentMessage = submission;
                        // Same pattern as the lodge branch: set the certificate, call, Close on
                        // success, Abort and rethrow on failure.
                        PreLodge02Client preLodgeClient = new PreLodge02Client("PreLodge.02.Port");
                        try
                        {


                            preLodgeClient.ClientCredentials.ClientCertificate.Certificate = cert;
                            ResponsePreLodgeReport responsePreLodgeReportType = preLodgeClient.PreLodgeReport(preLodgeReportRequestType);

                            sbdmt = responsePreLodgeReportType.StandardBusinessDocumentMessage;
                            preLodgeClient.Close();

                            Mouse.OverrideCursor = null;
                            return sbdmt;


                        }
                        catch (Exception)
                        {
                            preLodgeClient.Abort();
                            throw;
                        }

                
                }
                  
            }
            catch (Exception e)
            {
                // Joins the outer message and up to two levels of inner exception messages.
                // Service faults often hold the useful text in those inner exceptions.
                string eMsg;
                eMsg="Error while submitting request:\n" + e.Message + "\n";
                if (e.InnerException!=null)
                {
                    eMsg+=e.InnerException.Message+"\n";
                    if (e.InnerException.InnerException != null)
                    {
                        eMsg += e.InnerException.InnerException.Message;
                    }
                }
                // A plain substring test on the combined text. Any message containing "connecting"
                // gets a network hint put in front of it.
                if (eMsg.Contains("connecting"))
                {
                    eMsg = eMsg.Insert(0, "Possible connection problem, make sure connection to the network is working properly\n");
                        
                }
                    Message.ShowInfo(eMsg);
            }
            Mouse.OverrideCursor = null;

            // Empty message: its header is null, which callers read as the error already having
            // been shown.
            return new StandardBusinessDocumentMessageType();
        }


        /// <summary>
        /// Opens the keystore file, stores it in keyStore as a side effect, and returns its
        /// credentials as a list. On failure it shows the error and returns null.
        /// </summary>
        private List<AldetixCredential> getCredentialsFromStore (String filename)
        {

            try
            {
                keyStore = AldetixKeyStore.GetInstance(new FileInfo(filename));
                AldetixConfig config = keyStore.Config;
                String sksLocation = config.GetKeyStoreLocation().FullName;

                ReadOnlyCollection<AldetixCredential> credentialsx = keyStore.GetAllCredentials();



                // ToList copies the credentials into a new list, so the caller can index it in
                // step with the combo box items.
                return credentialsx.ToList<AldetixCredential>();

            }
            catch (Exception e)
            {
                Message.Show("Error while getting credentials from store\n", e.Message);
            }

            return null;
        }

        /// <summary>
        /// Lets the user pick a keystore file, loads its credentials, and lists them in
        /// comboBoxCredentials in the same order as the credentials field.
        /// </summary>
        private void buttonLoadStore_Click(object sender, RoutedEventArgs e)
        {
            // Suggested path under the roaming application data folder. The user can browse
            // elsewhere, and the chosen path stays in dlg.FileName for Apply to save.
            dlg.FileName = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\AUSkey\\keystore.xml"; // Default file name
            dlg.DefaultExt = ".xml"; // Default file extension
            dlg.Filter = "Keystore(.xml)|*.xml"; // Filter files by extension 

            // Show open file dialog box
            if (dlg.ShowDialog() == false)
            {

                return;
            }
          

           
            //load the keystore
            credentials = getCredentialsFromStore(dlg.FileName);

            // A null list means getCredentialsFromStore failed and has already shown its message,
            // so the old combo items are left alone.
            if (credentials == null)
            {
                return;
            }
            //// parse and display credentials to the user
            comboBoxCredentials.Items.Clear();
            for (int i = 0; i < credentials.Count; i++)
            {

               
                // Items are added in list order, so SelectedIndex i always refers to
                // credentials[i].
                comboBoxCredentials.Items.Add("Name: " + credentials[i].OrganisationLegalName + " ABN: " + credentials[i].OrganisationAbn);
            }

            // Selecting the first item raises SelectionChanged, which copies that credential's ABN
            // into textBoxABN.
            comboBoxCredentials.SelectedIndex = 0;
        }


        /// <summary>
        /// Checks the chosen credential, the period dates and the password, then reads the private
        /// key certificate into clientCertificate. The button turns red on any failure and light
        /// green on success.
        /// </summary>
        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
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
            if (passwordBox1.Password == null|| passwordBox1.Password.Length==0)
            {
                Message.ShowInfo("Please enter the password for the selected credentials");
                buttonApply.Background = new SolidColorBrush(Colors.Red);
                return;
            }

            // Guards the index lookup below. If the lists differ in length, SelectedIndex may not
            // point at the matching credential.
            if (credentials.Count != comboBoxCredentials.Items.Count)
            {
                Message.ShowInfo("Can't locate selected credential from combobox in the credentials list");
                buttonApply.Background = new SolidColorBrush(Colors.Red);
                return;
            }
            AldetixCredential credentia = credentials[comboBoxCredentials.SelectedIndex];
            if (credentia == null)
            {
                Message.ShowInfo("Can't locate selected credential from combobox in the credentials list");
                buttonApply.Background = new SolidColorBrush(Colors.Red);
                return;
            }

            // The keystore API takes a SecureString, so the password text is copied into one
            // character by character.
            SecureString secureString1 = new SecureString();
            String pwd=passwordBox1.Password;
            foreach (var c in pwd)
            {
                secureString1.AppendChar(c);
            }

            try
            {
                // A wrong password or alias throws here, and the catch turns the button red. On
                // success the keystore path, credential text and password are saved, and the next
                // constructor run restores them through loadLastSBRfields.
                clientCertificate = keyStore.GetPrivateKey(credentia.Alias, secureString1);
                buttonApply.Background = new SolidColorBrush(Colors.LightGreen);
                CommonFunctions.saveSBRfields(dlg.FileName, comboBoxCredentials.Text, passwordBox1.Password);

            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to get private key from store, possibly wrong password.\n" + ex.Message, "Certificate Error");
                buttonApply.Background = new SolidColorBrush(Colors.Red);
            }

        }
        /// <summary>
        /// displays the messages received after lodgement, prelodgement
        /// </summary>
        /// <param name="loaded"></param>
        private void parseSBDMHeader(XDocument loaded)
        {

            var x = from p in loaded.Descendants("{http://dradatix.dormezo.au/comn/sbdm.02.data}MessageTimestamp")
                    select p;
            List<basTimestamp> tstamps = new List<basTimestamp>();
            
           // Both the datetime and source children must be present. A missing one makes .Value
           // throw, because Element returns null. Convert.ToDateTime parses with the current
           // culture.
           foreach (XElement stamp in x)
                {
                    basTimestamp tstamp = new basTimestamp();
                    tstamp.Timestamp =Convert.ToDateTime( stamp.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Timestamp.Generation.Datetime").Value);
                    tstamp.Source= stamp.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Timestamp.GenerationSource.Code").Value;
                    



                    tstamps.Add(tstamp);
                }
                dataGridTimeStamps.ItemsSource = tstamps;
            



            var msgs = from p in loaded.Descendants("{http://dradatix.dormezo.au/comn/sbdm.02.data}MessageEventItem")
                    select p;
           List<basMessage> listmsgs = new List<basMessage>();

            // Each child of an event item is optional. Missing ones leave that basMessage property
            // at its default, so partly filled events still show.
            foreach (XElement msg in msgs)
                {
                    basMessage message = new basMessage();
                    XElement tmp = msg.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Error.Code");
                    if (tmp != null)
                        message.Error = tmp.Value;

                    tmp = msg.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Severity.Code");
                    if (tmp !=null)
                        message.Severity = tmp.Value;

                    tmp = msg.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Short.Description");
                    if (tmp != null)
                        message.Description = tmp.Value;

                    tmp = msg.Element("{http://dradatix.dormezo.au/comn/sbdm.02.data}Message.Event.Item.Detailed.Description");
                    if (tmp != null)
                        message.Details = tmp.Value;



                    listmsgs.Add(message); 
                }

                dataGridMessages.ItemsSource = listmsgs;


            



        }

        /// <summary>
        /// get a description from the report document
        /// </summary>
        /// <param name="name"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        /// 

        string getToolTipByName(string name, DRADATIXDocument t)
        {
            string ret = "No further details";

            
            //prepare the element name
            string aname = name.ToLower().Replace("_", ".");

            // Only the exact prefix "biz." is removed. Names starting with BIZ2_ keep "biz2." and
            // only match an element whose name contains that text.
            if(aname.StartsWith("biz."))
                aname= aname.Substring(4);

            for (int i = 0; i < t.Elements.Count; i++)
            {
                // A substring test, so the first partial match wins. A short control name can pick
                // up the label of a longer element that contains it.
                if (t.Elements[i].Name.ToLower().Contains(aname))
                {
                    IList<string> labels = t.Elements[i].Labels;

                    //expecting for the description to be in the last item
                        return labels[labels.Count - 1];
                 }

            }
            return ret;

        }
        /// <summary>
        /// this function loads the reference document and initializes the tooltips from the schema description.
        /// </summary>
        private void fillToolTips()
        {

            DRADATIXSession.Init(REPORT_PROPERTY_FILE);
            DRADATIXDocument t = DRADATIXDocumentFactory.GetInstance(REPORT_NAME);

            List<UIElement> list = new List<UIElement>();
            list.AddRange(globalvars.FindChildren<TextBox>(prelodgeGrid));
            list.AddRange(globalvars.FindChildren<CheckBox>(prelodgeGrid));
            list.AddRange(globalvars.FindChildren<ComboBox>(prelodgeGrid));
            list.AddRange(globalvars.FindChildren<DatePicker>(prelodgeGrid));
            list.AddRange(globalvars.FindChildren<TextBox>(lodgeGrid));
            list.AddRange(globalvars.FindChildren<CheckBox>(lodgeGrid));
            list.AddRange(globalvars.FindChildren<ComboBox>(lodgeGrid));
            list.AddRange(globalvars.FindChildren<DatePicker>(lodgeGrid));

            for (int i = 0; i < list.Count; i++)
            {
                UIElement item = list[i];
                // The tooltip stays open for 10000 ms, that is 10 seconds.
                ToolTipService.SetShowDuration(item, 10000);


                // The exact type is compared, so controls of a derived type are collected but get
                // no tooltip.
                if (item.GetType() == typeof(TextBox))
                {
                    ((TextBox)item).ToolTip = getToolTipByName(((TextBox)item).Name, t);
                }
                else if (item.GetType() == typeof(CheckBox))
                {
                    ((CheckBox)item).ToolTip = getToolTipByName(((CheckBox)item).Name, t);
                }
                else if (item.GetType() == typeof(ComboBox))
                {
                    // A combo box keeps a tooltip already set in XAML; only combo boxes without
                    // one get the looked-up text.
                    if (((ComboBox)item).ToolTip == null)
                        ((ComboBox)item).ToolTip = getToolTipByName(((ComboBox)item).Name, t);

                }
                else if (item.GetType() == typeof(DatePicker))
                {
                    ((DatePicker)item).ToolTip = getToolTipByName(((DatePicker)item).Name, t);
                }
                
            }
            
            
            
        }
        /// <summary>
        /// Loads the reply file written by the prelodge or lodge handler and shows its contents in
        /// the two grids.
        /// </summary>
        private void parseServiceResult(String filename)
        {
            XDocument loaded = XDocument.Load(filename);
                parseSBDMHeader(loaded);

        }

        /// <summary>
        /// this function initializes company specific BIZ fields to be used in the 
        /// the TFND document
        /// </summary>
        private void getTFNDFields()
        {
            //this project has no wizard page to get company specific information, so we fetch from the company settings
           
            BIZ_AddressDetails_Line1_Text.Text = globalvars.mycompany.companyAddress1;
            // Company settings fill the business address block. The postal block copies these
            // fields while SameAsBusiness is checked.
            BIZ_AddressDetails_Line2_Text.Text = globalvars.mycompany.companyAddress2;
            // The country name is stored in lower case.
            BIZ_AddressDetails_CountryName_Text.Text = globalvars.mycompany.companyCountry.ToLower();
            BIZ_AddressDetails_LocalityName_Text.Text = globalvars.mycompany.companyCity;
            BIZ_AddressDetails_Postcode_Text.Text = globalvars.mycompany.companyPostCode.ToString();
            // The state is selected only when the company state equals one of the combo items. An
            // index of -1 leaves the current selection unchanged.
            int index = BIZ_AddressDetails_StateOrTerritory_Code.Items.IndexOf(globalvars.mycompany.companyState);
            if (index != -1)
                BIZ_AddressDetails_StateOrTerritory_Code.SelectedIndex = index;
            
            // This ABN comes from company settings and is used for printing in GetFormObject. The
            // report context uses textBoxABN, which comes from the selected credential.
            identifier.Text = globalvars.mycompany.companyABN;
            OrganisationNameDetails_OrganisationalName_Text.Text =  globalvars.mycompany.companyName;
            
            

           
            
            
        }

        /// <summary>
        /// Copies the ABN of the newly chosen credential into textBoxABN. A cleared selection
        /// (index below 0) is ignored.
        /// </summary>
        private void comboBoxCredentials_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxCredentials.SelectedIndex < 0)
                return;
            try
            {
            // If the combo box and credentials list are out of step, the index can be out of
            // range; the catch reports that instead of crashing.
            textBoxABN.Text = credentials[comboBoxCredentials.SelectedIndex].OrganisationAbn;
            } catch (Exception ex)
            {
            Message.Show("Error in selection, please consider contacting Nominal support at support@accounting-software.example", ex.Message);
            }
        }

 
        
      
        /// <summary>
        /// REQUEST TO CREATE PRELODGEMENT FORM 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPrelodge_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!this.ConstructDocument(prelodgereq))
                    return;
                StandardBusinessDocumentMessageType resultDoc = this.submitSBRrequest(ServiceType.Prelodge, "ps.0002.prelodge.request.02.00", clientCertificate, prelodgereq);
                if (resultDoc.StandardBusinessDocumentHeader == null)
                {
                    return;
                }

                // The reply is written to a file and read back by parseServiceResult, so a copy of
                // the last reply stays in TEMP.
                StreamWriter writer = new StreamWriter(prelodgeres);
                XmlSerializer x = new XmlSerializer(resultDoc.GetType());
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                //Add a prefix-namespace pair to the object
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");
 
                x.Serialize(writer, resultDoc, ns);
                writer.Close();
                parseServiceResult(prelodgeres);
            }
            catch (DRADATIXException s)
            {
                // Commas and parentheses become line breaks so long library messages wrap:
                // "a(b,c)" shows as a, b and c on separate lines.
                Message.Show("DRADATIX error while preloding PAYG summary", s.Message.Replace(",", "\n").Replace("(", "\n").Replace(")", "\n"));
            }
            catch (Exception ex)
            {

                Message.Show("Error while prelodging PAYG summary\n", ex.Message);
               
            }
        }
        /// <summary>
        /// REQUEST TO CREATE LODGEMENT FORM 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLodge_Click(object sender, RoutedEventArgs e)
        {
            // The cast assumes the application's main window is a MainWindow; any other window
            // type would throw here.
            if (((MainWindow)Application.Current.MainWindow).isDemo)
            {
                Message.ShowInfo("Lodgement of DRADATIX forms is only available in the full version of Nominal Accounting\nPlease visit our website at http://www.accounting-software.example to purchase your license");
                return;
            }

            try
            {
                if (!this.ConstructDocument(lodgereq))
                    return;
                StandardBusinessDocumentMessageType resultDoc = this.submitSBRrequest(ServiceType.Lodge, "ps.0002.lodge.request.02.00", clientCertificate, lodgereq);
                if (resultDoc.StandardBusinessDocumentHeader == null)
                {
                    return;
                }

                StreamWriter writer = new StreamWriter(lodgeres);
                XmlSerializer x = new XmlSerializer(resultDoc.GetType());
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                //Add a prefix-namespace pair to the object
                ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");

                x.Serialize(writer, resultDoc, ns);
                writer.Close();
                parseServiceResult(lodgeres);
            }
            catch (DRADATIXException s)
            {
                Message.Show("DRADATIX error while lodging PAYG summary", s.Message.Replace(",", "\n").Replace("(", "\n").Replace(")", "\n"));
            }
            catch (Exception ex)
            {

                Message.Show("Error while lodging PAYG summary\n", ex.Message);
               
            }
            
        }

        /// <summary>
        /// Builds a fresh report from the form, validates it, and writes it to filename only when
        /// validation finds no errors. It returns false after showing one message per error. The
        /// context must exist before the fill methods run, because they assign _ContextList[0].
        /// </summary>
        public bool ConstructDocument(string filename)
        {
            DRADATIXSession.Init(REPORT_PROPERTY_FILE);
            _Document = DRADATIXDocumentFactory.GetInstance(REPORT_NAME);
            _Document.EnableAutoContextSettingForTupleItems();
            _ContextList = new List<DRADATIXContext>();

            CreateContextsAndUnits();

            IDictionary<string, DRADATIXElement> RootElementsMap = _Document.ChildElementsMap;

           CreateTopLevelItems(RootElementsMap);
           CreateTopLevelTuple(RootElementsMap);
           CreateMultipleLevelTuple(RootElementsMap);
           
            // Validation runs on the whole document after all three fill steps, so errors from
            // every part are reported together.
            IList<DRADATIXValidationError> validationErrors = _Document.Validate();
            if (validationErrors.Count == 0)
            {

                FileInfo outputFile = new FileInfo(filename);
                _Document.Produce(outputFile, false);
                return true;
            }
            else
            {
                for (int i = 0; i < validationErrors.Count; i++)
                {
                    // One message box per error, so many errors mean many dialogs in a row.
                    Message.ShowInfo("Code: " + validationErrors[i].ErrorCode + " Description : " + validationErrors[i].DetailedDescription);
                }
                return false;
            }

        }

        /// <summary>
        /// Creates the single context C001: the ABN from textBoxABN under the ABN scheme, the
        /// period from the two date pickers, and the reporting-party dimension. Casting a date
        /// picker with no date throws InvalidOperationException; Apply checks this, but
        /// ConstructDocument does not.
        /// </summary>
        private void CreateContextsAndUnits()
        {
            

            DRADATIXPeriod duration = _Document.CreateDurationPeriod((DateTime)datePickerStart.SelectedDate, (DateTime)datePickerEnd.SelectedDate);

            DRADATIXDimensionDomain dimensionDomain = _Document.CreateDimensionDomain(REPORTINGPARTY_DIMENSION, REPORTINGPARTY_DOMAIN);

            IList<DRADATIXDimensionDomain> dimensionDomainList = new List<DRADATIXDimensionDomain>();
            dimensionDomainList.Add(dimensionDomain);

            DRADATIXContext context = _Document.CreateContext("C001", textBoxABN.Text, ABN_SCHEME, duration, dimensionDomainList);
            _ContextList.Add(context);

        }

        /// <summary>
        /// Sets the only top-level item, the branch code, to the fixed value "1" in the shared
        /// context.
        /// </summary>
        private void CreateTopLevelItems(IDictionary<string, DRADATIXElement> RootElementsMap)
        {
            DRADATIXElement orgElement = RootElementsMap[ORGANISATION_DETAILS_BRANCHCODE];
            orgElement.Value = "1";
            orgElement.Context = _ContextList[0];
        }

        /// <summary>
        /// Creates four address tuple occurrences. Occurrence 2 is filled from the business fields
        /// and occurrence 3 from the postal (BIZ2) fields. In each filled block, only the overseas
        /// indicator is given the context explicitly.
        /// </summary>
        private void CreateTopLevelTuple(IDictionary<string, DRADATIXElement> RootElementsMap)
        {
            DRADATIXElement addressDetailsTupleElement = RootElementsMap[ADDRESS_DETAILS_TUPLE];
            IList<DRADATIXElement> addressDetailsOccurList = addressDetailsTupleElement.CreateOccurrences(4);


            IDictionary<string, DRADATIXElement> addressDetailsChildElementMap = addressDetailsOccurList[0].ChildElementsMap;

        
            IDictionary<string, DRADATIXElement> addressDetailsChildElementMapBiz = addressDetailsOccurList[2].ChildElementsMap;

        
            // A nullable bool's ToString gives "True" or "False", which is lowered to the
            // "true"/"false" form XBRL booleans need. An unset check box gives an empty string.
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_OVERSEASINDICATOR].Value = BIZ_AddressDetails_OverseasAddress_Indicator.IsChecked.ToString().ToLower();
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_OVERSEASINDICATOR].Context = _ContextList[0];

            // The attention-to line is always the fixed text "Attn:" and is never taken from the
            // form.
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_ATTENTIONTO].Value = "Attn:";
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_USAGECODE].Value = BIZ_AddressDetails_Usage_Code.Text;
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_LINE1].Value = BIZ_AddressDetails_Line1_Text.Text;
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_LINE2].Value = BIZ_AddressDetails_Line2_Text.Text;
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_POSTCODE].Value = BIZ_AddressDetails_Postcode_Text.Text;
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_STATEORTERRITORYCODE].Value = BIZ_AddressDetails_StateOrTerritory_Code.Text;
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_LOCALITYNAME].Value = BIZ_AddressDetails_LocalityName_Text.Text;
            addressDetailsChildElementMapBiz[ADDRESS_DETAILS_COUNTRYNAME].Value = BIZ_AddressDetails_CountryName_Text.Text;
         

            IDictionary<string, DRADATIXElement> addressDetailsChildElementMapPersonPostal = addressDetailsOccurList[3].ChildElementsMap;

            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_OVERSEASINDICATOR].Value = BIZ2_AddressDetails_OverseasAddress_Indicator.IsChecked.ToString().ToLower();
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_OVERSEASINDICATOR].Context = _ContextList[0];
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_ATTENTIONTO].Value = "Attn:";
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_USAGECODE].Value = BIZ2_AddressDetails_Usage_Code.Text;
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_LINE1].Value = BIZ2_AddressDetails_Line1_Text.Text;
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_LINE2].Value = BIZ2_AddressDetails_Line2_Text.Text;
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_POSTCODE].Value = BIZ2_AddressDetails_Postcode_Text.Text;
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_STATEORTERRITORYCODE].Value = BIZ2_AddressDetails_StateOrTerritory_Code.Text;
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_LOCALITYNAME].Value = BIZ2_AddressDetails_LocalityName_Text.Text;
            addressDetailsChildElementMapPersonPostal[ADDRESS_DETAILS_COUNTRYNAME].Value = BIZ2_AddressDetails_CountryName_Text.Text;
  

        }

        /// <summary>
        /// Fills the organisation name, the unstructured person name and the payee tuple. The payee
        /// tuple holds the tax file number, birth date, withholding amounts and period, person name
        /// and payee address.
        /// </summary>
        private void CreateMultipleLevelTuple(IDictionary<string, DRADATIXElement> RootElementsMap)
        {



            //PAYEE_TUPLE
            DRADATIXElement payee = RootElementsMap[PAYEE_TUPLE];
            //UNNAME_TUPLE
            DRADATIXElement unName = RootElementsMap[UNNAME_TUPLE];
            //ORGNAME_TUPLE
            DRADATIXElement orgName = RootElementsMap[ORGNAME_TUPLE];

            //orgname
            IDictionary<string, DRADATIXElement> unNamechildElementsMap = orgName.ChildElementsMap;
            // This map comes from the organisation name tuple. It receives the organisation name
            // type code and name text, and its first item gets the context.
            unNamechildElementsMap[ORGNAMECODE].Context = _ContextList[0];
            unNamechildElementsMap[ORGNAMECODE].Value = OrganisationNameDetails_OrganisationalNameType_Code.Text;
            unNamechildElementsMap[ORGNAMETEXT].Value = OrganisationNameDetails_OrganisationalName_Text.Text;
            

            // This map comes from the unstructured person name tuple and receives its usage code
            // and full name.
            IDictionary<string, DRADATIXElement> orgNamechildElementsMap = unName.ChildElementsMap;
            orgNamechildElementsMap[UNNAME_USAGE_CODE].Context = _ContextList[0];
            orgNamechildElementsMap[UNNAME_USAGE_CODE].Value = PersonUnstructuredName_Usage_Code.Text;
            orgNamechildElementsMap[UNNAME_FULLNAME].Value = PersonUnstructuredName_FullName_Text.Text;
            

            IDictionary<string, DRADATIXElement> payeeChildElementsMap = payee.ChildElementsMap;


            payeeChildElementsMap[TFN].Value = Identifiers_TaxFileNumber_Identifier.Text;
            payeeChildElementsMap[TFN].Context = _ContextList[0];

            // The exemption type is added only when the field is not empty, so a blank exemption
            // leaves the element unset.
            if (IdentificationExemptionDetails_TFNExemptionType_Code.Text != "")
            {
                payeeChildElementsMap[TFN_EXEMPTIONTYPE].Value = IdentificationExemptionDetails_TFNExemptionType_Code.Text;
            }

            DateTime dt = (DateTime)PersonDemographicDetails_Birth_Date.SelectedDate;
            // Written as year-month-day with zero-padded month and day: 7 March 2001 becomes
            // 2001-03-07. The birth date picker must have a value, or the cast above throws.
            payeeChildElementsMap[BIRTH_DATE].Value = dt.Year + "-" + dt.Month.ToString().PadLeft(2, '0') + "-" + dt.Day.ToString().PadLeft(2 ,'0');

            DRADATIXElement withholingTupleElement = payeeChildElementsMap[WITHOLDING_TUPLE];
            IDictionary<string, DRADATIXElement> withholdMap = withholingTupleElement.ChildElementsMap;
            // Only the first list item gives "005". Every other index gives "006", including -1
            // when nothing is selected.
            if (Remuneration_WithholdingPaymentIncomeType_Code.SelectedIndex == 0)
            { 
                withholdMap[REMUNERATIONWITHHOLDINGPAYMENTINCOMETYPECODE].Value = "005";
            }else
            { 
            withholdMap[REMUNERATIONWITHHOLDINGPAYMENTINCOMETYPECODE].Value = "006";
            }
            DRADATIXElement periodElement = withholdMap[PERIOD1];
            IDictionary<string, DRADATIXElement> periodMap = periodElement.ChildElementsMap;
            // The employment period dates come from their own pickers, separate from the context
            // period set by datePickerStart and datePickerEnd. Both pickers must have dates.
            dt = (DateTime)Period_Start_Date.SelectedDate;
            periodMap[PERIODSTARTDATE].Value = dt.Year + "-" + dt.Month.ToString().PadLeft(2, '0') + "-" + dt.Day.ToString().PadLeft(2,'0');
            dt = (DateTime)Period_End_Date.SelectedDate;
            periodMap[PERIODENDDATE].Value = dt.Year + "-" + dt.Month.ToString().PadLeft(2, '0') + "-" + dt.Day.ToString().PadLeft(2, '0');

            // The period type is always the fixed code EmploymentPeriod.
            periodMap[PERIODTYPE].Value ="EmploymentPeriod";

            // Tax withheld and gross are always written, even when empty, so validation reports
            // them if missing. The amounts below are written only when their text is not empty.
            withholdMap[INCOMETAXPAYASYOUGOWITHHOLDINGTAXWITHHELDAMOUN].Value = IncomeTax_PayAsYouGoWithholding_TaxWithheld_Amount.Text;
            withholdMap[REMUNERATIONINDIVIDUALNONBUSINESSGROSSAMOUNT].Value = Remuneration_IndividualNonBusinessGross_Amount.Text;


            if (Remuneration_IndividualNonBusinessEmploymentAllowances_Amount.Text.Length > 0)
            {
                withholdMap[REMUNERATIONINDIVIDUALNONBUSINESSEMPLOYMENTALLOWANCESAMOUNT].Value = Remuneration_IndividualNonBusinessEmploymentAllowances_Amount.Text;
            }

            if (Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumA_Amount.Text.Length > 0)
            {
                withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMAAMOUNT].Value = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumA_Amount.Text;
            }

            if (Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumA_Code.Text.Length > 0)
            {
                withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMACODE].Value = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumA_Code.Text;
            }

            if (Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumB_Amount.Text.Length > 0)
            {
                withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMBAMOUNT].Value = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumB_Amount.Text;
            }

            if (Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumD_Amount.Text.Length > 0)
            {
                withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMDAMOUNT].Value = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumD_Amount.Text;
            }

            if (Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumE_Amount.Text.Length > 0)
            {
                withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMEAMOUNT].Value = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumE_Amount.Text;
            }

            if (Remuneration_IndividualNonBusinessCommunityDevelopmentEmploymentProject_Amount.Text.Length > 0)
            {
                withholdMap[REMUNERATIONINDIVIDUALNONBUSINESSCOMMUNITYDEVELOPMENTEMPLOYMENTPROJECTAMOUNT].Value = Remuneration_IndividualNonBusinessCommunityDevelopmentEmploymentProject_Amount.Text;
            }
            if (Remuneration_FringeBenefits_Reportable_Amount.Text.Length > 0)
            {
                withholdMap[REMUNERATIONFRINGEBENEFITSREPORTABLEAMOUNT].Value = Remuneration_FringeBenefits_Reportable_Amount.Text;
            }

            if (SuperannuationContribution_EmployerContributions_Amount.Text.Length > 0)
            {
                withholdMap[SUPERANNUATIONCONTRIBUTIONEMPLOYERCONTRIBUTIONSAMOUNT].Value = SuperannuationContribution_EmployerContributions_Amount.Text;
            }

            if (Expense_WorkplaceGiving_Amount.Text.Length > 0)
            {
                withholdMap[EXPENSEWORKPLACEGIVINGAMOUNT].Value = Expense_WorkplaceGiving_Amount.Text;
            }

            if (Expense_UnionOrProfessionalAssociationFee_Amount.Text.Length > 0)
            {
                withholdMap[EXPENSEUNIONORPROFESSIONALASSOCIATIONFEEAMOUNT].Value = Expense_UnionOrProfessionalAssociationFee_Amount.Text;
            }

            if (Remuneration_IndividualNonBusinessExemptForeignEmploymentIncome_Amount.Text.Length > 0)
            {
                withholdMap[REMUNERATIONINDIVIDUALNONBUSINESSEXEMPTFOREIGNEMPLOYMENTINCOMEAMOUNT].Value = Remuneration_IndividualNonBusinessExemptForeignEmploymentIncome_Amount.Text;
            }

            withholdMap[REPORTAMENDMENTINDICATOR].Value = Report_Amendment_Indicator.IsChecked.ToString().ToLower();


            

            // Every amount element gets decimals 0, including the optional ones left without a
            // value above.
            withholdMap[INCOMETAXPAYASYOUGOWITHHOLDINGTAXWITHHELDAMOUN].Decimals = "0";
            withholdMap[REMUNERATIONINDIVIDUALNONBUSINESSGROSSAMOUNT].Decimals = "0";
            withholdMap[REMUNERATIONINDIVIDUALNONBUSINESSEMPLOYMENTALLOWANCESAMOUNT].Decimals = "0";
            withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMAAMOUNT].Decimals = "0";
            withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMBAMOUNT].Decimals = "0";
            withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMDAMOUNT].Decimals = "0";
            withholdMap[REMUNERATIONUNUSEDANNUALORLONGSERVICELEAVEPAYMENTLUMPSUMEAMOUNT].Decimals = "0";
            withholdMap[REMUNERATIONINDIVIDUALNONBUSINESSCOMMUNITYDEVELOPMENTEMPLOYMENTPROJECTAMOUNT].Decimals = "0";
            withholdMap[REMUNERATIONFRINGEBENEFITSREPORTABLEAMOUNT].Decimals = "0";
            withholdMap[SUPERANNUATIONCONTRIBUTIONEMPLOYERCONTRIBUTIONSAMOUNT].Decimals = "0";
            withholdMap[EXPENSEWORKPLACEGIVINGAMOUNT].Decimals = "0";
            withholdMap[EXPENSEUNIONORPROFESSIONALASSOCIATIONFEEAMOUNT].Decimals = "0";
            withholdMap[REMUNERATIONINDIVIDUALNONBUSINESSEXEMPTFOREIGNEMPLOYMENTINCOMEAMOUNT].Decimals = "0";

            // Creates exactly one person name occurrence under the payee and fills it from the
            // name fields.
            DRADATIXElement personNameDetailsTupleElement = payeeChildElementsMap[PERSON_NAME_DETAILS_TUPLE].CreateOccurrences(1)[0];
            IDictionary<string, DRADATIXElement> personNameDetailMap = personNameDetailsTupleElement.ChildElementsMap;
        
            personNameDetailMap[PERSON_NAME_TYPE].Value = PersonNameDetails_PersonNameType_Code.Text;
            personNameDetailMap[PERSON_NAME_CURRENCY].Value = PersonNameDetails_Currency_Code.Text;
      
            personNameDetailMap[PERSON_NAME_FAMILYNAME].Value = PersonNameDetails_FamilyName_Text.Text;
            personNameDetailMap[PERSON_NAME_GIVENNAME].Value = PersonNameDetails_GivenName_Text.Text;
            personNameDetailMap[PERSON_NAME_OTHERNAME].Value = PersonNameDetails_OtherGivenName_Text.Text;
            


             DRADATIXElement addressDetailsTupleElement = payee.ChildElementsMap[ADDRESS_DETAILS_TUPLE];
             IDictionary<string, DRADATIXElement> addressDetailsTupleChildMap = addressDetailsTupleElement.ChildElementsMap;
             addressDetailsTupleChildMap[ADDRESS_DETAILS_OVERSEASINDICATOR].Value = AddressDetails_OverseasAddress_Indicator.IsChecked.ToString().ToLower();
             
             addressDetailsTupleChildMap[ADDRESS_DETAILS_USAGECODE].Value = AddressDetails_Usage_Code.Text;
             addressDetailsTupleChildMap[ADDRESS_DETAILS_LINE1].Value = AddressDetails_Line1_Text.Text;
             addressDetailsTupleChildMap[ADDRESS_DETAILS_LOCALITYNAME].Value = AddressDetails_LocalityName_Text.Text;
             addressDetailsTupleChildMap[ADDRESS_DETAILS_POSTCODE].Value = AddressDetails_Postcode_Text.Text;
             addressDetailsTupleChildMap[ADDRESS_DETAILS_STATEORTERRITORYCODE].Value = AddressDetails_StateOrTerritory_Code.Text;
        }

        /// <summary>
        /// Toggles the details popup from a grid cell. When it opens, the cell's text is shown in
        /// webBrowser1 as HTML markup. Non-cell senders and non-text cells are ignored, although
        /// non-text cells still toggle the popup.
        /// </summary>
        private void ButtonDetails_Click(object sender, RoutedEventArgs e)
        {
            if (sender.GetType() != typeof(DataGridCell))
                return;
            DataGridCell cell = (DataGridCell)sender;
            
            PopupWeb.IsOpen = !PopupWeb.IsOpen;
            if (PopupWeb.IsOpen == true)
            {
                if (cell.Content.GetType() != typeof(TextBlock))
                    return;
                TextBlock c=(TextBlock)cell.Content;
                if (c.Text.Length > 0)
                {
                    webBrowser1.NavigateToString(c.Text);
                }
            }

        }


        /// <summary>
        /// Hides the postal block and copies every business address field into it. StackPostal can
        /// still be null when this fires while the XAML is being loaded, hence the guard.
        /// </summary>
        private void SameAsBusiness_Checked(object sender, RoutedEventArgs e)
        {
            if (this.StackPostal == null)
                return;
            this.StackPostal.Visibility = Visibility.Collapsed;
            this.BIZ2_AddressDetails_CountryName_Text.Text = this.BIZ_AddressDetails_CountryName_Text.Text;
            this.BIZ2_AddressDetails_Line1_Text.Text = this.BIZ_AddressDetails_Line1_Text.Text;
            this.BIZ2_AddressDetails_Line2_Text.Text = this.BIZ_AddressDetails_Line2_Text.Text;
            this.BIZ2_AddressDetails_LocalityName_Text.Text = this.BIZ_AddressDetails_LocalityName_Text.Text;
            this.BIZ2_AddressDetails_OverseasAddress_Indicator.IsChecked = this.BIZ_AddressDetails_OverseasAddress_Indicator.IsChecked;
            this.BIZ2_AddressDetails_Postcode_Text.Text = this.BIZ_AddressDetails_Postcode_Text.Text;
            this.BIZ2_AddressDetails_StateOrTerritory_Code.Text = this.BIZ_AddressDetails_StateOrTerritory_Code.Text;

        }
        /// <summary>
        /// Only shows the postal block again. The copied values stay and can then be edited.
        /// </summary>
        void SameAsBusiness_Unchecked(object sender, RoutedEventArgs e)
        {
            this.StackPostal.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Submits every .xml file in a fixed folder as a prelodge request and writes each reply
        /// next to its file with -RESULT appended to the name. It stops at the first empty reply,
        /// because that failure has already been shown.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {


                string[] files = System.IO.Directory.GetFiles(@"C:\Users\cydalor\Desktop\Nominal\Integrations\TAX.DRADATIX\TESTING\PAYG\", "*.xml");
                foreach (string file in files)
                {

                    StandardBusinessDocumentMessageType resultDoc = this.submitSBRrequest(ServiceType.Prelodge, "ps.0002.prelodge.request.02.00", clientCertificate, file);
                    if (resultDoc.StandardBusinessDocumentHeader == null)
                    {
                        return;
                    }

                    StreamWriter writer = new StreamWriter(file + "-RESULT");
                    XmlSerializer x = new XmlSerializer(resultDoc.GetType());
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    //Add a prefix-namespace pair to the object
                    ns.Add("MyNs", "http://www.someXmlNamespace/namespace1");

                    x.Serialize(writer, resultDoc, ns);
                    writer.Close();
                }
              
            }
            catch (DRADATIXException s)
            {
                Message.Show("DRADATIX error while preloding PAYG summary", s.Message.Replace(",", "\n").Replace("(", "\n").Replace(")", "\n"));
            }
            catch (Exception ex)
            {

                Message.Show("Error while prelodging PAYG Summary\n", ex.Message);
               
            }
           
        }

        /// <summary>
        /// While SameAsBusiness is checked, each business address edit is mirrored into the
        /// matching postal field. This keeps the hidden postal block equal to the business block
        /// that CreateTopLevelTuple writes separately.
        /// </summary>
        private void BIZ_AddressDetails_Line1_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SameAsBusiness.IsChecked == true)
            {
                this.BIZ2_AddressDetails_Line1_Text.Text = this.BIZ_AddressDetails_Line1_Text.Text;
            }
        }

        private void BIZ_AddressDetails_Line2_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SameAsBusiness.IsChecked == true)
            {
                this.BIZ2_AddressDetails_Line2_Text.Text = this.BIZ_AddressDetails_Line2_Text.Text;
            }
        }

        private void BIZ_AddressDetails_LocalityName_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SameAsBusiness.IsChecked == true)
            {
                this.BIZ2_AddressDetails_LocalityName_Text.Text = this.BIZ_AddressDetails_LocalityName_Text.Text;
            }
        }

        private void BIZ_AddressDetails_Postcode_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SameAsBusiness.IsChecked == true)
            {
                this.BIZ2_AddressDetails_Postcode_Text.Text = this.BIZ_AddressDetails_Postcode_Text.Text;
            }
        }

        /// <summary>
        /// The state is copied by SelectedIndex, so both combo boxes must list the states in the
        /// same order. The null guard covers selection changes raised while the XAML is still
        /// loading.
        /// </summary>
        private void BIZ_AddressDetails_StateOrTerritory_Code_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try{
            if (this.SameAsBusiness == null)
                return;
            if (SameAsBusiness.IsChecked == true)
            {
                this.BIZ2_AddressDetails_StateOrTerritory_Code.SelectedIndex = this.BIZ_AddressDetails_StateOrTerritory_Code.SelectedIndex;
            }
        }
            catch (Exception ex)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at support@accounting-software.example", ex.Message);
            }
        }

        private void BIZ_AddressDetails_CountryName_Text_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (this.SameAsBusiness == null)
                return;
            if (SameAsBusiness.IsChecked == true)
            {
                this.BIZ2_AddressDetails_CountryName_Text.Text = this.BIZ_AddressDetails_CountryName_Text.Text;
            }
        }

        /// <summary>
        /// Both the Checked and Unchecked handlers copy the current flag, so the postal overseas
        /// flag follows the business one in both directions.
        /// </summary>
        private void BIZ_AddressDetails_OverseasAddress_Indicator_Checked(object sender, RoutedEventArgs e)
        {
            if (SameAsBusiness.IsChecked == true)
            {
                this.BIZ2_AddressDetails_OverseasAddress_Indicator.IsChecked = this.BIZ_AddressDetails_OverseasAddress_Indicator.IsChecked;
            }
        }

        private void BIZ_AddressDetails_OverseasAddress_Indicator_Unchecked(object sender, RoutedEventArgs e)
        {
            if (SameAsBusiness.IsChecked == true)
            {
                this.BIZ2_AddressDetails_OverseasAddress_Indicator.IsChecked = this.BIZ_AddressDetails_OverseasAddress_Indicator.IsChecked;
            }
        }

        /// <summary>
        /// Copies the payee, address, amount and organisation fields into a PAYGSummary for the
        /// document template. Dates are set only when a picker has a value; otherwise they keep the
        /// object's default. The ABN comes from company settings in identifier, not from the
        /// credential.
        /// </summary>
        private PAYGSummary GetFormObject()
        {


            PAYGSummary FormToPrint = new PAYGSummary();


            FormToPrint.FamilyName = PersonNameDetails_FamilyName_Text.Text;
            FormToPrint.GivenName = PersonNameDetails_GivenName_Text.Text;
            FormToPrint.Line1 = AddressDetails_Line1_Text.Text;
            FormToPrint.Line2 = AddressDetails_Line2_Text.Text;
            FormToPrint.LocalityName = AddressDetails_LocalityName_Text.Text;
            FormToPrint.Postcode = AddressDetails_Postcode_Text.Text;
            FormToPrint.StateOrTerritory = AddressDetails_StateOrTerritory_Code.Text;

            if (PersonDemographicDetails_Birth_Date.SelectedDate != null)
            FormToPrint.Birth_Date = (DateTime)PersonDemographicDetails_Birth_Date.SelectedDate;

            if (Period_Start_Date.SelectedDate!=null)
            FormToPrint.Start_Date = (DateTime)Period_Start_Date.SelectedDate;
            if(Period_End_Date.SelectedDate != null)
            FormToPrint.End_Date = (DateTime)Period_End_Date.SelectedDate;
            FormToPrint.TaxFileNumber_Identifier = Identifiers_TaxFileNumber_Identifier.Text;
            FormToPrint.PayAsYouGoWithholding_TaxWithheld = IncomeTax_PayAsYouGoWithholding_TaxWithheld_Amount.Text;
            FormToPrint.IndividualNonBusinessGross = Remuneration_IndividualNonBusinessGross_Amount.Text;
            FormToPrint.IndividualNonBusinessCommunityDevelopmentEmploymentProject = Remuneration_IndividualNonBusinessCommunityDevelopmentEmploymentProject_Amount.Text;
            FormToPrint.FringeBenefits_Reportable = Remuneration_FringeBenefits_Reportable_Amount.Text;


            FormToPrint.UnusedAnnualOrLongServiceLeavePaymentLumpSumA = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumA_Amount.Text;
            FormToPrint.UnusedAnnualOrLongServiceLeavePaymentLumpSumB = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumB_Amount.Text;
            FormToPrint.UnusedAnnualOrLongServiceLeavePaymentLumpSumD = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumD_Amount.Text;
            FormToPrint.UnusedAnnualOrLongServiceLeavePaymentLumpSumE = Remuneration_UnusedAnnualOrLongServiceLeavePaymentLumpSumE_Amount.Text;

            FormToPrint.textBoxABN = identifier.Text;
            FormToPrint.OrganisationalName = OrganisationNameDetails_OrganisationalName_Text.Text;


            // Local date and time of printing, not UTC.
            FormToPrint.currentDate = DateTime.Now;


            return FormToPrint;

        }

        /// <summary>
        /// The print, email, edit and preview handlers each build the same single-item list and
        /// differ only in the ViewingType passed to the template.
        /// </summary>
        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            List<object> objectsToPrint = new List<object>();
            objectsToPrint.Add(GetFormObject());

            UseTemplates.printToTemplate(objectsToPrint, "payg_summary.docx", ViewingType.print);
        }

        private void buttonEmail_Click(object sender, RoutedEventArgs e)
        {
            List<object> objectsToPrint = new List<object>();
            objectsToPrint.Add(GetFormObject());

            UseTemplates.printToTemplate(objectsToPrint, "payg_summary.docx", ViewingType.email);
        }

        private void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            List<object> objectsToPrint = new List<object>();
            objectsToPrint.Add(GetFormObject());

            UseTemplates.printToTemplate(objectsToPrint, "payg_summary.docx", ViewingType.edit);
        }
        private void buttonPreview_Click(object sender, RoutedEventArgs e)
        {
            List<object> objectsToPrint = new List<object>();
            objectsToPrint.Add(GetFormObject());

            UseTemplates.printToTemplate(objectsToPrint, "payg_summary.docx", ViewingType.preview);
        }

    }
}
