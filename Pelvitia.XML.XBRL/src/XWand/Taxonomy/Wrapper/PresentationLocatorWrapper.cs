using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Presentation-link locator view; behaviour comes from the locator wrapper base.
    /// </summary>
    [Serializable]
    public sealed class PresentationLocatorWrapper : LocatorWrapper, PresentationLocator
    {
        public PresentationLocatorWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
