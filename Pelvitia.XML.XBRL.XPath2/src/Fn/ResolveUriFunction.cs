/*
 * Implements fn:resolve-uri, resolving a URI string against either an explicit base from the
 * second argument or the context's base URI. The base is set up first; any problem with it is
 * reported and remembered in hasInvalidBaseUri. The input is then sorted by the position of its
 * first colon into a Windows drive path, an empty string, or a relative reference resolved against
 * the base. Anything still unresolved is parsed as an absolute URI, and the result is returned as
 * a single anyURI value.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using System.IO;

namespace Pelvitia.XML.XBRL.XPath2
{
namespace Fn
{
	// fn:resolve-uri() [as per the 2004/3/5 version of the spec]
	// fn:resolve-uri(string,string) [as per the 2004/3/5 version of the spec]
	internal class ResolveUriFunction : XPathFunction
	{
		internal ResolveUriFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
		                            SchemaCorpus corpus)
			: base("resolve-uri", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new ResolveUriFunctionExpr(args[0].makeItemIteratorExpr(),
			                                  (args.Length > 1) ? args[1].makeItemIteratorExpr() : null);
		}

		/// <summary>
		/// The URI to resolve may be empty; the base, when given, is a single string.
		/// </summary>
		private static string[] m_callSpec = new string[] { "xs:string?", "xs:string" };

		private class ResolveUriFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise1;
			private readonly ItemIteratorExpr ise2;

			internal ResolveUriFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2)
			{
				this.ise1 = ise1;
				this.ise2 = ise2;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// get base URI
				bool hasInvalidBaseUri = false;
				ItemIterator iter;
				System.Uri baseUri = null;
				if (ise2 == null)
				{
					if ((baseUri = context.URI) == null)
					{
						XPathFuncException fe = new XPathFuncException(XPathExprException.BASE_URI_UNDEFINED_IN_CONTEXT,
																	   null,
																	   NullItemIterator.Instance,
																	   null);
						fe.report(context);
						// Remembered so that a later parse failure of the input does not report a
						// second error for the same call.
						hasInvalidBaseUri = true;
					}
				}
				else
				{
					iter = ise2.eval(item, context);
					AtomicStringValue baseUriString = (AtomicStringValue)iter.next();

					// reconstitute base URI
					try
					{
						// The single-argument Uri constructor accepts only absolute URIs, so a
						// relative explicit base is reported as invalid.
						baseUri = new System.Uri(baseUriString.StringValue);
					}
					catch (System.UriFormatException)
					{
						XPathFuncException fe = new XPathFuncException(XPathExprException.INVALID_BASE_URI,
						                                               new string[] { baseUriString.StringValue },
						                                               NullItemIterator.Instance,
						                                               null);
						fe.report(context);
						hasInvalidBaseUri = true;
					}
				}

				// get URI to resolve
				iter = ise1.eval(item, context);
				AtomicStringValue uriString = (AtomicStringValue)iter.next();
				if (uriString == null)
				{
					return NullItemIterator.Instance;
				}
				string inputString = uriString.StringValue;
				System.Uri uri = null;

				// check the URI, and resolve if a relative URI
				int firstColon = inputString.IndexOf(':');
				// IndexOf returns -1 when there is no colon, so this branch covers colon-free
				// strings, a leading colon and a colon at index 1. A colon further in, as after a
				// scheme name, skips straight to absolute parsing.
				if (firstColon <= 1)
				{
					// could be absolute URI or windows path...
					if (firstColon == 1)
					{
						// check if windows drive letter
						char ch = inputString[0];
						// A single letter before the colon, as in C:\dir\a.xml, is taken as a
						// drive path and becomes a file URI through its full path. A non-letter
						// leaves uri null for the absolute parse below.
						if ((('A' <= ch && ch <= 'Z') || ('a' <= ch && ch <= 'z')))
							uri = new System.Uri(new FileInfo(inputString).FullName);
					}
					else if (inputString.Length == 0)
					{
						// An empty input resolves to the base itself, which is null if the base
						// was undefined or invalid.
						uri = baseUri;
					}
					// otherwise relative URI
					else if (baseUri != null)
					{
						try
						{
							uri = new System.Uri(baseUri, inputString);
						}
						catch (System.ArgumentException)
						{
							XPathFuncException fe = new XPathFuncException(XPathExprException.INVALID_RELATIVE_URI,
							                                               new string[] { inputString },
							                                               NullItemIterator.Instance,
							                                               null);
							fe.report(context);
							hasInvalidBaseUri = true;
						}
					}
					else
					{
						// no base URI available
						return NullItemIterator.Instance;
					}
				}

				if (uri == null)
				{
					// try again
					try
					{
						uri = new System.Uri(inputString);
					}
					catch (System.UriFormatException)
					{
						if (!hasInvalidBaseUri)
						{
							XPathFuncException fe = new XPathFuncException(XPathExprException.INVALID_RELATIVE_URI,
							                                               new string[] { inputString },
							                                               NullItemIterator.Instance,
							                                               null);
							fe.report(context);
							hasInvalidBaseUri = true;
						}
						return NullItemIterator.Instance;
					}
				}
				return new AtomicAnyURIValue(uri.ToString()).toItemIterator();
			}
		}
	}
}
}
