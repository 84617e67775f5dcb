/*
 * Implements document-uri for one optional node. The argument is compiled into an item iterator,
 * and evaluation reads its first item, returning that node's document URI as an anyURI value or
 * the empty sequence.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class DocumentUriFunction : XPathFunction
 {
  internal DocumentUriFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("document-uri", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
  {
   return new DocumentUriFunctionExpr(args[0].makeItemIteratorExpr());
  }
  private class DocumentUriFunctionExpr : ConvertibleItemIteratorExpr
  {
   private readonly ItemIteratorExpr ise;
   internal DocumentUriFunctionExpr(ItemIteratorExpr ise)
   {
    this.ise = ise;
   }
   public override ItemIterator eval(Item item, ExprContext context)
   {
    ItemIterator iter = ise.eval(item, context);
    // The cast to Node on the first item relies on the node()? signature admitting only nodes.
    Node node;

    // Only the first node is used; a node with no document URI yields the empty sequence.
    if ((node = (Node)iter.next()) != null)
    {
     Uri uri;
     if ((uri = node.DocumentURI) != null)
     {
      // The Uri is turned into text with ToString, and that text is wrapped in a new anyURI value.
      return new AtomicAnyURIValue(uri.ToString()).toItemIterator();
     }
    }
    return NullItemIterator.Instance;
   }
  }
  private static string[] m_callSpec = new string[] { "node()?" };
 }
}
