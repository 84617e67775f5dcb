using Pelvitia.XML.XBRL.LRR;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;

	/// <summary>
	/// Operations on an arcrole type that only the processor and the data model use.
	/// </summary>
	public interface ArcroleTypeInt : ArcroleType, AbstractRoleTypeInt
	{
		ArcroleTypeInt addReferenceCount();
		ArcroleTypeInt reduceReferenceCount();
		string ArcroleURI {get;set;}
		string CyclesAllowed {get;set;}
		RegisteredArcrole RegisteredArcrole {get;set;}
	}
}
