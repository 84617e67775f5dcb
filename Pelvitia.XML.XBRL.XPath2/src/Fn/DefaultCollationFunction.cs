/*
 * Implements the XPath default-collation function. The base constructor fixes its arity at zero,
 * and each call builds an expression whose evaluation returns a one-item sequence holding the code
 * point collation URI as a string.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class DefaultCollationFunction : XPathFunction
 {
  internal DefaultCollationFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("default-collation", baseNamespacePrefixMap, m_callSpec, 0, 0, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
  {
   return new DefaultCollationFunctionExpr();
  }
  private class DefaultCollationFunctionExpr : ConvertibleItemIteratorExpr
  {
   public override ItemIterator eval(Item theItem, ExprContext context)
   {
    // Always the Unicode code point collation, matching the only collation the collation-aware
    // functions accept by default.
    return AtomicStringValue.stringValueOf(NamespaceConstants.COLLATION_UNICODE_CODE_POINT).toItemIterator();
   }
  }

  /// <summary>
  /// The call signature is empty, which matches the zero minimum and maximum argument counts passed
  /// to the base constructor.
  /// </summary>
  private static string[] m_callSpec = new string[0];
 }
}
