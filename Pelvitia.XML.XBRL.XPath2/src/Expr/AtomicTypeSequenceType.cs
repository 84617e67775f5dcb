using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Item type naming an atomic type. A node is atomized. A value matches when its type is the
	/// type or derives from it. In a function signature (isCallSpec) the function conversion
	/// rules apply as well: an untyped value is cast to the type, and numeric values and anyURI
	/// are promoted to xs:float, xs:double or xs:string.
	/// </summary>
	internal sealed class AtomicTypeSequenceType : SequenceType
	{
		private readonly SchemaCorpus m_corpus;
		private readonly int m_tp;
		private readonly bool m_isCallSpec;
		private readonly bool m_anyAtomicType;

		internal AtomicTypeSequenceType(SchemaCorpus corpus, int tp, bool isCallSpec)
		{
			m_corpus = corpus;
			m_tp = tp;
			m_isCallSpec = isCallSpec;
			// xs:anyAtomicType is no base type of the primitive types in the corpus, so it is
			// recognised by its name: every atomic value matches it.
			m_anyAtomicType = "anyAtomicType".Equals(corpus.getNameOfType(tp))
				&& XMLSchema2001.W3C_2001_XMLSCHEMA_URI.Equals(corpus.getTargetNamespaceNameOfType(tp));
		}

		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
				return atomizeNode((Node) item, context);
			}
			AtomicValue value = (AtomicValue) item;
			if (m_anyAtomicType)
			{
				return item.toItemIterator();
			}
			if (value.Type == -1)
			{
				if (m_isCallSpec)
				{
					return castTo(value);
				}
			}
			else if (derivesFrom(value))
			{
				return item.toItemIterator();
			}
			else if (m_isCallSpec)
			{
				int targetPrim = m_corpus.getSerialOfType(m_corpus.getXPath2PrimitiveTypeOfAtomicSimpleType(m_tp));
				int sourcePrim = value.XPathPrimTypeId;
				if ((value.IsNumeric() && (targetPrim == XPathPrimitiveType.DOUBLE
						|| (targetPrim == XPathPrimitiveType.FLOAT && sourcePrim != XPathPrimitiveType.DOUBLE)))
					|| (sourcePrim == XPathPrimitiveType.ANY_URI && targetPrim == XPathPrimitiveType.STRING))
				{
					return castTo(value);
				}
			}
			throw new XPathExprException(XPathExprException.ATOMIC_TYPE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, new string[] { value.StringValue, m_corpus.getNameOfType(m_tp) },
				item.toItemIterator(), null);
		}

		private ItemIterator castTo(AtomicValue value)
		{
			try
			{
				return value.cast(m_tp, m_corpus).toItemIterator();
			}
			catch (XPathDataModelException e)
			{
				throw new XPathExprException(XPathExprException.ATOMIC_TYPE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, new string[] { value.StringValue, m_corpus.getNameOfType(m_tp) },
					value.toItemIterator(), e);
			}
		}

		/// <summary>
		/// Walks up the value's base types. Types of another corpus are compared by namespace and
		/// name.
		/// </summary>
		private bool derivesFrom(AtomicValue value)
		{
			if (m_corpus.isUrType(m_tp))
			{
				return true;
			}
			SchemaCorpus corpus = value.SchemaCorpus;
			string name = m_corpus.getNameOfType(m_tp);
			string ns = m_corpus.getTargetNamespaceNameOfType(m_tp);
			int last = -1;
			for (int tp = value.Type; tp != -1 && tp != last; tp = corpus.getBaseTypeOfType(tp))
			{
				if (corpus == m_corpus ? tp == m_tp
					: name == corpus.getNameOfType(tp) && ns == corpus.getTargetNamespaceNameOfType(tp))
				{
					return true;
				}
				last = tp;
			}
			return false;
		}
	}
}
