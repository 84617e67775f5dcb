namespace com.pelvitia.xml.xbrl.processor.validator
{
    /// <summary>
    /// Validator for NCName token.
    /// </summary>
    internal sealed class NCNameValidator : Validator
    {

        /// <summary>
        /// Returns false for null or empty; otherwise the first character must be a letter or
        /// underscore and the rest must pass the NCName character test.
        /// </summary>
        public override bool isValid(string str)
        {
            // judge that str is null or ""
            if (str == null || str.Length == 0)
            {
                return false;
            }

            // is not valid if the first character that is not alpha-guide nor "_"
            char ch = str[0];
            // The first character is held to a stricter rule than the rest, so a leading digit,
            // dot or hyphen fails.
            if (!isValidLetter(ch) && (ch != '_'))
            {
                return false;
            }

            // is not valid if char that is not normal or "." "-" "_" in the rest
            for (int i = 1; i < str.Length; i++)
            {
                ch = str[i];
                // Checked from the second character onward; a single valid first character already
                // passes.
                if (!isValidNCNameChar(ch))
                {
                    return false;
                }
            }

            return true;
        }

    }

}
