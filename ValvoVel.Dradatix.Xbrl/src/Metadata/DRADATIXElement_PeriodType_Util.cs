using System;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{    
    /// <summary>
    /// Utilty class for <see cref="DRADATIXElement_PeriodType" />. 
    /// </summary>
    /// 
    /// <seealso cref="DRADATIXElement_PeriodType"/>
    public abstract class DRADATIXElement_PeriodType_Util            
    {
        #region implementation
                        
        /// <summary>
        /// Returns the <see cref="DRADATIXElement_PeriodType" /> value as string.
        /// </summary>
        /// 
        /// <param name="periodType">The <see cref="DRADATIXElement_PeriodType" />.</param>
        /// 
        /// <return>The <see cref="DRADATIXElement_PeriodType" /> as a string.</return>
        /// 
        /// <seealso cref="DRADATIXElement_PeriodType"/>
        public static string PeriodTypeToString(DRADATIXElement_PeriodType periodType)            
        {
            // Lower-cases the enum name, so a member named INSTANT gives "instant".
            return periodType.ToString().ToLower();
        }            
        #endregion
    }
}
