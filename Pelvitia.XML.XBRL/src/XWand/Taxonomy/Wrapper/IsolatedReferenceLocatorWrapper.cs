/*
 * Gives reference links an isolated locator type, adding no members and passing the isolated link
 * information straight to IsolatedLocatorWrapper.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    using ReferenceLocator = Pelvitia.XML.XBRL.XWand.Taxonomy.ReferenceLocator;

    [Serializable]
    public sealed class IsolatedReferenceLocatorWrapper : IsolatedLocatorWrapper, ReferenceLocator
    {
        public IsolatedReferenceLocatorWrapper(IsolatedLinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
