using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The constructor function of an atomic type, such as xs:integer("12"): the argument is
	/// atomized and cast to the type; an empty argument gives the empty sequence. Type -1 is
	/// xs:untypedAtomic.
	/// </summary>
	internal sealed class AtomicValueConstructorFunction : FunctionBase
	{
		private static readonly string[] m_callSpec = new string[0];
		private readonly int m_tp;

		internal AtomicValueConstructorFunction(string name, string namespaceName, ExprNamespacePrefixMap namespacePrefixMap,
			SchemaCorpus corpus, int tp)
			: base(name, namespaceName, m_callSpec, namespacePrefixMap, 1, 1, corpus)
		{
			m_tp = tp;
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
		{
			return new CastExpr(args[0].makeItemIteratorExpr(), m_corpus, -1, m_tp, true, false);
		}
	}
}
