namespace Pelvitia.XML.XPointer
{
	/// <summary>
	/// Location type codes shared by the location classes. Zero is left for a location whose type
	/// is not set yet.
	/// </summary>
	public sealed class XPointerConstants
	{
		/// <summary>A node location (XPNode).</summary>
		public const short LOC_TYPE_XPTR = 1;
		public const short LOC_TYPE_POINT = 2;
		public const short LOC_TYPE_RANGE = 3;

		private XPointerConstants()
		{
		}
	}
}
