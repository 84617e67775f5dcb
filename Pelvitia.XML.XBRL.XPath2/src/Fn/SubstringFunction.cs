/*
 * Evaluates substring over a string, using a 1-based start position and an optional length, and
 * counting a surrogate pair as one character. makeCallExpr turns the arguments into one string
 * expression and two number expressions. When only two arguments are given, it supplies
 * int.MaxValue as the length. eval rounds both numbers to int and passes them with the string to
 * the static substring helper, which scans the string once and cuts out the selected range.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	using XMLChar = System.Char;

	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'substring' function.
	/// </summary>
	internal sealed class SubstringFunction : XPathFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal SubstringFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
												SchemaCorpus corpus)
				: base("substring", baseNamespacePrefixMap, m_callSpec, 2, 3, corpus) { }

		/// <summary>
		/// The method override to return the 'substring' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item exprItem)
		{
			// With only two arguments the length is the int.MaxValue constant, which substring
			// reads as running to the end of the string.
			return new SubstringFunctionExpr(args[0].makeStringExpr(),
											 args[1].makeNumberExpr(),
											 args.Length == 2 ? m_maxIntegerConstantExpr.makeNumberExpr(): args[2].makeNumberExpr());
		}

		private static string[] m_callSpec = {"xs:string?", "xs:double", "xs:double"};

		private static readonly NumberConstantExpr m_maxIntegerConstantExpr
								= new NumberConstantExpr(AtomicIntegerValue.valueOf(2147483647));

		private class SubstringFunctionExpr : ConvertibleStringExpr
		{
			private readonly StringExpr se;
			private readonly NumberExpr ne1, ne2;

			/// <summary>
			/// Constructor.
			/// </summary>
			internal SubstringFunctionExpr(StringExpr se, NumberExpr ne1, NumberExpr ne2)
			{
				this.se = se; this.ne1 = ne1; this.ne2 = ne2;
			}

			/// <summary>
			/// Return the evaluation result as a string.
			/// </summary>
			public override AtomicStringValue eval(Item node, ExprContext context)
			{
				AtomicStringValue asv = se.eval(node, context);
				// An empty-sequence input is treated as an empty string, so the result is then an
				// empty string.
				if (asv == null) asv = AtomicStringValue.getEmpty(2);
				return AtomicStringValue.stringValueOf(substring(asv.StringValue,
														  ne1.eval(node, context).toRoundedInt(),
														  ne2.eval(node, context).toRoundedInt())
								);
			}
		}

		/// <summary>
		/// Keeps the characters whose 1-based position p satisfies start &lt;= p &lt; start+len;
		/// for example, "abcde" with start 2 and length 3 gives end 5, keeps positions 2 to 4 and
		/// returns "bcd".
		/// </summary>
		private static string substring(string str, int start, int len)
		{
			// int.MaxValue is used as end directly instead of being added to start, so the
			// two-argument form cannot overflow here.
			int end = (len < int.MaxValue ? start + len : len);
			int len_s = str.Length;
			int charCount = 1;
			int start_i = -1, end_i = -1;

			int i = 0;
			while (i < len_s)
			{
				// With start 0 and length 3, end is 3 and positions 1 and 2 are kept; a zero or
				// negative length puts end at or below start, so nothing is selected.
				if (charCount >= start && charCount < end)
				{
					if (start_i < 0) start_i = i;
					// For a high surrogate, i moves past its low half so that end_i covers the
					// whole pair.
					if (isHighSurrogate(str[i])) i++;
					end_i = i;
				}
				else if (isHighSurrogate(str[i])) i++;
				i++;
				charCount++;
			}

			// start_i stays -1 when no position fell in range, which gives the empty string.
			if (start_i >= 0) return str.Substring(start_i, end_i + 1 - start_i);
			else return "";
		}
	}
}
