namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface Item
    {
        /// <summary>
		/// Return true if this item is a node.
		/// </summary>
		bool IsNode();
        /// <summary>
        /// The string form of the item, which for a node is its text content.
        /// </summary>
        string StringValue { get; }
        SafeItemIterator toItemIterator();
    }
}
