/*
 * Wraps a measure object from the XBRL library, either given ready-made or created from an
 * Instance with a namespace URI and a local name. When creation fails, the constructor turns the
 * library's exception into a program error through ResourceHandler. It picks a message key and
 * names the argument to blame. LocalName and NamespaceURI read through to the wrapped measure on
 * every call, GetMeasure returns it unchanged, and ToString combines the two names.
 */
using System;

using log4net;

using Pelvitia.XML.XBRL.XWand.Common;

using Pelvitia.XML.XBRL.XWand.Instance;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    internal class DRADATIXMeasureImpl : DRADATIXMeasure
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXMeasureImpl));

        private static readonly String CLASS_NAME = typeof(DRADATIXMeasureImpl).ToString();
        /// <summary>
        /// This is the XML namespace URI, which the XML Namespaces standard reserves. A failure
        /// with this namespace is reported against namespaceURI instead of localName.
        /// </summary>
        private static readonly String ILLEGAL_ARGUMENT_NAMESPACE_URI_1 = "http://www.w3.org/XML/1998/namespace";
        /// <summary>
        /// This is the xmlns namespace URI, also reserved, and it is handled the same way as the
        /// one above.
        /// </summary>
        private static readonly String ILLEGAL_ARGUMENT_NAMESPACE_URI_2 = "http://www.w3.org/2000/xmlns/";

        /// <summary>
        /// The getters and ToString dereference this without a null check, so it must be non-null
        /// before any of them is called.
        /// </summary>
        private Measure measure;

        internal DRADATIXMeasureImpl(Measure measure)
        {
            const String METHOD_NAME = "DRADATIXMeasureImpl";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "measure = " + measure);
            }

            this.measure = measure;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }

        internal DRADATIXMeasureImpl(   Instance  instance,  string namespaceURI, string localName)
        {
            const String METHOD_NAME = "DRADATIXMeasureImpl";

            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "instance = " + instance,
                        "namespaceURI = " + namespaceURI, "localName = " + localName);
            }
            try
            {
                // An ArgumentException from createMeasure is blamed on a single argument below. An
                // XBRLDataException is reported with both names.
                measure = instance.createMeasure(namespaceURI, localName);
            }
            catch (System.ArgumentException e)
            {
                String argName;
                String argValue;
                // Only the two reserved namespaces are blamed on namespaceURI. Every other
                // ArgumentException, including one with a null namespaceURI, is attributed to
                // localName. Example: an ordinary namespace with a rejected local name yields
                // argName "localName" and argValue set to that name.
                if (namespaceURI != null && (namespaceURI.Equals(ILLEGAL_ARGUMENT_NAMESPACE_URI_1) ||
                         namespaceURI.Equals(ILLEGAL_ARGUMENT_NAMESPACE_URI_2)))
                {
                    argName = "namespaceURI";
                    argValue = namespaceURI;
                }
                else
                {
                    argName = "localName";
                    argValue = localName;
                }
                // The method name, the chosen argument name and its value go in as message
                // arguments, and the caught exception goes in as the cause.
                ResourceHandler.ThrowError(
                    logger, CLASS_NAME,
                    METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT", new object[] { METHOD_NAME, argName, argValue }, e);
            }
            catch (XBRLDataException e)
            {
                // Both names are reported under ERROR_INVALID_MEASURE, because neither one is
                // singled out here.
                ResourceHandler.ThrowError(
                     logger, CLASS_NAME,
                     METHOD_NAME, "ERROR_INVALID_MEASURE", new object[] { namespaceURI, localName }, e);
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }

        }

        public String LocalName 
        {
            get 
            {
                String METHOD_NAME = "LocalName(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
                }
                // The value is read from the wrapped measure on each call and not cached, so it
                // always matches the library object.
                String rv = measure.LocalName;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, rv);
                }
                return rv;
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
                String rv = measure.NamespaceURI;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, rv);
                }
                return rv;
            }
        }

        public Measure GetMeasure()
        {
            const String METHOD_NAME = "GetMeasure";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, measure);
            }
            return measure;
        }

        public override String ToString()
        {
            const String METHOD_NAME = "ToString";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            // This reads through the properties, so with debug logging on each ToString also logs
            // their entry and exit. Example: namespace "ns" and local name "USD" give
            // "[NamespaceURI=ns, LocalName=USD]".
            String rv = String.Format("[NamespaceURI={0}, LocalName={1}]", NamespaceURI, LocalName);
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, rv);
            }
            return rv;

        }
    }

}
