/*
 * Item holds one invoice line item's fields and converts them to and from the billing API's XML.
 * GetItemListXml builds an item.list request for a folder, and getClientFromXml reads one returned
 * item node into a new Item.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Data.Common;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data;



namespace BillingAPI
{
  public class Item

    /*
    name: Name of the item that should appear on this invoice
    description
    unit_cost
    quantity
    inventory
    */
    
    {
        #region private members

        private string name;
        private string description;
        private double unit_cost;
        private double quantity;
        private int inventory;

        #endregion

        public string Name{get{return name;}set{name = value;}}
        public string Description {get { return description; } set { description = value; } }
        public double Unit_cost { get { return unit_cost; } set { unit_cost = value; } }
        public double Quantity { get { return quantity; } set { quantity = value; } }
        public int Inventory { get { return inventory; } set { inventory = value; } }



         //Method for listing all Items
        public static string GetItemListXml(string folder)
        {
            // The request is built in memory, so the finished document can be returned as a
            // string.
            var stream = new MemoryStream();
            var xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);


            xmlWriter.WriteStartDocument();



            // - <request method="item.list">
            xmlWriter.WriteStartElement("request");
            xmlWriter.WriteStartAttribute("method");
            xmlWriter.WriteValue("item.list");
            xmlWriter.WriteEndAttribute();

          
            // folder is written inside the still-open request element, so it becomes its child.
            xmlWriter.WriteStartElement("folder");
            xmlWriter.WriteValue(folder);
            xmlWriter.WriteEndElement();

            // WriteEndDocument closes every open element, which here is request; Flush must then
            // run before ToArray so no buffered bytes are lost.
            xmlWriter.WriteEndDocument(); // </request>
            xmlWriter.Flush();

            var docxml = Encoding.UTF8.GetString(stream.ToArray());

            return docxml;
        }

        

        public static Item getClientFromXml(XmlNode node)
        {
            // The empty document only supplies a NameTable; the fb URI must match the incoming
            // node's namespace or every lookup returns null.
            var doc = new XmlDocument();
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("fb", "http://www.freshbooks.com/api/");

            Item u = new Item();
           

      
         
            // Each child lookup returns null when its element is missing, and reading InnerText on
            // that null throws.
            u.Description = node.SelectSingleNode("fb:description", ns).InnerText;
            string temp = node.SelectSingleNode("fb:inventory", ns).InnerText;
            // An empty inventory element is skipped, leaving Inventory at its default 0.
            if (temp.Length > 0)
            {
                u.Inventory = Convert.ToInt32(temp);
            }
            u.Name = node.SelectSingleNode("fb:name", ns).InnerText;
            u.Quantity = Convert.ToDouble(node.SelectSingleNode("fb:quantity", ns).InnerText);

            u.Unit_cost = Convert.ToDouble(node.SelectSingleNode("fb:unit_cost", ns).InnerText);
           
            return u;
        }




    }
}
