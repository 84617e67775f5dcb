/*
 * Implements doc. The string argument is turned into an absolute URI, the document is looked up
 * through the context's node resolver, and its root node is returned. A failure to build the URI
 * or to find the document is reported through XPathFuncException and yields an empty sequence; an
 * empty argument also gives an empty sequence.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class DocFunction : XPathFunction
 {
  internal DocFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("doc", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
  {
   return new DocFunctionExpr(args[0].makeStringExpr());
  }
  private class DocFunctionExpr : ConvertibleItemIteratorExpr
  {
   private readonly StringExpr se;
   internal DocFunctionExpr(StringExpr se)
   {
    this.se = se;
   }
   public override ItemIterator eval(Item item, ExprContext context)
   {
    AtomicStringValue strValue;

    if ((strValue = se.eval(item, context)) != null)
    {
     String uriStr = strValue.StringValue;
     Uri uri = null;

     int colonIndex;
     if ((colonIndex = uriStr.IndexOf(':')) <= 1)
     {
      // we use colonIndex == 1 to mean a Windows local file.
      if (colonIndex == 1)
      {
       char driveLetter = uriStr[0];
       // For "C:\data\a.xml" the colon is at 1 and C is a letter, so the full file path becomes a
       // file URI. A non-letter such as "1:x" leaves uri null and is parsed as absolute.
       if (('A' <= driveLetter && driveLetter <= 'Z') || ('a' <= driveLetter && driveLetter <= 'z'))
       {
        uri = new Uri(new System.IO.FileInfo(uriStr).FullName);
       }
      }
      else
      {
       Uri baseUri = context.URI;
       if (baseUri != null)
       {
        if (uriStr.Length == 0)
        {
         uri = baseUri;
        }
        else if (baseUri != null)
        {
         try
         {
          uri = new Uri(baseUri, uriStr);
         }
         catch (System.ArgumentException)
         {
          XPathFuncException exc = new XPathFuncException(XPathExprException.COLLECTION_FUNCTION_NO_DEFAULT_COLLECTION, new string[] { strValue.StringValue }, strValue.toItemIterator(), null);
          exc.report(context);
          return NullItemIterator.Instance;
         }
        }
       }
      }
     }

     // Reached when there is no base URI, the drive-letter check failed, or the colon comes after
     // index 1; the string must then parse as a URI on its own.
     if (uri == null)
     {
      try
      {
       uri = new Uri(uriStr);
      }
      catch (UriFormatException)
      {
       XPathFuncException exc = new XPathFuncException(XPathExprException.COLLECTION_FUNCTION_NO_DEFAULT_COLLECTION, new string[] { strValue.StringValue }, strValue.toItemIterator(), null);
       exc.report(context);
       return NullItemIterator.Instance;
      }
     }

     NodeResolver resolver;
     if ((resolver = context.NodeResolver) != null)
     {
      RootNode docNode;
      // The resolver receives the URI's string form, and null means the document was not found.
      if ((docNode = resolver.resolveDocument(uri.ToString())) != null)
      {
       return docNode.toItemIterator();
      }
     }
     // Reached when the context has no resolver or the resolver finds no document.
     XPathFuncException exc2 = new XPathFuncException(XPathExprException.COLLECTION_FUNCTION_NO_DEFAULT_COLLECTION, new string[] { strValue.StringValue }, strValue.toItemIterator(), null);
     exc2.report(context);
    }
    return NullItemIterator.Instance;
   }
  }

  private static string[] m_callSpec = new string[] { "xs:string?" };
 }
}
