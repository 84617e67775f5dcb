/*
 * Builds the result of the XPath function codepoints-to-string. The compiled call wraps its single
 * integer-sequence argument in an expression. At evaluation that expression reads each integer as
 * a code point, appends it as UTF-16 text, and returns one string item.
 */
using System.Text;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class CodepointsToStringFunction : XPathFunction
	{
		private static string[] m_callSpec = new string[] { "xs:integer*" };

		internal CodepointsToStringFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("codepoints-to-string", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, DM.Item item)
		{
			return new CodepointsToStringFunctionExpr(args[0].makeItemIteratorExpr());
		}

		private class CodepointsToStringFunctionExpr : ConvertibleItemIteratorExpr
		{
			private readonly ItemIteratorExpr ise;

			internal CodepointsToStringFunctionExpr(ItemIteratorExpr ise)
			{
				this.ise = ise;
			}

			public override ItemIterator eval(Item item, ExprContext context)
			{
				StringBuilder sb = new StringBuilder();
				ItemIterator localIter = ise.eval(item, context);
				AtomicIntegerValue sval;
				while( (sval=(AtomicIntegerValue)localIter.next()) != null )
				{
					// Values above 0xFFFF need a UTF-16 surrogate pair. For example, 0x1F600 gives
					// base 0xF600, high 0x3D+0xD800=0xD83D and low 0x200+0xDC00=0xDE00.
					int codepoint = sval.toInt();
					if( codepoint > 0xFFFF )
					{
						int surrogateBase = (codepoint - 0x10000);
						int high = (surrogateBase >> 10) + 0xD800;
						int low = (surrogateBase & 0x3FF) + 0xDC00;
				
						sb.Append( (char) high );
						sb.Append( (char) low );
					}		
					else
					{
						sb.Append( (char) codepoint );
					}
				}
						
				// The text is wrapped through the same call even when the input sequence held no
				// integers.
				return AtomicStringValue.stringValueOf(sb.ToString()).toItemIterator();
			}
		}
	}
}
