using System;

namespace com.pelvitia.xml.xbrl.processor.validator
{

    /// <summary>
    /// Validator for QName token.
    /// </summary>
    internal sealed class QNameValidator : Validator
    {

        private static readonly Validator prefixValidator = new PrefixValidator();
        /// <summary>
        /// This field holds a PrefixValidator, so local parts are checked with the same NCName rule
        /// as prefixes.
        /// </summary>
        private static readonly Validator localPartValidator = new PrefixValidator();

        public override bool isValid(string str)
        {
            // judge that str is null or ""
            if (str == null || str.Length == 0)
            {
                return false;
            }

            // Only the first colon splits the value; any later colon stays in the local part and
            // then fails the NCName check.
            int pos = str.IndexOf(':');

            // judge ":" is character separator
            if (pos < 0)
            {
                // judge that local part is valid
                return localPartValidator.isValid(str);
            }

            // judge that prefix and local part are valid
            string prefix = str.Substring(0, pos);
            // For "a:b" the colon is at 1, giving prefix "a" and local part "b"; for "a:" the
            // local part is empty and fails.
            string localPart = str.Substring(pos + 1, str.Length - (pos + 1));
            return prefixValidator.isValid(prefix) && localPartValidator.isValid(localPart);
        }

    }

}
