/*
 * Implements data(). Each item of the argument sequence is atomized: a node through its typed
 * value, an atomic value as itself. The pieces are chained in input order into one concatenated
 * iterator.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class DataFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] { "item()*" };

		internal DataFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("data", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{		
			return new DataFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class DataFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;
			
			internal DataFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator localIter = ise.eval(item, context);
				ItemIterator resultIter = NullItemIterator.Instance;
				// The item parameter is reused as the loop variable, so after this line it no
				// longer holds the context item.
				while( (item=localIter.next()) != null )
				{
					ItemIterator atIter;
					if( item.IsNode() )
					{
						// The clone is taken before av.next() is called. The emptiness probe
						// therefore consumes from av while atIter still starts at the first typed
						// value.
						CloneableItemIterator av = CloneableItemIterator.ensureCloneable(XPathDataModelHelper.typedValueOf((Node) item, context));
						atIter = av.makeClone();
						if( av.next() == null )
						{
							XPathFuncException xpException = new XPathFuncException(XPathExprException.NODE_WITH_NO_TYPED_VALUE, null, item.toItemIterator(), null);
							xpException.report(context);
							// A node with an empty typed value is reported and contributes
							// nothing, and processing continues with the next item.
							continue;
						}
					}
					else
					{
						atIter = ((AtomicValue) item).toItemIterator();
					}
				
					resultIter = new ConcatenatedItemIterator(resultIter, atIter);
				}
				
				return resultIter;
			}
		}
	}
}
