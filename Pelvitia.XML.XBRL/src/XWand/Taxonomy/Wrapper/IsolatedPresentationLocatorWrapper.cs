/*
 * Gives presentation links an isolated locator type, adding no members and passing the isolated
 * link information straight to IsolatedLocatorWrapper.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    using PresentationLocator = Pelvitia.XML.XBRL.XWand.Taxonomy.PresentationLocator;

    [Serializable]
    public sealed class IsolatedPresentationLocatorWrapper : IsolatedLocatorWrapper, PresentationLocator
    {
        public IsolatedPresentationLocatorWrapper(IsolatedLinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
