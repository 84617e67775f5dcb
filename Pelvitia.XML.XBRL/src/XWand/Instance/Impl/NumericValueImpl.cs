using  System;
using  System.Globalization;
using  Pelvitia.XML.XBRL.XWand.Common;
using  Pelvitia.XML.XBRL.XWand.Common.Impl;
using  Pelvitia.XML.XBRL.XWand.Helper;
using  Pelvitia.XML.XBRL.XWand.Math;
using  Pelvitia.XML.XBRL.XWand.Taxonomy;
using  Pelvitia.XML.XBRL.XWand.Util;
using  RoundingMode  = Pelvitia.XML.XBRL.XWand.Math.RoundingMode;

namespace  Pelvitia.XML.XBRL.XWand.Instance.Impl
{

    /// <summary>
    /// Numeric Value Class
    /// </summary>
    [Serializable]
    public sealed class NumericValueImpl : NumericValue
    {
        /// <summary>
        /// Raw value as set; null when the value is positive infinity, negative infinity or NaN.
        /// </summary>
        private BigDecimal value_Renamed;

        /// <summary>
        /// Cached rounded value; every setter that changes value, precision or decimals resets it
        /// to null so the next read recomputes it.
        /// </summary>
        private BigDecimal m_rValue;

        private String precision;

        private String decimals;

        /// <summary>
        /// <para>
        /// This field indicates whether the value of this numeric fact is positive infinite or not.
        /// </para>
        /// 
        /// </summary>
        private bool m_inf;

        /// <summary>
        /// <para>
        /// This field indicates whether the value of this numeric fact is negative infinite or not.
        /// </para>
        /// 
        /// </summary>
        private bool m_ninf;

        /// <summary>
        /// <para>
        /// This field indicates whether the value of this numeric fact is NaN or not.
        /// </para>
        /// 
        /// </summary>
        private bool m_nan;

        /// <summary>
        /// Rounding mode used for the cached rounded value; a request with a different mode throws
        /// the cache away.
        /// </summary>
        private RoundingMode m_prevRoundingMode;

        public BigDecimal Value
        {
            set
            {
                value_Renamed = value;
                // The cached rounded value belongs to the old value, so it is cleared here.
                m_rValue = null;
                // A finite value and the infinity or NaN flags exclude one another, so setting a
                // value clears all three flags.
                m_inf = false;
                m_ninf = false;
                m_nan = false;
            }

            get
            {
                return value_Renamed;
            }

        }

        public System.String Precision
        {
            set
            {
                // Null and the INF marker skip the parse; any other text must be a non-negative
                // integer.
                if (value != null && !String.Equals(value, NumericValue_Fields.INF))
                {
                    try
                    {
                        int p = System.Int32.Parse(value, NumberFormatInfo.InvariantInfo);
                        if (p < 0)
                            throw new XBRLIllegalArgumentException(ErrorInfo.EXP_4121, new String[] { value });
                    }
                    catch (FormatException)
                    {
                        throw new XBRLIllegalArgumentException(ErrorInfo.EXP_4121, new String[] { value });
                    }
                }
                // E-0112:XBRL v.2.1.Mandatory Item XML Document Validation.STARTS
                if (value != null && decimals != null)
                {
                    throw new XBRLIllegalStateException(ErrorInfo.EXP_4162, null);
                }
                // E-0112:XBRL v.2.1.Mandatory Item XML Document Validation.ENDS

                this.precision = value;
                // The rounded value depends on precision, so the cache is dropped.
                m_rValue = null;
            }

            get
            {
                return precision;
            }

        }

        /// <summary>
        /// Sets the value of decimals attribute.
        /// </summary>
        /// <param name="value"> value of decimals attribute. </param>
        /// <exception cref="XBRLIllegalArgumentException"> If decimals is neither the xbrli:INF nor not a non-negative integer. </exception>
        /// <exception cref="XBRLIllegalStateException"> If both precision and decimals attribute
        ///         are specified. </exception>
        public System.String Decimals
        {
            set
            {
                if (value != null && !String.Equals(value, NumericValue_Fields.INF))
                {
                    try
                    {
                        // The parsed result is only a format check; unlike precision, negative
                        // decimals are accepted, e.g. "-3" rounds to thousands.
                        int.Parse(value, NumberFormatInfo.InvariantInfo);
                    }
                    catch (FormatException)
                    {
                        throw new XBRLIllegalArgumentException(ErrorInfo.EXP_4128, new String[] { value });
                    }
                }
                // E-0112:XBRL v.2.1.Mandatory Item XML Document Validation.STARTS
                if (precision != null && value != null)
                {
                    throw new XBRLIllegalStateException(ErrorInfo.EXP_4162, null);
                }
                // E-0112:XBRL v.2.1.Mandatory Item XML Document Validation.ENDS

                this.decimals = value;
                m_rValue = null;
            }

            get
            {
                return decimals;
            }

        }

