/*
 * Matches items against a quantity sequence type. Nodes are handed to atomizeNode and its result
 * is returned as is. Non-node items are cast to AtomicValue and pass only when IsQuantity is true;
 * otherwise they raise a type-mismatch error.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator;
	
	internal class QuantitySequenceType:SequenceType
	{
		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
				return atomizeNode((Node) item, context);
			}
			else if (!((AtomicValue) item).IsQuantity())
			{
				throw new XPathExprException(XPathExprException.QUANTITY_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
			}
			return item.toItemIterator();
		}
	}
}
