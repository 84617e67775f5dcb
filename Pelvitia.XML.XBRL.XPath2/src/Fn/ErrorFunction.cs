/*
 * Compiles the error call into an expression that, when evaluated, gathers an optional QName,
 * description and item sequence and passes them as one XPathFuncException to the context's error
 * handler. makeCallExpr fills the three function-level fields from however many arguments were
 * given, zero to three, and then creates the nested expression, whose InitBlock copies them. The
 * fields must be reset at the start of each makeCallExpr, or a shorter call would inherit
 * arguments from an earlier, longer one.
 */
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
		/// These are set per call in makeCallExpr and copied into the ErrorFunctionExpr created
		/// for that call, so each compiled call keeps its own arguments.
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
			m_qnameExpr = null;
			m_descExpr = null;
			m_items = null;
			// The nested checks keep the arguments positional: a description is taken only when a
			// QName is also present, and items only when both are.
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
			// The constructor copies the fields at once, so they must be fully set before this
			// line.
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
				m_qnameExpr = enclosingInstance.m_qnameExpr;
				m_descExpr = enclosingInstance.m_descExpr;
				m_items = enclosingInstance.m_items;
			}

			private ErrorFunction enclosingInstance;
			private ConvertibleExpr m_qnameExpr;
			private ConvertibleStringExpr m_descExpr;
			private ConvertibleItemIteratorExpr m_items;

			public ErrorFunction Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			/// <summary>
			/// Only the first item of the QName argument is used. When no handler is set, the error
			/// is dropped and the call yields an empty iterator.
			/// </summary>
			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicQNameValue qnameValue = null;
				if (m_qnameExpr != null)
				{
					ItemIterator ite =
						m_qnameExpr.makeItemIteratorExpr().
						eval(item, context);
					qnameValue = (AtomicQNameValue) ite.next();
				}

				// Each argument left out of the call reaches the exception as null, or, for the
				// items, as the empty iterator.
				string descValue = (m_descExpr != null) ?
					m_descExpr.eval(item, context).StringValue :
					null;

				ItemIterator itemIterator =
					(m_items != null) ?
					m_items.eval(item, context) :
					NullItemIterator.Instance;

				ExprErrorHandler errorHandler = context.ErrorHandler;
				if (errorHandler != null)
				{
					errorHandler.error(new XPathFuncException(
						qnameValue, descValue, itemIterator));
				}
				return NullItemIterator.Instance;
			}
		}
	}
}
