/*
 * Declares a character class that reports a single character and writes itself into a
 * StringBuilder.
 */
using System.Text;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex.dotnet
{
    internal interface CharClass
    {
        int singleChar();
        void output(StringBuilder buf, Parentheses pars);
    }
}
