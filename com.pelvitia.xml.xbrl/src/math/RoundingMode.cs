/*
 * Declares eight rounding modes whose implicit values run from 0 to 7 in order, so reordering
 * changes them.
 */
using System;

namespace com.pelvitia.xml.xbrl.math
{
	
	[System.Runtime.InteropServices.Guid("59E22C0C-7F9F-3333-A2DA-C79E1D9A69DC")]
	public enum RoundingMode
	{
		ROUND_UP, 
		ROUND_DOWN, 
		ROUND_CEILING, 
		ROUND_FLOOR, 
		ROUND_HALF_DOWN, 
		ROUND_HALF_EVEN, 
		ROUND_HALF_UP, 
		ROUND_UNNECESSARY
	}
}
