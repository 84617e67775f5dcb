using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Base of the variants: each kind flag is false unless a subclass says what it holds.
	/// </summary>
	public abstract class VariantBase : Variant
	{
		public abstract AtomicStringValue convertToString();
		public abstract AtomicBooleanValue convertToBoolean(ExprContext context);
		public abstract Variant makePermanent();
		public abstract ItemIterator convertToItemIterator();
		public abstract AtomicNumericValue convertToNumber();

		public virtual bool Boolean
		{
			get
			{
				return false;
			}
		}

		public virtual bool Numeric
		{
			get
			{
				return false;
			}
		}

		public virtual bool String
		{
			get
			{
				return false;
			}
		}

		public virtual bool ItemIterator
		{
			get
			{
				return false;
			}
		}
	}
}
