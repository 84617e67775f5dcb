/*
 * Declares the tree navigation shared by the instance, its items and tuples: parent and children,
 * the owning instance, and four ways to search an element together with its descendants.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// An element of an instance tree (root, item or tuple).
	/// </summary>
	public interface InstanceElement
	{
		InstanceElementList Children {get;}
		Instance OwnerInstance {get;}
		InstanceElement Parent {set;get;}
		void addChild(InstanceElement child);
		InstanceElementType ElementType {get;}
		/// <summary>
		/// Which elements are kept is decided by the filter's accept method.
		/// </summary>
		InstanceElementList getDescendantsAndSelf(InstanceElementFilter filter);
		InstanceElementList getDescendantsAndSelf(Taxonomy.ElementDecl elemDecl);
		InstanceElementList getDescendantsAndSelf(string namespace_Renamed, string name);
		InstanceElementList getDescendantsAndSelf(InstanceElementType elemType);
	}
}
