/*
 * Tests each attribute location of the context, in the order AttributeLocations gives, and adds
 * those that pass. A context with no attributes adds nothing.
 */
using System.Xml;
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The attribute axis; namespace declarations are not attributes.
	/// </summary>
	internal class AxisAttribute : AxisStep
	{
		internal static XmlNodeType PrincipalNodeType
		{
			get { return XmlNodeType.Attribute; }
		}

		internal AxisAttribute(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			LocationSet attributes = context.AttributeLocations;
			// The bound n is read once before the loop, so size is not queried again on each pass.
			for (int i = 0, n = attributes.size(); i < n; i++)
			{
				accept(attributes.getLocation(i), result);
			}
		}
	}
}
