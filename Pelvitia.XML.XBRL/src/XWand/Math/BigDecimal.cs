using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Pelvitia.XML.XBRL.XWand.Math
{
	/// <summary> <p>
	/// This is the
	/// <b><a href="http://java.sun.com/j2se/1.4/docs/api/index.html">JDK 1.4</a>
	/// </b> System.Math class's imitative class, and provides
	/// more efficient arrangetic operation even when it handles
	/// the decimal which integer part of the digit number exceeds 16 digits.
	/// <p>
	/// This class  provides the methods defined in JDK 1.4 Math class,
	/// such as  addition, multiplication, division etc.
	/// However, the main point on which this class differs from Math class is a
	/// point that it can maintain a precision even if it calculates a decimal number
	/// which exceeds 16 digits of an integral part. </p>
	/// It will serve as a formula factor in the set of BigDecimal class.
	/// For example, the formula about x={@link #setScale(int) scale} of bigdecimal "12345678902.0004" 
	/// becomes "1234567890".
	/// (Calculating (as the example of a formula) "12345678902.0004/100"
	/// with this class gives a right answer of "123456789.020004", but
	/// since System.Math class handles the value as double type, it results in
	/// truncation of a part of numeric values and wrong answer results of
	/// "123456789.02000399").
	/// <p>
	/// Moreover, since an accurate value of the original
	/// decimal is maintained in BigDecimal class even when the integer part of
	/// the decimal exceeds 16 digits, "12345678902.0004/100"
	/// will output "123456789.020004" by toStringAsIs() method.
	/// <p>
	/// </summary>
	/// <seealso cref="BigDecimal">
	/// </seealso>
	/// <seealso cref="RoundingMode">
	/// </seealso>
	[Serializable]
    [Guid("731542B0-FA8E-4d2c-B4FF-46A7253F4034")]
    public sealed class BigDecimal
	{
        /// <summary>
        /// Nothing in this class writes precision, so it stays 0 and ToString takes the plain
        /// branch.
        /// </summary>
        private int Precision
        {
            get => precision;
            set => precision = value;
        }

        /// <summary>
        /// Constructs an instance of this class according to the Decimal value.
        /// </summary>
        /// <param name="value">The value used to construct a new BigDecimal.
		/// </param>
        public BigDecimal(decimal value)
        {
            dec = value;
        }

        /// <summary>
        /// Constructs an instance of this class according to the Double value.
        /// </summary>
        /// <param name="d">The value used to construct a new BigDecimal.
		/// </param>
        public BigDecimal(double d)
        {
            // The cast throws OverflowException for NaN, infinities and magnitudes beyond the
            // decimal range, and it keeps only about 15 significant digits of the double.
            dec = (decimal) d;
        }

        /// <summary>
        /// Constructs an instance of this class according to the String value.
        /// </summary>
        /// <param name="str">The value used to construct a new BigDecimal.
		/// </param>
        public BigDecimal(string str)
		{
			// Goes through Parse2 so that exponent notation such as "1.5E3" is accepted, which
			// decimal.Parse handles differently.
			dec = Parse2(str);
		}
		
		/// <summary> Returns true if this instance are equal to a specified Object, otherwise false
		/// is returned.
		/// </summary>
		/// <param name="a">The specified object
		/// </param>
		/// <returns> True if this instance are equal to a specified Object, otherwise false
		/// is returned.
		/// </returns>
		public override bool Equals(System.Object a)
		{
			// Reference equality goes first; otherwise two values are equal when their decimals
			// are equal, so 1.0 and 1.00 compare equal even though their scales differ.
			if (base.Equals(a))
				return true;
			else if (a is BigDecimal)
			{
				return this.dec == ((BigDecimal) a).dec;
			}
			else
				return false;
		}
		
		/// <summary> Returns the hash code for this instance.
		/// </summary>
		/// <returns> The hash code for this instance.
		/// </returns>
		public override int GetHashCode()
		{
			// decimal.GetHashCode gives equal hashes for equal values whatever their scale, which
			// keeps it consistent with Equals.
			return dec.GetHashCode();
		}
		
		/// <summary> <p>
		/// This function returns the string expression of the formatted BigDecimal value.
        /// </p>
        /// <p>
        /// if initial value is "012345678902.0004", this method will return "12345678902.0004" when precision is 0.
        /// <br>
        /// if initial value is "012345678902.0004", this method will return "12345678902.000400" when precision is 6 or more than 6.
        /// </br>
        /// </p>
        /// </summary>
        /// <returns> The value which String expression of unit conversion was carried out.
        /// </returns>
        public override string ToString()
		{
			if (precision > 0)
			{
				// Counts the characters of the integer part, not of the fraction, and pads the
				// fraction to precision minus that count.
				int _precision = getDecimalLength();
				if (precision > _precision)
					return dec.ToString("F" + (precision - _precision), NumberFormatInfo.InvariantInfo);
			}

            return dec.ToString(NumberFormatInfo.InvariantInfo);
		}
		
		/// <summary> <p>
		/// This function returns the string expression of the formatted BigDecimal value.
		/// </p>
		/// <p>
		/// If there is no designation in this function,
		/// the value as is is output by toStringAsIs() method. 
		/// (For example, if BigDecimal value is "123.456", it will return "123.456" as a string.)
		/// <td>If you want to see a digit with the fixed number of decimal places,
		///  "Fd" is specified as a perameter of <b>format</b>, and d is set as a number larger than 1.
		/// (For example, if BigDecimal value = "123.4" while quoting toStringWithFormat ("F0"),
		/// if it is "123" if toStringWithFormat("F1") is quoted, "123.4"
		/// if toStringWithFormat("F2") is quoted,
		///  "123.40" if toStringWithFormat("F3") is quoted, it will string out noting like.)
		/// </p>
		/// </summary>
		/// <param name="format">Specify the kind of the format of output.
		/// </param>
		/// <returns> The value which displayed decimal places after decimal point number two.
		/// </returns>
		public System.String ToString(System.String format)
		{
			return dec.ToString(format, NumberFormatInfo.InvariantInfo);
		}
		
		/// <summary> <p>
		/// Returns the decimal type value as is.  
		/// </summary>
		/// <returns> The decimal type value as is
		/// </returns>
		public decimal GetDecimal()
		{
			return dec;
		}
		
		
		internal int getScale()
		{
			// Element 3 of GetBits holds the scale in bits 16 to 23; on little-endian hosts that
			// is byte 2, which is why the index depends on byte order.
			int[] bits = decimal.GetBits(dec);
			byte[] b = BitConverter.GetBytes(bits[3]);
			return (BitConverter.IsLittleEndian) ? b[2] : b[1];
		}
		
		private int getDecimalLength()
		{
			decimal truncate = decimal.Truncate(dec);
			// The sign check only decides whether to subtract one for the leading '-'; for
			// example, -12.3 truncates to "-12", which gives 2.
			if (System.Math.Sign(dec) >= 0)
				return truncate.ToString(NumberFormatInfo.InvariantInfo).Length;
			else
			// negative value include sign ('-')  or dot ('.')
				return truncate.ToString(NumberFormatInfo.InvariantInfo).Length - 1;
		}
		
		/// <summary> <p>
		/// This method round off the BigDecimal value of the argument and pass back
		/// the result value.
		/// </p>
		/// <p>
		/// "This method round off" means dealing with BigDecimal as four arithmetic operations,
		/// and it suit when finding a new value about the initial x when the next <b>formula</b>.
		/// <br>
		/// formula:x={@link #setScale(int) scale of bigdecimal}</br>
		/// </p>
		/// <li>ROUND_CEILING</li>
		/// <li>ROUND_DOWN</li>
		/// <li>ROUND_FLOOR</li>
		/// <li>ROUND_HALF_DOWN</li>
		/// <li>ROUND_HALF_EVEN</li>
		/// <li>ROUND_HALF_UP</li>
		/// <li>ROUND_UNNECESSARY</li><em id="ROUND_UP">
		/// <li>ROUND_UP
		/// <p>
		/// This method does not change the original BigDecimal instance.
		/// Since BigDecimal is Immutable, there is no method to rewrite the original instance.
		/// Always, the new instance is created.
		/// </p>
		/// 
		/// </summary>
		/// <param name="val">The value round-off and you are going to operate it from now on.
		/// </param>
		/// <param name="mode">Specify the method (basis) of calculation
		/// </param>
		/// <returns> The result value of operation
		/// </returns>
		/// <exception cref="System.Exception">
		/// if val is null, error will occur.
		/// <br>if you specify other perameter besides RoundingMode, error will occur.
		/// 
		/// </br></exception>
		/// <seealso cref="RoundingMode">
		/// </seealso>
		private static BigDecimal Round(BigDecimal val, RoundingMode mode)
		{
			// Called only from setScale, where the value comes from movePointRight and so is not
			// null.
			if (val == null)
				throw new System.NullReferenceException();
			
			BigDecimal returnDec;

            switch (mode)
            {
                case RoundingMode.ROUND_UP:
                    return roundUp(val);
                case RoundingMode.ROUND_DOWN:
                    return Truncate(val);
                case RoundingMode.ROUND_HALF_UP:
                    // Only the fractional part decides; for example, 2.5 gives 0.5 and rounds away
                    // from zero to 3, and -2.5 gives -0.5 and rounds to -3.
                    returnDec = val - Truncate(val);
                    if (returnDec.GetDecimal() >= 0.5M || returnDec.GetDecimal() <= -0.5M)
                        return roundUp(val);
                    else
                        return Truncate(val);
                case RoundingMode.ROUND_HALF_EVEN:
                    // decimal.Round with no mode uses banker's rounding, so 2.5 becomes 2 and 3.5
                    // becomes 4.
                    return round(val);
                case RoundingMode.ROUND_HALF_DOWN:
                    returnDec = val - Truncate(val);
                    // Strict comparison, so an exact half is truncated toward zero; 2.5 becomes 2
                    // and 2.51 becomes 3.
                    if (returnDec.GetDecimal() > 0.5M || returnDec.GetDecimal() < -0.5M)
                        return roundUp(val);
                    else
                        return Truncate(val);
                case RoundingMode.ROUND_FLOOR:
                    return Floor(val);
                case RoundingMode.ROUND_CEILING:
                    return roundCeiling(val);
                case RoundingMode.ROUND_UNNECESSARY:
                    // Any nonzero fraction means rounding would lose digits, which is reported as
                    // ArithmeticException.
                    if (val.GetDecimal() - Truncate(val).GetDecimal() != 0.0M)
                        throw new System.ArithmeticException();
                    return new BigDecimal(val.dec);
                default:
                    throw new System.ArgumentException();
            }
		}
		
		
		/// <summary> Initializes BigDecimal from decimal
		/// </summary>
		/// <param name="val"> a decimal value
		/// </param>
		/// <returns>BigDecimal(val)
		/// </returns>
		public static implicit operator BigDecimal(decimal val)
		{
			return new BigDecimal(val);
		}
		
		/// <summary> Returns the added value.
		/// </summary>
		/// <param name="a">The adder
		/// </param>
		/// <param name="b">The adder
		/// </param>
		/// <returns> The added value.
		/// </returns>
		/// <exception cref="System.Exception">
		/// if a or b are null, error will occur.
		/// </exception>
		public static BigDecimal operator + (BigDecimal a, BigDecimal b)
		{
				return new BigDecimal(a.dec + b.dec);
		}
		
		/// <summary> Returns the value as a result of subtraction.
		/// </summary>
		/// <param name="a">The minuend
		/// </param>
		/// <param name="b">The subtrahend
		/// </param>
		/// <returns> The value as a result of subtraction.
		/// </returns>
		/// <exception cref="System.Exception">
		/// if a or b are null, error will occur.
		/// </exception>
		public static BigDecimal operator - (BigDecimal a, BigDecimal b)
		{
			return new BigDecimal(a.dec - b.dec);
		}
		
		/// <summary> The value which multiplies two decimal values is returned.
		/// </summary>
		/// <param name="a">The multiplier
		/// </param>
		/// <param name="b">The multiplier
		/// </param>
		/// <returns> The value which multiplies two decimal values.
		/// </returns>
		/// <exception cref="System.Exception">
		/// if a or b are null, error will occur.
		/// </exception>
		public static BigDecimal operator * (BigDecimal a, BigDecimal b)
		{
			return new BigDecimal(a.dec * b.dec);
		}
		
		/// <summary> The value as a result of dividing by two decimal values is returned.
		/// </summary>
		/// <param name="a">The dividend
		/// </param>
		/// <param name="b">The divisor
		/// </param>
		/// <returns> The value as a result of dividing by two decimal values.
		/// </returns>
		/// <exception cref="System.Exception">
		/// if a or b are null, error will occur.
		/// </exception>
		public static BigDecimal operator / (BigDecimal a, BigDecimal b)
		{
			return new BigDecimal(a.dec / b.dec);
		}
		
		/// <summary> Returns a copy of a specified BigDecimal value.
		/// </summary>
		/// <param name="a">BigDecimal value
		/// </param>
		/// <returns> The same value
		/// </returns>
		/// <exception cref="System.Exception">
		/// if a is null, error will occur.
		/// </exception>
		public static BigDecimal operator + (BigDecimal a)
		{
			return new BigDecimal(a.dec);
		}
		
		/// <summary> Returns the additive inverse of a specified BigDecimal value.
		/// </summary>
		/// <param name="a">BigDecimal value
		/// </param>
		/// <returns> Addition inverse element
		/// </returns>
		/// <exception cref="System.Exception">
		/// if a is null, error will occur.
		/// </exception>
		public static BigDecimal operator - (BigDecimal a)
		{
			return new BigDecimal(- a.dec);
		}
		
		/// <summary> Compares two BigDecimal values.
		/// </summary>
		/// <param name="a">a value that compared
		/// </param>
		/// <param name="b">a value that compared
		/// </param>
		/// <returns> True: a == b; otherwise false.
		/// </returns>
		public static bool operator == (BigDecimal a, BigDecimal b)
		{
			if (((System.Object) a == null) && ((System.Object) b == null))
				return true;
			else if (((System.Object) a == null) || ((System.Object) b == null))
				return false;
			else
				return a.dec == b.dec;
		}
		
		/// <summary> Compares two BigDecimal values.
		/// </summary>
		/// <param name="a">a value that compared
		/// </param>
		/// <param name="b">a value that compared
		/// </param>
		/// <returns> True: a != b; otherwise false.
		/// </returns>
		public static bool operator != (BigDecimal a, BigDecimal b)
		{
			if (((System.Object) a == null) && ((System.Object) b == null))
				return false;
			else if (((System.Object) a == null) || ((System.Object) b == null))
				return true;
			else
				return a.dec != b.dec;
		}
		
		/// <summary> Compares two BigDecimal values.
		/// </summary>
		/// <param name="a">a value that compared
		/// </param>
		/// <param name="b">a value that compared
		/// </param>
		/// <returns> True: a &gt; b; otherwise false.
		/// </returns>
		public static bool operator > (BigDecimal a, BigDecimal b)
		{
			return a.dec > b.dec;
		}
		
		/// <summary> Compares two BigDecimal values.
		/// </summary>
		/// <param name="a">a value that compared
		/// </param>
		/// <param name="b">a value that compared
		/// </param>
		/// <returns> True: a >= b; otherwise false.
		/// </returns>
		public static bool operator >= (BigDecimal a, BigDecimal b)
		{
			return a.dec >= b.dec;
		}
		
		/// <summary> Compares two BigDecimal values.
		/// </summary>
		/// <param name="a">a value that compared
		/// </param>
		/// <param name="b">a value that compared
		/// </param>
		/// <returns> True: a &lt; b; otherwise false.
		/// </returns>
		public static bool operator < (BigDecimal a, BigDecimal b)
		{
			return a.dec < b.dec;
		}
		
		/// <summary> Compares two BigDecimal values.
		/// </summary>
		/// <param name="a">a value that compared
		/// </param>
		/// <param name="b">a value that compared
		/// </param>
		/// <returns> True: a &lt;= b; otherwise false.
		/// </returns>
		public static bool operator <= (BigDecimal a, BigDecimal b)
		{
			return a.dec <= b.dec;
		}
		
		/// <summary> Converts a string expression of BigDecimal to BigDecimal instance.
		/// </summary>
		/// <param name="str">a string expression of BigDecimal
		/// </param>
		/// <returns>
		/// The BigDecimal instance.
		/// </returns>
		internal static BigDecimal Parse(System.String str)
		{
			return new BigDecimal(str);
		}
		
		/// <summary> While passing the BigDecimal specified, the decimal point is shifted to the
		/// right for the specified digits.
		/// </summary>
		/// <param name="val">a value moved to right for the digits.
		/// </param>
		/// <param name="scale">moving digits
		/// </param>
		/// <returns> The BigDecimal instance that is moved point.
		/// </returns>
		internal static BigDecimal movePointRight(BigDecimal val, int scale)
		{
			if (scale < 0)
			{
				// A negative shift to the right is a shift to the left by the same amount.
				return movePointLeft(val, scale * -1);
			}
			else
			{
				// Moving right lowers the scale; for example, 1.234 (scale 3) moved right by 2 has
				// scale 1 and reads 123.4.
				int nowScale = val.getScale() - scale;
				BigDecimal tmpDec = movePoint(val, (nowScale < 0)?0:nowScale);
				// 10^n multiple
				if (nowScale < 0)
				{
					// When the shift is larger than the scale, the scale is set to 0 first and the
					// rest of the shift is done by multiplying by 10; 1.2 moved right by 3 becomes
					// 12, then 1200.
					for (int i = 0; i < (nowScale * - 1); i++)
					{
						tmpDec *= 10;
					}
				}

				return tmpDec;
			}
		}
		
		/// <summary> While passing the BigDecimal specified, the decimal point is shifted to the
		/// left for the specified digits.
		/// </summary>
		/// <param name="val">a value moved to left for the digits
		/// </param>
		/// <param name="scale">moving digits
		/// </param>
		/// <returns> The BigDecimal instance that is moved point.
		/// </returns>
		internal static BigDecimal movePointLeft(BigDecimal val, int scale)
		{
			if (scale < 0)
			{
				return movePointRight(val, scale * - 1);
			}
			else
			{
				// The scale is set directly to the current scale plus the shift; decimal only
				// allows scales up to 28, so a larger total fails.
				return movePoint(val, val.getScale() + scale);
			}
		}
		
		/// <summary> While passing the BigDecimal specified, the decimal point is shifted to the
		/// specified digits.
		/// </summary>
		/// <param name="val">The BigDecimal instance will you execute.
		/// </param>
		/// <param name="scale">moving digits
		/// </param>
		/// <returns> The BigDecimal instance that is moved point.
		/// </returns>
		internal static BigDecimal movePoint(BigDecimal val, int scale)
		{
			int[] bits = decimal.GetBits(val.dec);
			// Keeps the 96-bit mantissa and the sign and replaces only the scale, so the value is
			// divided or multiplied by a power of ten with no arithmetic rounding.
			return new BigDecimal(new decimal(bits[0], bits[1], bits[2], (bits[3] & 0x80000000L) != 0, (byte) scale));
		}
		
		/// <summary> Returns the largest integer value not greater than the BigDecimal instance specified.
		/// </summary>
		/// <param name="val">The BigDecimal instance you give
		/// </param>
		/// <returns> The value converted into an integer value.
		/// </returns>
		internal static BigDecimal Floor(BigDecimal val)
		{
			return new BigDecimal(decimal.Floor(val.dec));
		}
		
		/// <summary> Adiabatic; the fractional part of the result value is offered to execute round,
		/// and an integer part is offered.
		/// </summary>
		/// <param name="val">a value carried out round operation
		/// </param>
		/// <returns> value which carried out round
		/// </returns>
		internal static BigDecimal round(BigDecimal val)
		{
			return new BigDecimal(decimal.Round(val.dec, 0));
		}
		
		/// <summary> Ceiling; round off the fractional part of the result value.
		/// </summary>
		/// <param name="val">a value carried out round operationCeiling operation
		/// </param>
		/// <returns> The integer converted by doing Ceiling operation to the value of the
		/// argument.
		/// </returns>
		internal static BigDecimal roundCeiling(BigDecimal val)
		{
			// Non-negative values round up; for negative values truncation already moves toward
			// positive infinity.
			if (val.GetDecimal() >= 0)
				return roundUp(val);
			else
				return Truncate(val);
		}
		
		/// <summary> Roundup; Round up the fractional part of the numeric value obtained as a result
		/// of division.
		/// </summary>
		/// <param name="val">a value carried out round operation
		/// </param>
		/// <returns> The integer value converted by round operation of the argument.
		/// </returns>
		internal static BigDecimal roundUp(BigDecimal val)
		{
			// Rounds away from zero: a positive value takes the ceiling through Floor of the
			// negation, and a negative value takes Floor.
			if (val.GetDecimal() >= 0)
			{
				decimal tmp = decimal.Negate(val.dec);
				tmp = decimal.Floor(tmp);
				return new BigDecimal(decimal.Negate(tmp));
			}
			else
			{
				return new BigDecimal(decimal.Floor(val.dec));
			}
		}
		
		/// <summary> Roundoff; round off the fractional part of the result value.
		/// </summary>
		/// <param name="val">a value carried out round
		/// </param>
		/// <returns> The integer value converted by round operation of the argument.
		/// </returns>
		internal static BigDecimal Truncate(BigDecimal val)
		{
			return new BigDecimal(decimal.Truncate(val.dec));
		}

        /// <summary> Returns the sum of two BigDecimal values.
        /// </summary>
        /// <param name="val1">a value carried out addition
        /// </param>
        /// <param name="val2">a value carried out addition
        /// </param>
        /// <returns> value which carried out addition
        /// </returns>
        internal static BigDecimal @add(BigDecimal val1, BigDecimal val2)
        {
            return new BigDecimal(decimal.Add(val1.GetDecimal(), val2.GetDecimal()));
        }


        /// <summary> Returns the difference of two BigDecimal values.
        /// </summary>
        /// <param name="val1">a value carried out subtraction
        /// </param>
        /// <param name="val2">a value carried out subtraction
        /// </param>
        /// <returns> value which carried out subtraction
        /// </returns>
        internal static BigDecimal subtract(BigDecimal val1, BigDecimal val2)
        {
            return new BigDecimal(decimal.Subtract(val1.GetDecimal(), val2.GetDecimal()));
        }


        /// <summary> Returns the product of two BigDecimal values.
        /// </summary>
        /// <param name="val1">a value carried out multiplication
        /// </param>
        /// <param name="val2">a value carried out multiplication
        /// </param>
        /// <returns> value which carried out multiplication
        /// </returns>
        internal static BigDecimal multiply(BigDecimal val1, BigDecimal val2)
        {
            return new BigDecimal(decimal.Multiply(val1.GetDecimal(), val2.GetDecimal()));
        }


        /// <summary> Returns the quotient of two BigDecimal values.
        /// </summary>
        /// <param name="val1">a value carried out division
        /// </param>
        /// <param name="val2">a value carried out division
        /// </param>
        /// <returns> value which carried out division
        /// </returns>
        internal static BigDecimal divide(BigDecimal val1, BigDecimal val2)
        {
            return new BigDecimal(decimal.Divide(val1.GetDecimal(), val2.GetDecimal()));
        }


        /// <summary> The specified BigDecimal carries out addition of the own value.
        /// </summary>
        /// <param name="val">BigDecimal carrying out addition
        /// </param>
        /// <returns> Result value of addition
        /// </returns>
        public BigDecimal @add(BigDecimal val)
        {
            return @add(this, val);
        }

        /// <summary> The specified BigDecimal carries out subtraction of the own value.
        /// </summary>
        /// <param name="val">BigDecimal carrying out subtraction
        /// </param>
        /// <returns> Result value of subtraction
        /// </returns>
        public BigDecimal subtract(BigDecimal val)
        {
            return subtract(this, val);
        }


        /// <summary> The specified BigDecimal carries out multiplication of the own value.
        /// </summary>
        /// <param name="val">BigDecimal carrying out multiplication
        /// </param>
        /// <returns> Result value of multiplication
        /// </returns>
        public BigDecimal multiply(BigDecimal val)
        {
            return multiply(this, val);
        }


        /// <summary> The specified BigDecimal carries out division of the own value.
        /// </summary>
        /// <param name="val">BigDecimal carrying out division
        /// </param>
        /// <returns> Result value of division
        /// </returns>
        public BigDecimal divide(BigDecimal val)
        {
            return divide(this, val);
        }


        /// <summary> <p>
        /// This function returns a string expression.(BigDecimal value without any change.) 
        /// For example, if initial value is "12345678902.0004", this method will return
        /// "12345678902.0004".
        /// </p>
        /// </summary>
        /// <returns> BigDecimal value without any change.
        /// </returns>
        public System.String toStringAsIs()
        {
            return ToString();
        }


        /// <summary> This function returns the string expression of the formatted BigDecimal value.
        /// </summary>
        /// <param name="format">format
        /// </param>
        /// <returns> The string expression of the formatted BigDecimal value.
        /// </returns>
        public System.String toStringWithFormat(System.String format)
        {
            return ToString(format);
        }


        /// <summary> This function compares two BigDecimal earnest values.
        /// </summary>
        /// <param name="bDecimal">Compare value
        /// </param>
        /// <returns> EQUAL:0 / GREATER:1 / LESS:-1
        /// </returns>
        public int compareTo(BigDecimal bDecimal)
        {
            return GetDecimal().CompareTo(bDecimal.GetDecimal());
        }


        /// <summary> This function compares two BigDecimal earnest values.
        /// </summary>
        /// <param name="bDecimal1">The value in which comparison is shown
        /// </param>
        /// <param name="bDecimal2">Compare value
        /// </param>
        /// <returns> EQUAL:0 / GREATER:1 / LESS:-1
        /// </returns>
        internal static int compareTo(BigDecimal bDecimal1, BigDecimal bDecimal2)
        {
            return bDecimal1.compareTo(bDecimal2);
        }


        /// <summary> This function returns the BigDecimal value which carried out the unit conversion.
        /// <p>
        /// (For example, if the original is "12345678902.0004" and scale "2", the return value
        /// of this method will be "123456789.020004".)
        /// </p>
        /// </summary>
        /// <param name="scale">the scale of unit conversion.
        /// </param>
        /// <param name="mode">the method of round used in unit conversion.
        /// </param>
        /// <returns> The value which carried out the unit conversion.
        /// </returns>
        internal BigDecimal setScale(int scale, RoundingMode mode)
        {
            // A negative scale is treated as 0, so rounding is never done to tens or hundreds.
            if (scale < 0)
            {
                scale = 0;
            }
            // Shifts the wanted digits into the integer part, rounds to an integer and shifts
            // back; for example, 1.2345 with scale 2 and HALF_UP gives 123.45, then 123, then
            // 1.23.
            BigDecimal numer = movePointRight(this, scale);
            numer = Round(numer, mode);
            numer = movePointLeft(numer, scale);
            return numer;
        }


        /// <summary> This function returns the BigDecimal equivalent to the division operation by the formatted
        /// BigDecimal
        /// value.
        /// </summary>
        /// <param name="val">a bigdecimal value as a divisor
        /// </param>
        /// <param name="scale">of unit conversion.
        /// </param>
        /// <param name="mode">the method of round used in unit conversion.
        /// </param>
        /// <returns> The quotient of this bigdecimal value divided
        /// by the <tt>val</tt> taken the specified scale at the specified mode.
        /// </returns>
        internal BigDecimal divide(BigDecimal val, int scale, RoundingMode mode)
        {
            // The division is done at full decimal precision before rounding to the scale, so the
            // result can carry two rounding steps.
            return (this.divide(val)).setScale(scale, mode);
        }


        internal static decimal Parse2(System.String valStr)
        {
            if (valStr == null)
            {
                // Passing null on lets decimal.Parse throw ArgumentNullException.
                return DecimalParse(valStr);
            }

            int expIdx = valStr.IndexOfAny(EXP_CHARS);
            if (expIdx < 0)
            {
                // not applicable..
                return DecimalParse(valStr);
            }
            else if (expIdx == 0 || expIdx + 1 == valStr.Length)
            {
                // string starts with "E":invalid but let .net-sdk throw exca...
                // or last char is "E":invalid but let .net-sdk throw excaption.
                return DecimalParse(valStr);
            }
            else
            {
                var expvalStr = valStr.Substring(expIdx + 1);
                // ignore "+" as exponent..
                if (expvalStr[0] == '+')
                {
                    expvalStr = expvalStr.Substring(1);
                }

                try
                {
                    int exp = Int32.Parse(expvalStr);
                    // The mantissa is parsed by recursion, so a second 'e' in it goes through the
                    // same path.
                    valStr = valStr.Substring(0, (expIdx) - (0));
                    BigDecimal val = new BigDecimal(valStr);
                    // A negative exponent moves the point left through movePointRight's negative
                    // branch; for example, "12.5E-2" gives 0.125.
                    val = movePointRight(val, exp);
                    return val.GetDecimal();
                }
                catch (FormatException)
                {
                    // A non-integer exponent is handed to decimal.Parse with the mantissa only,
                    // since valStr has already been cut at the 'e'.
                    return DecimalParse(valStr);
                }
            }
        }

        internal static decimal DecimalParse(System.String numberString)
        {
            // NumberStyles.Any with the invariant culture accepts thousands separators, currency
            // symbols, parentheses and exponents, using '.' as the decimal point.
            return decimal.Parse(numberString, System.Globalization.NumberStyles.Any, NumberFormatInfo.InvariantInfo);
        }

        private static readonly char[] EXP_CHARS = new char[]
        {
            'e', 'E'
        };
        private decimal dec;
        private int precision = 0;
    }
}
