/*
 * Wraps an expression context to bind one extra variable. A lookup of that exact name returns the
 * stored value, and every other name falls through to origContext. When such contexts nest, the
 * innermost binding of a name wins.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    internal class ExtraValueExprContext:DelegateExprContext
    {
        internal ExtraValueExprContext(Name name, Variant value_Renamed, ExprContext context):base(context)
        {
            m_name = name;
            m_value = value_Renamed;
        }
        
        public override Variant getVariableValue(Name name, Item item)
        {
            if (m_name.Equals(name))
            {
                return m_value;
            }
            
            return origContext.getVariableValue(name, item);
        }
        
        private Name m_name;
        private Variant m_value;
    }
    
}
