/*
 * Describes one arcrole type: its URI, id, cycles setting and owning schema, plus definition and
 * used-on lists that the add methods extend.
 */
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// A link:arcroleType definition.
	/// </summary>
	public interface ArcroleType
	{
		void addDefinition(Definition definition);
		void addUsedOn(UsedOn usedOn);
		void addUsedOn(string expandedName);
		string ArcroleURI {get;set;}
		string CyclesAllowed {get;set;}
		Definition Definition {get;}
		DefinitionList Definitions {get;}
		string Id {get;set;}
		XMLSchema OwnerXMLSchema {get;}
		UsedOnList UsedOns {get;}
	}
}
