/*
 * Evaluates an integer range expression, low to high, into a sequence of consecutive integers.
 * Each bound is evaluated and run through a checked iterator against the built-in integer type,
 * which the static constructor prepares once. An empty bound gives an empty result.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	internal sealed class RangeExpr:ConvertibleItemIteratorExpr
	{
		private readonly ItemIteratorExpr m_lowerBoundExpr;
		private readonly ItemIteratorExpr m_higherBoundExpr;
		/// <summary>
		/// Shared by all instances and set once in the static constructor, before any eval runs.
		/// </summary>
		private static AtomicTypeSequenceType sequenceType;
		
		internal RangeExpr(ConvertibleExpr lowerBoundExpr, ConvertibleExpr higherBoundExpr)
		{
			m_lowerBoundExpr = lowerBoundExpr.makeItemIteratorExpr();
			m_higherBoundExpr = higherBoundExpr.makeItemIteratorExpr();
		}

		public override ItemIterator eval(Item item, ExprContext context)
		{
			AtomicIntegerValue lowerBound;
			{
				ItemIterator intIter = new CheckedItemIterator(
					m_lowerBoundExpr.eval(item, context),
					sequenceType,
					context, false);
				lowerBound = (AtomicIntegerValue) intIter.next();
				if (lowerBound != null)
				{
					intIter.next(); // ensures the check
				}
			}
			if (lowerBound == null)
			{
				return NullItemIterator.Instance;
			}
			
			AtomicIntegerValue higherBound;
			{
				ItemIterator intIter = new CheckedItemIterator(
					m_higherBoundExpr.eval(item, context),
					sequenceType,
					context, false);
				higherBound = (AtomicIntegerValue) intIter.next();
				if (higherBound != null)
				{
					intIter.next(); // ensures the check
				}
			}
			if (higherBound == null)
			{
				return NullItemIterator.Instance;
			}
			
			// Both bounds are compared and stepped as decimal values.
			decimal low = lowerBound.toInteger();
			decimal high = higherBound.toInteger();
			
			ItemIterator result = NullItemIterator.Instance;
			// The range is inclusive: 3 to 5 yields 3, 4, 5, and a lower bound above the higher
			// one yields the empty sequence. The whole chain is built before anything is returned,
			// nesting one ConcatenatedItemIterator per value.
			for (; low.CompareTo(high) <= 0; low = decimal.Add(low, new decimal(1)))
			{
				result = new ConcatenatedItemIterator(
					result,
					AtomicIntegerValue.valueOf(low).toItemIterator());
			}
			return result;
		}

		static RangeExpr()
		{
			// The integer type is looked up in the first schema of the built-in corpus.
			SchemaCorpus vc = VanillaSchema.SchemaCorpus;
			int vanillaSchema = vc.getSchema(0);
			int tp =
				vc.getTypeOfSchema(vanillaSchema,
						   XPathPrimitiveType.INTEGER);
			sequenceType =
				new AtomicTypeSequenceType(vc, tp, true);
			sequenceType.Cardinality = SequenceType.CARDINALITY_ZERO_OR_MORE;
		}
	}
}
