/*
 * Implements static-base-uri, a zero-argument function that returns the evaluation context's URI
 * as an xs:anyURI, or the empty sequence when the context has none. makeCallExpr ignores its
 * arguments and builds a stateless expression. The URI is therefore read from the context on each
 * evaluation rather than fixed when the call is compiled.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.XPath2.Util;
using Pelvitia.XML.XBRL.Xsc;
using System;
using System.Security.Cryptography;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Encapsulates the <code>static-base-uri</code> function.
	/// </summary>
	internal class StaticBaseUriFunction : XPathFunction
	{
		/// <summary>
		/// Min and max arity are both 0, matching the empty call spec.
		/// </summary>
		internal StaticBaseUriFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("static-base-uri", baseNamespacePrefixMap, StaticBaseUriFunction.m_callSpec, 0, 0, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new StaticBaseUriFunction.StaticBaseUriFunctionExpr();
		}

		/* ================================================================================= */

		private static string[] m_callSpec = new string[0];

		/* ================================================================================= */

		/// <summary>
		/// Implements <code>StaticBaseUriFunction</code> as an <code>ItemIteratorExpr</code>.
		/// </summary>
		private class StaticBaseUriFunctionExpr : ConvertibleItemIteratorExpr
		{
			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				Uri uri;
				if ((uri = context.URI) != null)
				{
					// The Uri is converted with ToString and wrapped as a single anyURI item.
					AtomicAnyURIValue iv0 = new AtomicAnyURIValue(uri.ToString());
					return iv0.toItemIterator();
				}
				return NullItemIterator.Instance;
			}
		}
	}
}
