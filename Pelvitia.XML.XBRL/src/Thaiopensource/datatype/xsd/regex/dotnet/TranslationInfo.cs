using System;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex.dotnet
{
    /// <summary>
    /// This is an auxiliary class for exchanging the translation result and the parenthesis information.
    /// </summary>
    internal class TranslationInfo
    {
        /// <summary>Translation result</summary>
        internal String translated;

        /// <summary>Parenthesis information</summary>
        internal Parentheses parentheses;

        /// <summary>
        /// Bundles the translated pattern with its parenthesis information, which RegexImpl needs
        /// to turn $n references into group numbers.
        /// </summary>
        internal TranslationInfo(String translated,
                                Parentheses parentheses)
        {
            this.translated = translated;
            this.parentheses = parentheses;
        }
    }
}
