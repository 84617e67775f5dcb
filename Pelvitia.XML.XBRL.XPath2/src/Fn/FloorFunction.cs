/*
 * Implements floor. The first item of the argument is read as a numeric value and rounded down,
 * keeping its numeric kind. An absent item, a node, or a NumericType outside the four handled
 * cases yields the empty iterator.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class FloorFunction : XPathFunction
	{
		private static string[] m_callSpec = {
												 "numeric?"
											 };

		internal FloorFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("floor", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new FloorFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class FloorFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal FloorFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator ite = ise.eval(theItem, context);
				Item item = null;
				if ((item = ite.next()) != null && !item.IsNode())
				{
					AtomicNumericValue val = (AtomicNumericValue) item;
					SchemaCorpus s = val.SchemaCorpus;
					int sid = s.getSchema(0);
					// A decimal is rounded down as a decimal, so it keeps its digits; the double
					// serves the float and double types.
					double f = Math.Floor(val.toDouble());
					switch (val.NumericType)
					{
						// Case 1 returns the value as it is, with no rounding.
						case 1:
							return val.toItemIterator();
						// Example for the decimal case: decimal.Floor turns -2.5 into -3 and 7.9
						// into 7.
						case 2:
							return
								new AtomicDecimalValue(s,
                                s.getTypeOfSchema(sid, XPathPrimitiveType.DECIMAL),
								decimal.Floor(val.toDecimal())).toItemIterator();
						// The double and float cases both use f, so floor(-0.5) gives -1 in either
						// type. The float case narrows that double result back to a float.
						case 4:
							return
								new AtomicDoubleValue(s,
								s.getTypeOfSchema(sid, XPathPrimitiveType.DOUBLE),
								(double) f).toItemIterator();
						case 3:
							return
								new AtomicFloatValue(s,
								s.getTypeOfSchema(sid, XPathPrimitiveType.FLOAT),
								(float) f).toItemIterator();
					}
				}
				return NullItemIterator.Instance;
			}
		}
	}
}
