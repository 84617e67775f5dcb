using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Reference-link locator view; behaviour comes from the locator wrapper base.
    /// </summary>
    [Serializable]
    public sealed class ReferenceLocatorWrapper : LocatorWrapper, ReferenceLocator
    {
        public ReferenceLocatorWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
