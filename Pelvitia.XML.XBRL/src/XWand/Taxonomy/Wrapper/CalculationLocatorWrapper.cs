using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Calculation-link locator view; behaviour comes from the locator wrapper base.
    /// </summary>
    [Serializable]
    public sealed class CalculationLocatorWrapper : LocatorWrapper, CalculationLocator
    {
        public CalculationLocatorWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
