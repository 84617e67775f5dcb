/*
 * Gives label arcs their own type over ArcWrapper, adding no members and passing the link
 * information to the base.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    [Serializable]
    public sealed class LabelArcWrapper : ArcWrapper, LabelArc
    {
        public LabelArcWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }
    }
}
