using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	using XMLChar = System.Char;

	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'unordered' function.
	/// </summary>
	internal class UnorderedFunction : XPathFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal UnorderedFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
												SchemaCorpus corpus)
				: base("unordered", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) { }

		/// <summary>
		/// The method override to return the 'unordered' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item exprItem)
		{
			return new UnorderedFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = {"item()*"};

		private class UnorderedFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			/// <summary>
			/// Constructor.
			/// </summary>
			internal UnorderedFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			/// <summary>
			/// Evaluate the operand expression.
			/// </summary>
			public override ItemIterator eval(Item item, ExprContext context)
			{
				// The operand's order is kept as it is. Keeping it is one of the orders unordered
				// allows, so no reordering work is done.
				return ise.eval(item, context);
			}
		}
	}
}
