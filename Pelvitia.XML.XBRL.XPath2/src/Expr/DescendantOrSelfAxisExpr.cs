/*
 * Implements descendant-or-self:: and, when composed with a following step, rewrites the pair into
 * a cheaper equivalent expression where it can.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This represents descendant or self axis exprssion "descendant-or-self::".</summary>
	/// <seealso cref="SelfAxisExpr">
	/// 
	/// </seealso>
	/// <seealso cref="DescendantAxisExpr">
	/// </seealso>
	internal class DescendantOrSelfAxisExpr : AxisExpr
	{
		internal override int OptimizeFlags
		{
			get
			{
				return 1;
			}
			
		}
		public override ItemIterator eval(Item item, ExprContext context)
		{
			if (!item.IsNode())
			{
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new string[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			return new DescendantsOrSelfNodeIterator((Node) item);
		}
		
		/// <summary>
		/// Tries these in order: a child-node pattern becomes descendant::pattern; an expression
		/// whose exact runtime type is ChildAxisExpr (subclasses do not match) becomes
		/// descendant::; one with flag bit 1 set is wrapped in SubtreeExpr; anything else falls
		/// back to the base composition.
		/// </summary>
		internal override ConvertibleItemIteratorExpr compose(ConvertibleExpr expr)
		{
			ConvertibleItemIteratorExpr expr1 = (expr is ConvertibleItemIteratorExpr) ? (ConvertibleItemIteratorExpr) expr : expr.makeItemIteratorExpr();
			Pattern pat = expr1.getChildrenNodePattern();
			if (pat != null)
			{
				return new NodeTestExpr(new DescendantAxisExpr(), pat);
			}
			else if (expr1.GetType() == typeof (ChildAxisExpr))
			{
				return new DescendantAxisExpr();
			}
			else if ((expr1.OptimizeFlags & 1) != 0)
			{
				return new SubtreeExpr(expr1);
			}
			else
			{
				return base.compose(expr1);
			}
		}
	}
}
