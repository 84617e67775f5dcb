using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal interface Pattern
    {
        /// <summary>
        /// Node kinds a node-type test takes; NODE matches a node of any kind.
        /// </summary>
        const byte ELEMENT = Node_Fields.ELEMENT;
        const byte TEXT = Node_Fields.TEXT;
        const byte ATTRIBUTE = Node_Fields.ATTRIBUTE;
        const byte PROCESSING_INSTRUCTION = Node_Fields.PROCESSING_INSTRUCTION;
        const byte COMMENT = Node_Fields.COMMENT;
        const byte NODE = Node_Fields.ALLTYPES;

        /// <summary>
        /// Evaluates whether the item matches this pattern.
        /// </summary>
        AtomicBooleanValue matches(Item item, ExprContext context);
    }
}
