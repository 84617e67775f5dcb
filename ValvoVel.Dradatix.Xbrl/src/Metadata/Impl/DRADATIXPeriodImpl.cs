/*
 * Abstract base that lets each period wrapper hand back its underlying XWand period.
 */
using Pelvitia.XML.XBRL.XWand.Instance;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    internal abstract class DRADATIXPeriodImpl
    {
        /// <summary>
        /// Overrides return the wrapped XWand object, such as the instant period's Instant.
        /// </summary>
        public abstract Period GetPeriod();
    }
}
