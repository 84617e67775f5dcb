/*
 * Holds the English texts for the reasons a value does not fit its XML Schema type, keyed by name.
 * Res_ja holds the Japanese texts under the same keys. Each class exposes its two-column table of
 * key and text through the Contents override of ResourceBundle.
 */
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.datamodel.impl.common.mes
{
	/// <summary>
	/// Reasons given by XMLSchemaValidator when a value does not fit its type (message 0x1100).
	/// </summary>
	public class Res : ResourceBundle
	{
		/// <summary>
		/// Each row pairs a key with its text, and Res_ja uses the same seven keys.
		/// </summary>
		internal static string[,] contents = new string[,]{
			{"The_value_is_not",  "The value is not a decimal."},
			{"The_value_is_not1", "The value is not a system identifier."},
			{"The_value_is_not2", "The value is not an NCName."},
			{"The_value_is_not3", "The value is not an ID."},
			{"The_value_is_not4", "The value is not a QName."},
			{"The_value_is_not5", "The value is not an anyURI."},
			{"The_value_is_not6", "The value is not a language."},
		};

		/// <summary>
		/// Returns the shared static array itself, not a copy, so any change made to it is seen by
		/// every later lookup.
		/// </summary>
		protected internal override string[,] Contents { get { return contents; } }
	}

	/// <summary>
	/// Japanese version of Res.
	/// </summary>
	public class Res_ja : ResourceBundle
	{
		internal static string[,] contents = new string[,]{
			{"The_value_is_not",  "値が decimal ではありません．"},
			{"The_value_is_not1", "値がシステム識別子ではありません．"},
			{"The_value_is_not2", "値が NCName ではありません．"},
			{"The_value_is_not3", "値が ID ではありません．"},
			{"The_value_is_not4", "値が QName ではありません．"},
			{"The_value_is_not5", "値が anyURI ではありません．"},
			{"The_value_is_not6", "値が language ではありません．"},
		};

		protected internal override string[,] Contents { get { return contents; } }
	}
}
