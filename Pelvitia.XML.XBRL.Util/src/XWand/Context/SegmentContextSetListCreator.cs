/*
 * Orders and labels XBRL contexts by the segment of their entity. The comparer given to the base
 * class treats a missing entity like a missing segment, sorts those contexts first, and compares
 * the rest by their segment element fragments. getLabel turns the segment into text and returns an
 * empty label at each missing level: entity, segment or fragment.
 */
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.Util.XML;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
    using Context = Pelvitia.XML.XBRL.XWand.Instance.Context;

    public class SegmentContextSetListCreator : ComparatorContextSetListCreator
    {
        private static IComparer COMPARATOR = new SchemeComparator();

        public SegmentContextSetListCreator() : base(COMPARATOR)
        {
        }

        protected override string getLabel(Context c)
        {
            ContextEntity e = c.Entity;
            if (e == null)
            {
                return "";
            }

            Segment seg = e.Segment;
            if (seg == null)
            {
                return "";
            }
            string s = "";
            System.Xml.XmlDocumentFragment segmentFragment = seg.SegmentElements;
            if (segmentFragment == null)
            {
                return "";
            }
            s += getDocumentFragmentContents(segmentFragment);
            // Whitespace-only contents trim to empty, so the label falls back to the segment's
            // element names joined by XMLUtils. For example, a segment whose elements hold only
            // blank text is labelled by those element names.
            s = s.Trim();
            if (s.Length == 0)
            {
                return XMLUtils.getElementNameJoinedString(segmentFragment);
            }
            return s;
        }

        private class SchemeComparator : IComparer
        {
            public int Compare(object arg0, object arg1)
            {
                var o0 = (Context) arg0;
                var o1 = (Context) arg1;
                var e0 = o0.Entity;
                var e1 = o1.Entity;
                // Mapping a null entity to a null segment lets the null checks below cover both
                // cases without dereferencing Entity.
                var s0 = e0 != null ? e0.Segment : null;
                var s1 = e1 != null ? e1.Segment : null;
                if (s0 == null)
                {
                    if (s1 == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if (s1 == null)
                {
                    return 1;
                }

                var fragment0 = s0.SegmentElements;
                var fragment1 = s1.SegmentElements;
                var cdf0 = new ComparableDocumentFragment(fragment0);
                var cdf1 = new ComparableDocumentFragment(fragment1);

                return cdf0.compareTo(cdf1);
            }
        }
    }
}
