/*
 * Holds plain data records for suppliers, employees, stored card details and locked periods.
 * Supplier and Employee derive from DependencyObject but keep their values in ordinary
 * auto-properties, not registered dependency properties. CreditDetails turns its fields into the
 * attributes of one XML element, and its string constructor reads that element back.
 */
using System;
using System.Windows;

namespace AccountingProject
{
    public class Supplier : DependencyObject

    {
        public Supplier()
        {

        }
        public int textSupId { get; set; }
        public string textBank { get; set; }
        public string textAcName { get; set; }
        public string textAcNumber { get; set; }
        public string textAcBSB { get; set; }
        public string textABN { get; set; }
    }

    public class Employee : DependencyObject

    {
        /// <summary>
        /// Sets each date to today and the super rate to 9.25 instead of the type defaults;
        /// cbManager starts at -1 rather than 0.
        /// </summary>
        public Employee()
        {
            dateDOB = DateTime.Today;
            dateHire = DateTime.Today;
            dateLeaving = DateTime.Today;
            textSuperRate = 9.25M;
            cbManager = -1;
        }

        public int textEmpId { get; set; }
        public string textDepartment { get; set; }
        public string textTitle { get; set; }
        public string textBank { get; set; }
        public string textAcName { get; set; }
        public string textAcNumber{ get; set; }
        public string textAcBSB { get; set; }
        public Decimal textWagesFigure { get; set; }
        public string textTFN { get; set; }
        public Decimal textSuperRate { get; set; }
        public string textSuperName { get; set; }
        public string textSuperMember { get; set; }
        public DateTime dateDOB { get; set; }
        public DateTime dateHire { get; set; }
        public DateTime dateLeaving { get; set; }
        public int cbMartial { get; set; }
        public int cbGender { get; set; }
        public int cbManager { get; set; }
        public int cbEmployment { get; set; }
        public int cbWageType { get; set; }
        public int cbPayFrequency { get; set; }
        public Decimal textLeaveRate { get; set; }
        public int cbTaxScale { get; set; }       
        /// <summary>
        /// These integer flags back the check properties below, which read only 1 as true: a stored
        /// 2 reads false. Setting a check property writes back 1 or 0.
        /// </summary>
        public int isHELP { get; set; }
        public int isSFSS { get; set; }
        /// <summary>The HELP and SFSS flags as check box values.</summary>
        public bool checkHELP { get { return isHELP == 1; } set { isHELP = value ? 1 : 0; } }
        public bool checkSFSS { get { return isSFSS == 1; } set { isSFSS = value ? 1 : 0; } }

        public int isSalaried { get; set; }
    }

    [Serializable]
    public class CreditDetails
    {
        public String cardNumber { get; set; }
        public int cardExpiryYear { get; set; }
        public int cardExpiryMonth { get; set; }
        public String cardName { get; set; }
        public String cardType { get; set; }
        public String cardCode { get; set; }

        public CreditDetails()
        { }


        //INFO REQUIRED:
        /*<test number='12121212' year='2010' month='09' name='...' type='VISA' code='009' />*/
        public CreditDetails(String str)
        {
            try
            {
                // A null or empty string leaves every field at its default.
                if (str == null || str.Length == 0)
                { return; }

                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // Clearing XmlResolver stops LoadXml from fetching any external DTD or entity the
                // string refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(str);
                System.Xml.XmlElement docEl = xmlDoc.DocumentElement;

                // Fields are filled in this order. A missing attribute makes the indexer return
                // null, so the .Value access throws, and a non-numeric month or year throws from
                // Convert.ToInt32. Either way, fields set earlier keep their values and later ones
                // stay at their defaults.
                this.cardCode = docEl.Attributes["code"].Value;
                this.cardExpiryMonth = Convert.ToInt32(docEl.Attributes["month"].Value);
                this.cardExpiryYear = Convert.ToInt32(docEl.Attributes["year"].Value);
                this.cardName = docEl.Attributes["name"].Value;
                this.cardNumber = docEl.Attributes["number"].Value;
                this.cardType = docEl.Attributes["type"].Value;
            }
            catch (Exception e)
            {
                // The failure is reported and swallowed, so the caller still gets a partly filled
                // object.
                Message.Show("Error while reading Credit Details fields\n", e.Message);
            }
        }

        //OUTPUTS:
        /*<test number='12121212' year='2010' month='09' name='...' type='VISA' code='009' />*/
        public String getString()
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlElement docEl = xmlDoc.CreateElement("test"); //insider naming of the XML file, doesnt matter whats written here at all
            System.Xml.XmlAttribute attribute;
            attribute = xmlDoc.CreateAttribute("number"); attribute.Value = this.cardNumber; docEl.SetAttributeNode(attribute);
            // Year and month use ToString with no padding, so month 9 is written as "9", not "09"
            // as in the sample above. Convert.ToInt32 reads either form back as 9.
            attribute = xmlDoc.CreateAttribute("year"); attribute.Value = this.cardExpiryYear.ToString(); docEl.SetAttributeNode(attribute);
            attribute = xmlDoc.CreateAttribute("month"); attribute.Value = this.cardExpiryMonth.ToString(); docEl.SetAttributeNode(attribute);
            attribute = xmlDoc.CreateAttribute("name"); attribute.Value = this.cardName; docEl.SetAttributeNode(attribute);
            attribute = xmlDoc.CreateAttribute("type"); attribute.Value = this.cardType; docEl.SetAttributeNode(attribute);
            attribute = xmlDoc.CreateAttribute("code"); attribute.Value = this.cardCode; docEl.SetAttributeNode(attribute);
            // The element becomes the document root, so OuterXml returns just that element with
            // its six attributes.
            xmlDoc.AppendChild(docEl);
            return xmlDoc.OuterXml;
        }
    }

    //Bug 2385 Locked period added
    public class LockedPeriod
    {
        /// <summary>
        /// Public fields, so callers set and read the start and end directly.
        /// </summary>
        public DateTime periodStart;
        public DateTime periodEnd;
    }
}
