/*
 * Implements substring-after, returning the part of the first string that follows the first
 * occurrence of the second. Empty sequences in either string position are read as empty strings,
 * and an empty search string returns the first argument unchanged. Otherwise the collation
 * argument is checked and an ordinal search is done. When nothing matches, the result is the empty
 * string.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using System;
using System.Security.Cryptography;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Encapsulates the <code>substring-after</code> function.
	/// </summary>
	internal class SubstringAfterFunction : CollationAwareFunction
	{
		internal SubstringAfterFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("substring-after", baseNamespacePrefixMap, SubstringAfterFunction.m_callSpec, 2, 3, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			// With only two arguments the shared default collation expression is passed, so se3 is
			// never null.
			return new SubstringAfterFunction.SubstringAfterFunctionExpr(args[0].makeStringExpr(), args[1].makeStringExpr(), (args.Length > 2) ? args[2].makeStringExpr() : CollationAwareFunction.m_defaultCollation);
		}

		/// <summary>
		/// Example: stringAfter("tattoo", "tat") finds index 0 and returns Substring(3), which is
		/// "too"; with "x" there is no match and the result is "".
		/// </summary>
		private static string stringAfter(string s1, string s2)
		{
			// An ordinal search keeps the match length equal to the search string's length.
			int idx = s1.IndexOf(s2, StringComparison.Ordinal);
			if (idx >= 0)
			{
				return s1.Substring(idx + s2.Length);
			}
			return "";
		}

		/* ================================================================================= */

		private static string[] m_callSpec = {"xs:string?", "xs:string?", "xs:string"};

		/* ================================================================================= */

		/// <summary>
		/// Implements <code>SubstringAfterFunction</code> as an <code>StringExpr</code>.
		/// </summary>
		private class SubstringAfterFunctionExpr : ConvertibleStringExpr
		{
			internal SubstringAfterFunctionExpr(StringExpr se1, StringExpr se2, StringExpr se3)
			{
				this.se1 = se1;
				this.se2 = se2;
				this.se3 = se3;
			}

			public override AtomicStringValue eval(Item item, ExprContext context)
			{
				AtomicStringValue a1;
				// A null first argument becomes the empty string, so the result is always a string
				// and never the empty sequence.
				if ((a1 = se1.eval(item, context)) == null)
				{
					a1 = AtomicStringValue.getEmpty(2);
				}

				AtomicStringValue a2;
				if ((a2 = se2.eval(item, context)) == null)
				{
					a2 = AtomicStringValue.getEmpty(2);
				}

				string ss1 = a1.StringValue;
				string ss2;
				// An empty search string returns the first argument at once, before the
				// collation is checked.
				if ((ss2 = a2.StringValue).Length == 0)
				{
					return a1;
				}

				checkCollation(se3.eval(item, context), context);

				// The plain string from stringAfter is wrapped as a string value.
				return AtomicStringValue.stringValueOf(stringAfter(ss1, ss2));
			}

			private readonly StringExpr se1;

			private readonly StringExpr se2;

			private readonly StringExpr se3;
		}
	}
}
