/*
 * Implements subsequence(seq, start, length?), returning the items of seq from a 1-based start
 * position for a given count. eval rounds both numbers through RoundFunction.round, converts them
 * to int and treats a missing length as int.MaxValue. It then hands the evaluated sequence to the
 * static subsequence helper. The helper scans the input once, keeping items whose position lies in
 * [start, start + length) and chaining them into a new iterator. A null start or length gives the
 * empty sequence.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using System.Security.Cryptography;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Encapsulates the <code>subsequence</code> function.
	/// </summary>
	internal class SubsequenceFunction : XPathFunction
	{
		internal SubsequenceFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("subsequence", baseNamespacePrefixMap, SubsequenceFunction.m_callSpec, 2, 3, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new SubsequenceFunction.SubsequenceFunctionExpr(args[0].makeItemIteratorExpr(), args[1].makeNumberExpr(), (args.Length > 2) ? args[2].makeNumberExpr() : null);
		}

		/// <summary>
		/// Positions count from 1 and end is exclusive; for example, stloc 2 with len 3 gives end 5
		/// and keeps items 2, 3 and 4.
		/// </summary>
		internal static ItemIterator subsequence(ItemIterator iter, int stloc, int len)
		{
			// Start positions below 1 are clamped to 1, and the end is computed from the original
			// start: subsequence(s, 0, 3) then takes items 1 and 2.
			int origStart = stloc;
			if (stloc <= 0) stloc = 1;

			ItemIterator res = NullItemIterator.Instance;
			// A zero or negative length gives the empty sequence without reading iter at all.
			if (len > 0)
			{
				// int.MaxValue means "to the end" and is used as end directly, so origStart + len
				// is not computed for it.
				int end = (len < int.MaxValue) ? origStart + len : int.MaxValue;

				int cnt = 1;
				Item item;
				// The loop keeps reading after end is passed, so the whole input is consumed.
				while ((item = iter.next()) != null)
				{
					if (stloc <= cnt && cnt < end)
					{
						res = new ConcatenatedItemIterator(res, item.toItemIterator());
					}
					cnt++;
				}
			}

			return res;
		}

		/* ================================================================================= */

		private static string[] m_callSpec = {"item()*", "xs:double", "xs:double"};

		/* ================================================================================= */

		/// <summary>
		/// Implements <code>SubsequenceFunction</code> as an <code>ItemIteratorExpr</code>.
		/// </summary>
		private class SubsequenceFunctionExpr : ConvertibleItemIteratorExpr
		{
			internal SubsequenceFunctionExpr(ItemIteratorExpr ise, NumberExpr ne1, NumberExpr ne2)
			{
				this.ise = ise;
				this.ne1 = ne1;
				this.ne2 = ne2;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicNumericValue an1;
				if ((an1 = this.ne1.eval(item, context)) == null) return NullItemIterator.Instance;
				// The start is rounded with RoundFunction.round before conversion to int.
				an1 = RoundFunction.round(an1);
				int stloc = an1.toInt();

				int length;
				if (this.ne2 != null)
				{
					AtomicNumericValue an2;
					if ((an2 = this.ne2.eval(item, context)) == null) return NullItemIterator.Instance;
					an2 = RoundFunction.round(an2);
					length = an2.toInt();
				}
				else
				{
					// Without a third argument, every item from the start onward is kept.
					length = int.MaxValue;
				}

				// The sequence is evaluated only after both numbers, so an empty number argument
				// returns before the sequence is read.
				ItemIterator iter = this.ise.eval(item, context);
				return subsequence(iter, stloc, length);
			}

			private ItemIteratorExpr ise;

			private NumberExpr ne1;

			private NumberExpr ne2;
		}													  
	}
}
