/*
 * Checks one item against comment(): a comment node comes back unchanged as a one-item sequence,
 * and anything else raises a mismatch.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Item type comment().
	/// </summary>
	internal sealed class CommentSequenceType : SequenceType
	{
		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode() && ((Node) item).Type == Node_Fields.COMMENT)
			{
				return item.toItemIterator();
			}
			throw new XPathExprException(XPathExprException.COMMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
		}
	}
}
