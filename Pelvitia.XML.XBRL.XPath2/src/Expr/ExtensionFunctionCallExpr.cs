/*
 * Evaluates a call to an extension function. It asks the context for the extension context bound
 * to the name's namespace, then delegates the call to it by local name and argument count.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal class ExtensionFunctionCallExpr : ConvertibleVariantExpr
    {
        internal ExtensionFunctionCallExpr(Name name, ConvertibleExpr[] args)
        {
            this.name = name;
            this.args = args;
        }
        
        public override Variant eval(Item node, ExprContext context)
        {
            ExtensionContext functions = context.getExtensionContext(name.Namespace);
            ExtensionContext f;
            
            if (functions != null && (f = functions).available(name.LocalPart, args.Length))
            {
                return f.call(name.LocalPart, node, context, args);
            }
            else
            {
                // An unknown namespace or a missing name/arity pair is reported as
                // FUNCTION_NOT_FOUND, and evaluation continues with a permanent empty result.
                new XPathExprException(XPathExprException.FUNCTION_NOT_FOUND, new System.String[]{name.LocalPart, name.Namespace}, new AtomicQNameValue(name).toItemIterator(), null).report(context);
                return new ItemIteratorVariant(NullItemIterator.Instance).makePermanent();
            }
        }
        
        private Name name;
        private ConvertibleExpr[] args;
    }
    
}
