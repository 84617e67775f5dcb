/*
 * Turns one deal-category element from a Highrise list response into a Category, copying each
 * child element's text into the matching property. Billing.ListCategories calls it once per
 * element. Empty text leaves the property at its default, which is null for strings and
 * DateTime.MinValue for the two dates.
 */
using System;
using System.Xml;

namespace Highrise
{
    public class Category
    {
        public string accountId { get; set; }
        public string color { get; set; }
        public string elementsCount { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public DateTime updatedat { get; set; }
        public DateTime createdat { get; set; }

        public static Category getCategoryFromXml(XmlNode node)
        {
            XmlDocument highriseRecords = new XmlDocument();
            // The manager comes from a fresh, unrelated document and holds no prefixes; the
            // unprefixed paths below only need it to fit the SelectSingleNode overload.
            XmlNamespaceManager nsManager = new XmlNamespaceManager(highriseRecords.NameTable);


            Category aClient = new Category();
            if (node.SelectSingleNode("account-id", nsManager).InnerText!="")
                aClient.accountId = node.SelectSingleNode("account-id", nsManager).InnerText;
            if (node.SelectSingleNode("color", nsManager).InnerText != "")
                aClient.color = node.SelectSingleNode("color", nsManager).InnerText;
            if (node.SelectSingleNode("elements-count", nsManager).InnerText != "")
                aClient.elementsCount = node.SelectSingleNode("elements-count", nsManager).InnerText;
            if (node.SelectSingleNode("id", nsManager).InnerText != "")
                aClient.id = node.SelectSingleNode("id", nsManager).InnerText;
            if (node.SelectSingleNode("name", nsManager).InnerText != "")
                aClient.name = node.SelectSingleNode("name", nsManager).InnerText;
            // Dates are parsed by Convert.ToDateTime under the current culture. Text it cannot
            // read throws, and the catch in ListCategories reports it.
            if (node.SelectSingleNode("updated-at", nsManager).InnerText != "")
                aClient.updatedat = Convert.ToDateTime(node.SelectSingleNode("updated-at", nsManager).InnerText);
            if (node.SelectSingleNode("created-at", nsManager).InnerText != "")
                aClient.createdat = Convert.ToDateTime(node.SelectSingleNode("created-at", nsManager).InnerText);

            return aClient;
        }

    }
}
