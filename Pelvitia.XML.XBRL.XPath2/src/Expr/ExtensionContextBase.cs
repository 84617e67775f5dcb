/*
 * Holds extension functions under their local name and resolves calls by name and argument count.
 * Subclasses register functions with addFunction. getFunction scans the functions stored under a
 * name in the order they were added and returns the first whose arity range fits. available wraps
 * that lookup as a yes/no check. call resolves the function, builds a checked call expression,
 * evaluates it, and turns one kind of type error into a reported error with an empty result.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    public abstract class ExtensionContextBase:ExtensionContext
    {
        protected internal ExtensionContextBase()
        {
            m_functionTable = new FunctionMap(this);
            m_nameTable = new ExprNameTableImpl();
        }
        
        protected internal void  addFunction(Function func)
        {
            // Only the local part is used as the key, so functions from different namespaces with
            // the same local name share one list. Their order of addition decides which one
            // getFunction finds first.
            m_functionTable.putFunction(func.Name.LocalPart, func);
        }
        
        public Function getFunction(System.String name, int arity)
        {
            IList list = m_functionTable.getFunctions(name);
            System.Collections.IEnumerator it = list.GetEnumerator();

            while (it.MoveNext())
            {
                Function func = (Function)it.Current;
                int f_minArity = func.MinArity;
                int f_maxArity = func.MaxArity;
                
                if (arity >= f_minArity)
                {
                    // An UNBOUNDED MaxArity accepts any count at or above MinArity. For example,
                    // MinArity 1 with MaxArity 2 matches an arity of 2 but not 3.
                    if (f_maxArity == Function_Fields.UNBOUNDED || arity <= f_maxArity)
                    {
                        return func;
                    }
                }
            }
            return null;
        }
        
        public bool available(System.String name, int arity)
        {
            return ! (getFunction(name, arity) == null);
        }
        
        public Variant call(System.String name, Item item, ExprContext context, ConvertibleExpr[] args)
        {
            Function func;

            if ((func = getFunction(name, args.Length)) != null)
            {
                try
                {
                    return (func.makeCheckedCallExpr(args, item, context)
                            .makeVariantExpr()
                            .eval(item, context));
                }
                catch (XPathExprException e)
                {
                    // Only XPTY0004 is absorbed: it is reported through the context and the shared
                    // empty variant is returned. Every other XPathExprException propagates.
                    if (XPathErrors.QNAME_XPTY0004.Equals(e.QNameValue))
                    {
                        e.report(context);
                        return ItemIteratorVariant.NullItemIteratorVariant;
                    }
                    else
                    {
                        throw e;
                    }
                }
            }
            else
            {
                // Null, not an empty result, signals that no function with this name and arity was
                // found.
                return null;
            }
        }
        
        protected internal readonly ExprNameTable m_nameTable;
        private readonly FunctionMap m_functionTable;

		private sealed class FunctionMap
		{
			public IList putFunction(System.String key, Function func)
			{
				System.Collections.ArrayList ret;
				if ((ret = (System.Collections.ArrayList) m_map[key]) == null)
				{
					ret = new System.Collections.ArrayList();
					m_map[key] = ret;
				}
				ret.Add(func);
				return ret;
			}
            
			public IList getFunctions(System.String key)
			{
				System.Collections.ArrayList list;
				if ((list = (System.Collections.ArrayList) m_map[key]) == null)
				{
					return m_emptySet;
				}
				return list;
			}

            private readonly System.Collections.Hashtable m_map = new System.Collections.Hashtable();
            private readonly static System.Collections.ArrayList m_emptySet = new System.Collections.ArrayList();

			private readonly ExtensionContextBase enclosingInstance;
			internal FunctionMap(ExtensionContextBase enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

		} // FunctionMap

		
	}
    
}
