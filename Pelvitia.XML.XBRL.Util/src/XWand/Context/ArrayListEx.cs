/*
 * ArrayList whose Add ignores duplicates by Equals and returns the existing index.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	internal class ArrayListEx : ArrayList
	{
		public override int Add(Object value)
		{
			if(!this.Contains(value))
				return base.Add(value);
			return this.IndexOf(value);
		}
	}
}
