/*
 * Validates a purchase by sending the entered email and post code to the licence payment URL and
 * parsing the XML reply. Each direct child of the root element whose id attribute is "data" is
 * treated as one purchase line and passed to HandleLicenseLine, which picks by item name which
 * serials to create. The three generate methods share one pattern: build a serials manager from
 * the global developer name, key and key pair, create a serial, write it under a fixed
 * current-user registry key, and report a key status change. A "1YEAR" line and a component line
 * both write LICENSE-KEY, so a later line in the same reply overwrites an earlier one.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using SeriousBit.Licensing;
using Microsoft.Win32;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinValidateLicense.xaml
    /// </summary>
    public partial class WinValidateLicense : Window
    {
        public WinValidateLicense()
        {
            InitializeComponent();
        }

        private void buttonValidate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a loose shape check is made: the text must be non-empty and contain both
                // "@" and ".". Each failure shows a popup at the offending box and returns before
                // any network call.
                if (textBoxEmail.Text.Length == 0 || textBoxEmail.Text.Contains("@") == false || textBoxEmail.Text.Contains(".") == false)
                {
                    Message.Popup("Please enter a valid email address", textBoxEmail);
                    return;
                }
                // Post codes shorter than four characters are rejected; there is no upper bound or
                // digit check.
                if (textBoxPostcode.Text.Length < 4)
                {
                    Message.Popup("Please enter a valid post code", textBoxPostcode);
                    return;
                }
                // Both values are percent-escaped, so characters such as "&" in the email cannot
                // break the query string.
                string pageresult = CommonFunctions.GetHTTPPage(Main.Default.LicencePaymentUrl + "?buyerEmail=" + Uri.EscapeDataString(textBoxEmail.Text) +
                    "&postCode=" + Uri.EscapeDataString(textBoxPostcode.Text));
                // An error reply is shown as it is and never parsed as XML.
                if (pageresult.StartsWith("Error") || pageresult.Contains("VERIFICATION ERROR"))
                {
                    Message.Show(pageresult, "");
                    return;
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(pageresult);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    if (node.Attributes["id"] != null && node.Attributes["id"].Value == "data")
                    {
                        // Indices 1, 3 and 4 are read below, so a line needs at least five child
                        // nodes; shorter lines are skipped without a message.
                        if (node.ChildNodes.Count >= 5)
                        {
                            string transdate = node.ChildNodes[1].InnerText;
                            // "#" characters are stripped first, so a date wrapped as #...#
                            // converts. Unparsable text throws, and the catch below ends the whole
                            // validation.
                            DateTime licensed = Convert.ToDateTime(transdate.Replace("#", ""));

                            string itemname = node.ChildNodes[3].InnerText;
                            string itemnumber = node.ChildNodes[4].InnerText;
                            HandleLicenseLine(licensed, itemname, itemnumber);
                        }
                    }
                }
                webBrowser1.NavigateToString(pageresult);
            }
            catch (Exception ee)
            {
                // Malformed XML, a bad date or a non-numeric month count all end up here, with the
                // message and stack trace shown.
                Message.Show("Error while validating license", ee.Message + "\n" + ee.StackTrace);
            }
        } //button click

        /// <summary>
        /// Item names matching none of the three branches generate nothing and show no message.
        /// </summary>
        private void HandleLicenseLine(DateTime licensed, string itemname, string itemnumber)
        {
            if (itemname == "1YEAR")
            {
                generateYearLicense2(licensed.AddMonths(12));
                generateTimedUpgrade(licensed.AddMonths(12));
                Message.ShowInfo("1 year license generated" + "\n" + "Upgrades available for: 12 months\n", "Generated license");
            }//1 year license
            else if (itemname.Contains("nas-comp"))
            {
                //decide which components to upgrade
                string components = "";
                // The component list is the text after the first "#", so "nas-comp#ABC" gives
                // "ABC". Without "#" it stays empty.
                if (itemname.Contains('#')) components = itemname.Split('#')[1];
                //decide upgrade time
                int months = 0;
                // Months come from the text before the first ";", then the part after its first
                // "-". For example, "x-6;y" gives "x-6" and then 6. Without both separators,
                // months stays 0 and the upgrade expires on the purchase date.
                if (itemnumber.Contains(';'))
                {
                    if (itemnumber.Split(';')[0].Contains('-'))
                    {
                        string extramonths = itemnumber.Split(';')[0];
                        months = Convert.ToInt32(extramonths.Split('-')[1]);
                    }//split '-'
                }//split ';'
                generateFullLicense2(components);
                generateTimedUpgrade(licensed.AddMonths(months));
                Message.ShowInfo("Full license generated with components: " + components + "\n" + "Upgrades available for: " + months + " months\n", "Generated license");
            }//components
            else if (itemname.Contains("Nominal Accounting updates"))
            {
                //decide upgrade time
                int months = 0;
                if (itemnumber.Contains('-'))
                {
                    // The segment after the first "-" is used, so "u-12" gives 12 months.
                    months = Convert.ToInt32(itemnumber.Split('-')[1]);
                }//split '-'
                generateTimedUpgrade(licensed.AddMonths(months));
                Message.ShowInfo("Upgrade license updated" + "\n" + "Upgrades available for: " + months + " months\n", "Generated license");
            }//upgrade license
        } //parse one license purchase

        /// <summary>
        /// Creates an upgrade serial expiring at the given time and stores it as UPGRADE-KEY.
        /// Errors are shown here and not passed on, so the caller still shows its success message.
        /// </summary>
        private void generateTimedUpgrade(DateTime expires)
        {
            try
            {
                SerialsManager manager = new SerialsManager(globalvars.developerName, globalvars.developerKey);
                manager.PublicKey = globalvars.publicKey;
                manager.PrivateKey = globalvars.privateKey;
                // Each call uses a new random non-negative int as the serial id.
                string serialNumber = manager.CreateSerial(new Random().Next(), expires, "upgrade");

                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\welreVia Consulting Pty Ltd\Nominal Accounting", true);
                key.SetValue("UPGRADE-KEY", serialNumber);
                Trackerbird.Tracker.App.KeyStatusChange(Trackerbird.Tracker.KeyType.Beta, false, true, false, false);
            }
            catch (Exception vv)
            {
                Message.Show("See error details below:" + vv.Message, "");
            }
        }

        /// <summary>
        /// Creates a timed licence serial tagged "beta" and stores it as LICENSE-KEY. Errors are
        /// reported here in the same way as in the upgrade method.
        /// </summary>
        private void generateYearLicense2(DateTime timed)
        {
            try
            {
                SerialsManager manager = new SerialsManager(globalvars.developerName, globalvars.developerKey);
                manager.PublicKey = globalvars.publicKey;
                manager.PrivateKey = globalvars.privateKey;
                string serialNumber = manager.CreateSerial(new Random().Next(), timed, "beta");
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\welreVia Consulting Pty Ltd\Nominal Accounting", true);
                Trackerbird.Tracker.App.KeyStatusChange(Trackerbird.Tracker.KeyType.CorporatePurchase, false, true, false, false);
                key.SetValue("LICENSE-KEY", serialNumber);
            }
            catch (Exception vv)
            {
                Message.Show("See error details below:" + vv.Message, "");
            }
        }

        /// <summary>
        /// Creates an untimed licence whose serial carries the component string instead of an
        /// expiry date. It replaces any LICENSE-KEY value already stored.
        /// </summary>
        private void generateFullLicense2(string components)
        {
            try
            {
                SerialsManager manager = new SerialsManager(globalvars.developerName, globalvars.developerKey);
                manager.PublicKey = globalvars.publicKey;
                manager.PrivateKey = globalvars.privateKey;
                string serialNumber = manager.CreateSerial(new Random().Next(), components);

                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\welreVia Consulting Pty Ltd\Nominal Accounting", true);
                key.SetValue("LICENSE-KEY", serialNumber);
                Trackerbird.Tracker.App.KeyStatusChange(Trackerbird.Tracker.KeyType.General, false, true, false, false);
            }
            catch (Exception vv)
            {
                Message.Show("See error details below:" + vv.Message, "");
            }
        }

        private void buttoClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
