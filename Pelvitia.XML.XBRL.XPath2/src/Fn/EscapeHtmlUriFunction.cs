/*
 * Implements escape-html-uri. The argument's string is encoded to UTF-8; each byte in the
 * printable ASCII range from space to tilde is copied as a character, and every other byte is
 * written as a percent sign followed by two uppercase hex digits. An empty-sequence argument
 * yields the empty string.
 */
using System;
using System.Text;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class EscapeHtmlUriFunction : XPathFunction
	{
		private const string URIC_HEX = "0123456789ABCDEF";

		private static string[] m_callSpec = {
												 "xs:string?"
											 };

		internal EscapeHtmlUriFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("escape-html-uri", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new EscapeHtmlUriFunctionExpr(
				args[0].makeStringExpr());
		}

		private static string escapeHtmlUri(string uri)
		{
			StringBuilder buf = new StringBuilder();
			byte[] bytes = null;
			try
			{
				bytes = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(uri);
			}
			catch (System.IO.IOException e)	// never occured
			{
				System.Console.Error.Write(e.StackTrace);
				System.Console.Error.Flush();
				return null;
			}

			for (int i=0, len = bytes.Length; i < len; i++)
			{
				byte b = bytes[i];
				// c holds the byte value, 0 to 255, so each four-bit half taken below is a valid
				// index into URIC_HEX.
				char c = (char)((b >= 0) ? b : 256 + b);
				if (' ' <= c && c <= '~')
				{
					buf.Append(c);
				}
				else
				{
					// Example: é encodes to the bytes C3 A9 and becomes %C3%A9, while a space is
					// kept as a space.
					buf.Append('%');
					sbyte bMask = (sbyte)(c >> 4);
					sbyte cMask = (sbyte)(c & 0xf);
					buf.Append(URIC_HEX[bMask]);
					buf.Append(URIC_HEX[cMask]);
				}	
			}
			return buf.ToString();
		}

		private class EscapeHtmlUriFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly StringExpr se;
			internal EscapeHtmlUriFunctionExpr(StringExpr se)
			{
				this.se = se;
			}
			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicStringValue asv = se.eval(item, context);
				if (asv == null)
				{
					asv = AtomicStringValue.getEmpty(2);
					return asv.toItemIterator();
				}
				string uri = escapeHtmlUri(asv.StringValue);
				return AtomicStringValue.stringValueOf(uri).toItemIterator();
			}
		}

	}
}
