/*
 * Evaluates a for expression by binding each item of the binding sequence in turn to the variable
 * name and concatenating the results of the return expression in binding order.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal class ForExpr:ConvertibleItemIteratorExpr
    {
        
        public ForExpr(Name name, ItemIteratorExpr bindExpr, ItemIteratorExpr returnExpr)
        {
            m_name = name;
            m_bindExpr = bindExpr;
            m_returnExpr = returnExpr;
        }
        
        public override ItemIterator eval(Item item, ExprContext context)
        {
            ItemIterator bindings = m_bindExpr.eval(item, context);
            ItemIterator retItems = NullItemIterator.Instance;
            Item binding;
			while ((binding = bindings.next()) != null)
            {
                // Each binding is a single-item permanent sequence in its own
                // ExtraValueExprContext. The return expression still gets the outer context item,
                // not the binding. An empty binding sequence returns the empty iterator.
                Variant bindingSeq = new PermanentNodeSetVariant(binding.toItemIterator());
                ExprContext retContext = new ExtraValueExprContext(m_name, bindingSeq, context);
                retItems = new ConcatenatedItemIterator(retItems, m_returnExpr.eval(item, retContext));
            }
            return retItems;
        }
        
        private Name m_name;
        private ItemIteratorExpr m_bindExpr;
        private ItemIteratorExpr m_returnExpr;
    }
    
}
