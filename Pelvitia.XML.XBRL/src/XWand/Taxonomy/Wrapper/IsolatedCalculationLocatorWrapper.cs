/*
 * Gives calculation links an isolated locator type, adding no members and passing the isolated
 * link information straight to IsolatedLocatorWrapper.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    using CalculationLocator = Pelvitia.XML.XBRL.XWand.Taxonomy.CalculationLocator;

    [Serializable]
    public sealed class IsolatedCalculationLocatorWrapper : IsolatedLocatorWrapper, CalculationLocator
    {
        public IsolatedCalculationLocatorWrapper(IsolatedLinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
