/*
 * Evaluates translate, which rewrites a string one character at a time using a map string and a
 * replacement string matched by position. makeCallExpr turns all three arguments into string
 * expressions. eval reads the source first and evaluates the map and the replacement only when the
 * source is present, then builds the result in a StringBuilder.
 */
using System;
using System.Text;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	using XMLChar = System.Char;

	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'translate' function.
	/// </summary>
	internal class TranslateFunction : XPathFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TranslateFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
												SchemaCorpus corpus)
				: base("translate", baseNamespacePrefixMap, m_callSpec, 3, 3, corpus) { }

		/// <summary>
		/// The method override to return the 'translate' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item item)
		{
			return new TranslateFunctionExpr(args[0].makeStringExpr(),
											 args[1].makeStringExpr(),
											 args[2].makeStringExpr());
		}

		private static string[] m_callSpec = {"xs:string?", "xs:string", "xs:string"};

		private class TranslateFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly StringExpr se1, se2, se3;

			/// <summary>
			/// Constructor.
			/// </summary>
			internal TranslateFunctionExpr(StringExpr se1, StringExpr se2, StringExpr se3)
			{
				this.se1 = se1; this.se2 = se2; this.se3 = se3;
			}

			/// <summary>
			/// Return the new string in which some specified characters are replaced by
			/// other specified characters.
			/// </summary>
			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicStringValue asv1 = se1.eval(item, context);
				// An empty-sequence source gives the empty string without evaluating the other two
				// arguments.
				if (asv1 != null)
				{
					string orgStr = asv1.StringValue;
					AtomicStringValue asv2 = se2.eval(item, context);
					if (asv2 != null)
					{
						string mapStr = asv2.StringValue;
						AtomicStringValue asv3 = se3.eval(item, context);
						// If the map or the replacement evaluates to null, control falls through
						// to an empty sequence rather than a string.
						if (asv3 != null)
						{
							string replaceStr = asv3.StringValue;
							int len1 = orgStr.Length;
							int len2 = mapStr.Length;
							int len3 = replaceStr.Length;
							StringBuilder sb = new StringBuilder();
							// Characters are compared as single UTF-16 units, so a surrogate pair
							// is matched one half at a time.
							for(int i = 0; i < len1; i++)
							{
								char c1 = orgStr[i];
								int j = 0;
								// The first match in the map wins, so a character that appears
								// twice in the map uses the replacement at its first position.
								for(; j < len2; j++)
								{
									if (c1 == mapStr[j])
									{
										// A map position with no counterpart in the replacement
										// deletes the character: leaving the loop early keeps j
										// below len2, so nothing is appended.
										if (j >= len3) break;

										sb.Append(replaceStr[j]);
										break;
									}
								}
								// j reaching len2 means no match, and the character is copied
								// unchanged; for example, "abcdabc" with map "abc" and replacement
								// "AB" gives "ABdAB".
								if (j == len2) sb.Append(c1);
							}
							return AtomicStringValue.stringValueOf(sb.ToString()).toItemIterator();
						}
					}
					return NullItemIterator.Instance;
				}
				else return AtomicStringValue.getEmpty(2).toItemIterator();
			}
		}
	}
}
