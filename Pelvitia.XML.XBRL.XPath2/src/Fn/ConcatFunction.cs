/*
 * Implements concat(). Each argument is evaluated in order as a string and its value appended.
 * Arguments that evaluate to null, meaning empty sequences, are skipped and contribute nothing.
 */
using System.Text;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal sealed class ConcatFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] { "xs:anyAtomicType?", "xs:anyAtomicType?" };

		internal ConcatFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("concat", baseNamespacePrefixMap, m_callSpec, 2, -1, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, DM.Item exprItem)
		{
			return new ConcatFunctionExpr(args);
		}

		private class ConcatFunctionExpr : ConvertibleStringExpr
		{
			private readonly ConvertibleExpr[] args;

			internal ConcatFunctionExpr(ConvertibleExpr[] args)
			{
				this.args = args;
			}

			public override AtomicStringValue eval(Item item, ExprContext context)
			{
				StringBuilder sb = new StringBuilder();
				for( int i=0; i<args.Length; i++ )
				{
					// makeStringExpr is called for every argument on every evaluation, not once
					// when the call is built.
					AtomicStringValue s = args[i].makeStringExpr().eval(item, context);
					if( s != null )
					{
						sb.Append(s.StringValue);
					}
				}
			
				// If every argument was empty, the result is a string value holding empty text.
				return AtomicStringValue.stringValueOf(sb.ToString());
			}
		}
	}
}
