using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    /**
    * Utility class created as the other utility classes within the application conflicted with the
    * classes to which they are being added (in the Impl namespace or this class' namespace)
    */
    class Util
    {
        /// <summary>
        /// Converts a list to a string for logging display purposes.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">A generic <c>IList{T}</c> to convert to a string for logging display.</param>
        /// <returns></returns>
        public static string ListToString<T>(IList<T> list)
        {
            var enumerator = list.GetEnumerator();
            // An empty list returns "[]" here, before any builder is made; a null list throws when
            // its enumerator is fetched.
            if (!enumerator.MoveNext()) return "[]";
            var sb = new StringBuilder();
            sb.Append("[");
            while (true)
            {
                var e = enumerator.Current;
                sb.Append(e.ToString());
                // The separator is written only after checking for a next element, so there is no
                // trailing ", ". Example: items 1, 2 give "[1, 2]".
                if (!enumerator.MoveNext())
                {
                    sb.Append("]");
                    return sb.ToString();
                }
                sb.Append(", ");
            }
        }
        /// <summary>
        /// Converts a dictionary to a string for logging display purposes.
        /// </summary>
        /// <typeparam name="K"></typeparam>
        /// <typeparam name="V"></typeparam>
        /// <param name="dic">Generic dictionary class for which a display string is required for logging.</param>
        /// <returns></returns>
        public static string DictionaryToString<K, V>(IDictionary<K, V> dic)
        {
            var enumerator = dic.GetEnumerator();
            // An empty dictionary returns "{}"; entries appear in the dictionary's own enumeration
            // order, which is not guaranteed to be sorted.
            if (!enumerator.MoveNext()) return "{}";
            var sb = new StringBuilder();
            sb.Append("{");
            while (true)
            {
                var pair = enumerator.Current;
                sb.Append(pair.Key.ToString());
                sb.Append("=");
                // A null value throws here, as ToString is called on it directly. Example: {a:1,
                // b:2} gives "{a=1, b=2}".
                sb.Append(pair.Value.ToString());
                if (!enumerator.MoveNext())
                {
                    sb.Append("}");
                    return sb.ToString();
                }
                sb.Append(", ");
            }
        }
    }
}
