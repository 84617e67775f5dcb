/*
 * Integer constants for XPath primitive types; AtomicTypeSequenceType and AtomicDurationValue
 * compare a value's XPathPrimTypeId, or a type serial taken from the corpus, against them.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>
	/// Serials of the XPath primitive types in a schema corpus, as returned by
	/// AtomicValue.XPathPrimTypeId; -1 stands for xdt:untypedAtomic.
	/// </summary>
	public sealed class XPathPrimitiveType
	{
		public const int UNTYPED_ATOMIC_TYPE_ID = -1;
		public const int STRING = 2;
		public const int BOOLEAN = 3;
		public const int DECIMAL = 4;
		public const int FLOAT = 5;
		public const int DOUBLE = 6;
		public const int DURATION = 7;
		public const int DATE_TIME = 8;
		public const int TIME = 9;
		public const int DATE = 10;
		public const int G_YEAR_MONTH = 11;
		public const int G_YEAR = 12;
		public const int G_MONTH_DAY = 13;
		public const int G_DAY = 14;
		public const int G_MONTH = 15;
		public const int HEX_BINARY = 16;
		public const int BASE64_BINARY = 17;
		public const int ANY_URI = 18;
		/// <summary>
		/// Alias with the same value as ANY_URI, so a test against either name gives the same
		/// answer.
		/// </summary>
		public const int ANY_URI_TYPE_ID = ANY_URI;
		public const int QNAME = 19;
		public const int NOTATION = 20;
		public const int INTEGER = 30;
		public const int YEAR_MONTH_DURATION = 47;
		public const int DAY_TIME_DURATION = 48;

		/// <summary>
		/// Private constructor: the class only carries constants and is never instantiated.
		/// </summary>
		private XPathPrimitiveType()
		{
		}
	}
}
