using System;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// The address of an xlink:href: its URI part as written, its fragment identifier ("" when
	/// there is none) and the escaped absolute URI it resolves to against the XML base.
	/// </summary>
	public interface Address
	{
		String URI { get; }
		String FragmentIdentifier { get; }
		String EncodedAbsoluteURI { get; }
	}
}
