/*
 * Declares how a simple type moves between its lexical string form and typed values. The to*
 * methods parse a string into a typed value, and the toCanonicalRepresentation overloads turn a
 * value back into a string. Each kind of value comes in a single form and a list form: list
 * parsers take one string and return an array, and list formatters take an array and return one
 * string. Qualified names differ in both directions because they take a NamespacePrefixMap and
 * return XSQName objects rather than strings.
 */
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	public interface SimpleTypeValidator
	{
		/// <summary>
		/// Unlike the other single-value overloads, the QName form returns an XSQName and needs a
		/// prefix map beside the input string.
		/// </summary>
		XSQName toCanonicalRepresentation(string str, NamespacePrefixMap nspm);
		string toCanonicalRepresentation(bool b);
		string toCanonicalRepresentation(float f);
		string toCanonicalRepresentation(double d);
		string toCanonicalRepresentation(decimal d);
		string toCanonicalRepresentation(long l);
		string toCanonicalRepresentation(int i);
		string toCanonicalRepresentation(XSDateTime t);
		string toCanonicalRepresentation(XSDuration d);
		/// <summary>
		/// Binary values travel as sbyte arrays here and in toBinary, toBinaryList and the
		/// sbyte[][] overload.
		/// </summary>
		string toCanonicalRepresentation(sbyte[] b);
		/// <summary>
		/// Shares its signature with the QName toCanonicalRepresentation overload above: string
		/// plus prefix map in, XSQName out.
		/// </summary>
		XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm);
		string toString(string str);
		bool toBoolean(string str);
		float toFloat(string str);
		double toDouble(string str);
		decimal toDecimal(string str);
		long toLong(string str);
		int toInt(string str);
		XSDateTime toDateTime(string str);
		XSDuration toTimeDuration(string str);
		sbyte[] toBinary(string str);
		/// <summary>
		/// The list formatters start here; apart from the QName one, each joins a whole array into
		/// a single string.
		/// </summary>
		XSQName[] toCanonicalRepresentation(string[] str, NamespacePrefixMap nspm);
		string toCanonicalRepresentation(bool[] b);
		string toCanonicalRepresentation(float[] f);
		string toCanonicalRepresentation(double[] d);
		string toCanonicalRepresentation(decimal[] d);
		string toCanonicalRepresentation(long[] l);
		string toCanonicalRepresentation(int[] i);
		string toCanonicalRepresentation(XSDateTime[] t);
		string toCanonicalRepresentation(XSDuration[] d);
		string toCanonicalRepresentation(sbyte[][] b);
		/// <summary>
		/// The list parsers start here; each takes one string holding the whole list and returns an
		/// array of items.
		/// </summary>
		string[] toStringList(string str);
		bool[] toBooleanList(string str);
		float[] toFloatList(string str);
		double[] toDoubleList(string str);
		decimal[] toDecimalList(string str);
		long[] toLongList(string str);
		int[] toIntList(string str);
		XSDateTime[] toDateTimeList(string str);
		XSDuration[] toTimeDurationList(string str);
		sbyte[][] toBinaryList(string str);
	}
}
