/*
 * Copies each XBRL namespace URI and each related XML namespace URI from the central namespace
 * table into static read-only fields. Code can then reach these URIs under this type as well as
 * under the table itself. All fourteen fields are filled together by one static constructor.
 */
using Pelvitia.XML.XBRL.XWand.Helper;
using System.Runtime.InteropServices;

namespace Pelvitia.XML.XBRL.XWand.Common
{
    [Guid("61ADC781-954B-4fdb-B11D-444C9E069FBA")]
    public struct XBRLConstants_Fields
    {
        /// <summary>
        /// These fields are declared without initializers. The static constructor below assigns
        /// every one of them before any can be read from outside this type.
        /// </summary>
        public static readonly string XBRL_INSTANCE_NS_URI;
        public static readonly string XBRL_LINKBASE_NS_URI;
        public static readonly string XBRL_XLINK_NS_URI;
        public static readonly string XBRL_REF_2004_NS_URI;
        public static readonly string XBRL_REF_2006_NS_URI;
        public static readonly string XBRL_DT_2005_NS_URI;
        public static readonly string XBRL_DI_2006_NS_URI;
        public static readonly string XBRL_GNL_2007_NS_URI;

        public static readonly string XBRL_GNL_2008_NS_URI;

        //  Other XBRL NameSpaces
        public static readonly string ISO4217_NS_URI;
        public static readonly string XML_SCHEMA_NS_URI;
        public static readonly string XML_SCHEMA_INSTANCE_NS_URI;
        public static readonly string XLINK_NS_URI;
        public static readonly string XHTML_NS_URI;

        /// <summary>
        /// Runs once, on first access to the type. Each value is read from XBRLNamespaceURIs_Fields
        /// at that moment, and because the fields are read-only they keep that value for the life
        /// of the application domain. Adding a field here needs a matching assignment, or it stays
        /// null.
        /// </summary>
        static XBRLConstants_Fields()
        {
            XBRL_INSTANCE_NS_URI = XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI;
            XBRL_LINKBASE_NS_URI = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI;
            XBRL_XLINK_NS_URI = XBRLNamespaceURIs_Fields.XBRL_XLINK_NS_URI;
            XBRL_REF_2004_NS_URI = XBRLNamespaceURIs_Fields.XBRL_REF_2004_NS_URI;
            XBRL_REF_2006_NS_URI = XBRLNamespaceURIs_Fields.XBRL_REF_2006_NS_URI;
            XBRL_DT_2005_NS_URI = XBRLNamespaceURIs_Fields.XBRL_DT_2005_NS_URI;
            XBRL_DI_2006_NS_URI = XBRLNamespaceURIs_Fields.XBRL_DI_2006_NS_URI;
            XBRL_GNL_2007_NS_URI = XBRLNamespaceURIs_Fields.XBRL_GNL_2007_NS_URI;

            XBRL_GNL_2008_NS_URI = XBRLNamespaceURIs_Fields.XBRL_GNL_2008_NS_URI;

            ISO4217_NS_URI = XBRLNamespaceURIs_Fields.ISO4217_NS_URI;
            XML_SCHEMA_NS_URI = XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI;
            XML_SCHEMA_INSTANCE_NS_URI = XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI;
            XLINK_NS_URI = XBRLNamespaceURIs_Fields.XLINK_NS_URI;
            XHTML_NS_URI = XBRLNamespaceURIs_Fields.XHTML_NS_URI;
        }
    }
}
