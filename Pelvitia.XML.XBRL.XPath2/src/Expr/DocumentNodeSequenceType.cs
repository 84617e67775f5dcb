/*
 * Checks an item against a document-node sequence type, and any other item throws a mismatch. When
 * a sub-type is given, the document must have exactly one child of node type code 0, and that
 * child is checked against the sub-type.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This represents a document node sequence type, optionally constrained by the type of its single element child.</summary>
	internal sealed class DocumentNodeSequenceType : SequenceType
	{
        private readonly SequenceType m_subSequenceType;

		internal DocumentNodeSequenceType(SequenceType subSequenceType)
		{
			this.m_subSequenceType = subSequenceType;
		}

		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
			    Node node = (Node) item;
				// Only node type code 3 passes here; other nodes fall through to the mismatch
				// throw at the end.
				if (node.Type == 3)
				{
				    if(m_subSequenceType != null)
				    {
				        ItemIterator children = node.Children;
				        Node child;
				        short elementCount = 0;
				        while((child = (Node) children.next()) != null)
				        {
				            if(child.Type == 0)
				            {
				                // A second such child throws at once. Having none returns null
				                // rather than throwing, so callers see two different failure
				                // forms.
				                if(++elementCount > 1)
				                    throw new XPathExprException(XPathExprException.DOCUMENT_NODE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
				                m_subSequenceType.matches(child, context);
				            }
				        }
				        if(elementCount != 1)
				            return null;
				        return item.toItemIterator();
				    }
				    return item.toItemIterator();
				}
			}
			throw new XPathExprException(XPathExprException.DOCUMENT_NODE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
		}
	}
}
