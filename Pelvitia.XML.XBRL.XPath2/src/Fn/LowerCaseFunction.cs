/*
 * Registers fn:lower-case with one optional string argument. Evaluation lower-cases the first item
 * with invariant-culture rules and returns it as a string item, or an empty string item when the
 * argument is empty.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// fn:lower-case($arg as xs:string?) as xs:string; an empty argument gives "".
	/// </summary>
	internal class LowerCaseFunction : XPathFunction
	{
		internal LowerCaseFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
			: base("lower-case", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) { }

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new LowerCaseFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private static string[] m_callSpec = {"xs:string?"};

		private class LowerCaseFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal LowerCaseFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// Only the first item is read, and it must already be a string value for this cast
				// to succeed.
				AtomicStringValue asv = (AtomicStringValue) ise.eval(item, context).next();
				if (asv != null)
					return AtomicStringValue.stringValueOf(asv.StringValue.ToLowerInvariant()).toItemIterator();
				// An empty argument yields an empty string item, not the empty sequence.
				return AtomicStringValue.getEmpty(2).toItemIterator();
			}
		}
	}
}
