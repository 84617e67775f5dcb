/*
 * Implements string-length, counting the characters of a string with each surrogate pair counted
 * once. With no argument the context item's string value is measured. With one argument the first
 * item of the sequence is read as a string value, and an empty sequence gives 0. The static
 * stringLength helper walks the UTF-16 chars, stepping two positions after a high surrogate.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using System.Security.Cryptography;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Encapsulates the <code>string-length</code> function.
	/// </summary>
	internal class StringLengthFunction : XPathFunction
	{
		internal StringLengthFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("string-length", baseNamespacePrefixMap, StringLengthFunction.m_callSpec, 0, 1, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			// A null ise tells eval to measure the context item instead.
			return new StringLengthFunction.StringLengthFunctionExpr((args.Length > 0) ? args[0].makeItemIteratorExpr() : null);
		}


		/// <summary>
		/// Steps over the string, advancing two chars when isHighSurrogate holds and one otherwise,
		/// and adds one to the count per step. For "a" followed by a surrogate pair, Length is 3
		/// but the result is 2. A high surrogate in the last position still counts once, because i
		/// then passes the end and the loop stops.
		/// </summary>
		private static int stringLength(string str)
		{
			int charsConverted = str.Length;
			int length = 0;
			int i = 0;
			while (i < charsConverted)
			{
				if (isHighSurrogate(str[i]))
				{
					i = i + 2;
				}
				else
				{
					++i;
				}

				length++;
			}
			return length;
		}

		private static string[] m_callSpec = {"xs:string?"};

		/* ================================================================================= */

		/// <summary>
		/// Implements <code>StringLengthFunction</code> as an <code>ItemIteratorExpr</code>.
		/// </summary>
		private class StringLengthFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal StringLengthFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicStringValue a;
				if (ise == null)
				{
					// No argument: the context item's string value is wrapped and measured.
					a = AtomicStringValue.stringValueOf(item.StringValue);
				}
				else
				{
					ItemIterator iter = ise.eval(item, context);
					if ((a = (AtomicStringValue)iter.next()) == null)
					{
						// An empty sequence gives 0, not the empty sequence.
						return AtomicIntegerValue.ZERO.toItemIterator();
					}
				}

				int length = StringLengthFunction.stringLength(a.StringValue);
				return AtomicIntegerValue.valueOf(length).toItemIterator();
			}

			private readonly ItemIteratorExpr ise;
		}
	}
}
