using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class ErrorFunction : XPathFunction
	{
		private static readonly string[] m_callSpec = {
														  "xs:QName", 
														  "xs:string", 
														  "item()*"
													  };

		/// <summary>
		/// These are set per call in makeCallExpr and read later by ErrorFunctionExpr, so each
		/// compiled call shares this instance's latest arguments.
		/// </summary>
		private ConvertibleExpr m_qnameExpr;
		private ConvertibleStringExpr m_descExpr;
		private ConvertibleItemIteratorExpr m_items;

		internal ErrorFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("error", baseNamespacePrefixMap, m_callSpec, 0, 3, corpus)
		{
			m_qnameExpr = null;
			m_descExpr = null;
			m_items = null;
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			int len = args.Length;
			if (len > 0)
			{
				m_qnameExpr = args[0];
				if (len > 1)
				{
					m_descExpr = args[1].makeStringExpr();
					if (len > 2)
					{
						m_items = args[2].makeItemIteratorExpr();
					}
				}
			}
			return new ErrorFunctionExpr(this);
		}

		private class ErrorFunctionExpr : ConvertibleItemIteratorExpr
		{
			public ErrorFunctionExpr(ErrorFunction enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			private void InitBlock(ErrorFunction enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			private ErrorFunction enclosingInstance;

			public ErrorFunction Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			/// <summary>
			/// Only the first item of the QName argument is used. When no handler is set, the error
			/// is dropped and the call yields null instead of an empty iterator.
			/// </summary>
			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicQNameValue qnameValue = null;
				if (Enclosing_Instance.m_qnameExpr != null)
				{
					ItemIterator ite =
						Enclosing_Instance.m_qnameExpr.makeItemIteratorExpr().
						eval(item, context);
					qnameValue = (AtomicQNameValue) ite.next();
				}

				// The description and the extra items are evaluated before reporting, so they are
				// reported together with the QName.
				string descValue = (Enclosing_Instance.m_descExpr != null) ?
					Enclosing_Instance.m_descExpr.eval(item, context).StringValue :
					null;

				ItemIterator itemIterator =
					(Enclosing_Instance.m_items != null) ?
					Enclosing_Instance.m_items.eval(item, context) :
					NullItemIterator.Instance;

				ExprErrorHandler errorHandler = context.ErrorHandler;
				if (errorHandler != null)
				{
					errorHandler.error(new XPathFuncException(
						qnameValue, descValue, itemIterator));
				}
				return null;
			}
		}
	}
}
