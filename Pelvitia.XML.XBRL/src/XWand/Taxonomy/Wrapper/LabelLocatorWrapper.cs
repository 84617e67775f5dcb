/*
 * Gives label links their own locator type over LocatorWrapper, adding no members and passing the
 * link information to the base.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    using LabelLocator = Pelvitia.XML.XBRL.XWand.Taxonomy.LabelLocator;

    [Serializable]
    public sealed class LabelLocatorWrapper : LocatorWrapper, LabelLocator
    {
        public LabelLocatorWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
