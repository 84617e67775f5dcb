/*
 * Evaluates a path step "foo/bar" by running the left expression once against the context item and
 * the right expression once for each item it yields, then combining the resulting iterators. All
 * right-hand evaluations happen eagerly inside eval, before any result item is read. Only the
 * combining strategy depends on how many left-hand items there were: none, one, two, or more.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    using System;
    using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This represents compose expression "foo/bar" in XPath.</summary>
	internal class ComposeExpr : ConvertibleItemIteratorExpr
	{
        private readonly ConvertibleItemIteratorExpr expr1;
        private readonly ConvertibleItemIteratorExpr expr2;

		/// <summary>
		/// The two sub-expressions' flag bits are ANDed, so a bit survives only when both sides set
		/// it.
		/// </summary>
		internal override int OptimizeFlags
		{
			get
			{
				return expr1.OptimizeFlags & expr2.OptimizeFlags;
			}
			
		}

        internal ComposeExpr(ConvertibleItemIteratorExpr expr1, ConvertibleItemIteratorExpr expr2)
		{
			this.expr1 = expr1;
			this.expr2 = expr2;
		}
		public override ItemIterator eval(Item node, ExprContext context)
		{
            ItemIterator iter1 = expr1.eval(node, context);
            // Starts with 10 slots and doubles when full; for example, the eleventh left item
            // finds all 10 used and moves them into a 20-slot copy.
            ItemIterator[] iters = new ItemIterator[10];
            int iterCount = 0;
            while (true)
            {
                Item n2 = iter1.next();
                if (n2 == null)
                    break;
                if (iterCount == iters.Length)
                {
                    ItemIterator[] newIters = iters;
                    iters = new ItemIterator[newIters.Length * 2];
                    Array.Copy(newIters, 0, iters, 0, newIters.Length);
                }
                iters[iterCount++] = expr2.eval(n2, context);
            }
            switch (iterCount)
            {
                case 0:
                    return NullItemIterator.Instance;
                case 1:
                    return iters[0];
                case 2:
                    return new UnionNodeIterator(iters[0], iters[1], context);
                default:
                    return new MergeNodeIterator(iters, iterCount, context);
            }
        }
	}
}
