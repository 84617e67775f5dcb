namespace com.pelvitia.xml.xbrl.math
{
	using System;
	using System.Globalization;
	using System.Runtime.InteropServices;
	/// <summary>
	/// Wraps System.Decimal, so values are limited to 28-29 significant digits; Precision only
	/// affects formatting and convertPrecision, not arithmetic.
	/// </summary>
	[Serializable]
	[Guid("E25BABF1-ECCF-38A9-A074-AFE7E9D62230")]
	/// <summary>
	/// BigDecimal 
	/// 任意の精度付きの署名付き10進数を表現するクラスです。
	/// 本クラスは、java.math.BigDecimalのロジックを移植したロジックにより
	/// BigDecimalクラス(500桁)の機能を縮小実装します。
	/// それにともない精度の上限は「29」です。
	/// </summary>
	public sealed class BigDecimal
	{	
		public int Precision
		{
			get
			{
				return precision;
			}
			set
			{
				this.precision = value;
			}
		}	

		private decimal dec;
		/// <summary>
		/// 0 means no precision set; ToString then prints the raw decimal.
		/// </summary>
		private int precision = 0;	

		/// <summary>
		/// decimal型を元にBigDecimalを生成します。
		/// </summary>
		/// <param name="value">decimal値</param>
		public BigDecimal(decimal value)
		{
			this.dec = value;
		}
			

		/// <summary>
		/// double型を元にBigDecimalを生成します。
		/// </summary>
		/// <param name="d">double値</param>
		public BigDecimal(System.Double d)
		{
			// Conversion from double goes through the decimal constructor, which rounds to at most
			// 15 significant digits.
			this.dec = new decimal(d);
		}


		/// <summary>
		/// string型を元にBigDecimalを生成します。
		/// </summary>
		/// <param name="str">string値</param>
		public BigDecimal(System.String str)
		{
			this.dec = Parse2(str);
		}

			
		/// <summary>
		/// このインスタンスを、指定された オブジェクトと比較します。
		/// このインスタンスが、指定された オブジェクトで表される値と等しい場合は true を返し、それ以外の場合は false を返却します。
		/// </summary>
		/// <param name="a">比較対象オブジェクト</param>
		/// <returns>trueまたはfalse</returns>
		public override Boolean Equals(System.Object a)
		{
			// base.Equals is reference equality; value equality ignores scale and precision, so
			// 1.0 equals 1.00.
			if (base.Equals(a))
			{
				return true;
			}
			if (a is BigDecimal)
			{
				return this.dec == ((BigDecimal)a).dec;
			}		
			return false;
		}

			
		/// <summary>
		/// このインスタンスのハッシュ コードを返却します。
		/// </summary>
		/// <returns>32 ビットの符号付き整数のハッシュ コード</returns>
		public override System.Int32 GetHashCode()
		{
			// Consistent with Equals because decimal hashes equal values with different scales
			// alike.
			return dec.GetHashCode();
		}

			
		/// <summary>
		/// このインスタンスの精度の値により文字列を返却します。
		/// 精度が整数部の桁数より大きい場合は、精度から整数部の桁数を引いた桁数の小数部をもつ文字列を返却します。
		/// 例えば以下のようになります。
		/// (1)BigDecimalインスタンスの値が"3.00"、精度が10の場合は、
		/// "3.000000000"が返却されます。
		/// (2)BigDecimalインスタンスの値が"201234"、精度が10の場合は、
		/// "201234.0000"が返却されます。
		/// (3)精度が整数部の桁数以下、または精度が0の場合は、値をそのまま文字列にして返却します。
		/// </summary>
		/// <returns>文字列</returns>
		public override System.String ToString()
		{
			// Precisionの値が正の整数なら、設定に基づいた文字列を返却する
			if (precision > 0)
			{	
				// 整数部の桁数を求める。小数点以下は含まれない
				int beforePoint = getDecimalLength();
				// 精度が整数部の桁数より大きい場合
				if (precision > beforePoint)
				{	
					// 精度から整数部の桁数を引いた桁数の小数部をもつ文字列を返却する
					return this.dec.ToString("F" + (precision - beforePoint), NumberFormatInfo.InvariantInfo);
				} 
			}
			// そのまま値を文字列にして返却する
			return this.dec.ToString(NumberFormatInfo.InvariantInfo);
		}

			
		/// <summary>
		/// このインスタンスの指定した書式で文字列を返却します。
		/// 書式はdecimal型のToString(System.String)で指定したものと同様です。
		/// </summary>
		/// <param name="format">標準または指定した書式設定の文字列</param>
		/// <returns>文字列</returns>
		public System.String ToString(System.String format)
		{
			return dec.ToString(format, NumberFormatInfo.InvariantInfo);
		}

			
		/// <summary>
		/// このインスタンスの値をdecimal型にして返却します。
		/// </summary>
		/// <returns>decimal</returns>
		public decimal GetDecimal()
		{
			return dec;
		}

			
		/// <summary>
		/// このインスタンスのスケールを返却します。
		/// </summary>
		/// <returns>スケール</returns>
		private int getScale()
		{
			// Byte 2 of the flags word holds the decimal scale (0-28), the number of digits after
			// the point.
			int[] bits = decimal.GetBits(dec);
			byte[] bits4bytes = BitConverter.GetBytes(bits[3]);
			return bits4bytes[2];
		}

			
		/// <summary>
		/// 整数部の桁数を返却します。
		/// 小数点と符号は含まれません。もし、decの値が1.33だったら整数値は'1'のみなので桁数は'1'
		/// になります。1200.20は1200なので桁数は4になります。
		/// </summary>
		/// <returns>文字列の桁数</returns>
		private int getDecimalLength()
		{
			// Counts integer digits of the truncated value. A value such as 0.5 counts as 1,
			// because "0" is printed.
			decimal val = decimal.Truncate(this.dec);
			if (Math.Sign(this.dec) < 0) // マイナスの場合
			{
				return val.ToString(NumberFormatInfo.InvariantInfo).Length - 1; // マイナスを除く
			}
			return val.ToString(NumberFormatInfo.InvariantInfo).Length; 
		}

		/// <summary>
		/// For adjustment of precision number to val
		/// </summary>
		/// <param name="val">target value</param>
		/// <param name="precision">precision number</param>
		/// <param name="roundingMode">roundingMode</param>
		/// <returns>val value with precision adjustment</returns>
		public static BigDecimal	convertPrecision(BigDecimal val, int precision, RoundingMode roundingMode) 
		{
			// A precision of zero or below returns the same instance, not a copy.
			if (precision <= 0) 
			{
				return val;
			}
			// 0 only gets the precision
			if (val==new decimal(0,0,0,false,1)) 
			{
				BigDecimal buff = new BigDecimal(val.dec);
				buff.Precision = precision;
				return buff;
			}
			// Scale size
			int scale = val.getScale();
			// Length of the integer part of val without a sign.
			int valLen = val.getDecimalLength();
			// プレシジョンがスケールと有効桁数を足したもの以上の場合
			if (precision >= (valLen + scale)) 
			{
				BigDecimal buff = new BigDecimal(val.dec);
				// 値にプレシジョンを設定して返却
				buff.Precision = precision;
				return buff;
			}
			// Example: val 123.456, precision 4. valLen is 3 and scale is 3, so the point is set
			// at scale 2 giving 1234.56. Rounding gives 1235, then multiplying by 10^(3-4) gives
			// 123.5.
			BigDecimal work = movePoint(val, valLen + scale - precision);
			work = Round(work,roundingMode);
			// The multiplier goes through double, so 10^(valLen-precision) is a binary
			// approximation before conversion to decimal.
			work *= new BigDecimal(Math.Pow(10, valLen-precision));
			work.Precision = precision;
			return work;
		}
		
		
		/// <summary>
		/// Returns a <code>BigDecimal</code> computed according to the
		/// decimal representation of its argument:
		/// <ul>
		/// <li> If the decimal representation ends with one
		/// or more zeros, or else has the same value (before rounding)
		/// as an integer whose decimal representation does not end in
		/// a zero, then the returned <code>BigDecimal</code> represents
		/// the value of the string (before rounding), as interpreted by
		/// the <code>BigDecimal(String)</code> constructor.
		/// <li> Otherwise, the value of double passed is rounded according to the
		/// rounding mode. 
		/// specified by the addmode 
		/// and the returned value is the new
		/// <code>BigDecimal</code>.
		/// Rounding is performed with trailing zeroes removed.
		/// After rounding, the returned  <code>BigDecimal</code>  represents
		/// the value of the string (after rounding), as interpreted by
		/// the <code>BigDecimal(String)</code> constructor.
		/// </ul>
		/// </summary>
		/// <param name="val">value to round</param>
		/// <param name="mode">rounding mode to apply</param>
		/// <returns>the BigDecimal with rounding</returns>
		public static BigDecimal Round(BigDecimal val, RoundingMode mode)
		{
			// Null is rejected before the switch, so every mode sees a value.
			if (val == null)
			{
				throw new NullReferenceException();
			}
			switch (mode) 
			{
				case RoundingMode.ROUND_UP:
					return roundUp(val);
				case RoundingMode.ROUND_DOWN:
					return Truncate(val);
				case RoundingMode.ROUND_HALF_UP:
					// Only the fractional part is tested, so +/-0.5 rounds away from zero; for
					// example 2.5 becomes 3 and -2.5 becomes -3.
					BigDecimal buff = val - Truncate(val);
					if ((buff >= new decimal(5, 0, 0, false, 1)) 
						|| (buff <= new decimal(5, 0, 0, true, 1)))
					{
						return roundUp(val);
					}
					return Truncate(val);
				case RoundingMode.ROUND_HALF_EVEN:
					return round(val);
				case RoundingMode.ROUND_HALF_DOWN:
					// Like HALF_UP except that an exact half truncates toward zero; for example
					// 2.5 becomes 2.
					buff = val - Truncate(val);
					if ((buff > new decimal(5, 0, 0, false, 1)) 
						|| (buff < new decimal(5, 0, 0, true, 1))) 
					{
						return roundUp(val);
					}
					return Truncate(val);
				case RoundingMode.ROUND_FLOOR:
					return Floor(val);
				case RoundingMode.ROUND_CEILING:
					return roundCeiling(val);
				default:
					// Any other mode means rounding is required not to change the value. A
					// fractional part throws ArithmeticException.
					if ((val - Truncate(val))!= new decimal(0,0,0,false,1)) 
					{
						throw new ArithmeticException();
					}
					return new BigDecimal(val.dec);
			}
		}


		/// <summary>
		/// 暗黙的なBigDentemal型への型変換です。
		/// </summary>
		/// <param name="val">decimal</param>
		/// <returns>BigDecimal型のインスタンス</returns>
		public static implicit operator BigDecimal(decimal val)
		{
			return new BigDecimal(val);
		}

		/// <summary>
		/// 足し算
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>BigDecimal</returns>
		public static BigDecimal operator +(BigDecimal a, BigDecimal b)
		{
			return a.dec + b.dec;
		}
			
		/// <summary>
		/// 引き算
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>BigDecimal</returns>
		public static BigDecimal operator -(BigDecimal a, BigDecimal b)
		{
			return (BigDecimal)(a.dec - b.dec);
		}
			
		/// <summary>
		/// 掛け算
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>BigDecimal</returns>
		public static BigDecimal operator *(BigDecimal a, BigDecimal b)
		{
			return (BigDecimal)(a.dec * b.dec);
		}
			
		/// <summary>
		/// 割り算
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>BigDecimal</returns>
		public static BigDecimal operator /(BigDecimal a, BigDecimal b)
		{
			return (BigDecimal)(a.dec / b.dec);
		}
			
		/// <summary>
		/// 余り
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>BigDecimal</returns>
		public static BigDecimal operator %(BigDecimal a, BigDecimal b)
		{
			return (BigDecimal)(a.dec % b.dec);
		}

			
		/// <summary>
		/// +の単項演算子
		/// </summary>
		/// <param name="val">値1</param>
		/// <returns>BigDecimal</returns>
		public static BigDecimal operator +(BigDecimal a)
		{
			return (BigDecimal)a.dec;
		}

			
		/// <summary>
		/// -の単項演算子
		/// </summary>
		/// <param name="val">値1</param>
		/// <returns>BigDecimal</returns>
		public static BigDecimal operator -(BigDecimal a)
		{
			return (BigDecimal)(- (a.dec));
		}

			
		/// <summary>
		/// 同値比較
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>true or false</returns>
		public static Boolean operator ==(BigDecimal a, BigDecimal b)
		{
			if ((object)a == null && (object)b == null)
			{
				return true;
			}
			if ((object)a == null || (object)b == null)
			{
				return false;
			}
			return a.dec == b.dec;
		}

			
		/// <summary>
		/// 非同値比較
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>true or false</returns>
		public static Boolean operator !=(BigDecimal a, BigDecimal b)
		{
			if ((object)a == null && (object)b == null)
			{
				return false;
			}
			if ((object)a == null || (object)b == null)
			{
				return true;
			}
			return a.dec != b.dec;
		}
			
		/// <summary>
		/// &gt;比較
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>>true or false</returns>
		public static Boolean operator >(BigDecimal a, BigDecimal b)
		{
			return a.dec > b.dec;
		}

			
		/// <summary>
		/// >=比較
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>true or false</returns>
		public static Boolean operator >=(BigDecimal a, BigDecimal b)
		{
			return a.dec >= b.dec;
		}

			
		/// <summary>
		/// &lt;比較
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>true or false</returns>
		public static Boolean operator <(BigDecimal a, BigDecimal b)
		{
			return a.dec < b.dec;
		}

			
		/// <summary>
		/// &lt;=比較
		/// </summary>
		/// <param name="lhs">値1</param>
		/// <param name="rhs">値2</param>
		/// <returns>true or false</returns>
		public static Boolean operator <=(BigDecimal a, BigDecimal b)
		{
			return a.dec <= b.dec;
		}

		/// <summary>
		/// 文字列からBigDecimalを生成します。
		/// </summary>
		/// <param name="str">文字列</param>
		/// <returns></returns>
		internal static BigDecimal Parse(System.String str)
		{
			return new BigDecimal(str);
		}
			
		/// <summary>
		/// 値を小数点を動かす処理を行います。
		/// </summary>
		/// <param name="val">値</param>
		/// <param name="scale">スケール</param>
		/// <returns>処理後のBigDecimal</returns>
		internal static BigDecimal movePoint(BigDecimal val, int scale)
		{
			int[] bits = decimal.GetBits(val.dec);
			// 符号を取る
			byte[] bits4bytes = BitConverter.GetBytes(bits[3]);
			// Keeps the 96-bit mantissa and sign but replaces the scale, which divides by
			// 10^scale. The scale must be 0-28, otherwise the decimal constructor throws.
			return new decimal(bits[0],
				bits[1],
				bits[2],
				bits4bytes[3] == 0 ? false : true,
				BitConverter.GetBytes(scale)[0]);
		}
			
		/// <summary>
		/// 値を切り下げた数値にする
		/// </summary>
		/// <param name="val">値</param>
		/// <returns>値</returns>
		internal static BigDecimal Floor(BigDecimal val)
		{
			return decimal.Floor(val.dec);
		}
			
		/// <summary>
		/// 値を最も近い整数に丸める（偶数丸め）
		/// </summary>
		/// <param name="val">値</param>
		/// <returns>値</returns>
		internal static BigDecimal round(BigDecimal val)
		{
			return decimal.Round(val.dec, 0);
		}
			
		/// <summary>
		/// 値を正の無限大方向に丸める
		/// </summary>
		/// <param name="val">値</param>
		/// <returns>値</returns>
		internal static BigDecimal roundCeiling(BigDecimal val)
		{
			// Ceiling: non-negative values go away from zero, negative values truncate toward
			// zero.
			if (val >= new decimal(0, 0, 0, false, (byte)1))
			{
				return roundUp(val);
			}
			else
			{
				return Truncate(val);
			}
		}
			
		/// <summary>
		/// 値を0から遠い方向に丸める
		/// </summary>
		/// <param name="val">値</param>
		/// <returns>値</returns>
		internal static BigDecimal roundUp(BigDecimal val)
		{
			if (val >= new decimal(0, 0, 0, false, (byte)1))
			{
				// Negate, floor, negate is a ceiling, which rounds a positive fraction away from
				// zero.
				decimal work = Decimal.Negate(val.dec);
				work = decimal.Floor(work);
				return Decimal.Negate(work);
			}
			else
			{
				// Floor on a negative value also moves away from zero.
				return decimal.Floor(val.dec);
			}
		}
		
		/// <summary>
		/// 値を切捨する
		/// </summary>
		/// <param name="val">値</param>
		/// <returns>BigDecimal</returns>
		internal static BigDecimal Truncate(BigDecimal val)
		{
			return decimal.Truncate(val.dec);
		}
		
		/// <summary>
		/// このインスタンスの値を文字列で返却します。
		/// </summary>
		/// <returns>文字列</returns>
		public System.String toStringAsIs()
		{
			return ToString();
		}
			
		/// <summary>
		/// このインスタンスの指定した書式で文字列を返却します。
		/// 書式はdecimal型のToString(System.String)で指定したものと同様です。
		/// </summary>
		/// <param name="format">標準または指定した書式設定の文字列</param>
		/// <returns>文字列</returns>
		public System.String toStringWithFormat(System.String format)
		{
			return ToString(format);
		}
			
		/// <summary>
		/// 与えられた BigDecimal から現在の BigDecimal オブジェクトまでの数値を比較します。
		/// </summary>
		/// <param name="bDecimal">比較するBigDecimal値</param>
		/// <returns>比較結果</returns>
		public int compareTo(BigDecimal bDecimal)
		{
			return GetDecimal().CompareTo(bDecimal.GetDecimal());
		}
			
		/// <summary>
		/// 小数点を右に指定したスケール位置に移動させます
		/// </summary>
		/// <param name="val">値</param>
		/// <param name="scale">スケール</param>
		/// <returns>BigDecimal</returns>
		internal static BigDecimal movePointRight(BigDecimal val,int scale)
		{
			if (scale < 0)
			{
				return movePointLeft(val , scale*-1);
			}
			// If the existing scale covers the shift, lowering the scale is enough. Otherwise the
			// scale drops to 0 and the value is multiplied by 10 for each remaining digit;
			// example: 1.5 with shift 3 gives 15, then 150, then 1500.
			int exponent = val.getScale() - scale;
			BigDecimal work = BigDecimal.movePoint(val , exponent<0 ? 0 : exponent);
			if (exponent < 0)
			{
				for (int i = 0; i < exponent * -1;i++)
				{
					work = work * new decimal(10);
				}
			}
			return work;
		}
						
		/// <summary>
		/// 小数点を左に移動させます
		/// </summary>
		/// <param name="val">値</param>
		/// <param name="scale">スケール</param>
		/// <returns>BigDecimal</returns>
		internal static BigDecimal movePointLeft(BigDecimal val,int scale)
		{
			if (scale < 0)
			{
				return movePointRight(val , scale*-1 );
			}
			// Raising the scale divides by ten per step; the total scale must stay at or below 28.
			return movePoint(val,val.getScale()+scale);
		}

		static readonly Char[] EXP_CHARS = {'e','E'};
			
		/// <summary>
		/// 文字列からdecimalにします。Java方式の科学表記も使えます。
		/// </summary>
		/// <param name="valStr">文字列</param>
		/// <returns></returns>
		internal static decimal Parse2(System.String valStr)
		{
			if (valStr == null)
			{
				// Null goes to Decimal.Parse, which throws ArgumentNullException.
				return DecimalParse(valStr);;
			}
			int indexE = valStr.IndexOfAny(EXP_CHARS);	// e E探索
			if (indexE < 0)  // e E無し
			{
				return DecimalParse(valStr);;
			}
			// An 'e' as the first or last character cannot split the string into mantissa and
			// exponent, so normal parsing is used.
			if (indexE==0 || indexE + 1 == (valStr.Length)) { // 位置不正
				// だったら通常のパースを試す
				return DecimalParse(valStr);
			}
			System.String exponentStr = valStr.Substring(indexE + 1);
			if (exponentStr[0] == '+') 
			{
				exponentStr = exponentStr.Substring(1);
			}
			try 
			{
				// Example: "1.5E+3" gives exponent 3 and mantissa "1.5", which moves to 1500. An
				// unparsable exponent falls back to Decimal.Parse on the full string.
				int exponent = Int32.Parse(exponentStr);
				valStr = valStr.Substring(0, indexE);					// 仮数部取り出し
				BigDecimal val = new BigDecimal(valStr);
				val = movePointRight(val, exponent);
				return val.GetDecimal();
			}
			catch(System.FormatException)
			{
				// だったら通常のパースを試す
				return DecimalParse(valStr);
			}
		}

		/// <summary>
		/// 文字列からdecimal型へ変更します。
		/// </summary>
		/// <param name="numberString"></param>
		/// <returns></returns>
		internal static decimal DecimalParse (System.String numberString)
		{
			// No thousands separators or surrounding whitespace are accepted; the invariant
			// culture fixes '.' as the decimal point.
			return Decimal.Parse(numberString,
				NumberStyles.AllowDecimalPoint | 
				NumberStyles.AllowLeadingSign | 
				NumberStyles.AllowExponent,
				NumberFormatInfo.InvariantInfo);
		}
	}
}
