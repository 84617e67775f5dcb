using System;
using System.Text;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:iri-to-uri($iri as xs:string?) as xs:string: the characters that may not stand in a
	/// URI (non-ASCII, controls, space and &lt; &gt; " { } | \ ^ `) are percent-encoded from their
	/// UTF-8 bytes; an empty argument gives "".
	/// </summary>
	internal class IriToUriFunction : XPathFunction
	{
		internal IriToUriFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("iri-to-uri", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new IriToUriFunctionExpr(args[0].makeStringExpr());
		}

		private static string[] m_callSpec = {"xs:string?"};

		private class IriToUriFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly StringExpr se;

			internal IriToUriFunctionExpr(StringExpr se)
			{
				this.se = se;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				AtomicStringValue asv = se.eval(item, context);
				if (asv == null)
					return AtomicStringValue.getEmpty(2).toItemIterator();
				StringBuilder buf = new StringBuilder();
				foreach (byte b in Encoding.UTF8.GetBytes(asv.StringValue))
				{
					if (b > 0x20 && b < 0x7F && "<>\"{}|\\^`".IndexOf((char) b) < 0)
						buf.Append((char) b);
					else
						buf.Append('%').Append(b.ToString("X2"));
				}
				return AtomicStringValue.stringValueOf(buf.ToString()).toItemIterator();
			}
		}
	}
}
