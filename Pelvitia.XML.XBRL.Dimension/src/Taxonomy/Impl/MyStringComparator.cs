/*
 * Compares strings by character code with no culture rules; the hypercube list uses it to order
 * roles and element text.
 */
using System.Collections;
using System.Globalization;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
    /// <summary>
    /// Ordinal comparer for strings.
    /// </summary>
    internal class MyStringComparator : IComparer
    {
        private CompareInfo compareInfo;

        public MyStringComparator()
        {
            compareInfo = CultureInfo.InvariantCulture.CompareInfo;
        }

        public int Compare(object a, object b)
        {
            // Any argument that is not a string becomes null through the as cast.
            return compareInfo.Compare(a as string, b as string, CompareOptions.Ordinal);
        }
    }
}
