/*
 * Declares StringLengthFunction as an internal class with no members.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	
	internal class StringLengthFunction
	{
	}
}
