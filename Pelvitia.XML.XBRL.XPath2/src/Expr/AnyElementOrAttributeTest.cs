/*
 * Tests whether an item is a node whose Type is 0 or 2; non-nodes and every other node type give
 * FALSE.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	class AnyElementOrAttributeTest:Pattern
	{
		public virtual AtomicBooleanValue matches(Item item, ExprContext context)
		{
			if (!item.IsNode())
			{
				return AtomicBooleanValue.FALSE;
			}
			switch (((Node) item).Type)
			{
				
				case 0: 
				case 2: 
					return AtomicBooleanValue.TRUE;
				
				default: 
					return AtomicBooleanValue.FALSE;
				
			}
		}
	}
}
