/*
 * Matches one item against node(): a node is passed on unchanged as a one-item sequence.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Item type node(): any node.
	/// </summary>
	internal sealed class NodeSequenceType : SequenceType
	{
		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
				return item.toItemIterator();
			}
			// The mismatch is thrown, not reported to the context, so it reaches whoever reads
			// through the type.
			throw new XPathExprException(XPathExprException.NODE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
		}
	}
}
