/*
 * Implements the days-from-duration function. The call expression evaluates its single argument
 * and reads only the first item, returning that duration's Days component as an integer, or the
 * empty sequence when the argument is empty.
 */
using System.Xml.Schema;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class DaysFromDurationFunction : XPathFunction
 {
  /// <summary>
  /// The two counts passed to the base give the accepted argument range, here exactly one.
  /// </summary>
  internal DaysFromDurationFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("days-from-duration", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
  {
   return new DaysFromDurationFunctionExpr(args[0].makeItemIteratorExpr());
  }
  private class DaysFromDurationFunctionExpr : ConvertibleItemIteratorExpr
  {
   private readonly ItemIteratorExpr ise;
   internal DaysFromDurationFunctionExpr(ItemIteratorExpr ise)
   {
    this.ise = ise;
   }
   public override ItemIterator eval(Item theItem, ExprContext context)
   {
    ItemIterator iter = ise.eval(theItem, context);
    Item dur;

    if ((dur = iter.next()) != null)
    {
     // The item is cast straight to a dayTimeDuration value, relying on the declared parameter
     // type, and Days is widened to long for the integer result.
     return AtomicIntegerValue.valueOf((long)((AtomicDayTimeDurationValue)dur).Days).toItemIterator();
    }
    return NullItemIterator.Instance;
   }
  }

  private static string[] m_callSpec = new string[] { "xs:dayTimeDuration?" };
 }
}
