using System;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex
{
    /// <summary>
    /// A failure while replacing or tokenizing with a compiled expression, or a replacement
    /// string that is not valid. The message is one of RegexRErrorMessageModel.
    /// </summary>
    internal class RegexException : Exception
    {
        internal RegexException(String message, Exception cause) : base(message, cause) {}
    }
}
