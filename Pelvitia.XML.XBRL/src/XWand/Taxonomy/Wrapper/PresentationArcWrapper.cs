using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Presentation arc view; behaviour comes from the arc wrapper base, and the preferred label is read from the original arc.
    /// </summary>
    [Serializable]
    public sealed class PresentationArcWrapper : ArcWrapper, PresentationArc
    {
        public PresentationArcWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }

        public string PreferredLabel
        {
            get { return ((PresentationArc)OrgArc).PreferredLabel; }
            set { throw new NotSupportedException(); }
        }
    }
}
