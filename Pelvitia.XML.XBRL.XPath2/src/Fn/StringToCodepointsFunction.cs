/*
 * Implements string-to-codepoints, turning a string into the sequence of its Unicode code points
 * as integers. makeCallExpr wraps the single argument as an item iterator. eval reads its first
 * item, decodes each UTF-16 surrogate pair into one code point and chains one integer item per
 * code point. Empty input or an empty string yields the empty sequence.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using System.Security.Cryptography;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Encapsulates the <code>string-to-codepoints</code> function.
	/// </summary>
	internal class StringToCodepointsFunction : XPathFunction
	{
		internal StringToCodepointsFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("string-to-codepoints", baseNamespacePrefixMap, StringToCodepointsFunction.m_callSpec, 1, 1, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new StringToCodepointsFunction.StringToCodepointsFunctionExpr(args[0].makeItemIteratorExpr());
		}

		/* ================================================================================= */

		private static string[] m_callSpec = { "xs:string?" };

		/* ================================================================================= */

		/// <summary>
		/// Implements <code>StringToCodepointsFunction</code> as an <code>ItemIteratorExpr</code>.
		/// </summary>
		private class StringToCodepointsFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal StringToCodepointsFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator iv0 = ise.eval(item, context);

				AtomicStringValue a;
				string ss;
				// An empty sequence and a zero-length string both fall through to the empty
				// sequence at the end.
				if ((a = (AtomicStringValue)iv0.next()) != null && (ss = a.StringValue).Length != 0)
				{
					// The result starts empty and grows by wrapping it in a new
					// ConcatenatedItemIterator per code point, which keeps input order.
					ItemIterator res = NullItemIterator.Instance;

					int ssLen = ss.Length;
					for (int i = 0; i < ssLen; i++)
					{
						char high = ss[i];
						int codePoint;
						if (isHighSurrogate(high))
						{
							// Consumes the following char as the low half of the pair, so the
							// loop's own increment then moves past both.
							i++;
							// Example: high 0xD83D and low 0xDE00 give (0x3D << 10) = 0xF400, plus
							// 0x200, plus 0x10000, which is 0x1F600.
							char low = ss[i];
							// highとlowからコードポイントを計算
							codePoint = ((high & 0x3FF) << 10) + (low & 0x3FF) + 0x10000;
						}
						else
						{
							// high surrogateでないならばそのまま文字
							codePoint = high;
						}
						res = new ConcatenatedItemIterator(res, AtomicIntegerValue.valueOf(codePoint).toItemIterator());
					}

					return res;
				}

				return NullItemIterator.Instance;
			}

			private readonly ItemIteratorExpr ise;
		}
	}
}
