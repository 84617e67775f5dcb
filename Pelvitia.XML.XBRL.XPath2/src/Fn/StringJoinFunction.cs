/*
 * Implements string-join, concatenating a sequence of strings with a separator between neighbours.
 * makeCallExpr keeps the sequence as an item iterator and the separator as a string expression. At
 * evaluation the separator is read first. Every item of the sequence is then appended in order, so
 * an empty sequence gives the empty string.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using System.Security.Cryptography;
using System.Text;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Encapsulates the <code>string-join</code> function.
	/// </summary>
	internal class StringJoinFunction : XPathFunction
	{
		internal StringJoinFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("string-join", baseNamespacePrefixMap, StringJoinFunction.m_callSpec, 2, 2, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			// Arity is fixed at two, so both args are present.
			return new StringJoinFunction.StringJoinFunctionExpr(args[0].makeItemIteratorExpr(), args[1].makeStringExpr());
		}

		/* ================================================================================= */

		private static string[] m_callSpec = {"xs:string*", "xs:string"};

		/* ================================================================================= */

		/// <summary>
		/// Implements <code>StringJoinFunction</code> as an <code>ItemIteratorExpr</code>.
		/// </summary>
		private class StringJoinFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal StringJoinFunctionExpr(ItemIteratorExpr ise, StringExpr se)
			{
				this.ise = ise;
				this.se = se;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicStringValue sep;
				if ((sep = se.eval(item, context)) == null)
				{
					// An empty separator sequence yields the empty sequence before the first
					// argument is evaluated at all.
					return NullItemIterator.Instance;
				}
				string s1 = sep.StringValue;

				StringBuilder buf = new StringBuilder();
				int n = 0;
				ItemIterator iter = ise.eval(item, context);

				AtomicStringValue a;
				// Items are cast directly to AtomicStringValue; the loop ends at the first null
				// returned by next().
				while ((a = (AtomicStringValue)iter.next()) != null)
				{
					// n counts the items seen, so the separator goes before every item but the
					// first: ("a","b","c") with "-" gives "a-b-c", and a single item gives just
					// that item.
					if (n++ > 0)
					{
						buf.Append(s1);
					}
					buf.Append(a.StringValue);
				}

				return AtomicStringValue.stringValueOf(buf.ToString()).toItemIterator();
			}

			private readonly ItemIteratorExpr ise;

			private readonly StringExpr se;
		}
	}
}
