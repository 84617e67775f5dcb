/*
 * Orders and labels XBRL contexts by the scheme of their entity identifier. It hands a comparer to
 * the base class and overrides getLabel to return that scheme string. Contexts with no entity or
 * no scheme are labelled "no scheme" rather than getting an empty label.
 */
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
    using Context = Pelvitia.XML.XBRL.XWand.Instance.Context;

    public class SchemeContextSetListCreator : ComparatorContextSetListCreator
    {
        /// <summary>
        /// Holds no state, so one static instance serves all creators of this type.
        /// </summary>
        private static IComparer COMPARATOR = new SchemeComparator();

        public SchemeContextSetListCreator() : base(COMPARATOR)
        {
        }

        protected override string getLabel(Context c)
        {
            ContextEntity e = c.Entity;
            if (e == null)
            {
                return "no scheme";
            }

            string s = e.Identifier.Scheme;
            if (s == null)
            {
                return "no scheme";
            }
            return s;
        }

        private class SchemeComparator : IComparer
        {
            public int Compare(object arg0, object arg1)
            {
                var o0 = (Context) arg0;
                var o1 = (Context) arg1;
                var s0 = o0.Entity.Identifier.Scheme;
                var s1 = o1.Entity.Identifier.Scheme;
                // A null scheme sorts before any non-null one, and two null schemes compare equal;
                // otherwise string CompareTo decides the order.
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
                else
                {
                    return s0.CompareTo(s1);
                }
            }
        }
    }
}
