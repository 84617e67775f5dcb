/*
 * Implements starts-with over two optional strings and an optional collation URI, returning an
 * xs:boolean. makeCallExpr turns each argument into a string expression and, when only two are
 * given, passes the shared default collation expression as the third. At evaluation an empty
 * sequence in either string position counts as the empty string. The collation is checked next,
 * and the test itself is an ordinal prefix comparison.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using System;
using System.Security.Cryptography;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Encapsulates the <code>starts-with</code> function.
	/// </summary>
	internal sealed class StartsWithFunction : CollationAwareFunction
	{
		internal StartsWithFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("starts-with", baseNamespacePrefixMap, StartsWithFunction.m_callSpec, 2, 3, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			// Arity is 2 or 3, so args[2] is read only when present; otherwise
			// CollationAwareFunction.m_defaultCollation is passed, so se3 is never null in eval.
			return new StartsWithFunction.StartsWithFunctionExpr(args[0].makeStringExpr(), args[1].makeStringExpr(), (args.Length > 2) ? args[2].makeStringExpr() : CollationAwareFunction.m_defaultCollation);
		}

		/* ================================================================================= */

		private static string[] m_callSpec = {"xs:string?", "xs:string?", "xs:string"};

		/* ================================================================================= */

		/// <summary>
		/// Implements <code>StartsWithFunction</code> as an <code>BooleanExpr</code>.
		/// </summary>
		private class StartsWithFunctionExpr : ConvertibleBooleanExpr
		{
			internal StartsWithFunctionExpr(StringExpr se1, StringExpr se2, StringExpr se3)
			{
				this.se1 = se1;
				this.se2 = se2;
				this.se3 = se3;
            }

			public override AtomicBooleanValue eval(Item item, ExprContext context)
			{
				AtomicStringValue a1;
				// A null result (empty sequence) becomes the empty string, so starts-with((), "")
				// is true and starts-with((), "a") is false.
				if ((a1 = se1.eval(item, context)) == null) a1 = AtomicStringValue.getEmpty(2);

				AtomicStringValue a2;
				if ((a2 = se2.eval(item, context)) == null) a2 = AtomicStringValue.getEmpty(2);

				// The collation is checked on every call before either early return, so an
				// unsupported collation is reported even when the answer is trivial.
				checkCollation(se3.eval(item, context), context);

				string s1 = a1.StringValue;
				string s2 = a2.StringValue;

				// Every string starts with the empty string, including the empty string itself.
				if (s2.Length == 0) return AtomicBooleanValue.TRUE;

				// Reached only when s2 is non-empty, so an empty s1 cannot match.
				if (s1.Length == 0) return AtomicBooleanValue.FALSE;

				// An ordinal comparison matches codepoint collation.
				return AtomicBooleanValue.valueOf(s1.StartsWith(s2, StringComparison.Ordinal));
			}

			private readonly StringExpr se1;

			private readonly StringExpr se2;

			private readonly StringExpr se3;
		}
	}
}
