/*
 * Registers fn:in-scope-prefixes with exactly one element argument. Evaluation takes the first
 * item of that argument, reads the node's namespace prefix map and builds a list of string items.
 * The list starts with "xml", then holds each prefix in map order except a repeated "xml", and
 * ends with an empty string item when the map has a default namespace.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:in-scope-prefixes($element as element()) as xs:string*: the prefixes in scope on the
	/// element, "xml" always among them and "" for a default namespace.
	/// </summary>
	internal class InScopePrefixesFunction : XPathFunction
	{
		internal InScopePrefixesFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("in-scope-prefixes", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new InScopePrefixesFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = {"element()"};

		private class InScopePrefixesFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal InScopePrefixesFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// Only the first item of the argument is used; an empty argument yields the empty
				// sequence, not a list holding just "xml".
				Node node = (Node) ise.eval(item, context).next();
				if (node == null)
					return NullItemIterator.Instance;
				DM.NamespacePrefixMap map = node.NamespacePrefixMap;
				System.Collections.ArrayList prefixes = new System.Collections.ArrayList();
				prefixes.Add(AtomicStringValue.stringValueOf("xml"));
				for (int i = 0; i < map.Size; i++)
				{
					// "xml" was already added unconditionally above, so a map entry for it is
					// skipped to avoid listing it twice.
					if (map.getPrefix(i) != "xml")
						prefixes.Add(AtomicStringValue.stringValueOf(map.getPrefix(i)));
				}
				// The default namespace has no prefix, so it is reported as an empty string item.
				if (map.DefaultNamespace != null)
					prefixes.Add(AtomicStringValue.getEmpty(2));
				return new ListItemIterator(prefixes);
			}
		}
	}
}
