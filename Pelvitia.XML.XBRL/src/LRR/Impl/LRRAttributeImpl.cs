/*
 * Holds one attribute entry of a registered arcrole: its namespace URI, its local name and a
 * numeric use code. The code can be set directly through Use, or from the registry's text through
 * setUse, which turns the text constants below into the arcrole-abstract codes.
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
    public class LRRAttributeImpl : LRRAttribute
    {
        /// <summary>
        /// These are the exact texts setUse compares against; "optional" has no branch of its own
        /// because it falls to the default.
        /// </summary>
        public const string ATTRIBUTE_OPTIONAL = "optional";
        public const string ATTRIBUTE_PROHIBITED = "prohibited";
        public const string ATTRIBUTE_REQUIRED = "required";
        /// <summary>
        /// namespaceURI starts null while ncName starts empty, so NamespaceURI can read null on an
        /// entry whose namespace was never set.
        /// </summary>
        private string namespaceURI = null;
        /// <summary>
        /// use starts as optional, the same value setUse gives for any string other than
        /// "prohibited" or "required".
        /// </summary>
        private short use = Pelvitia.XML.XBRL.LRR.RegisteredArcrole_Fields.LRR_ABSTRACT_OPTIONAL;
        private string ncName = "";

        public LRRAttributeImpl()
        {
        }

        virtual public string NamespaceURI
        {
            get
            {
                return namespaceURI;
            }
            set
            {
                this.namespaceURI = value;
            }
        }

        virtual public short Use
        {
            get
            {
                return use;
            }
            // Any short is stored unchecked, unlike setUse, which only yields the three codes.
            set
            {
                this.use = value;
            }
        }

        /// <summary>
        /// Any unrecognised or null value, including an empty use attribute, maps to optional;
        /// matching is case-sensitive.
        /// </summary>
        virtual public void setUse(string value_Renamed)
        {
            if (ATTRIBUTE_PROHIBITED.Equals(value_Renamed))
            {
                use = Pelvitia.XML.XBRL.LRR.RegisteredArcrole_Fields.LRR_ABSTRACT_PROHIBITED;
            }
            else if (ATTRIBUTE_REQUIRED.Equals(value_Renamed))
            {
                use = Pelvitia.XML.XBRL.LRR.RegisteredArcrole_Fields.LRR_ABSTRACT_REQUIRED;
            }
            else
            {
                use = Pelvitia.XML.XBRL.LRR.RegisteredArcrole_Fields.LRR_ABSTRACT_OPTIONAL;
            }
        }

        virtual public string NCName
        {
            get
            {
                return ncName;
            }
            set
            {
                this.ncName = value;
            }
        }
    }
}
