/*
 * Implements count(). The argument sequence is evaluated and then drained one item at a time by
 * the static count helper. The tally is returned as a single integer item.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class CountFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] { "item()*" };

		internal CountFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("count", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new CountFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static int count(ItemIterator iter)
		{
			// The iterator is advanced to its end, and an empty sequence yields 0.
			int count = 0;
			while( iter.next() != null )
			{
				count++;
			}
			return count;
		}

		private class CountFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;
			
			internal CountFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item node, ExprContext context)
			{
				// A fresh iterator is obtained from the argument expression on each evaluation.
				return AtomicIntegerValue.valueOf(CountFunction.count(ise.eval(node, context))).toItemIterator();
			}
		}
	}
}
