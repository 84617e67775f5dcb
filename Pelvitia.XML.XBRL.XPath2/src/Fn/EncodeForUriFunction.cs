/*
 * Implements encode-for-uri. The string is converted to UTF-8, and each byte is copied as-is when
 * it is an ASCII letter, digit, '-', '.', '_' or '~'. Any other byte is written as '%' followed by
 * two uppercase hex digits. An empty argument gives a zero-length value.
 */
using System;
using System.Text;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class EncodeForUriFunction : XPathFunction
 {
  internal EncodeForUriFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("encode-for-uri", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
  {
   return new EncodeForUriFunctionExpr(args[0].makeStringExpr());
  }
  private class EncodeForUriFunctionExpr : ConvertibleItemIteratorExpr
  {
   private readonly StringExpr se;
   internal EncodeForUriFunctionExpr(StringExpr se)
   {
    this.se = se;
   }
   public override ItemIterator eval(Item item, ExprContext context)
   {
    AtomicStringValue strValue;
    if ((strValue = se.eval(item, context)) == null)
    {
     // The empty sequence maps to a zero-length value built with the anyURI type id.
     return AtomicStringValue.getEmpty(XPathPrimitiveType.ANY_URI_TYPE_ID).toItemIterator();
    }

    string encodedUri = encodeUriPart(strValue.StringValue);

    return AtomicStringValue.stringValueOf(encodedUri).toItemIterator();
   }
  }
  private static string encodeUriPart(string uriPart)
  {
   StringBuilder buf = new StringBuilder();

   int i;
   int len;
   byte[] utf8Bytes = null;

   try
   {
    utf8Bytes = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(uriPart);
   }
   catch (System.IO.IOException e)
   {
    Console.Error.Write(e.StackTrace);
    Console.Error.Flush();
    return null;
   }

   for (i = 0, len = utf8Bytes.Length; i < len; i++)
   {
    byte b = utf8Bytes[i];
    // Each byte becomes a char from 0 to 255, so multibyte characters are escaped byte by byte;
    // for example "é" becomes %C3%A9.
    char c = (char)(b >= 0 ? b : 256 + b);

    switch (c)
    {
     case '-':
     case '.':
     case '_':
     case '~':
      buf.Append(c);
      continue;

     default:
      if (('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z') || ('0' <= c && c <= '9'))
      {
       buf.Append(c);
       continue;
      }
      break;
    }
    buf.Append('%');
    // The high and low four bits index URIC_HEX; for 0xC3 (195), 195 >> 4 is 12, giving 'C', and
    // 195 & 15 is 3, giving '3'.
    sbyte n1 = (sbyte)(c >> 4);
    sbyte n2 = (sbyte)(c & 15);
    buf.Append(URIC_HEX[n1]);
    buf.Append(URIC_HEX[n2]);
   }
   return buf.ToString();
  }
  private const string URIC_HEX = "0123456789ABCDEF";
  private static string[] m_callSpec = new string[] { "xs:string?" };
 }
}
