namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This represents an element test or an attribute test.</summary>
	internal class ElementOrAttributeTest : Pattern
	{
		private readonly Name name;
		internal ElementOrAttributeTest(Name name)
		{
			this.name = name;
		}
		public virtual AtomicBooleanValue matches(Item node, ExprContext context)
		{
			// test name
			return AtomicBooleanValue.valueOf(node.IsNode() && name.Equals(((Node) node).Name) && ((Node) node).Type != 4);
		}
	}
}
