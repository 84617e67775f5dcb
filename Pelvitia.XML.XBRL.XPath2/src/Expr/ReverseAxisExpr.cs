/*
 * Base for reverse axes: makeDocumentOrderExpr wraps a step so that its whole output is buffered
 * and returned in the opposite order.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	
	abstract class ReverseAxisExpr:AxisExpr
	{
		internal override ConvertibleItemIteratorExpr makeDocumentOrderExpr(ConvertibleItemIteratorExpr expr)
		{
			return new ReverseAxisItemSequenceExpr(expr);
		}
		
		private sealed class ReverseAxisItemSequenceExpr:ConvertibleItemIteratorExpr
		{
			internal ReverseAxisItemSequenceExpr(ConvertibleItemIteratorExpr expr)
			{
				this.expr = expr;
			}
			private readonly ConvertibleItemIteratorExpr expr;
			
			public override ItemIterator eval(Item node, ExprContext context)
			{
				return reverse(expr.eval(node, context));
			}
		}
		
		/// <summary>
		/// Fills the buffer from its end. Example with 12 items: items 1 to 10 take slots 9 down to
		/// 0. Item 11 finds i at 0, so the buffer doubles to 20 and the old contents move to slots
		/// 10 to 19. Items 11 and 12 then go to slots 9 and 8, which leaves items 12 down to 1 in
		/// slots 8 to 19.
		/// </summary>
		private static ItemIterator reverse(ItemIterator iter)
		{
			Item[] items = new Item[10];
			int i = items.Length;
			Item item;
			while((item = iter.next()) != null)
			{
				if(i == 0)
				{
					Item[] newItems = items;
					items = new Node[newItems.Length*2];
					Array.Copy(newItems, 0, items, newItems.Length, newItems.Length);
				    i = newItems.Length;
				}
				items[--i] = item;
			}
			return new ArrayItemIterator(items, i, items.Length);
		}
	}
}
