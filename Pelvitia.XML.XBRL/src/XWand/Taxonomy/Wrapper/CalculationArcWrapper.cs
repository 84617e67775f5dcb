using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Calculation arc view; behaviour comes from the arc wrapper base, and the weight is read from the original arc.
    /// </summary>
    [Serializable]
    public sealed class CalculationArcWrapper : ArcWrapper, CalculationArc
    {
        public CalculationArcWrapper(LinkInformationWrapper wrpLinkInfo)
            : base(wrpLinkInfo)
        {
        }

        public Pelvitia.XML.XBRL.XWand.Math.BigDecimal Weight
        {
            get { return ((CalculationArc)OrgArc).Weight; }
            set { throw new NotSupportedException(); }
        }

        public bool WeightSpecified
        {
            get { return ((CalculationArc)OrgArc).WeightSpecified; }
            set { throw new NotSupportedException(); }
        }
    }
}
