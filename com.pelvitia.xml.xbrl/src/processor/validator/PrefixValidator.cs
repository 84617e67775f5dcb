using System;

namespace com.pelvitia.xml.xbrl.processor.validator
{

    /// <summary>
    /// Validator for prefix.(based on "NCName token" definition of XML multiple schema)
    /// </summary>
    internal sealed class PrefixValidator : Validator
    {

        /// <summary>
        /// Shared by all instances; the NCName check holds no state between calls.
        /// </summary>
        private static readonly Validator ncnValidator = new NCNameValidator();

        /// <summary>
        /// Check validity.
        /// </summary>
        /// <param name="str">String which it wants to check validity.</param>
        /// <returns>If str is valid, true is returned.</returns>
        public override bool isValid(string str)
        {
            // judge that str is null or ""
            if (str == null || str.Length == 0)
            {
                // An empty prefix is rejected, so a value starting with ":" fails as a QName.
                return false;
            }

            // is valid if pass the NCName token
            return ncnValidator.isValid(str);
        }

    }

}
