/*
 * Presents a node's string value as an atomic string. The base receives the value at construction,
 * Value rereads it from the node on each access, and the untyped variant passes type -1.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	internal abstract class AtomicStringValueOfNode : AtomicStringValue
	{
		private readonly DM.Node m_node;

		protected internal AtomicStringValueOfNode(
			DM.Node node,
			int stringType
		) : base(stringType, node.StringValue)
		{
			m_node = node;
		}

		override public object Value
		{
			get
			{
				return m_node.StringValue;
			}
		}
	}

	internal sealed class AtomicUntypedStringValueOfNode :
		AtomicStringValueOfNode
	{
		public AtomicUntypedStringValueOfNode(Node node) : base(node, -1)
		{
		}
	}
}
