using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// A sequence that can be read any number of times: the items are buffered once and every
	/// conversion reads a fresh clone.
	/// </summary>
	public class PermanentNodeSetVariant : VariantBase
	{
		private readonly CloneableItemIterator m_iter;

		public PermanentNodeSetVariant(ItemIterator iter)
		{
			m_iter = CloneableItemIterator.ensureCloneable(iter).makeClone();
		}

		public override bool ItemIterator
		{
			get
			{
				return true;
			}
		}

		public override ItemIterator convertToItemIterator()
		{
			return m_iter.makeClone();
		}

		public override AtomicStringValue convertToString()
		{
			return XPathDataModelHelper.stringValueOf(m_iter.makeClone());
		}

		public override AtomicBooleanValue convertToBoolean(ExprContext context)
		{
			return AtomicBooleanValue.effectiveValueOf(m_iter.makeClone());
		}

		public override AtomicNumericValue convertToNumber()
		{
			return XPathDataModelHelper.numericValueOf(m_iter.makeClone());
		}

		public override Variant makePermanent()
		{
			return this;
		}
	}
}
