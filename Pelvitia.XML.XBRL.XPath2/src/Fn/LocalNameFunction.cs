using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:local-name($arg as node()?) as xs:string: the local part of the node's name, "" for
	/// an empty argument or an unnamed node. Without an argument the context item is used.
	/// </summary>
	internal class LocalNameFunction : XPathFunction
	{
		internal LocalNameFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("local-name", baseNamespacePrefixMap, m_callSpec, 0, 1, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new LocalNameFunctionExpr(args.Length == 0 ? null : args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = {"node()?"};

		private class LocalNameFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal LocalNameFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item theItem, ExprContext context)
			{
				ItemIterator iter = ise != null ? ise.eval(theItem, context) : theItem.toItemIterator();
				Item item = iter.next();
				if (item != null && item.IsNode())
				{
					Name name = ((Node) item).Name;
					if (name != null && name.LocalPart != null)
						return AtomicStringValue.stringValueOf(name.LocalPart).toItemIterator();
				}
				return AtomicStringValue.getEmpty(2).toItemIterator();
			}
		}
	}
}
