using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Base of the node tests of a path step. MatchNodeType is the node kind the test selects
	/// (Node_Fields.ALLTYPES for any kind) and MatchName the name it requires, null for any.
	/// </summary>
	internal abstract class PathPatternBase : Pattern
	{
		internal virtual Name MatchName
		{
			get
			{
				return null;
			}
		}

		internal abstract byte MatchNodeType { get; }

		public abstract AtomicBooleanValue matches(Item item, ExprContext context);
	}
}
