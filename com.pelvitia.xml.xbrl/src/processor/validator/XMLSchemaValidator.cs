using System;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.validator
{
	/// <summary>
	/// The utility which provides validation of value based on XML multiple schema.
	/// </summary>
	public abstract class XMLSchemaValidator
	{

        // resource bundle
        internal static com.pelvitia.xml.xbrl.util.ResourceBundle res = com.pelvitia.xml.xbrl.util.ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.impl.common.mes.Res");

		// built-in type of XML multiple schema
		public const int SIMPLE_ANYSIMPLE_TYPE  = 0;
		/// <summary>
		/// These ids are compared against typeId; only the ones handled in validateTypeDefinition
		/// are actually checked.
		/// </summary>
		public const int SIMPLE_STRING_TYPE  = 1;
		public const int SIMPLE_BOOLEAN_TYPE  = 2;
		public const int SIMPLE_DECIMAL_TYPE  = 3;
		public const int SIMPLE_FLOAT_TYPE  = 4;
		public const int SIMPLE_DOUBLE_TYPE  = 5;
		public const int SIMPLE_INTEGER_TYPE  = 6;
		public const int SIMPLE_NONPOSITIVEINTEGER_TYPE  = 7;
		public const int SIMPLE_NEGATIVEINTEGER_TYPE  = 8;
		public const int SIMPLE_LONG_TYPE  = 9;
		public const int SIMPLE_INT_TYPE  = 10;
		public const int SIMPLE_SHORT_TYPE  = 11;
		public const int SIMPLE_BYTE_TYPE  = 12;
		public const int SIMPLE_NONNEGATIVEINTEGER_TYPE  = 13;
		public const int SIMPLE_UNSIGNEDLONG_TYPE  = 14;
		public const int SIMPLE_UNSIGNEDINT_TYPE  = 15;
		public const int SIMPLE_UNSIGNEDSHORT_TYPE  = 16;
		public const int SIMPLE_UNSIGNEDBYTE_TYPE  = 17;
		public const int SIMPLE_POSITIVEINTEGER_TYPE  = 18;
		public const int SIMPLE_NORMALIZEDSTRING_TYPE  = 19;
		public const int SIMPLE_TOKEN_TYPE  = 20;
		public const int SIMPLE_LANGUAGE_TYPE  = 21;
		public const int SIMPLE_NAME_TYPE  = 22;
		public const int SIMPLE_NCNAME_TYPE  = 23;
		public const int SIMPLE_NMTOKEN_TYPE  = 24;
		public const int SIMPLE_NMTOKENS_TYPE  = 25;
		public const int SIMPLE_ID_TYPE  = 26;
		public const int SIMPLE_IDREF_TYPE  = 27;
		public const int SIMPLE_IDREFS_TYPE  = 28;
		public const int SIMPLE_ANYURI_TYPE  = 29;
		public const int SIMPLE_QNAME_TYPE  = 30;
		public const int SIMPLE_DURATION_TYPE = 31;
		public const int SIMPLE_DATETIME_TYPE = 32;
		public const int SIMPLE_TIME_TYPE = 33;
		public const int SIMPLE_DATE_TYPE = 34;
		public const int SIMPLE_GYEARMONTH_TYPE = 35;
		public const int SIMPLE_GYEAR_TYPE = 36;
		public const int SIMPLE_GMONTHDAY_TYPE = 37;
		public const int SIMPLE_GDAY_TYPE = 38;
		public const int SIMPLE_GMONTH_TYPE = 39;
		public const int SIMPLE_HEXBINARY_TYPE = 40;
		public const int SIMPLE_BASE64BINARY_TYPE = 41;
		public const int SIMPLE_NOTATION_TYPE = 42;
		public const int SIMPLE_ENTITY_TYPE = 43;
		public const int SIMPLE_ENTITIES_TYPE = 44;
		/// <summary>
		/// Holds 44, the highest built-in id, not the count of ids from 0 to 44, which is 45.
		/// </summary>
		private const int BUILTIN_TYPE_NUM = 44;

		// extended type
        public const int EXTENDED_DATEUNION_TYPE = 100;
        /// <summary>
        /// Extended ids start at 100 so they never collide with the built-in range.
        /// </summary>
        public const int EXTENDED_SYSTEMID_TYPE = 101;

		// ncname validator
		private static readonly Validator ncnValidator = new NCNameValidator();

		// qname validator
		private static readonly Validator qnValidator = new QNameValidator();

		
		/// <summary>
		/// Validate the type.
		/// </summary>
		/// <param name="typeId">XBRL type</param>
		/// <param name="dataString">Value</param>
		/// <exception cref="XBRLDataException"> When error occurs in validation. </exception>
		public static void  validateTypeDefinition(int typeId, string dataString)
		{
			// Applies space normalization before checking.
			validateTypeDefinition(typeId, dataString, true);
		}

		/// <summary>
		/// Validate the type.
		/// </summary>
		/// <param name="typeId">XBRL type</param>
		/// <param name="dataString">Value</param>
        /// <param name="normalize">If it will do Space normalization.</param>
		/// <exception cref="XBRLDataException"> When error occurs in validation. </exception>
		public static void  validateTypeDefinition(int typeId, string dataString, bool normalize)
		{
			// do NOT check if the value is null
			if (dataString == null)
			{
                // A null value passes every type without error.
                return;
			}
			
			// normalize space (as specified in Simple Type definition of XML)
			string value_Renamed = ((normalize == true) ? com.pelvitia.xml.xbrl.util.DOMUtils.normalizeSpace(dataString) : dataString);
			
			// Any typeId not matched in this chain, including most built-in types, is accepted
			// without any check.
			if (typeId == SIMPLE_DECIMAL_TYPE)
			{
				// The check runs on the normalized value, but the message reports the value as the
				// caller gave it.
				if (isDecimal(value_Renamed) == false)
				{
					string[] msgs = {dataString, res.getString("The_value_is_not")};
					// Every type failure uses error code 4352 and differs only in the message key.
					throw new XBRLDataException(4352, msgs, null);
				}
			}
			else if (typeId == SIMPLE_LANGUAGE_TYPE)
			{
				if (isLanguage(value_Renamed) == false)
				{
					string[] msgs = {dataString, res.getString("The_value_is_not6")};
					throw new XBRLDataException(4352, msgs, null);
				}
			}
			else if (typeId == SIMPLE_NCNAME_TYPE)
			{
				if (ncnValidator.isValid(value_Renamed) == false)
				{
					string[] msgs = {dataString, res.getString("The_value_is_not2")};
					throw new XBRLDataException(4352, msgs, null);
				}
			}
			else if (typeId == SIMPLE_ID_TYPE)
			{
				// ID values are checked with the same NCName rule as NCName, only the message
				// differs.
				if (ncnValidator.isValid(value_Renamed) == false)
				{
					string[] msgs = {dataString, res.getString("The_value_is_not3")};
					throw new XBRLDataException(4352, msgs, null);
				}
			}
			else if (typeId == SIMPLE_ANYURI_TYPE)
			{
				if (isAnyURI(value_Renamed) == false)
				{
					string[] msgs = {dataString, res.getString("The_value_is_not5")};
					throw new XBRLDataException(4352, msgs, null);
				}
			}
			else if (typeId == SIMPLE_QNAME_TYPE)
			{
				if (qnValidator.isValid(value_Renamed) == false)
				{
					string[] msgs = {dataString, res.getString("The_value_is_not4")};
					throw new XBRLDataException(4352, msgs, null);
				}
            }
            else if (typeId == EXTENDED_SYSTEMID_TYPE)
            {
                // An empty string reaches here when normalization produced it, and fails.
                if (isSystemId(value_Renamed) == false)
                {
                    string[] msgs = { dataString, res.getString("The_value_is_not1") };
                    throw new XBRLDataException(4352, msgs, null);
                }
            }
        }

        /// <summary>
        /// Check that it is DECIMAL type. 
        /// </summary>
        private static bool isDecimal(string dataString) {
            try {
                // Parsed as a double with invariant culture, so "1.5" passes regardless of the
                // machine's locale and "1,5" does not parse as one and a half. An overflowing
                // value does not raise FormatException, so its outcome here rests on double.Parse.
                foreach (char c in dataString) {
                    if (char.IsLetter(c)) {
                        return false;
                    }
                }
                double.Parse(dataString, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite
                    | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
                return true;
            } catch (System.FormatException) {
                return false;
            }
        }

        /// <summary>
        /// Check that it is systemIdentifier type.
        /// </summary>
        private static bool isSystemId(string dataString)
        {
            // judge that str is null or ""
            if (dataString.Length == 0)
            {
                // Assumes a non-null value, which validateTypeDefinition guarantees.
                return false;
            }

            // is not valid if the spaces are at both ends
            if (!isValidString(dataString))
            {
                return false;
            }

            // is not valid if can not make URL.
            try
            {
                // Only UriFormatException counts as invalid; any other exception from toURL
                // propagates to the caller.
                com.pelvitia.xml.xbrl.util.Utils.toURL(dataString);
                return true;
            } 
            catch (System.UriFormatException) 
            {
                return false;
            }
        }

        /// <summary>
        /// Check that it is language type
        /// </summary>
        private static bool isLanguage(string dataString)
        {
            // judge that str is null or ""
            if (dataString.Length == 0)
            {
                return false;
            }

            // is not valid if the space is included (tab, line break and carriage return are includeded)
            if ((dataString.IndexOf(' ') >= 0) || (dataString.IndexOf('\t') >= 0) 
                || (dataString.IndexOf('\n') >= 0) || (dataString.IndexOf('\r') >= 0) || (dataString.IndexOf('\f') >= 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check that it is anyURI type
        /// </summary>
        private static bool isAnyURI(string dataString)
        {
            // is not valid if the spaces are at both ends
            if (isValidString(dataString) == false)
            {
                // Only leading and trailing whitespace makes a URI invalid; an empty string
                // passes.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check that there is no space column (line feed also include) at both ends.
        /// </summary>
        private static bool isValidString(string dataString)
        {
            int len = dataString.Length;
            // Any whitespace Trim removes at either end changes the length; for " a" the length is
            // 2 against 1, so it fails.
            return len == dataString.Trim().Length;
        }

	}
	
}
