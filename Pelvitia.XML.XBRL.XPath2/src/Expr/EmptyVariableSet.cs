namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This represents an empty variable set.</summary>
	/// <seealso cref="Variable">
	/// 
	/// </seealso>
	public sealed class EmptyVariableSet : VariableSet
	{
		public Variant GetValue(Name name, Item item, ExprContext context)
		{
			// No name is ever bound, so every lookup gives null.
			return null;
		}
		
		public bool Contains(Name name)
		{
			return false;
		}
	}
}
