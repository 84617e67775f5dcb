using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.Util {
    //=========================================================================
    /// Utility class for String
    /// We should define this class to support old .NETCF1.1.
    /// Because ,.NETCF2.0 supports System.String class.
    //=========================================================================
    public abstract class StringUtils
    {
        //Define Vector class dynamically
        private static readonly ArrayList m_v  = new ArrayList();

        //---------------------------------------------------------------------
        /// Separate string into array of strings based on delimiters
        /// @param str string to be separed
        /// @param delim delimiters
        /// @return string array of separed strings
        //---------------------------------------------------------------------
        public static string[] split(string str, string delim)
        {
            if (delim == null) {
                throw new System.ArgumentNullException("delim");
            }

            // All callers share the static list m_v, so the lock keeps one thread's tokens out of
            // another's result. The lock is on the type object, which outside code can also lock
            // on.
            lock (typeof(StringUtils))
            {
                try
                {
                    if (str != null)
                    {
                        // An empty string yields one empty token rather than an empty array, so
                        // callers always get at least one element for non-null input.
                        if (str == "")
                        {
                            string[] r = new string[1];
                            r[0] = "";
                            return r;
                        }

                        Tokenizer st = new Tokenizer(str, delim);
                        while (st.HasMoreTokens()) {
                            m_v.Add(st.NextToken());
                        }

                        // The array made here is replaced by the one from ToArray on the next
                        // line; only the length of m_v at this point matters.
                        string[] ra = new String[m_v.Count];
                        ra = (string[])m_v.ToArray(typeof(string)) ;
                        return ra;
                    }
                    else
                    {
                        // A null string yields an empty array, unlike the one-element result for
                        // an empty string.
                        return new String[0];
                    }
                }
                finally
                {
                    // The shared list is cleared on every exit path, including the early returns
                    // and exceptions, so the next call starts from an empty list.
                    m_v.Clear();
                }
            }
        }

        //---------------------------------------------------------------------
        /// Separate string into vector of strings based on whitespace 
        /// characters (space, \t, \n, \r, \f)
        /// @param   str   string to be separed
        //---------------------------------------------------------------------
        public static string[] split(string str)
        {
            // default delimiters
            return split(str, " \t\n\r\f");
        }
    }
}
