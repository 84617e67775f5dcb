namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A reference resource of a reference link; it holds parts.
	/// </summary>
	public interface Reference : Resource
	{
		void addPart(Part part);
		PartList Parts {get;}
	}
}
