/*
 * Builds the expression for op:difference. Both operands are turned into item-iterator expressions
 * once, at build time. Each evaluation then runs both against the same context item and hands the
 * two results to DifferenceNodeIterator.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This defines the difference function "op:difference".</summary>
	internal sealed class DifferenceFunction
	{
		internal ConvertibleExpr makeCallExpr(ConvertibleExpr e1, ConvertibleExpr e2)
		{
			return new DifferenceFunctionItemSequenceExpr(this, e1.makeItemIteratorExpr(), e2.makeItemIteratorExpr());
		}

        class DifferenceFunctionItemSequenceExpr : ConvertibleItemIteratorExpr
        {
            private DifferenceFunction enclosingInstance;
            private readonly ItemIteratorExpr nse1;
            private readonly ItemIteratorExpr nse2;
            private void InitBlock(DifferenceFunction enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            public DifferenceFunction Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }
            }
            internal DifferenceFunctionItemSequenceExpr(DifferenceFunction enclosingInstance, ItemIteratorExpr nse1, ItemIteratorExpr nse2)
            {
                InitBlock(enclosingInstance);
                this.nse1 = nse1;
                this.nse2 = nse2;
            }
            /// <summary>
            /// C# evaluates arguments left to right, so nse1 is evaluated before nse2. Both are
            /// evaluated, and the difference iterator's constructor reads the first node of each,
            /// before eval returns.
            /// </summary>
            public override ItemIterator eval(Item node, ExprContext context)
            {
                return new DifferenceNodeIterator(nse1.eval(node, context), nse2.eval(node, context), context);
            }
        }
    }
}
