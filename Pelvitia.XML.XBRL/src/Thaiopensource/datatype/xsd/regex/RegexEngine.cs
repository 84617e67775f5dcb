using System;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex
{
    /// <summary>
    /// Compiles regular expressions written in the syntax of XML Schema (mode 0) or of XPath
    /// 2.0 (mode 1, with the flags s, m, i and x).
    /// </summary>
    internal interface RegexEngine
    {
        /// <exception cref="RegexSyntaxException">The expression is not valid.</exception>
        Regex compile(String expr, int mode, String flags);
    }
}
