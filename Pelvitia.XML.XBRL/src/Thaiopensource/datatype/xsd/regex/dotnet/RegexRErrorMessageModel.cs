/*
 * Holds the fixed texts used as RegexException messages when replacing or tokenizing fails; the
 * class serves only to group these constants.
 */
namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex.dotnet
{
    /// <summary>
    /// Messages of the errors found while replacing or tokenizing.
    /// </summary>
    internal sealed class RegexRErrorMessageModel
    {
        /// <summary>
        /// The private constructor prevents instances.
        /// </summary>
        private RegexRErrorMessageModel() {}

        /// <summary>
        /// The first two messages cover a pattern that matches the empty string; the others cover
        /// misuse of '$' or '\' in a replacement string.
        /// </summary>
        internal const string empltyStringReuslutsInInfiniteLoop = "The pattern matches the empty string, so replacing would not end.";
        internal const string emptyStringResultsInInfiniteLoopInTokenize = "The pattern matches the empty string, so tokenizing would not end.";
        internal const string notANumberAfterDolorInReplacement = "'$' in the replacement must be followed by a digit.";
        internal const string NothingAfterDolorInReplacement = "'$' at the end of the replacement.";
        internal const string nothingAfterBackSlashInReplacement = "'\\' at the end of the replacement.";
        internal const string ldQuoteListedCharCanOnlyBePrecededByLdBackSlashQuoteInReplacement = "'\\' in the replacement can only precede '\\' or '$'.";
    }
}
