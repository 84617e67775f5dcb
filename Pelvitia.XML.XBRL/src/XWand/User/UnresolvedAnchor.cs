using System;
namespace Pelvitia.XML.XBRL.XWand.User
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A locator target that could not be resolved.
	/// </summary>
	public interface UnresolvedAnchor : Anchor
	{
		String FragmentIdentifier {get;set;}
		String SystemId {get;set;}
	}
}
