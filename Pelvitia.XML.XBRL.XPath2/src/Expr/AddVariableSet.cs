/*
 * Forms a linked chain of variable bindings. Each link binds one name either to an expression,
 * which is evaluated again on every lookup, or to a fixed value. Lookups of any other name go to
 * the next link.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	
	public class AddVariableSet : VariableSet
	{
		
		private readonly Name m_varName;
		private readonly VariantExpr expr;
		private readonly Variant value_Renamed;
		private readonly VariableSet next;
		
		public AddVariableSet(Name name, VariantExpr expr, VariableSet next)
		{
			
			this.m_varName = name;
			this.expr = expr;
			this.value_Renamed = null;
			this.next = next;
		}
		
		public AddVariableSet(Name name, Variant value_Renamed, VariableSet next)
		{
			
			this.m_varName = name;
			this.expr = null;
			// This will be evaluated many times, so might as well
			// convert it to a potentially more efficient representation
			this.value_Renamed = value_Renamed.makePermanent();
			this.next = next;
		}
		
		public virtual bool Contains(Name name)
		{
			// A name bound here shadows the same name further down, because this link is checked
			// first; next must be set whenever a lookup misses here.
			return name.Equals(this.m_varName) || next.Contains(name);
		}
		
		public virtual Variant GetValue(Name name, Item item, ExprContext context)
		{
			if (name.Equals(this.m_varName))
			{
				// A non-null value means the value constructor was used; otherwise expr is
				// evaluated against the current item and context.
				if (value_Renamed != null)
					return value_Renamed;
				else
					return this.expr.eval(item, context);
			}
			else
				return next.GetValue(name, item, context);
		}
	}
}
