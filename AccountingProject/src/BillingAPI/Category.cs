/*
 * Builds the request body that asks the billing service for its category list, and turns one
 * returned category node into a Category object. GetCategoryListXml writes the request XML to
 * memory and returns it as a string. getCategoryFromXml reads a node from the response, which must
 * carry elements in the service's "fb" namespace.
 */
using System;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;


namespace BillingAPI
{
    public class Category
    {
        public int category_id { get; set; }
        public string category { get; set; }

        /// <summary>
        /// WriteEndDocument closes the still-open request element, so the result is one
        /// self-closing request element whose method attribute is "category.list".
        /// </summary>
        public static string GetCategoryListXml()
        {
            MemoryStream oStream = new MemoryStream();
            XmlTextWriter xmlWriter = new XmlTextWriter(oStream, System.Text.Encoding.UTF8);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("request");
            xmlWriter.WriteStartAttribute("method");
            xmlWriter.WriteValue("category.list");
            xmlWriter.WriteEndAttribute();
            xmlWriter.WriteEndDocument();
            xmlWriter.Flush();
            string strXML = System.Text.Encoding.UTF8.GetString(oStream.ToArray());
            string sPattern = "<.* />";
            Regex.Replace(strXML, sPattern, "");
            return strXML;

        }

        /// <summary>
        /// SelectSingleNode returns null when the category_id or name child is missing, so reading
        /// InnerText then throws; Convert.ToInt32 throws FormatException on non-numeric id text.
        /// </summary>
        public static Category getCategoryFromXml(XmlNode node)
        {
            // The "fb" prefix is bound to the service namespace, so the XPath queries below match
            // only elements in that namespace and not unqualified ones.
            XmlDocument document = new XmlDocument(); XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable); nsmgr.AddNamespace("fb", "http://www.freshbooks.com/api/");
            Category cat = new Category();
            cat.category_id = Convert.ToInt32(node.SelectSingleNode("fb:category_id", nsmgr).InnerText);
            cat.category = node.SelectSingleNode("fb:name", nsmgr).InnerText;

            return cat;
        }
    }
 

}
