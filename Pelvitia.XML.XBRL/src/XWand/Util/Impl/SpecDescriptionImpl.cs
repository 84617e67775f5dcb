using System;

namespace Pelvitia.XML.XBRL.XWand.Util.Impl
{
	/// <summary>
	/// Creates the specification references of an exception. No error code carries a
	/// specification reference in this build, so the list is empty.
	/// </summary>
	public class SpecDescriptionImpl : SpecDescription
	{
		public static SpecDescription[] createSpecDescriptions(Object exception)
		{
			return new SpecDescription[0];
		}
	}
}
