/*
 * Implements doc-available as a stub. A call takes exactly one optional string, but makeCallExpr
 * discards the compiled argument, so every call evaluates to the boolean false.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class DocAvailableFunction : XPathFunction
 {
  internal DocAvailableFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("doc-available", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
  {
   return new DocAvailableFunctionExpr();
  }
  /// <summary>
  /// Derives from the boolean expression base, so eval returns an AtomicBooleanValue directly
  /// rather than an item iterator.
  /// </summary>
  private class DocAvailableFunctionExpr : ConvertibleBooleanExpr
  {
   public override AtomicBooleanValue eval(Item item, ExprContext context)
   {
    // Always false, whatever the argument, and the argument is never evaluated.
    return AtomicBooleanValue.FALSE;
   }
  }

  private static string[] m_callSpec = new string[] { "xs:string?" };
 }
}
