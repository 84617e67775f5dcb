/*
 * Holds one Shoeboxed category built from an XML node; a node missing its name or id attribute
 * throws.
 */
using System;
using System.Xml;

namespace shoebox
{
    public class Category
    {
        public string name { get; set; }
        public decimal id { get; set; }

        public Category() { }

        public static Category getCategoryFromXml(XmlNode node)
        {
            Category o = new Category()
            { name = node.Attributes["name"].Value, id = Convert.ToDecimal(node.Attributes["id"].Value) };
            return o;
        }
    }
}
