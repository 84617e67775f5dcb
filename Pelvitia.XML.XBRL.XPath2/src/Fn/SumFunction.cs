/*
 * Evaluates sum by adding the quantities of the first argument from left to right. When there is
 * nothing to add, it falls back to integer zero or to the optional second argument. makeCallExpr
 * passes both arguments as item-iterator expressions, with null marking the one-argument form, and
 * eval reads the first sequence once.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	using XMLChar = System.Char;

	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'sum' function.
	/// </summary>
	internal class SumFunction : XPathFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal SumFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
												SchemaCorpus corpus)
				: base("sum", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus) { }

		/// <summary>
		/// The method override to return the 'sum' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item item)
		{
			return new SumFunctionExpr(args[0].makeItemIteratorExpr(),
									   args.Length > 1 ? args[1].makeItemIteratorExpr() : null);
		}

		private static string[] m_callSpec = {"quantity*", "xs:anyAtomicType?"};

		private class SumFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise1, ise2;

			/// <summary>
			/// Constructor.
			/// </summary>
			internal SumFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2)
			{
				this.ise1 = ise1; this.ise2 = ise2;
			}

			/// <summary>
			/// Evaluate the numeric sum of a number of quantities.
			/// </summary>
			public override ItemIterator eval(Item item, ExprContext context)
			{
				// The fallback is evaluated before the sequence is read, even when the sum turns
				// out to be non-empty.
				ItemIterator resultIfEmpty
						= ise2 != null ? ise2.eval(item, context) : AtomicIntegerValue.ZERO.toItemIterator();

				AtomicQuantity ai, result;
				ItemIterator iter1 = ise1.eval(item, context);

				result = null;
				// The loop ends when next returns null, which marks the end of the sequence.
				while((ai = (AtomicQuantity) iter1.next()) != null)
				{
					// The first item becomes the running total as it is, so a one-item sequence
					// returns that item unchanged.
					if (result == null) result = ai;
					else
					{
						try
						{
							// Items are added in sequence order; for example, 1, 2.5, 4 gives 3.5
							// and then 7.5, and add decides the result type.
							result = (AtomicQuantity) result.add(ai);
						}
						catch(XPathException)
						{
							// When add throws an XPathException, the error is reported with the
							// item that could not be added.
							XPathFuncException xfe
									= new XPathFuncException(XPathExprException.INVALID_ARGUMENT_TYPE,
															new string[] {"sum",
																	   NamespaceConstants.XPATH_BUILTIN_FUNCTIONS_URI},
															ai.toItemIterator(), null);
							xfe.report(context);
							// Clearing the total makes a failed sum return the fallback value once
							// the error has been reported.
							result = null; break;
						}
					}
				}
				if (result == null) return resultIfEmpty;
				else return result.toItemIterator();
			}
		}
	}
}
