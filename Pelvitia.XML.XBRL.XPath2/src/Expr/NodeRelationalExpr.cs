using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// A node comparison. Each operand must be one node or empty; an empty operand gives the
	/// empty sequence, and an item that is not a node, or more than one, is a type error.
	/// </summary>
	internal sealed class NodeRelationalExpr : ConvertibleItemIteratorExpr
	{
		private readonly NodeRelation rel;
		private readonly ItemIteratorExpr expr1;
		private readonly ItemIteratorExpr expr2;

		internal NodeRelationalExpr(NodeRelation rel, ItemIteratorExpr expr1, ItemIteratorExpr expr2)
		{
			this.rel = rel;
			this.expr1 = expr1;
			this.expr2 = expr2;
		}

		public override ItemIterator eval(Item item, ExprContext context)
		{
			Node n1 = operand(expr1.eval(item, context), context);
			if (n1 == null)
				return NullItemIterator.Instance;
			Node n2 = operand(expr2.eval(item, context), context);
			if (n2 == null)
				return NullItemIterator.Instance;
			return AtomicBooleanValue.valueOf(rel.relate(n1, n2)).toItemIterator();
		}

		private static Node operand(ItemIterator iter, ExprContext context)
		{
			SequenceType type = new NodeSequenceType();
			type.Cardinality = SequenceType.CARDINALITY_ZERO_OR_ONE;
			ItemIterator checkedIter = new CheckedItemIterator(iter, type, context, true);
			try
			{
				Node node = (Node) checkedIter.next();
				if (node != null)
					checkedIter.next(); // ensures the check
				return node;
			}
			catch (XPathExprException e)
			{
				if (!XPathErrors.QNAME_XPTY0004.Equals(e.QNameValue))
					throw;
				e.report(context);
				return null;
			}
		}
	}
}
