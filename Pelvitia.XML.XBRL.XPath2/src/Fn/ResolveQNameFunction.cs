/*
 * Implements fn:resolve-QName. The first argument supplies a lexical QName, and the second an
 * element whose namespace prefixes resolve it. Evaluation checks the string against the QName
 * lexical rules with the shared simple type validator, then takes the first node of the second
 * argument and expands the name through that node's prefix map. The result is a single QName
 * value. An empty string argument or an empty element argument yields the empty sequence, as do
 * both failure paths once their errors are reported.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2
{
namespace Fn
{
	// fn:resolve-QName() [ as per the 2004/3/5 version of the spec]
	internal class ResolveQNameFunction : XPathFunction
	{
		internal ResolveQNameFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
		                              SchemaCorpus corpus)
			: base("resolve-QName", baseNamespacePrefixMap, m_callSpec, 2, 2, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new ResolveQNameFunctionExpr(args[0].makeStringExpr(),
			                                    args[1].makeItemIteratorExpr());
		}

		/// <summary>
		/// The first argument may be empty; the second must be exactly one element.
		/// </summary>
		private static string[] m_callSpec = new string[] { "xs:string?", "element()" };

		private class ResolveQNameFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly StringExpr m_stringExpr;
			private readonly ItemIteratorExpr m_itemSequenceExpr;

			private static SimpleTypeValidator m_simpleTypeValidator;

			internal ResolveQNameFunctionExpr(StringExpr se,
			                                  ItemIteratorExpr ise)
			{
				m_stringExpr = se;
				m_itemSequenceExpr = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				// get QName
				AtomicStringValue qname = m_stringExpr.eval(item, context);
				if (qname == null)
				{
					return NullItemIterator.Instance;
				}
				string str = qname.StringValue;

				// must have valid syntax as per QName schema type
				try
				{
					// Rejects malformed strings such as a:b:c before the second argument is
					// evaluated.
					m_simpleTypeValidator.validateQName(str, VanillaSchema.QNAME_TYPE, null);
				}
				catch (SchemaValidatorException sve)
				{
					XPathFuncException xfe = new XPathFuncException(XPathExprException.INVALID_QNAME_LEXICAL_VALUE,
					                                                new string[] { str },
					                                                qname.toItemIterator(),
					                                                sve);
					xfe.report(context);
					return NullItemIterator.Instance;
				}

				ItemIterator nodes = m_itemSequenceExpr.eval(item, context);
				Node node = (Node)nodes.next();
				if (node == null)
				{
					return NullItemIterator.Instance;
				}
				Name name;
				try
				{
					// An expansion failure, signalled by XPathDataModelException, is reported as
					// an unresolvable QName carrying the original string.
					name = node.NamespacePrefixMap.expandElementTypeName(str);
				}
				catch (XPathDataModelException dme)
				{
					XPathFuncException xfe = new XPathFuncException(XPathExprException.UNRESOLVABLE_QNAME,
					                                                new string[] { str },
					                                                qname.toItemIterator(),
					                                                dme);
					xfe.report(context);
					return NullItemIterator.Instance;
				}
				return new AtomicQNameValue(name).toItemIterator();
			}
			static ResolveQNameFunctionExpr()
			{
				m_simpleTypeValidator = VanillaSchema.SchemaCorpus.SimpleTypeValidator;
			}
		}
	}
}
}
