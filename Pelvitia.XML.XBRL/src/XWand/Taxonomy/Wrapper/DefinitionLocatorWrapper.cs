/*
 * Gives the definition link its own locator type over the shared locator wrapper, adding no
 * members and handing the link information to LocatorWrapper.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    using DefinitionLocator = Pelvitia.XML.XBRL.XWand.Taxonomy.DefinitionLocator;

    [Serializable]
    public sealed class DefinitionLocatorWrapper : LocatorWrapper, DefinitionLocator
    {
        public DefinitionLocatorWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
