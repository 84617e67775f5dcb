/*
 * The public contract of a role type; AbstractRoleTypeImpl supplies every member here except
 * RoleURI, and RoleTypeInt extends it for internal use.
 */
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// A link:roleType definition.
	/// </summary>
	public interface RoleType
	{
		string RoleURI {set;get;}
		void addDefinition(Definition definition);
		void addUsedOn(UsedOn usedOn);
		void addUsedOn(string expandedName);
		Definition Definition {get;set;}
		DefinitionList Definitions {get;}
		string Id {get;set;}
		XMLSchema OwnerXMLSchema {get;}
		UsedOnList UsedOns {get;}
	}
}
