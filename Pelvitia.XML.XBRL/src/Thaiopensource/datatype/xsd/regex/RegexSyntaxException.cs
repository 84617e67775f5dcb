using System;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex
{
    /// <summary>
    /// A regular expression that does not follow the syntax; Position is the index of the
    /// character found wrong, -1 when not known.
    /// </summary>
    internal class RegexSyntaxException : Exception
    {
        private readonly int position;

        internal RegexSyntaxException(String detail) : this(detail, -1) {}

        internal RegexSyntaxException(String detail, int position) : base(detail)
        {
            this.position = position;
        }

        internal int Position
        {
            get { return position; }
        }
    }
}
