/*
 * Implements compare(). Both operands are evaluated as item sequences and their first items are
 * compared as strings. The compareTo result is returned as an integer item.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class CompareFunction : CollationAwareFunction
	{
		private static string[] m_callSpec = new string[] { "xs:string?", "xs:string?", "xs:string" };

		internal CompareFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("compare", baseNamespacePrefixMap, m_callSpec, 2, 3, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new CompareFunctionExpr(args[0].makeItemIteratorExpr(),
										   args[1].makeItemIteratorExpr(),
										   args.Length>2 ? args[2].makeStringExpr() : m_defaultCollation); 
		}

		private class CompareFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ie1;
			private readonly ItemIteratorExpr ie2;
			private readonly StringExpr se3;
			
			internal CompareFunctionExpr(ItemIteratorExpr ie1, ItemIteratorExpr ie2, StringExpr se3)
			{
				this.ie1 = ie1;
				this.ie2 = ie2;
				this.se3 = se3;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator iter1 = ie1.eval(item, context);
				ItemIterator iter2 = ie2.eval(item, context);
				AtomicStringValue comparand1;
				AtomicStringValue comparand2;
				// If either operand is empty, the result is the empty sequence. Because of the
				// short-circuit, the second operand is not read when the first is empty.
				if( (comparand1=(AtomicStringValue)iter1.next())==null || (comparand2=(AtomicStringValue)iter2.next())==null )
				{
					return NullItemIterator.Instance;
				}
            
				// The collation is checked only after both operands are present, so an unsupported
				// collation goes unreported when an operand is empty.
				checkCollation(se3.eval(item, context), context);
				
				return AtomicIntegerValue.valueOf(comparand1.compareTo(comparand2)).toItemIterator();
			}
		}
	}
}
