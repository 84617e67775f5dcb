/*
 * Holds one caller-defined attribute as three plain strings fixed at construction: a namespace
 * URI, a name and a value. Nothing is validated or tied to any XBRL library object. The getters
 * return exactly what was passed in, nulls included. ToString joins the three for display, and
 * every member logs entry and exit only when debug logging is enabled.
 */
using System;

using log4net;

using Pelvitia.XML.XBRL.XWand.Common;

using Pelvitia.XML.XBRL.XWand.Instance;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    internal class DRADATIXUserDefinedAttributeImpl : DRADATIXUserDefinedAttribute
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXUserDefinedAttributeImpl));

        private static readonly String CLASS_NAME = typeof(DRADATIXUserDefinedAttributeImpl).ToString();

        /// <summary>
        /// These fields are assigned only in the constructor, and no member changes them
        /// afterwards.
        /// </summary>
        private String name;
        private String namespaceURI;
        private String value;

        /// <summary>
        /// The parameter order is namespace URI, name, value, which differs from the order the
        /// properties are declared in. All three are strings, so passing name first would swap the
        /// two values with no compile error.
        /// </summary>
        internal DRADATIXUserDefinedAttributeImpl(string namespaceURI, string name, string value)
        {
            const String METHOD_NAME = "DRADATIXUserDefinedAttributeImpl";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                // The values are concatenated into log text, so a null shows as nothing after its
                // label.
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "namespaceURI = " + namespaceURI,
                        "name = " + name, "value = " + value);
            }

            this.namespaceURI = namespaceURI;
            this.name = name;
            this.value = value;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }

        }

        public String Name
        {
            get 
            {
                // Like the other getters, this returns the stored field directly, with no copy or
                // lookup.
                String METHOD_NAME = "Name(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, name);
                }
                return name;
            }
        }

        public String NamespaceURI
        {
            get
            {
                String METHOD_NAME = "NamespaceURI(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, namespaceURI);
                }
                return namespaceURI;
            }
        }

        public String Value
        {
            get 
            {
                String METHOD_NAME = "Value(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, value);
                }
                return value;
            }
        }

        public override String ToString()
        {
            const string METHOD_NAME = "ToString";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            // This reads the fields directly, not the properties, so it adds no getter log lines.
            // A null prints as empty: a null namespace, name "lang" and value "en" give
            // "[NamespaceURI=, Name=lang, Value=en]".
            String rv = string.Format("[NamespaceURI={0}, Name={1}, Value={2}]", namespaceURI, name, value);
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, rv);
            }
            return rv;

        }
    }


}
