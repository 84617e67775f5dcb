using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	using XMLChar = System.Char;

	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'tokenize' function.
	/// </summary>
	internal sealed class TokenizeFunction : RegexFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TokenizeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
												SchemaCorpus corpus)
				: base("tokenize", baseNamespacePrefixMap, m_callSpec, 2, 3, corpus) { }

		/// <summary>
		/// The method override to return the 'tokenize' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item item)
		{
			// When no flags argument is given, the empty literal is used, so the pattern compiles
			// with default options.
			return new TokenizeFunctionExpr(args[0].makeStringExpr(), args[1].makeStringExpr(),
								 args.Length > 2 ? args[2].makeStringExpr() : LiteralExpr.EMPTY);
		}

		private static string[] m_callSpec = {"xs:string?", "xs:string", "xs:string"};

		private class TokenizeFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly StringExpr inputStringExpr, patternStringExpr, flagsStringExpr;
			private static RegexEngine regexEngine;

			/// <summary>
			/// Static constructor.
			/// </summary>
			static TokenizeFunctionExpr()
			{
				// The regex engine is fetched once per type and shared by every tokenize call.
				regexEngine = VanillaSchema.SchemaCorpus.SimpleTypeValidator.RegexEngine;
			}

			/// <summary>
			/// Constructor.
			/// </summary>
			internal TokenizeFunctionExpr(StringExpr se1, StringExpr se2, StringExpr se3)
			{
				inputStringExpr = se1; patternStringExpr = se2; flagsStringExpr= se3;
			}

			/// <summary>
			/// Tokenize the input string based on the regular expression match on it.
			/// </summary>
			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicStringValue inputStr = inputStringExpr.eval(item, context);
				// An empty sequence as input is treated as the empty string.
				if (inputStr == null) inputStr = AtomicStringValue.getEmpty(2);

				AtomicStringValue patternStr = patternStringExpr.eval(item, context);
				// When the pattern evaluates to nothing, no regex is run and the input comes back
				// as a single token.
				if (patternStr == null) return inputStr.toItemIterator();

				AtomicStringValue flagsStr = flagsStringExpr.eval(item, context);
				if (flagsStr == null) flagsStr = AtomicStringValue.getEmpty(2);

				// Flags are parsed before compiling because the options go into the compile call.
				RegexOptions opts = parseOptions(flagsStr, context);

				Regex regex;
				try
				{
					regex = regexEngine.compile(patternStr.StringValue, 1, opts);
				}
				catch(SchemaValidatorException e)
				{
					// XQuery: FORX0002 (invalid regular expression syntax),
					// XPath2: FORX0002 (invalid regular expression syntax)
					XPathFuncException xfe = new XPathFuncException(XPathExprException.INVALID_REGEXP,
															new string[] {patternStr.StringValue},
															patternStr.toItemIterator(), e);
					xfe.report(context);
					// After a bad pattern is reported, the input is returned whole as one token so
					// that evaluation can go on.
					return inputStr.toItemIterator();
				}

				ArrayList list;
				try
				{
					list = regex.tokenize(inputStr.StringValue);
				}
				catch(RegexException e)
				{
					// XQuery: FORX0003 (if the regular expression can match a zero-length string)
					XPathFuncException xfe = new XPathFuncException(XPathExprException.REGEXP_MATCHES_ZERO_LENGTH_STRING,
															new string[] {patternStr.StringValue},
															patternStr.toItemIterator(), e);
					xfe.report(context);
					// As with a bad pattern, the input is returned whole after the error is
					// reported.
					return inputStr.toItemIterator();
				}

				// Each token becomes a separate xs:string item, in the order returned by tokenize.
				int len = list.Count;
				Item[] result = new Item[len];
				for (int i = 0; i < len; i++)
					result[i] = AtomicStringValue.stringValueOf((string) list[i]);
				
				return new ArrayItemIterator(result);
			}
		}
	}
}
