/*
 * Turns one client element of a FreshBooks response into a Client. Billing.ListClients passes
 * getClientFromXml as its reader, so each "client" record found in the answer goes through it
 * once. Each property is read with Billing.Text from the child element of the matching name in the
 * FreshBooks namespace, so a missing child gives "" rather than null.
 */
using System;
using System.Xml;

namespace BillingAPI
{
    /// <summary>A FreshBooks client: the contact, its primary (P) and secondary (S) address.</summary>
    public class Client
    {
        /// <summary>
        /// The service's numeric client_id, the only field parsed rather than kept as text.
        /// </summary>
        public int FreshBookIdClient { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Organization { get; set; }
        public string Email { get; set; }
        public string Username { get; set; }
        public string WorkPhone { get; set; }
        public string HomePhone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// The P properties come from the p_street1 to p_code elements and the S properties from
        /// s_street1 to s_code, one element each.
        /// </summary>
        public string PStreet1 { get; set; }
        public string PStreet2 { get; set; }
        public string PCity { get; set; }
        public string PState { get; set; }
        public string PCountry { get; set; }
        public string PCode { get; set; }
        public string SStreet1 { get; set; }
        public string SStreet2 { get; set; }
        public string SCity { get; set; }
        public string SState { get; set; }
        public string SCountry { get; set; }
        public string SCode { get; set; }

        /// <summary>Reads one client element; absent children leave the field empty.</summary>
        public static Client getClientFromXml(XmlNode node)
        {
            // Every child except client_id may be absent. client_id must be present and numeric:
            // Convert.ToInt32 on the "" that Billing.Text returns for a missing element throws
            // FormatException, which fails the whole ListClients call.
            return new Client()
            {
                FreshBookIdClient = Convert.ToInt32(Billing.Text(node, "client_id")),
                FirstName = Billing.Text(node, "first_name"), LastName = Billing.Text(node, "last_name"),
                Organization = Billing.Text(node, "organization"), Email = Billing.Text(node, "email"),
                Username = Billing.Text(node, "username"), WorkPhone = Billing.Text(node, "work_phone"),
                HomePhone = Billing.Text(node, "home_phone"), Mobile = Billing.Text(node, "mobile"),
                Fax = Billing.Text(node, "fax"), Notes = Billing.Text(node, "notes"),
                PStreet1 = Billing.Text(node, "p_street1"), PStreet2 = Billing.Text(node, "p_street2"),
                PCity = Billing.Text(node, "p_city"), PState = Billing.Text(node, "p_state"),
                PCountry = Billing.Text(node, "p_country"), PCode = Billing.Text(node, "p_code"),
                SStreet1 = Billing.Text(node, "s_street1"), SStreet2 = Billing.Text(node, "s_street2"),
                SCity = Billing.Text(node, "s_city"), SState = Billing.Text(node, "s_state"),
                SCountry = Billing.Text(node, "s_country"), SCode = Billing.Text(node, "s_code")
            };
        }
    }
}
