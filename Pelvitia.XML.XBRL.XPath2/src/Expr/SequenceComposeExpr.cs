/*
 * Chains two path steps: each item produced by the first expression becomes the context item for
 * the second. All the results are concatenated lazily by SequenceComposeNodeIterator.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	internal class SequenceComposeExpr:ConvertibleItemIteratorExpr
	{
		/// <summary>
		/// The optimization flags are taken from the second step.
		/// </summary>
		internal override int OptimizeFlags
		{
			get
			{
				return expr2.OptimizeFlags;
			}
		}

		private readonly ConvertibleItemIteratorExpr expr1;
		private readonly ConvertibleItemIteratorExpr expr2;

		private void InitBlock()
		{
		}
		
		internal SequenceComposeExpr(ConvertibleItemIteratorExpr expr1, ConvertibleItemIteratorExpr expr2):base()
		{
			InitBlock();
			this.expr1 = expr1;
			this.expr2 = expr2;
		}

		public override Pelvitia.XML.XBRL.XPath2.DM.ItemIterator eval(Item node, ExprContext context)
		{
			return new SequenceComposeNodeIterator(expr1.eval(node, context), expr2, context);
		}
	}
}
