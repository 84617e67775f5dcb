using System.Collections.Generic;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{

    /// <summary> 
    /// Implementation of <see cref="DRADATIXDimensionDomains" />.
    /// </summary>
    /// 
    /// <seealso cref="DRADATIXDimensionDomains"/>
    internal class DRADATIXDimensionDomains
    {

        // logger
        private static readonly string CLASS_NAME = typeof(DRADATIXDimensionDomains).ToString();
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXDimensionDomains));
        
        // private variables
        private string dimension;     
        private IList<string> domains;

        /// <summary>
        /// Stores the caller's list as given, with no copy and no null check, so later changes to
        /// that list show through GetDomains.
        /// </summary>
        internal DRADATIXDimensionDomains(string dimension, IList<string> domains)        
        {        	
        	string methodName = "DRADATIXDimensionDomains";
            // The debug guard keeps the string concatenation of the arguments from running when
            // debug logging is off.
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "dimension = " + dimension, "domains = " + domains);
            }
        	 
            // Both fields are set once here and never reassigned, so an instance keeps the same
            // dimension for its whole life.
            this.dimension = dimension;
            this.domains = domains;

            if(logger.IsDebugEnabled)
            {
           		ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }            
        }	

        /// <summary>
        /// Returns the dimension which the domains are valid on. 
        /// </summary>
        /// 
        /// <return>The dimension which the domains are valid on.</return>
        /// 
        /// <seealso cref="DRADATIXDimensionDomains"/>  
        public string GetDimension()            
        {
            string methodName = "getDimension";
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }
            
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, dimension);
           	}
            
            return dimension;
        }

        /// <summary>
        /// Returns the domains which are valid on the dimension.
        /// </summary>
        /// 
        /// <return>Domains which are valid on the dimension.</return>
        /// 
        /// <seealso cref="DRADATIXDimensionDomains"/>
        public IList<string> GetDomains()            
        {
            string methodName = "getDomains";
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }
            
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, domains);
           	}
            
            // Returns the stored list itself, not a read-only view, so a caller can change the
            // domains this object holds.
            return domains;
        }                                                               
    }
}
