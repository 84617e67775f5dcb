/*
 * Implements fn:reverse by draining the argument's iterator into a list and copying it into an
 * array in reverse order; an ArrayItemIterator then serves that array.
 */
using System.Collections;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2
{
namespace Fn
{
	// fn:reverse [as per the 2004/3/5 version of the spec]
	internal class ReverseFunction : XPathFunction
	{
		internal ReverseFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
		                         SchemaCorpus corpus)
			: base("reverse", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new ReverseFunctionExpr(args[0].makeItemIteratorExpr());
		}

		/// <summary>
		/// Buffers the whole sequence before yielding anything. For items (a, b, c), count is 3, so
		/// items[0] takes al[2], giving (c, b, a). An empty sequence gives an empty array.
		/// </summary>
		private static ItemIterator reverse(ItemIterator iter)
		{
			ArrayList al = new ArrayList();
			Item item;
			while ((item = iter.next()) != null)
				al.Add(item);
			int count = al.Count;
			Item[] items = new Item[count];
			for (int i = 0; i < count; ++i)
				items[i] = (Item)al[count - 1 - i];
			return new ArrayItemIterator(items);
		}

		private static string[] m_callSpec = new string[] { "item()*" };

		private class ReverseFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal ReverseFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				return reverse(ise.eval(item, context));
			}
		}
	}
}
}
