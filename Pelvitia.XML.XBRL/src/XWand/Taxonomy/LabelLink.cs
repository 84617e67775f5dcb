/*
 * Declares label lookup and label addition on a label link. In LabelLinkImpl the standard-label
 * and three-argument lookups both pass null link role and arcrole to the five-argument getLabel.
 */
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// The label extended link of a linkbase.
	/// </summary>
	public interface LabelLink : ResourceLink
	{
		void addLabel(Anchor anchor, Label label);
		TaxonomySet OwnerTaxonomySet {get;}
		ResourceLinkModel addLabel(Anchor anchor, string labelValue, string lang, XLinkDecl xlDecl, string destResRole);
		Label getLabel(Anchor anchor, string resRole, string lang);
		Label getLabel(Anchor anchor, string role, string arcrole, string resRole, string lang);
		Label getStandardLabel(Anchor anchor, string lang);
	}
}
