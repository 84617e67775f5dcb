/*
 * Checks an item against a processing-instruction sequence type. A matching node passes through as
 * a one-item sequence; anything else throws a type-mismatch error.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator;
	
	internal sealed class ProcessingInstructionSequenceType:SequenceType
	{
		private readonly string m_piTarget;

		internal ProcessingInstructionSequenceType(string piTarget) : base()
		{
			m_piTarget = piTarget;
		}

		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
				Node n = (Node)item;
				if (n.Type == Node_Fields.PROCESSING_INSTRUCTION)
				{
					// A null target accepts any processing instruction; otherwise the node's local
					// name must equal the target exactly.
					if (m_piTarget == null || m_piTarget.Equals(n.Name.LocalPart))
					{
						return item.toItemIterator();
					}
				}
			}
			throw new XPathExprException(XPathExprException.PI_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
		}
	}
}
