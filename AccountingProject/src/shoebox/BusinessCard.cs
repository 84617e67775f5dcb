/*
 * Holds one scanned business card read from a BusinessCard element; ShoeBoxAPI.ListBusinessCard
 * builds each one through getBusinessCardFromXml.
 */
using System.Xml;

namespace shoebox
{
    /// <summary>A scanned business card.</summary>
    public class BusinessCard
    {
        public string id { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string company { get; set; }
        public string email { get; set; }
        public string workPhone { get; set; }
        public string cellPhone { get; set; }
        public string fax { get; set; }
        public string website { get; set; }
        public string address { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string country { get; set; }
        public string note { get; set; }

        public BusinessCard() { }

        public static BusinessCard getBusinessCardFromXml(XmlNode node)
        {
            BusinessCard c = new BusinessCard();
            // Fills every public property from the attribute with exactly the property's name,
            // matched case-sensitively, for example "firstName". A new property is read only if an
            // attribute has its name, and a missing attribute becomes an empty string. SetValue
            // works only because every property is a string, like Attr's result.
            foreach (var p in typeof(BusinessCard).GetProperties())
                p.SetValue(c, ShoeBoxAPI.Attr(node, p.Name));
            return c;
        }
    }
}
