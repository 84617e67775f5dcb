namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This represents the context item expression ".".</summary>
	internal class ContextItemExpr : ConvertibleItemIteratorExpr
	{
		/// <summary> This is a singleton. There is exactly one instance.</summary>
		private static readonly ContextItemExpr m_theInstance;
		/// <summary>
		/// The single shared instance is created once by the static constructor.
		/// </summary>
		public static ContextItemExpr Instance
		{
			get
			{
				return m_theInstance;
			}
			
		}
		private ContextItemExpr()
		{
		}

		/// <summary> Returns a sequence that contains the context.
		/// 
		/// </summary>
		public override ItemIterator eval(Item item, ExprContext context)
		{
		    // "." evaluates to a sequence that holds only the current item.
		    return item.toItemIterator();
		}

	    static ContextItemExpr()
		{
			m_theInstance = new ContextItemExpr();
		}
	}
}
