/*
 * Plain data holder for one payee's PAYG payment summary: name and address, birth date, payment
 * period, tax file number, tax withheld and the gross, fringe benefit and lump sum amounts, plus
 * the payer's ABN and organisation name and a currentDate. All members are auto-properties with no
 * checks, and the empty constructor leaves strings null and dates at DateTime's default.
 */
using System;
using AccountingProject;
using System.Web;
using System.Security.Cryptography.X509Certificates;
namespace AccountingProject
{
    public class PAYGSummary
    {
        public string FamilyName { get; set; }
        public string GivenName { get; set; }
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string LocalityName { get; set; }
        public string Postcode { get; set; }
        public string StateOrTerritory { get; set; }
        public DateTime Birth_Date { get; set; }
        public DateTime Start_Date { get; set; }
        public DateTime End_Date { get; set; }
        public string TaxFileNumber_Identifier { get; set; }
        /// <summary>
        /// Amounts are kept as strings, so any parsing or formatting is done by the code that fills
        /// or reads them.
        /// </summary>
        public string PayAsYouGoWithholding_TaxWithheld { get; set; }

        public string IndividualNonBusinessGross { get; set; }
        public string IndividualNonBusinessCommunityDevelopmentEmploymentProject { get; set; }
        public string FringeBenefits_Reportable { get; set; }
        public string UnusedAnnualOrLongServiceLeavePaymentLumpSumA { get; set; }
        public string UnusedAnnualOrLongServiceLeavePaymentLumpSumB { get; set; }
        public string UnusedAnnualOrLongServiceLeavePaymentLumpSumD { get; set; }
        public string UnusedAnnualOrLongServiceLeavePaymentLumpSumE { get; set; }
        public string textBoxABN { get; set; }
        public string OrganisationalName { get; set; }

        public DateTime currentDate { get; set; }
        public PAYGSummary()
        {
        }
    }
}
