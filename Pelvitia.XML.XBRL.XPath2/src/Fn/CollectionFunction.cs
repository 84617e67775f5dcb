/*
 * Implements collection() so that every evaluation reports an error and returns the empty
 * sequence. A non-null string argument gives an invalid-argument error naming that string. No
 * argument, or an argument that evaluates to the empty sequence, gives a no-default-collection
 * error.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class CollectionFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] { "xs:string?" };

		internal CollectionFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("collection", baseNamespacePrefixMap, m_callSpec, 0, 1, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{		
			// A zero-argument call passes a null expression, which eval treats the same as an
			// argument that evaluates to empty.
			return new CollectionFunctionExpr(args.Length>0 ? args[0].makeStringExpr() : null);
		}

		private class CollectionFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly StringExpr se;
			
			internal CollectionFunctionExpr(StringExpr se)
			{
				this.se = se;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				XPathFuncException xpException;
				if( se!=null )
				{
					AtomicStringValue sval = se.eval(item, context);
					if( sval != null )
					{
						xpException = new XPathFuncException(XPathExprException.COLLECTION_FUNCTION_INVALID_ARGUMENT, new string[] {sval.StringValue}, sval.toItemIterator(), null);
						xpException.report(context);            
						// Returning here keeps the no-default-collection error from also being
						// reported for the same call.
						return NullItemIterator.Instance;
					}
				}
				
				xpException = new XPathFuncException(XPathExprException.COLLECTION_FUNCTION_NO_DEFAULT_COLLECTION, null, NullItemIterator.Instance, null);
				xpException.report(context);            
				return NullItemIterator.Instance;
			}
		}
	}
}
