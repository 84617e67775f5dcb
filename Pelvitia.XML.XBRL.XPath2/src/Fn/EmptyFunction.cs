/*
 * Implements the XPath empty function. The single argument, any sequence, is compiled to an item
 * iterator, and evaluation answers true exactly when that iterator yields no first item.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class EmptyFunction : XPathFunction
 {
  internal EmptyFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("empty", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
  {
   return new EmptyFunctionExpr(args[0].makeItemIteratorExpr());
  }
  /// <summary>
  /// As a boolean expression it returns the shared TRUE and FALSE values rather than building new
  /// ones.
  /// </summary>
  private class EmptyFunctionExpr : ConvertibleBooleanExpr
  {
   private readonly ItemIteratorExpr ise;
   internal EmptyFunctionExpr(ItemIteratorExpr ise)
   {
    this.ise = ise;
   }
   public override AtomicBooleanValue eval(Item theItem, ExprContext context)
   {
    ItemIterator iter = ise.eval(theItem, context);
    // Only one item is pulled, so a long or lazy sequence is not evaluated in full.
    if (iter.next() != null)
    {
     // Any item makes the sequence non-empty, even a zero-length string or a node.
     return AtomicBooleanValue.FALSE;
    }
    return AtomicBooleanValue.TRUE;
   }
  }

  private static string[] m_callSpec = new string[] { "item()*" };
 }
}
