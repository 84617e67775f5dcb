/*
 * Node test that matches processing-instruction nodes whose name equals the stored name, and
 * reports that name and node kind to the path-pattern base class.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using Name = Pelvitia.XML.XBRL.XPath2.DM.Name;
	
	internal class ProcessingInstructionTest:PathPatternBase
	{
		override internal Name MatchName
		{
			get
			{
				return name;
			}
			
		}
		override internal byte MatchNodeType
		{
			get
			{
				return Node_Fields.PROCESSING_INSTRUCTION;
			}
			
		}
		private readonly Name name;

		internal ProcessingInstructionTest(Name name)
		{
			this.name = name;
		}
		
		public override AtomicBooleanValue matches(Item item, ExprContext context)
		{
			// The casts to Node run only after IsNode succeeds, because && stops at the first
			// false operand.
			return AtomicBooleanValue.valueOf((item.IsNode() && (name.Equals(((Node)item).Name)) && (((Node)item).Type == Node_Fields.PROCESSING_INSTRUCTION)));
		}
	}
}
