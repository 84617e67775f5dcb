using Pelvitia.XML.XBRL.XPath2.DM;
using VanillaSchema = Pelvitia.XML.XBRL.Xsc.VanillaSchema;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The pseudo item type "numeric" of function signatures. A node is atomized, and an
	/// untyped value is cast to xs:double, as the function conversion rules say.
	/// </summary>
	internal sealed class NumericSequenceType : SequenceType
	{
		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
				return atomizeNode((Node) item, context);
			}
			AtomicValue value = (AtomicValue) item;
			if (value.Type == -1)
			{
				try
				{
					return value.cast(VanillaSchema.DOUBLE_TYPE, VanillaSchema.SchemaCorpus).toItemIterator();
				}
				catch (XPathDataModelException e)
				{
					throw new XPathExprException(XPathExprException.NUMERIC_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), e);
				}
			}
			if (!value.IsNumeric())
			{
				throw new XPathExprException(XPathExprException.NUMERIC_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
			}
			return item.toItemIterator();
		}
	}
}
