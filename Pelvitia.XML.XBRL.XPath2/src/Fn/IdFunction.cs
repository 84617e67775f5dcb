/*
 * Implements id. The first argument supplies the ID strings. The second argument supplies a node;
 * when it is left out, the context item is used instead. The strings and the node are then handed
 * to ValueIdIterator.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class IdFunction : XPathFunction
	{
		private static string[] m_callSpec = {
												 "xs:string*",
												 "node()"
											 };

		internal IdFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("id", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new IdFunctionExpr(args[0].makeItemIteratorExpr(),
				(args.Length > 1) ? args[1].makeItemIteratorExpr() : null);
		}

		private class IdFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise1;
			private readonly ItemIteratorExpr ise2;

			internal IdFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
			}

			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator ite1 = ise1.eval(theItem, context);
				ItemIterator ite2 = (ise2 != null) ?
					ise2.eval(theItem, context) :
					new NodeIterator(theItem.toItemIterator(), context);

				// Only the first node is used; any further items of the second argument are never
				// read.
				Node node = (Node)ite2.next();

				// An iterator that is already a CloneableItemIterator is passed on as it is rather
				// than being wrapped a second time.
				return new ValueIdIterator(node, (ite1 is CloneableItemIterator) ?
					(CloneableItemIterator)ite1 :
					new CloneableItemIterator(ite1));
			}
		}
	}
}
