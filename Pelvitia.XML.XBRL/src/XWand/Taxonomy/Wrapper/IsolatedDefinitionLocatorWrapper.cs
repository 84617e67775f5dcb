/*
 * Gives definition links an isolated locator type, adding no members and passing the isolated link
 * information straight to IsolatedLocatorWrapper.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    using DefinitionLocator = Pelvitia.XML.XBRL.XWand.Taxonomy.DefinitionLocator;

    [Serializable]
    public sealed class IsolatedDefinitionLocatorWrapper : IsolatedLocatorWrapper, DefinitionLocator
    {
        public IsolatedDefinitionLocatorWrapper(IsolatedLinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
