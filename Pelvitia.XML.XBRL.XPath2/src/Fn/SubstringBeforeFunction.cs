/*
 * Implements substring-before, returning the part of the first string that precedes the first
 * occurrence of the second. makeCallExpr supplies the shared default collation expression when
 * only two arguments are given. Empty sequences are read as empty strings, and an empty search
 * string returns the empty string before the collation is checked. Otherwise the collation is
 * checked and an ordinal search is done, with a miss giving the empty string.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using System;
using System.Security.Cryptography;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Encapsulates the <code>substring-before</code> function.
	/// </summary>
	internal class SubstringBeforeFunction : CollationAwareFunction
	{
		internal SubstringBeforeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("substring-before", baseNamespacePrefixMap, SubstringBeforeFunction.m_callSpec, 2, 3, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new SubstringBeforeFunction.SubstringBeforeFunctionExpr(args[0].makeStringExpr(), args[1].makeStringExpr(), (args.Length > 2) ? args[2].makeStringExpr() : CollationAwareFunction.m_defaultCollation);
		}

		/// <summary>
		/// Returns s1 up to, but not including, the first ordinal match of s2. Example:
		/// stringBefore("tattoo", "attoo") finds index 1 and returns "t"; a match at index 0
		/// returns "", and so does no match.
		/// </summary>
		private static string stringBefore(string s1, string s2)
		{
			// An ordinal search matches codepoint collation.
			int idx = s1.IndexOf(s2, StringComparison.Ordinal);
			if (idx >= 0)
			{
				return s1.Substring(0, idx);
			}
			return "";
		}

		/* ================================================================================= */

		private static string[] m_callSpec = {"xs:string?", "xs:string?", "xs:string"};

		/* ================================================================================= */

		/// <summary>
		/// Implements <code>SubstringBeforeFunction</code> as an <code>StringExpr</code>.
		/// </summary>
		private class SubstringBeforeFunctionExpr : ConvertibleStringExpr
		{
			internal SubstringBeforeFunctionExpr(StringExpr se1, StringExpr se2, StringExpr se3)
			{
				this.se1 = se1;
				this.se2 = se2;
				this.se3 = se3;
			}

			public override AtomicStringValue eval(Item item, ExprContext context)
			{
				AtomicStringValue a1;
				// A null first argument becomes the empty string, so the result is always a string
				// value.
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
				// An empty search string returns a2 itself, which is the empty string, before the
				// collation is checked.
				if ((ss2 = a2.StringValue).Length == 0)
				{
					return a2;
				}

				// The collation is checked only when the search string is non-empty.
				checkCollation(se3.eval(item, context), context);


				return AtomicStringValue.stringValueOf(SubstringBeforeFunction.stringBefore(ss1, ss2));
			}

			private readonly StringExpr se1;

			private readonly StringExpr se2;

			private readonly StringExpr se3;
		}
	}
}
