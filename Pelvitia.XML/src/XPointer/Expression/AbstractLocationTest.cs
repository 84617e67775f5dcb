namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// Base of the node tests; each names its kind.
	/// </summary>
	internal abstract class AbstractLocationTest : LocationTest
	{
		internal abstract short LocationTestKind { get; }

		public abstract bool equals(Location.Location testLocation);
	}
}
