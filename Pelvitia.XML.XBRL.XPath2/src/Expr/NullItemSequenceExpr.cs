/*
 * Evaluates to the empty sequence whatever the context item, through one shared instance.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The empty sequence "()".
	/// </summary>
	internal sealed class NullItemSequenceExpr : ConvertibleItemIteratorExpr
	{
		/// <summary>
		/// Created once with the class, and the private constructor keeps it the only instance, so
		/// all callers share it.
		/// </summary>
		private static readonly NullItemSequenceExpr m_theInstance = new NullItemSequenceExpr();

		public static NullItemSequenceExpr Instance
		{
			get
			{
				return m_theInstance;
			}
		}

		private NullItemSequenceExpr()
		{
		}

		public override ItemIterator eval(Item item, ExprContext context)
		{
			return NullItemIterator.Instance;
		}
	}
}
