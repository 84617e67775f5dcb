/*
 * Shared base for string functions that take an optional collation argument. Subclasses receive
 * the codepoint-collation literal as the default for that argument. At evaluation they call
 * checkCollation to report any other collation URI.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal abstract class CollationAwareFunction : XPathFunction
	{
		protected internal static readonly LiteralExpr m_defaultCollation;
		protected internal static ValueRelationEquals valueEqualsRelation;

		protected internal CollationAwareFunction(string name, ExprNamespacePrefixMap baseNamespacePrefixMap, string[] callSpec, int minArity, int maxArity, SchemaCorpus corpus) : base(name, baseNamespacePrefixMap, callSpec, minArity, maxArity, corpus)
		{
		}

		protected internal static void checkCollation(AtomicStringValue uri, ExprContext context)
		{
			// A null URI passes, so only a supplied value other than the Unicode codepoint
			// collation is reported. The error goes through the context rather than being returned
			// to the caller.
			if( uri != null && ! NamespaceConstants.COLLATION_UNICODE_CODE_POINT.Equals(uri.StringValue) )
			{
				int errCode = 32;
				XPathFuncException xpException = new XPathFuncException(errCode, new string[] {uri.StringValue}, uri.toItemIterator(), null);
				xpException.report(context);
			}
		}
		
		static CollationAwareFunction()
		{
			m_defaultCollation = new LiteralExpr(NamespaceConstants.COLLATION_UNICODE_CODE_POINT);
			valueEqualsRelation = new ValueRelationEquals(true);
		}
	}
}
