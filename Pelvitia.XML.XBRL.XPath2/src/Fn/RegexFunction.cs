using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Base of the functions taking a regular expression and its flags: matches, replace and
	/// tokenize.
	/// </summary>
	internal abstract class RegexFunction : XPathFunction
	{
		protected internal RegexFunction(string name, ExprNamespacePrefixMap baseNamespacePrefixMap, string[] callSpec, int minArity, int maxArity, SchemaCorpus corpus)
			: base(name, baseNamespacePrefixMap, callSpec, minArity, maxArity, corpus)
		{
		}

		/// <summary>
		/// The options of the flags string: "s" dot-all, "m" multi-line, "i" case-insensitive,
		/// "x" white space in the pattern ignored. A flags string with any other letter reports
		/// error 30 (FORX0001) and its letters are not used.
		/// </summary>
		protected internal static RegexOptions parseOptions(AtomicStringValue flags, ExprContext context)
		{
			string text = flags.StringValue;
			foreach (char c in text)
			{
				if ("smix".IndexOf(c) < 0)
				{
					new XPathFuncException(XPathExprException.INVALID_REGEXP_FLAGS, new string[] { text },
						flags.toItemIterator(), null).report(context);
					return new RegexOptions("");
				}
			}
			return new RegexOptions(text);
		}
	}
}
