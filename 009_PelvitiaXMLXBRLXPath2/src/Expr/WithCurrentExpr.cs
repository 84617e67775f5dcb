using DataItem = Pelvitia.XML.XBRL.Xsc.DataItem;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
internal class WithCurrentExpr
{
}
}
