using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Reference arc view; behaviour comes from the arc wrapper base.
    /// </summary>
    [Serializable]
    public sealed class ReferenceArcWrapper : ArcWrapper, ReferenceArc
    {
        public ReferenceArcWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
