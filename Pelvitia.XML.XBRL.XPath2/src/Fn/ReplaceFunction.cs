/*
 * Implements the XPath fn:replace function. The call arguments become string expressions, and
 * evaluation compiles the pattern with the shared regex engine, using flags parsed by the
 * inherited parseOptions. It then installs the replacement string and rewrites the input, in that
 * order, because the compiled Regex holds both pattern and replacement. A failure at any step is
 * reported through the expression context with its own error code, after which the unchanged input
 * is returned. An empty pattern or replacement argument also yields the input unchanged.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2
{
namespace Fn
{
	// fn:replace(string,string,string) [as per the 2004/3/5 version of the spec]
	// fn:replace(string,string,string,string) [as per the 2004/3/5 version of the spec]
	internal sealed class ReplaceFunction : RegexFunction
	{
		/// <summary>
		/// Registered under the name replace, accepting three or four arguments as described by
		/// m_callSpec.
		/// </summary>
		internal ReplaceFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
		                         SchemaCorpus corpus)
			: base("replace", baseNamespacePrefixMap, m_callSpec, 3, 4, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			// A missing fourth argument becomes LiteralExpr.EMPTY, so eval can evaluate
			// flagsStringExpr without checking whether the expression exists.
			return new ReplaceFunctionExpr(args[0].makeStringExpr(),
			                               args[1].makeStringExpr(),
			                               args[2].makeStringExpr(),
			                               ((args.Length > 3) ? args[3].makeStringExpr() : LiteralExpr.EMPTY));
		}

		private static string[] m_callSpec = new string[] { "xs:string?", "xs:string", "xs:string", "xs:string" };

		private class ReplaceFunctionExpr : ConvertibleStringExpr
		{
			private readonly StringExpr inputStringExpr;
			private readonly StringExpr patternStringExpr;
			private readonly StringExpr replacementStringExpr;
			private readonly StringExpr flagsStringExpr;

			/// <summary>
			/// Shared by every instance and assigned once, in the static constructor, from the
			/// schema corpus's simple type validator.
			/// </summary>
			private static RegexEngine regexEngine;

			internal ReplaceFunctionExpr(StringExpr se1,
			                             StringExpr se2,
			                             StringExpr se3,
			                             StringExpr se4)
			{
				this.inputStringExpr = se1;
				this.patternStringExpr = se2;
				this.replacementStringExpr = se3;
				this.flagsStringExpr = se4;
			}

			public override AtomicStringValue eval(Item item, ExprContext context)
			{
				// get input string
				AtomicStringValue sv1 = inputStringExpr.eval(item, context);
				// An empty input sequence is treated as the empty string, so an empty input gives
				// an empty string result rather than an empty sequence.
				if (sv1 == null)
				{
					sv1 = AtomicStringValue.getEmpty(XPathPrimitiveType.STRING);
				}

				// get pattern string
				AtomicStringValue sv2 = patternStringExpr.eval(item, context);
				if (sv2 == null)
				{
					return sv1;
				}

				// get replacement string
				AtomicStringValue sv3 = replacementStringExpr.eval(item, context);
				if (sv3 == null)
				{
					return sv1;
				}

				// get flags string
				AtomicStringValue sv4 = flagsStringExpr.eval(item, context);
				if (sv4 == null)
				{
					sv4 = AtomicStringValue.getEmpty(XPathPrimitiveType.STRING);
				}

				// compile pattern
				RegexOptions options = parseOptions(sv4, context);
				Regex regex;
				try
				{
					regex = regexEngine.compile(sv2.StringValue, RegexEngine.COMPILE_XPATH, options);
				}
				catch (SchemaValidatorException sve)
				{
					XPathFuncException xfe = new XPathFuncException(XPathExprException.INVALID_REGEXP,
					                                                new string[] { sv2.StringValue },
					                                                sv2.toItemIterator(),
					                                                sve);
					xfe.report(context);
					return sv1;
				}

				// set replacement pattern
				try
				{
					// Attaches the replacement to this freshly compiled Regex. A RegexException
					// here means the replacement string itself was rejected.
					regex.setReplacement(sv3.StringValue);
				}
				catch (RegexException re)
				{
					var xfe = new XPathFuncException(XPathExprException.INVALID_REPLACEMENT_STRING,
					                                 new string[] { sv3.StringValue },
					                                 sv3.toItemIterator(),
					                                 re);
					xfe.report(context);
					return sv1;
				}

				// perform replacement
				string replacedString;
				try
				{
					replacedString = regex.replace(sv1.StringValue);
				}
				catch (RegexException re)
				{
					// A RegexException during replacement is reported as a pattern that matches
					// the zero-length string, with the pattern rather than the input as the error
					// argument.
					var xfe = new XPathFuncException(XPathExprException.REGEXP_MATCHES_ZERO_LENGTH_STRING,
					                                 new string[] { sv2.StringValue },
					                                 sv2.toItemIterator(),
					                                 re);
					xfe.report(context);
					return sv1;
				}
				return AtomicStringValue.stringValueOf(replacedString);
			}
			static ReplaceFunctionExpr()
			{
				regexEngine = VanillaSchema.SchemaCorpus.SimpleTypeValidator.RegexEngine;
			}
		}
	}
}
}
