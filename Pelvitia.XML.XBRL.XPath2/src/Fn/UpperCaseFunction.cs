using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'upper-case' function.
	/// </summary>
	internal class UpperCaseFunction : XPathFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal UpperCaseFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
												SchemaCorpus corpus)
				: base("upper-case", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) { }

		/// <summary>
		/// The method override to return the 'upper-case' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item item)
		{
			return new UpperCaseFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = {"xs:string?"};

		private class UpperCaseFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			/// <summary>
			/// Constructor.
			/// </summary>
			internal UpperCaseFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			/// <summary>
			/// Return the upper-case string of the string expression.
			/// </summary>
			public override ItemIterator eval(Item item, ExprContext context)
			{
				ItemIterator theIter = ise.eval(item, context);

				// Only the first item is read. The cast relies on the xs:string? signature.
				AtomicStringValue asv = (AtomicStringValue) theIter.next();
				// An empty input gives the empty string, not the empty sequence.
				if (asv != null)
					return AtomicStringValue.stringValueOf(asv.StringValue.ToUpper()).toItemIterator();
				else return AtomicStringValue.getEmpty(2).toItemIterator();
			}
		}
	}
}