        /// <summary>
        /// Derives precision from decimals when only decimals is given. An explicit precision
        /// always wins, and missing or INF decimals yield INF.
        /// </summary>
        public String InferredPrecision
        {
            get
            {
                if (precision != null)
                    return precision;
                if (!ValueSpecified)
                    return null;
                if (decimals == null || String.Equals(decimals, NumericValue_Fields.INF))
                    return NumericValue_Fields.INF;
                if (value_Renamed == null)
                    return NumericValue_Fields.INF; // Infinity or NaN

                // The absolute value is turned to text so that its digits can be counted around
                // the radix point.
                String x = Utils.ToString((BigDecimal)System.Math.Abs(value_Renamed.GetDecimal())); // Convert value to essential.
                int radixPoint = x.IndexOf('.');
                if (radixPoint < 0)
                    radixPoint = x.Length;
                // For a magnitude of at least 1, precision is the number of integer digits plus
                // decimals. For example, 1234.5 with decimals 2 gives 4 + 2 = 6, and with decimals
                // -5 gives -1, which is clamped to "0".
                if (double.Parse(x, NumberFormatInfo.InvariantInfo) >= 1.0)
                {
                    // The number of digit of the integer part of the value
                    int p = radixPoint + System.Int32.Parse(decimals, NumberFormatInfo.InvariantInfo);
                    return ( p<0 )? "0": p.ToString();
                }
                else
                {
                    // For a magnitude below 1, the leading zeros after the point are subtracted.
                    // For example, 0.00123 has its first non-zero digit at fraction place 3, so
                    // decimals 4 gives -2 + 4 = 2.
                    int start = radixPoint + 1;
                    int len = x.Length;
                    for (int i = start; i < len; ++i)
                    {
                        char c = x[i];
                        if (c != '0')
                        {// Digit position of the minimum number under the zero
                            int p = -(i - radixPoint - 1) + System.Int32.Parse(decimals, NumberFormatInfo.InvariantInfo);
                            return (p<0)? "0": p.ToString();
                        }
                    }
                    // Reached when every fractional digit is zero, such as a zero value; the
                    // precision then equals decimals, with negatives clamped to 0.
                    int pp = System.Int32.Parse(decimals, NumberFormatInfo.InvariantInfo);
                    return (pp < 0) ? "0" : pp.ToString();
                }

            }

        }

        public bool Infinity
        {
            set
            {
                m_inf = value;
                // Setting a flag to true clears the value, the cache and the other two flags.
                // Setting it to false touches only this flag.
                if (value == true)
                {
                    value_Renamed = null;
                    m_rValue = null;
                    m_ninf = false;
                    m_nan = false;
                }
            }

            get
            {
                return m_inf;
            }

        }

        public bool NegativeInfinity
        {
            set
            {
                m_ninf = value;
                if (value == true)
                {
                    value_Renamed = null;
                    m_rValue = null;
                    m_inf = false;
                    m_nan = false;
                }
            }

            get
            {
                return m_ninf;
            }

        }

        public bool NaN
        {
            set
            {
                m_nan = value;
                if (value == true)
                {
                    value_Renamed = null;
                    m_rValue = null;
                    m_inf = false;
                    m_ninf = false;
                }
            }

            get
            {
                return m_nan;
            }

        }

        /// <summary>
        /// <para>
        /// This method indicates whether the numeric value is specified or not.
        /// </para>
        /// </summary>
        /// <returns>
        /// true; the value is ones of normal value, positive infinity, negative infinity or
        /// NaN.
        /// </returns>
        public bool ValueSpecified
        {
            get
            {
                // True for a finite value or any of the three flags, so a plain null value with no
                // flag counts as unspecified.
                return !(value_Renamed == null && Infinity == false && NegativeInfinity == false) || NaN == true;
            }

        }

        public NumericValueImpl()
        {
            m_inf = false;
            m_ninf = false;
            m_nan = false;
            m_prevRoundingMode = RoundingMode.ROUND_HALF_UP;
        }
        public BigDecimal RoundedValue
        {
            get
            {
                return getRoundedValue(RoundingMode.ROUND_HALF_UP);
            }
        }

        /// <summary>
        /// Lazily computes and caches the rounded value under a lock on this object. The mode from
        /// the latest call decides whether the cache is reused.
        /// </summary>
        public BigDecimal getRoundedValue(RoundingMode roundingMode)
        {
            lock (this)
            {
                if (m_prevRoundingMode != roundingMode)
                {
                    m_rValue = null;
                    m_prevRoundingMode = roundingMode;
                }
                if (m_rValue == null)
                {
                    m_rValue = getRoundedValue(value_Renamed, precision, decimals, roundingMode);
                }
            }
            return m_rValue;
        }

        public static BigDecimal getRoundedValue(BigDecimal value_Renamed, System.String precision, System.String decimals, RoundingMode roundingMode)
        {
            // With neither precision nor decimals set, or with a non-finite value, the value is
            // returned unrounded; precision is checked before decimals.
            if ((precision == null && decimals == null) || value_Renamed == null)
            {
                return value_Renamed;
            }
            else if (precision != null)
            {
                // E-0247:Program Error related to Rounding..STARTS
                return InstanceUtils.convertPrecision(value_Renamed, precision, roundingMode);
            }
            else
            {
                return InstanceUtils.convertDecimal(value_Renamed, decimals, roundingMode);
                // E-0247:Program Error related to Rounding..ENDS
            }
        }

        public BigDecimal getRoundedValueWithSpecifiedRoundMode()
        {
            return RoundedValue;
        }
        public BigDecimal getRoundedValueWithRoundMode(RoundingMode roundingMode)
        {
            return getRoundedValue(roundingMode);
        }


    }
}
