namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal
{
	/// <summary>
	/// Operations shared by role and arcrole types that only the data model uses.
	/// </summary>
	public interface AbstractRoleTypeInt
	{
		bool Builtin {get;}
		bool hasUsedOn(string expandedName);
		bool s_equals(object other);
		void addDefinition(Definition definition);
		void addDefinition(string value);
		void addUsedOn(UsedOn usedOn);
		void addUsedOn(string expandedName);
		string Id {get;set;}
		string Name {get;set;}
		string OrgOwnerXMLSchema {get;set;}
		XMLSchema OwnerXMLSchema {get;}
	}
}
