/*
 * Implements fn:insert-before. makeCallExpr turns the three arguments into a sequence, a number
 * and a sequence expression. eval reads the whole target into a list, works out a zero-based index
 * from the position, reads the inserts into a second list and splices them in. It returns an
 * iterator over the merged list.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:insert-before($target as item()*, $position as xs:integer, $inserts as item()*) as
	/// item()*: a position below 1 inserts at the front, one past the end or more appends.
	/// </summary>
	internal class InsertBeforeFunction : XPathFunction
	{
		internal InsertBeforeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("insert-before", baseNamespacePrefixMap, m_callSpec, 3, 3, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new InsertBeforeFunctionExpr(args[0].makeItemIteratorExpr(), args[1].makeNumberExpr(), args[2].makeItemIteratorExpr());
		}

		/// <summary>
		/// The entries follow argument order, so args[1] is the one converted with makeNumberExpr.
		/// </summary>
		private static string[] m_callSpec = {"item()*", "xs:integer", "item()*"};

		private class InsertBeforeFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr target;
			private readonly NumberExpr position;
			private readonly ItemIteratorExpr inserts;

			internal InsertBeforeFunctionExpr(ItemIteratorExpr target, NumberExpr position, ItemIteratorExpr inserts)
			{
				this.target = target;
				this.position = position;
				this.inserts = inserts;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// Kept as decimal until the range check, so the int cast below only sees values
				// from 1 to Count and cannot overflow. For example, with three target items,
				// position 2 gives index 1 and position 7 gives index 3.
				decimal pos = position.eval(item, context).toInteger();
				System.Collections.ArrayList result = new System.Collections.ArrayList();
				addAll(result, target.eval(item, context));
				// Positions run from 1; anything outside 1..count+1 goes to the nearer end.
				int index = pos < 1 ? 0 : (pos > result.Count ? result.Count : (int) pos - 1);
				System.Collections.ArrayList inserted = new System.Collections.ArrayList();
				addAll(inserted, inserts.eval(item, context));
				// An index equal to Count appends after the last target item.
				result.InsertRange(index, inserted);
				return new ListItemIterator(result);
			}

			private static void addAll(System.Collections.ArrayList list, ItemIterator iter)
			{
				for (Item i = iter.next(); i != null; i = iter.next())
					list.Add(i);
			}
		}
	}
}
