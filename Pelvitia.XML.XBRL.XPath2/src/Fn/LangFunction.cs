using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:lang($testlang as xs:string?[, $node as node()]) as xs:boolean: true when the xml:lang
	/// in scope on the node (its own or its nearest ancestor's) equals $testlang, or starts with
	/// it followed by "-", ignoring case. Without $node the context item is used.
	/// </summary>
	internal class LangFunction : XPathFunction
	{
		private const string XML_NAMESPACE_URI = "http://www.w3.org/XML/1998/namespace";

		internal LangFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("lang", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new LangFunctionExpr(args[0].makeStringExpr(), args.Length > 1 ? args[1].makeItemIteratorExpr() : null,
				m_namespacePrefixMap.NameTable.createName("xml:lang", XML_NAMESPACE_URI));
		}

		private static string[] m_callSpec = {"xs:string?", "node()"};

		private class LangFunctionExpr : ConvertibleBooleanExpr
		{
			private readonly StringExpr se;
			private readonly ItemIteratorExpr ise;
			private readonly Name xmlLang;

			internal LangFunctionExpr(StringExpr se, ItemIteratorExpr ise, Name xmlLang)
			{
				this.se = se;
				this.ise = ise;
				this.xmlLang = xmlLang;
			}

			public override AtomicBooleanValue eval(Item item, ExprContext context)
			{
				AtomicStringValue asv = se.eval(item, context);
				string testLang = asv != null ? asv.StringValue : "";
				Item target = ise != null ? ise.eval(item, context).next() : item;
				for (Node node = target as Node; node != null; node = node.Parent)
				{
					string lang = node.getAttributeValue(xmlLang);
					if (lang != null)
					{
						return AtomicBooleanValue.valueOf(string.Equals(lang, testLang, StringComparison.OrdinalIgnoreCase)
							|| lang.StartsWith(testLang + "-", StringComparison.OrdinalIgnoreCase));
					}
				}
				return AtomicBooleanValue.FALSE;
			}
		}
	}
}
