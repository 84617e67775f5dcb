using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2
{
namespace Fn
{
	// fn:round-half-to-even [as per the 2004/3/5 version of the spec]
	// fn:round-half-to-even(numeric,xs:integer) [as per the 2004/3/5 version of the spec]
	internal class RoundHalfToEvenFunction : XPathFunction
	{
		/// <summary>
		/// The optional precision defaults to 0 digits after the decimal point.
		/// </summary>
		internal RoundHalfToEvenFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
		                                 SchemaCorpus corpus)
			: base("round-half-to-even", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new RoundHalfToEvenFunctionExpr(args[0].makeItemIteratorExpr(),
			                                       ((args.Length > 1) ? args[1].makeItemIteratorExpr() : null));
		}

		private static string[] m_callSpec = new string[] { "numeric?", "xs:integer" };

		private class RoundHalfToEvenFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise1;
			private readonly ItemIteratorExpr ise2;

			internal RoundHalfToEvenFunctionExpr(ItemIteratorExpr ise1,
			                                     ItemIteratorExpr ise2)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// Get number of digits.
				ItemIterator iter;
				AtomicIntegerValue digits;
				if (ise2 == null)
				{
					digits = AtomicIntegerValue.ZERO;
				}
				else
				{
					iter = ise2.eval(item, context);
					digits = (AtomicIntegerValue)iter.next();
				}
				// The precision must be a single integer that fits an int, because the cast and
				// toInt assume a value is present.
				int digits_int = digits.toInt();

				// Get numeric value arg.
				iter = ise1.eval(item, context);
				AtomicNumericValue numberArg = (AtomicNumericValue)iter.next();
				if (numberArg == null)
				{
					// return empty sequence
					return NullItemIterator.Instance;
				}

				// NaN, INF, or zero gets returned unscathed.
				if (numberArg.isInfinity() || numberArg.isNaN() || numberArg.isZero())
				{
					return numberArg.toItemIterator();
				}

				// Shift new decimal if positive dps.
				AtomicNumericValue n = numberArg;
				int i;
				// Scales by ten once for each digit of precision. For example, 1.2345 at 2 becomes
				// 123.45, rounds to 123, then becomes 1.23.
				if (digits_int > 0)
				{
					for (i = digits_int; i != 0; i--)
					{
						// eg 1.123456 -> 1234.56
						n = (AtomicNumericValue)n.multiply(AtomicIntegerValue.TEN);
					}
				}
				// Shift new decimal if negative dps.
				else
				{
					// A negative precision divides instead. For example, 1250 at -2 becomes 12.5,
					// rounds to 12, then becomes 1200.
					for (i = digits_int; i != 0; ++i)
					{
						// eg 1234.56 -> 1.23456	
						n = (AtomicNumericValue)n.divide(AtomicIntegerValue.TEN);
					}
				}

				bool isNeg = false;
				if (n.toDouble() < 0)
				{
					isNeg = true;
					n = n.negate();
				}

				// Values that are already integer typed skip rounding and are only scaled back.
				if (n.NumericType != AtomicNumericValue.NUMERIC_INTEGER)
				{
					AtomicIntegerValue intLow = AtomicIntegerValue.valueOf(n.toInteger());
					AtomicIntegerValue intHigh = AtomicIntegerValue.valueOf(n.toInteger() + 1);

					// measure difference between numeric argument and upper, lower boundaries
					AtomicNumericValue difLow = (AtomicNumericValue)n.subtract(intLow);
					AtomicNumericValue difHigh = (AtomicNumericValue)intHigh.subtract(n);

					double dif = difLow.toDouble() - difHigh.toDouble();

					// closer to intLow
					if (dif < 0)
					{
						n = intLow;
					}
					// closer to intHigh...
					else if (dif > 0)
					{
						n = intHigh;
					}
					// equidistant, but odd
					else if (((intLow.toInteger() % 2).CompareTo(0)) != 0)
					{
						n = intHigh;
					}
					// equidistant but even
					else
					{
						n = intLow;
					}
				}

				// Shift input decimal if positive dps.
				if (digits_int > 0)
				{
					for (i = digits_int; i != 0; i--)
					{
						// eg 1234 -> 1.234
						n = (AtomicNumericValue)n.divide(AtomicIntegerValue.TEN);
					}
				}
				// Shift input decimal if negative dps.
				else
				{
					for (i = digits_int; i != 0; ++i)
					{
						// eg 1.2345 -> 12345
						n = (AtomicNumericValue)n.multiply(AtomicIntegerValue.TEN);
					}
				}

				// Subtracting the negated result from a typed zero gives it the argument's numeric type.
				n = (AtomicNumericValue)((AtomicNumericValue)numberArg.subtract(numberArg)).subtract(n.negate());

				// The sign is restored after scaling back, because rounding worked on the
				// magnitude.
				if (isNeg)
				{
					n = n.negate();
				}

				return n.toItemIterator();
			}
		}
	}
}
}
