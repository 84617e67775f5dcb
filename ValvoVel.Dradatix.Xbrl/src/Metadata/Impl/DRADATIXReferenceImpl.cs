/*
 * Holds one reference part as an immutable triple of local name, namespace URI and value, exposed
 * through the DRADATIXReference interface. The constructor stores its arguments as given, with no
 * null or format checks, and the read-only properties return them unchanged. ToString renders all
 * three for logging.
 */
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;
using ValvoVel.Dradatix.Xbrl.Metadata;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    /// <summary> 
    /// Implementation of <see cref="DRADATIXReference" />.
    /// </summary>
    /// 
    /// <seealso cref="DRADATIXReference"/>

    internal class DRADATIXReferenceImpl : DRADATIXReference
    {

        // logger
        private static readonly string CLASS_NAME = typeof(DRADATIXReferenceImpl).ToString();
        /// <summary>
        /// Entry and exit logging in each member is guarded by IsDebugEnabled, so the argument
        /// strings are built only when debug logging is on.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXReferenceImpl));

        /// <summary>
        /// The three fields are set only by the constructor and never reassigned, so a reference
        /// cannot change after it is created.
        /// </summary>
        private string localName;
        private string namespaceURI;       
        private string value;

        /// <summary>
        /// A null argument is accepted; it is stored and later returned by the matching property.
        /// </summary>
        internal DRADATIXReferenceImpl(string localName, string namespaceURI, string value)        
        {        	
        	string methodName = "DRADATIXReferenceImpl";
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "localName = " + localName, "namespaceURI = " + namespaceURI, "value = " + value);
            }
        	 
            this.localName = localName;
            this.namespaceURI = namespaceURI;
            this.value = value;

            if(logger.IsDebugEnabled)
            {
           		ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }            
        }	

        public string LocalName
        {
            get
            {
                string methodName = "LocalName(get)";
                if(logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                } 
                
                if(logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, localName);
           		} 
                return localName;
            }
        }

        public string NamespaceURI
        {
             get
            {
                string methodName = "NamespaceURI(get)";
                if(logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                } 
                
                if(logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, namespaceURI);
           		} 
                return namespaceURI;
            }
        }

        /// <summary>
        /// The value comes back as the raw string given to the constructor, with no parsing or
        /// trimming.
        /// </summary>
        public string Value
        {
             get
            {
                string methodName = "Value(get)";
                if(logger.IsDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                } 
                
                if(logger.IsDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, value);
           		} 
                return value;
            }
        }
        
        public override string ToString()
        {
            string methodName = "ToString";
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }
            // The order is namespace, local name, value; for example, namespace ns, local name
            // Name and value 12 give "[NamespaceURI=ns, LocalName=Name, Value=12]", and a null
            // field shows as empty text.
            string str = string.Format("[NamespaceURI={0}, LocalName={1}, Value={2}]", namespaceURI, localName, value);
            if(logger.IsDebugEnabled)
            {
           		ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, str);        
            }        	
            return str;
        }            
    }
}
