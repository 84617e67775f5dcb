namespace ValvoVel.Dradatix.Xbrl.Metadata
{
    /// <summary>
    /// DRADATIXUnit_StandardMeasure_Constants define common constants used by unit Standard Measure</summary>
    /// <seealso cref="DRADATIXUnit_StandardMeasure"/>
    /// <seealso cref="DRADATIXUnit_StandardMeasure_Util"/>
    /// 
    public abstract class DRADATIXUnit_StandardMeasure_Constants
    {

        /// <summary>
        /// Namespace URI for ISO4217 Xbrl element namespace </summary>
        public const string NS_URI_ISO4217 = "http://www.xbrl.org/2003/iso4217";

        /// <summary>
        /// Namespace URI for XBRLI Xbrl element namespace </summary>
        public const string NS_URI_XBRLI = "http://www.xbrl.org/2003/instance";
    }

}
