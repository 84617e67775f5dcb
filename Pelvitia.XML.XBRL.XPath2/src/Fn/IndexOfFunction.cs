/*
 * Registers fn:index-of with two or three arguments. Evaluation converts the search value, checks
 * the collation, then walks the sequence once, counting positions from 1 and keeping each position
 * whose item compares equal under the value-equality relation. Untyped atomic values on either
 * side are cast to xs:string first, so they compare as strings.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:index-of($seq as xs:anyAtomicType*, $search as xs:anyAtomicType[, $collation]) as
	/// xs:integer*: the positions (from 1) of the items equal to $search by "eq"; items that
	/// cannot be compared with it are not equal.
	/// </summary>
	internal class IndexOfFunction : CollationAwareFunction
	{
		internal IndexOfFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("index-of", baseNamespacePrefixMap, m_callSpec, 2, 3, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			// Without a third argument the function's default collation expression is used.
			return new IndexOfFunctionExpr(args[0].makeItemIteratorExpr(), args[1].makeItemIteratorExpr(),
				args.Length > 2 ? args[2].makeStringExpr() : m_defaultCollation);
		}

		private static string[] m_callSpec = {"xs:anyAtomicType*", "xs:anyAtomicType", "xs:string"};

		private class IndexOfFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise1;
			private readonly ItemIteratorExpr ise2;
			private readonly StringExpr se;

			internal IndexOfFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2, StringExpr se)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
				this.se = se;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// Only the first item of the search argument is read and is converted once, before
				// the loop.
				AtomicValue search = untypedToString((AtomicValue) ise2.eval(item, context).next());
				// The collation argument is evaluated and passed to checkCollation before any item
				// is compared.
				checkCollation(se.eval(item, context), context);
				System.Collections.ArrayList positions = new System.Collections.ArrayList();
				ItemIterator iter = ise1.eval(item, context);
				AtomicValue value;
				// The position advances for every item, matched or not: searching (10, 20, 10) for
				// 10 gives (1, 3).
				for (long pos = 1; (value = (AtomicValue) iter.next()) != null; pos++)
				{
					bool equal;
					try
					{
						// relate may return null, which counts as not equal.
						AtomicBooleanValue result = valueEqualsRelation.relate(untypedToString(value), search, context);
						equal = result != null && result.booleanValue();
					}
					catch (XPathException)
					{
						// A comparison that throws, such as a string against an integer, counts as
						// not equal instead of ending the call.
						equal = false;
					}
					if (equal)
						positions.Add(AtomicIntegerValue.valueOf(pos));
				}
				return new ListItemIterator(positions);
			}

			private static AtomicValue untypedToString(AtomicValue value)
			{
				// xs:untypedAtomic is cast to xs:string through the built-in schema corpus; all
				// other types are returned unchanged.
				if (value.XPathPrimTypeId == XPathPrimitiveType.UNTYPED_ATOMIC_TYPE_ID)
					return value.cast(VanillaSchema.STRING_TYPE, VanillaSchema.SchemaCorpus);
				return value;
			}
		}
	}
}
