using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex.dotnet
{
    /// <summary>
    /// The capturing parentheses of an expression, numbered as in the original expression
    /// (1, 2, ... from the left), each with its serial (0-based) among the groups of the
    /// translated .NET expression.
    /// </summary>
    internal class Parentheses
    {
        internal class ParenthesisPair
        {
            private readonly int serial;

            internal ParenthesisPair(int serial)
            {
                this.serial = serial;
            }

            internal int Serial
            {
                get { return serial; }
            }
        }

        private readonly ArrayList pairs = new ArrayList();

        /// <summary>Records the next capturing parenthesis of the original expression.</summary>
        internal void add(int serial)
        {
            pairs.Add(new ParenthesisPair(serial));
        }

        internal int Count
        {
            get { return pairs.Count; }
        }

        /// <summary>The parenthesis numbered no in the original expression, or null.</summary>
        internal ParenthesisPair getTranscribedParenthesis(int no)
        {
            return (no >= 1 && no <= pairs.Count) ? (ParenthesisPair) pairs[no - 1] : null;
        }
    }
}
