/*
 * Implements fn:round. eval reads the first item of the argument and passes it to the static
 * round, which rounds its magnitude to the nearer whole number and then restores the sign and the
 * argument's numeric type.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2
{
namespace Fn
{
	// fn:round [as per the 2004/3/5 version of the spec]
	internal class RoundFunction : XPathFunction
	{
		internal RoundFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
		                       SchemaCorpus corpus)
			: base("round", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new RoundFunctionExpr(args[0].makeItemIteratorExpr());
		}

		/// <summary>
		/// Ties go toward positive infinity. For 2.5, difLow and difHigh are both 0.5, dif is 0,
		/// and intHigh 3 is chosen. For -2.5 the magnitude 2.5 gives the same tie, but isNeg picks
		/// intLow 2, so the result is -2.
		/// </summary>
		internal static AtomicNumericValue round(AtomicNumericValue numericValue)
		{
			// NaN, INF, or zero gets returned unscathed
			if (numericValue.isInfinity() || numericValue.isNaN() || numericValue.isZero())
			{
				return numericValue;
			}

			AtomicNumericValue avn = numericValue;

			bool isNeg = false;
			if (avn.toDouble() < 0)
			{
				isNeg = true;
				avn = avn.negate();
			}

			// Integer arguments are already whole, so they skip the bracketing step.
			if (avn.NumericType != AtomicNumericValue.NUMERIC_INTEGER)
			{
				AtomicIntegerValue intLow = AtomicIntegerValue.valueOf(avn.toInteger());
				AtomicIntegerValue intHigh = AtomicIntegerValue.valueOf(avn.toInteger() + 1);
		
				// measure difference between numeric argument and upper, lower boundaries
				AtomicNumericValue difLow = (AtomicNumericValue)avn.subtract(intLow);
				AtomicNumericValue difHigh = (AtomicNumericValue)intHigh.subtract(avn);
				double dif = difLow.toDouble() - difHigh.toDouble();

				if (dif < 0)
				{
					avn = intLow;
				}
				else if (dif > 0)
				{
					avn = intHigh;
				}
				else
				{
					avn = (isNeg) ? intLow : intHigh;
				}
			}

			if (isNeg)
			{
				avn = avn.negate();
			}

			// return result coerced to type of the numericValue argument
			switch (numericValue.NumericType)
			{
				case AtomicNumericValue.NUMERIC_INTEGER:
					return AtomicIntegerValue.valueOf(avn.toInteger());

				case AtomicNumericValue.NUMERIC_DECIMAL:
					return AtomicDecimalValue.valueOf(avn.toDecimal());

				case AtomicNumericValue.NUMERIC_FLOAT:
					// A negative argument that rounds to zero is returned as negative zero. For
					// -0.4, avn is 0 and 0 - (-0.4) is 0.4, which is greater than 0.
					if (avn.isZero() && ((AtomicFloatValue)avn.subtract(numericValue)).toFloat() > 0)
					{
						return AtomicFloatValue.NEGATIVE_ZERO;
					}
					return AtomicFloatValue.valueOf(avn.toFloat());

				case AtomicNumericValue.NUMERIC_DOUBLE:
					if (avn.isZero() && ((AtomicDoubleValue)avn.subtract(numericValue)).toDouble() > 0)
					{
						return AtomicDoubleValue.NEGATIVE_ZERO;
					}
					return AtomicDoubleValue.valueOf(avn.toDouble());
			}
			// Reached only for a numeric type that none of the four cases match.
			return avn;
		}

		private static string[] m_callSpec = new string[] { "numeric?" };

		private class RoundFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal RoundFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// get numeric value arg
				ItemIterator iter = ise.eval(item, context);
				AtomicNumericValue numericArg = (AtomicNumericValue)iter.next();
				// Only the first item is read; an empty argument returns the empty sequence.
				if (numericArg == null)
				{
					// return empty sequence
					return NullItemIterator.Instance;
				}

				return round(numericArg).toItemIterator();
			}
		}
	}
}
}
