/*
 * Registers fn:local-name-from-QName with one optional QName argument. Evaluation casts the first
 * item of the argument to a QName value and returns its local part as a one-item string sequence.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:local-name-from-QName($arg as xs:QName?) as xs:NCName?
	/// </summary>
	internal class LocalNameFromQNameFunction : XPathFunction
	{
		internal LocalNameFromQNameFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("local-name-from-QName", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new LocalNameFromQNameFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = {"xs:QName?"};

		private class LocalNameFromQNameFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal LocalNameFromQNameFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// Only the first item is read; an item that is not a QName value fails at this
				// cast.
				AtomicQNameValue qname = (AtomicQNameValue) ise.eval(item, context).next();
				// An empty argument gives the empty sequence, not an empty string.
				if (qname == null)
					return NullItemIterator.Instance;
				return AtomicStringValue.stringValueOf(qname.LocalPart).toItemIterator();
			}
		}
	}
}
