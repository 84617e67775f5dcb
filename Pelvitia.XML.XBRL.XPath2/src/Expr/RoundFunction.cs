/*
 * Declares RoundFunction as an internal class with no members.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	internal class RoundFunction
	{
	}
}
