using System;
using System.Collections.Generic;
using System.Xml;

namespace shoebox
{
    /// <summary>A scanned receipt. total is the text the service gives, with its currency sign.</summary>
    public class Receipt
    {
        public string id { get; set; }
        public string store { get; set; }
        public DateTime date { get; set; }
        public string total { get; set; }
        public string note { get; set; }
        public string imgurl { get; set; }
        public string envelopeCode { get; set; }
        public List<string> Categories { get; set; }

        public Receipt() { Categories = new List<string>(); }

        /// <summary>Reads the attributes of a Receipt element and the names of its Category children.</summary>
        public static Receipt getReceiptFromXml(XmlNode node)
        {
            Receipt r = new Receipt()
            {
                id = ShoeBoxAPI.Attr(node, "id"), store = ShoeBoxAPI.Attr(node, "store"), date = ShoeBoxAPI.DateAttr(node, "date"),
                total = ShoeBoxAPI.Attr(node, "total"), note = ShoeBoxAPI.Attr(node, "note"), imgurl = ShoeBoxAPI.Attr(node, "imgurl"),
                envelopeCode = ShoeBoxAPI.Attr(node, "envelopeCode")
            };
            foreach (XmlNode c in node.SelectNodes(".//*[local-name()='Category']"))
                r.Categories.Add(ShoeBoxAPI.Attr(c, "name"));
            return r;
        }
    }
}
