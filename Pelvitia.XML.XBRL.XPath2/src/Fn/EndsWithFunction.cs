/*
 * Compiles the ends-with call into an expression that tests, by ordinal character comparison,
 * whether the first string ends with the second. makeCallExpr turns each argument into a string
 * expression. When no third argument is given, it passes the inherited default collation in its
 * place. The nested expression evaluates all three arguments on each call and hands the collation
 * value to checkCollation before comparing.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class EndsWithFunction : CollationAwareFunction
	{
		private static string[] m_callSpec = {
												 "xs:string?", 
												 "xs:string?", 
												 "xs:string"
											 };

		internal EndsWithFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("ends-with", baseNamespacePrefixMap, m_callSpec, 2, 3, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new EndsWithFunctionExpr(
				args[0].makeStringExpr(),
				args[1].makeStringExpr(),
				((args.Length > 2) ? args[2].makeStringExpr() :
				m_defaultCollation));
		}

		private class EndsWithFunctionExpr : ConvertibleBooleanExpr
		{
			private readonly StringExpr se1;
			private readonly StringExpr se2;
			private readonly StringExpr se3;

			internal EndsWithFunctionExpr(StringExpr se1, StringExpr se2, StringExpr se3)
			{
				this.se1 = se1;
				this.se2 = se2;
				this.se3 = se3;
			}

			public override AtomicBooleanValue eval(Item item, ExprContext context)
			{
				AtomicStringValue sv1 = se1.eval(item, context);
				if (sv1 == null)
					sv1 = AtomicStringValue.getEmpty(2);
				AtomicStringValue sv2 = se2.eval(item, context);
				if (sv2 == null)
					sv2 = AtomicStringValue.getEmpty(2);
				checkCollation(se3.eval(item, context), context);
				string s1 = sv1.StringValue;
				string s2 = sv2.StringValue;
				// An empty suffix matches anything, so ends-with("abc", "") and ends-with("", "")
				// are both true. An empty-sequence argument counts as an empty string here.
				if (s2.Length == 0)
					return AtomicBooleanValue.TRUE;
				if (s1.Length == 0)
					return AtomicBooleanValue.FALSE;
				return AtomicBooleanValue.valueOf(s1.EndsWith(s2, StringComparison.Ordinal));
			}
		}
	}
}
