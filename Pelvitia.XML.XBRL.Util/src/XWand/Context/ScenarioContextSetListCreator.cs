/*
 * Orders and labels XBRL contexts by their scenario. The comparer handed to the base class through
 * the constructor puts contexts without a scenario first and compares the rest by their scenario
 * element fragments. getLabel turns a context's scenario into display text: the trimmed fragment
 * contents, or the joined element names when those contents are blank.
 */
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.Util.XML;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
    using Context = Pelvitia.XML.XBRL.XWand.Instance.Context;

    public class ScenarioContextSetListCreator : ComparatorContextSetListCreator
    {
        /// <summary>
        /// Holds no state, so one static instance is shared by every creator of this type.
        /// </summary>
        private static IComparer COMPARATOR = new SchemeComparator();

        public ScenarioContextSetListCreator() : base(COMPARATOR)
        {
        }

        protected override string getLabel(Context c)
        {
            Scenario s = c.Scenario;
            if (s == null)
            {
                return "";
            }

            string s2 = "";
            var segmentFragment = s.ScenarioElements;
            if (segmentFragment == null)
            {
                return "";
            }
            s2 += getDocumentFragmentContents(segmentFragment);
            // Trimming makes a whitespace-only fragment count as empty, so it falls through to the
            // element-name label below instead of showing blank text.
            s2 = s2.Trim();
            if (s2.Length == 0)
            {
                return XMLUtils.getElementNameJoinedString(segmentFragment);
            }
            return s2;
        }

        private class SchemeComparator : IComparer
        {
            public int Compare(object arg0, object arg1)
            {
                var o0 = (Context) arg0;
                var o1 = (Context) arg1;
                var s0 = o0.Scenario;
                var s1 = o1.Scenario;
                // Contexts without a scenario sort before those with one, and two missing
                // scenarios compare equal.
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

                var fragment0 = s0.ScenarioElements;
                var fragment1 = s1.ScenarioElements;
                var cdf0 = new ComparableDocumentFragment(fragment0);
                var cdf1 = new ComparableDocumentFragment(fragment1);

                return cdf0.compareTo(cdf1);
            }
        }
    }
}
