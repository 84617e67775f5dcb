/*
 * Provides one shared iterator over an empty sequence: next always returns null, and the private
 * constructor leaves Instance as the only object.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public sealed class NullItemIterator : SafeItemIterator, ItemIterator
    {
        public static NullItemIterator Instance
        {
            get
            {
                return THE_ONLY_INSTANCE;
            }
        }
        private static readonly NullItemIterator THE_ONLY_INSTANCE = new NullItemIterator();

        private NullItemIterator()
        {
        }

        public Item next()
        {
            return null;
        }
    }
}
