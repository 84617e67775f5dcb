/*
 * Declares the shared view of an XPointer location (a node, a point or a range) that the
 * expression functions and processors read to move through a document and to get names and
 * string-values.
 */
using System;

namespace Pelvitia.XML.XPointer.Location
{
	/// <summary>
	/// An XPointer location: a node, a point or a range.
	/// </summary>
	public interface Location
	{
		/// <summary>
		/// These reuse the XPointerConstants codes; XPointerProcessor checks LOCATION_TYPE_NODE
		/// before casting a location to XPNode.
		/// </summary>
		const short LOCATION_TYPE_NODE = XPointerConstants.LOC_TYPE_XPTR;
		const short LOCATION_TYPE_POINT = XPointerConstants.LOC_TYPE_POINT;
		const short LOCATION_TYPE_RANGE = XPointerConstants.LOC_TYPE_RANGE;

		short LocationType { get; }
		/// <summary>
		/// range-to builds its ranges from the start point of the context location and the end
		/// point of each argument location.
		/// </summary>
		Point StartingPoint { get; }
		Point EndingPoint { get; }
		Range CoverRange { get; }
		Range InsideRange { get; }
		String BaseURI { get; }
		String StringValue { get; }
		String NamespaceURI { get; }
		String LocalPart { get; }
		String QName { get; }
		Location RootLocation { get; }
		Location ParentLocation { get; }
		LocationSet AttributeLocations { get; }
		LocationSet ChildLocations { get; }
		Location PreviousSiblingLocation { get; }
		Location NextSiblingLocation { get; }
	}

}
