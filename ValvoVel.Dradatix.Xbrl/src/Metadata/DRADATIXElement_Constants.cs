
namespace ValvoVel.Dradatix.Xbrl.Metadata
{
    /**
 * Defines constants for the {@link DRADATIXElement}
 * @version	DRADATIX SDK, 2011.7.1, June 30, 2011
 */

    public abstract class DRADATIXElement_Constants
    {
        // Balance attribute constants
        public const string BALANCE_CREDIT = "credit";
        public const string BALANCE_DEBIT = "debit";
        // Invalid value for MinOccurs, MaxOccurs or MaxLength
        public const string INF = "INF";
        // Max occurs that is unbounded
        public const int MAX_OCCURS_UNBOUNDED = -1;

    }
}
