using Pelvitia.XML.XBRL.Xsc;
using XPathDataModelException = Pelvitia.XML.XBRL.XPath2.DM.XPathDataModelException;
using XPathException = Pelvitia.XML.XBRL.XPath2.DM.XPathException;
using AtomicValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicValue;
using AtomicBooleanValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicBooleanValue;
using AtomicCharValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicCharValue;
using AtomicDecimalValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicDecimalValue;
using AtomicStringValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicStringValue;
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using FunctionEntry = Pelvitia.XML.XBRL.XPath2.DM.FunctionEntry;
using AtomicDecimal = Pelvitia.XML.XBRL.Xsc.AtomicDecimal;
using StringBuilder = System.Text.StringBuilder;
using VanillaSchema = Pelvitia.XML.XBRL.Xsc.VanillaSchema;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// 関数「fn:translate」を処理するためのクラス。
/// </summary>
internal class TranslateFunction
{
}
}
