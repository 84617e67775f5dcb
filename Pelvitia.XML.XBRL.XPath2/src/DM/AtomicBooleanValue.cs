using System;
using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to <c>xs:boolean</c> type.
	/// </summary>
	public sealed class AtomicBooleanValue : AtomicValue
	{
		private static readonly int m_vanillaBoolean = m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, XPathPrimitiveType.BOOLEAN);

		public static readonly AtomicBooleanValue TRUE = new AtomicBooleanValue(true, m_vanillaCorpus, m_vanillaBoolean);
		public static readonly AtomicBooleanValue FALSE = new AtomicBooleanValue(false, m_vanillaCorpus, m_vanillaBoolean);

		private readonly bool m_value;

		internal AtomicBooleanValue(bool val, SchemaCorpus corpus, int type)
			: base(corpus, type)
		{
			if (m_xpathPrimTypeId != XPathPrimitiveType.BOOLEAN)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a boolean type.");
			}
			m_value = val;
		}

		public static AtomicBooleanValue valueOf(bool val)
		{
			return val ? TRUE : FALSE;
		}

		/// <summary>
		/// The effective boolean value of a sequence: false when it is empty, true when its first
		/// item is a node, the value's own effective boolean value for a single atomic value, and
		/// FORG0006 for more than one item that starts with an atomic value.
		/// </summary>
		public static AtomicBooleanValue effectiveValueOf(ItemIterator iter)
		{
			Item first = iter.next();
			if (first == null)
				return FALSE;
			if (first.IsNode())
				return TRUE;
			Item second = iter.next();
			if (second != null)
				throw new XPathDataModelException(XPathDataModelException.SEQUENCE_TO_BOOLEAN, null,
					new ArrayItemIterator(new Item[] { first, second }), null);
			return ((AtomicValue) first).toEBV();
		}

		public bool booleanValue()
		{
			return m_value;
		}

		public bool BooleanValue
		{
			get
			{
				return m_value;
			}
		}

		public AtomicBooleanValue negate()
		{
			return valueOf(!m_value);
		}

		/// <summary>
		/// false sorts before true.
		/// </summary>
		public int compareTo(AtomicBooleanValue val)
		{
			return m_value == val.m_value ? 0 : (m_value ? 1 : -1);
		}

		public override AtomicBooleanValue toEBV()
		{
			return this;
		}

		public override string StringValue
		{
			get
			{
				return m_value ? "true" : "false";
			}
		}

		internal override object ValidatableObject
		{
			get
			{
				return m_value;
			}
		}

		public override object Value
		{
			get
			{
				return m_value;
			}
		}

		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicBooleanValue(m_value, corpus, ancestorType);
		}

		public override bool Equals(object obj)
		{
			return obj is AtomicBooleanValue && ((AtomicBooleanValue) obj).m_value == m_value;
		}

		public override int GetHashCode()
		{
			return m_value ? 1 : 0;
		}
	}
}
