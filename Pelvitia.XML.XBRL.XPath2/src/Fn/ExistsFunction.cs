/*
 * Implements exists by evaluating the argument and asking its iterator for one item. The result is
 * true if an item comes back and false if the first call to next returns null.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class ExistsFunction : XPathFunction
	{
		private static string[] m_callSpec = {
												 "item()*"
											 };

		internal ExistsFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap,
			SchemaCorpus corpus) :
			base("exists", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new ExistsFunctionExpr(
				args[0].makeItemIteratorExpr());
		}

		private class ExistsFunctionExpr : ConvertibleBooleanExpr
		{
			private readonly ItemIteratorExpr ise;
			internal ExistsFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override AtomicBooleanValue eval(Item theItem, ExprContext context)
			{
				ItemIterator ite = ise.eval(theItem, context);
				// Only one item is pulled, so a long sequence is never read past its first item.
				return (ite.next() == null) ?
					AtomicBooleanValue.FALSE : AtomicBooleanValue.TRUE;
			}
		}
	}
}
