using System;

namespace Pelvitia.XML.XBRL.XWand.Util
{
	/// <summary>
	/// A reference to the part of a specification that an error code rests on.
	/// </summary>
	public interface SpecDescription
	{
	}
}
