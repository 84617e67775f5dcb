/*
 * Parses the XML Schema decimal lexical form into a .NET decimal and records how many zeros ended
 * its fraction. parse runs a character state machine over the text and rejects anything it does
 * not accept with a SchemaValidatorException. It then strips the trailing zeros from the text,
 * parses the rest with the invariant culture and stores the value together with the zero count.
 * The accessors read the scale and the coefficient from the decimal's bits, and equality looks
 * only at the numeric value.
 */
using System;
using System.Globalization;

using Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex.dotnet;
using Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// Generating class for XBRL 2.1 decimal support.
    /// </summary>
    public sealed class XSDecimal
    {
        /// <summary>
        /// Parser states: before any sign, after a sign, inside integer digits, inside fraction
        /// digits, and inside a run of zeros after the point. Only the integer and fraction states
        /// are accepted at the end.
        /// </summary>
        private const int DECIMAL_MODE_MAYBE_SIGN = 0;
        private const int DECIMAL_MODE_MAYBE_INTEGRAL = 1;
        private const int DECIMAL_MODE_IS_INTEGRAL = 2;
        private const int DECIMAL_MODE_IS_FRACTION = 3;
        private const int DECIMAL_MODE_MAYBE_TRAILING_ZEROS = 4;

        #region Public interface

        /// <summary>
        /// Number of zeros cut from the end of the fraction before parsing. For "1." it is 1 even
        /// though no zero was written.
        /// </summary>
        private readonly int m_trailingZeros;
        private readonly decimal m_value;

        public decimal Value
        {
            get { return m_value; }
        }
        internal int FractionDigits
        {
            get
            {
                // The scale sits in bits 16 to 23 of the flags word from GetBits. A value parsed
                // from "1.50" gives 1, because the trailing zero was stripped before parsing.
                int[] bits = decimal.GetBits(m_value);
                return BitConverter.GetBytes(bits[3])[2];
            }
        }
        internal int TrailingZeros
        {
            get { return m_trailingZeros; }
        }
        internal decimal IntegralValue
        {
            get
            {
                // Rebuilds the decimal from its 96-bit coefficient with scale 0 and a positive
                // sign, so -1.25 gives 125, not -1.
                int[] bits = decimal.GetBits(m_value);
                return new decimal(bits[0], bits[1], bits[2], false, 0);

            }
        }
        /// <summary>
        /// Uses the default schema corpus and one of its types, which are only passed into any
        /// exception thrown.
        /// </summary>
        public static XSDecimal parse(string norm)
        {
            SchemaCorpus sc = VanillaSchema.SchemaCorpus;
            int schema = sc.getSchema();
            return parse(norm, sc, sc.getTypeOfSchema(schema, 4));
        }
        /// <summary>
        /// text must be exactly the lexical form. Whitespace, exponents and separators stop the
        /// state machine and are rejected, even though NumberStyles.Any would accept them. Empty
        /// text, a lone sign, a lone point and any stray character all throw
        /// SchemaValidatorException.
        /// </summary>
        public static XSDecimal parse(string text, SchemaCorpus schemaCorpus, int stype)
        {
            int totalDigits = 0;
            int fractionDigits = 0;
            // Fraction digits are split into those up to the last nonzero digit and the zeros
            // after it.
            byte nonTrailingFraction = 0;
            byte trailingFraction = 0;
            // Set to false once a minus sign is read; it is used only to give a zero result its
            // sign.
            bool isZeroOrPositive = true;

            int i = 0;
            int textLength = text.Length;
            bool break_ = false;
            int decimalState = XSDecimal.DECIMAL_MODE_MAYBE_SIGN;
            while ((i < textLength) &&
                !break_)
            {
                char c = text[i];
                switch (decimalState)
                {
                    case DECIMAL_MODE_MAYBE_SIGN:
                        {
                            if (c == '-' ||
                                 c == '+')
                            {
                                decimalState = DECIMAL_MODE_MAYBE_INTEGRAL;
                                if (c != '+')
                                {
                                    isZeroOrPositive = false;
                                }
                            }
                            else if (c == '.')
                            {
                                decimalState = DECIMAL_MODE_IS_FRACTION;
                            }
                            else if (c >= '0' && c <= '9')
                            {
                                decimalState = DECIMAL_MODE_IS_INTEGRAL;
                                ++totalDigits;
                                if (c != '0')
                                {
                                    ++fractionDigits;
                                }
                            }
                            else
                            {
                                break_ = true;
                            }
                            break;
                        }
                    case DECIMAL_MODE_MAYBE_INTEGRAL:
                    case DECIMAL_MODE_IS_INTEGRAL:
                        {
                            if (c == '.')
                            {
                                decimalState = DECIMAL_MODE_IS_FRACTION;
                            }
                            else if (c >= '0' && c <= '9')
                            {
                                decimalState = DECIMAL_MODE_IS_INTEGRAL;
                                ++totalDigits;
                                if ((fractionDigits > 0) || (c != '0'))
                                {
                                    ++fractionDigits;
                                }
                            }
                            else
                            {
                                break_ = true;
                            }
                            break;
                        }
                    case DECIMAL_MODE_IS_FRACTION:
                        {
                            if (c == '0')
                            {
                                // Start trailing zero mode.
                                ++trailingFraction;
                                decimalState = DECIMAL_MODE_MAYBE_TRAILING_ZEROS;
                            }
                            else if (c >= '1' && c <= '9')
                            {
                                ++totalDigits;
                                ++nonTrailingFraction;
                            }
                            else
                            {
                                break_ = true;
                            }
                            break;
                        }
                    // A nonzero digit after zeros makes those zeros significant, so they move from
                    // the trailing count to the nonzero count. For "1.050", the zero before the 5
                    // moves over and only the final zero stays trailing.
                    case XSDecimal.DECIMAL_MODE_MAYBE_TRAILING_ZEROS:
                        {
                            if (c == '0')
                            {
                                // Continue in trailing zero mode.
                                ++trailingFraction;
                            }
                            else if (c >= '1' && c <= '9')
                            {
                                // Encountered another significant digit, reset trailing zero mode.
                                totalDigits += trailingFraction;
                                nonTrailingFraction += trailingFraction;
                                ++totalDigits;
                                ++nonTrailingFraction;
                                trailingFraction = 0;

                                decimalState = XSDecimal.DECIMAL_MODE_IS_FRACTION;
                            }
                            else
                            {
                                break_ = true;
                            }
                            break;
                        }
                }
                ++i;
            }
            if (!break_)
            {
                // Zeros at the end of the text still count toward totalDigits, so ".00" reaches a
                // total of 2 and is not rejected as having no digits.
                if (decimalState == DECIMAL_MODE_MAYBE_TRAILING_ZEROS)
                {
                    totalDigits += trailingFraction;
                    decimalState = DECIMAL_MODE_IS_FRACTION;
                }
                // A point with no digits after it, as in "1.", is recorded as one trailing zero.
                // The text is left unchanged below because it ends with the point.
                if (decimalState == DECIMAL_MODE_IS_FRACTION && nonTrailingFraction == 0 && trailingFraction == 0)
                {
                    // no digits after the decimal point, just treat it as 0
                    trailingFraction = 1;
                }
                fractionDigits += nonTrailingFraction;
            }

            // Validate end state:
            if (break_ || (decimalState != DECIMAL_MODE_IS_INTEGRAL && decimalState != DECIMAL_MODE_IS_FRACTION))
            {
                int code = 4;
                String[] args = new String[] { text };
                throw new SchemaValidatorException(code, args, schemaCorpus, stype);
            }
            // Catches "." and "+.", which end in the fraction state without having read any digit.
            if (totalDigits == 0)
            {
                int code = 4;
                String[] args = new String[] { text };
                throw new SchemaValidatorException(code, args, schemaCorpus, stype);
            }
            // Remove trailing zeros
            if (trailingFraction > 0 && text[text.Length - 1] != '.')
            {
                // Cuts exactly the counted zeros: "1.50" becomes "1.5" and "0.00" becomes "0.".
                text = text.Substring(0, text.Length - trailingFraction);
                // Always prefix 0
                if (totalDigits == trailingFraction)
                {
                    // When every digit was a trailing zero, as in ".00", the cut leaves ".";
                    // inserting 0 before the point gives "0.", and "-.00" gives "-0.", so
                    // decimal.Parse always gets a digit.
                    text = text.Insert(text.Length - 1, "0");
                }
            }
            decimal value = decimal.Parse(text, NumberStyles.Any, NumberFormatInfo.InvariantInfo);
            // A zero result is rebuilt with the sign that was read and a scale equal to the
            // nonzero fraction count, which is 0 here. For example, "-0.00" gives a negative zero
            // with scale 0.
            if (value == new decimal(0) && trailingFraction > 0)
            {
                // Keep -0 as -0
                value = new decimal(0, 0, 0, !isZeroOrPositive, nonTrailingFraction);
            }

            return new XSDecimal(value, trailingFraction);
        }
        #endregion Public interface

        #region Construction

        /// <summary>
        /// Builds a value with no recorded trailing zeros.
        /// </summary>
        public XSDecimal(decimal val)
        {
            m_value = val;
            m_trailingZeros = 0;
        }

        public XSDecimal(decimal val, int trailingZeros)
        {
            m_value = val;
            m_trailingZeros = trailingZeros;
        }



        #endregion Construction

        #region Calls which use XSDecimal as a base

        /// <summary>
        /// Compares values numerically, so the trailing zero count, the scale and the sign of zero
        /// are ignored. new XSDecimal(1.5m) equals new XSDecimal(1.50m, 2).
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj != null && obj is XSDecimal && m_value == ((XSDecimal)obj).m_value)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Uses only the decimal value, matching Equals.
            return m_value.GetHashCode();
        }
        #endregion Calls which use XSDecimal as a base
    }
}
