/*
 * Evaluates a variable reference by asking the context for the value bound to the name, passing
 * along the current item.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    internal class LocalVariableRefExpr:ConvertibleVariantExpr
    {
        internal LocalVariableRefExpr(Name name)
        {
            m_name = name;
        }
        
        public override Variant eval(Item item, ExprContext context)
        {
            Variant val;
            if ((val = context.getVariableValue(m_name, item)) == null)
            {
                // An unbound name is reported as VARIABLE_NOT_DEFINED with its local part and
                // namespace, and evaluation continues with a permanent empty result.
                new XPathExprException(XPathExprException.VARIABLE_NOT_DEFINED, new System.String[]{m_name.LocalPart, m_name.Namespace}, new AtomicQNameValue(m_name).toItemIterator(), null).report(context);
                return new ItemIteratorVariant(NullItemIterator.Instance).makePermanent();
            }
            return val;
        }
        
        private Name m_name;
    }
    
}
