/*
 * Implements contains(). Both operands are read as strings, with an empty sequence replaced by an
 * empty string value. The collation is then checked, and the test is an ordinal substring search
 * that yields a boolean item.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class ContainsFunction : CollationAwareFunction
	{
		private static string[] m_callSpec = new string[] { "xs:string?", "xs:string?", "xs:string" };

		internal ContainsFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("contains", baseNamespacePrefixMap, m_callSpec, 2, 3, corpus)
		{}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new ContainsFunctionExpr(args[0].makeStringExpr(),
											args[1].makeStringExpr(),
											args.Length>2 ? args[2].makeStringExpr() : m_defaultCollation); 
		}

		private class ContainsFunctionExpr : ConvertibleBooleanExpr
		{
			private readonly StringExpr se1;
			private readonly StringExpr se2;
			private readonly StringExpr se3;
			
			internal ContainsFunctionExpr(StringExpr se1, StringExpr se2, StringExpr se3)
			{
				this.se1 = se1;
				this.se2 = se2;
				this.se3 = se3;
			}

			public override AtomicBooleanValue eval(Item item, ExprContext context)
			{
				AtomicStringValue sequence1 = se1.eval(item, context);
				if( sequence1 == null )
				{
					// Substituting an empty string value here means the length checks below never
					// meet null.
					sequence1 = AtomicStringValue.getEmpty(2);
				}
						
				AtomicStringValue sequence2 = se2.eval(item, context);
				if( sequence2 == null )
				{
					sequence2 = AtomicStringValue.getEmpty(2);
				}
            					
				// The check runs before any early return, so an unsupported collation is reported
				// whatever the operands hold.
				checkCollation(se3.eval(item, context), context);
				
				string string1 = sequence1.StringValue;
				string string2 = sequence2.StringValue;
				// An empty search string is found in anything, including an empty first string, so
				// this test must precede the next one; for example, contains('', '') is true.
				if( string2.Length == 0 )
				{
					return AtomicBooleanValue.TRUE;                
				}
				if( string1.Length == 0 )
				{
					return AtomicBooleanValue.FALSE;                
				}
				
				// Ordinal search matches UTF-16 code units exactly, with no culture-specific
				// folding.
				if( string1.IndexOf(string2, StringComparison.Ordinal) < 0 )
				{
					return AtomicBooleanValue.FALSE;                
				}
            
				return AtomicBooleanValue.TRUE;
			}
		}
	}
}
