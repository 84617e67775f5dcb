/*
 * Holds one scanned bill read from a Bill element of a Shoeboxed response; ShoeBoxAPI.ListBills
 * builds each one through getBillFromXml.
 */
using System;
using System.Xml;

namespace shoebox
{
    /// <summary>A scanned bill. documentTotal is the amount without currency sign.</summary>
    public class Bill
    {
        public string id { get; set; }
        public string name { get; set; }
        public DateTime createDate { get; set; }
        public DateTime modifyDate { get; set; }
        public string note { get; set; }
        public string envelopeCode { get; set; }
        public string documentTotal { get; set; }

        public Bill() { }

        public static Bill getBillFromXml(XmlNode node)
        {
            // A missing attribute gives an empty string, and an absent or unparsable date gives
            // DateTime.MinValue, so no field is null and a bad date never throws.
            return new Bill()
            {
                id = ShoeBoxAPI.Attr(node, "id"), name = ShoeBoxAPI.Attr(node, "name"), createDate = ShoeBoxAPI.DateAttr(node, "createDate"),
                modifyDate = ShoeBoxAPI.DateAttr(node, "modifyDate"), note = ShoeBoxAPI.Attr(node, "note"),
                envelopeCode = ShoeBoxAPI.Attr(node, "envelopeCode"), documentTotal = ShoeBoxAPI.Attr(node, "documentTotal")
            };
        }
    }
}
