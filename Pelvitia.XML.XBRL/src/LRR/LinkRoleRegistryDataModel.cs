using System;
namespace Pelvitia.XML.XBRL.LRR
{
	// NOTE
	//  * only use.hrefs that match a &lt;usedOn&gt; element of the respective Role or Arcrole declaration.
	//  * LinkRoleRegistry element must not contain "xsi:schemaLocation" attribute, because Microsoft .NET framework cannot recognize and will throw an Exception.

	// NOTE
	//  * Now in api.xml parseStreams(), lrrLocation should be null.
	
	/// <summary>LRR data model.
	/// this class holds all data inside link role registry.
	/// 
	/// </summary>
	[System.Runtime.InteropServices.Guid("EE8A3432-0D90-4faf-94BF-468F7926A9DA")]
	public interface LinkRoleRegistryDataModel
	{
		bool RecommendedVersion
		{
		    get;
			
		}
		System.String LRRVersion
		{
		    get;
			
		}
		System.String VersionDate
		{
		    get;
			
		}
		/// <summary>
		/// A role or arcrole counts as registered only for the usedOn element named by
		/// usedOnNamespaceURI and usedOnLocalName.
		/// </summary>
		bool isRoleRegistered(System.String roleURI, System.String usedOnNamespaceURI, System.String usedOnLocalName);
		bool isArcroleRegistered(System.String roleURI, System.String usedOnNamespaceURI, System.String usedOnLocalName);
		RegisteredRoleList getRegisteredRoles(System.String roleURI);
		/// <summary>
		/// The filter and usedOn pair narrow the matches the plain overload returns.
		/// </summary>
		RegisteredRoleList getRegisteredRoles(System.String roleURI, RegisteredRoleFilter filter, System.String usedOnNamespaceURI, System.String usedOnLocalName);
		RegisteredArcroleList getRegisteredArcroles(System.String arcroleURI);
		RegisteredArcroleList getRegisteredArcroles(System.String arcroleURI, RegisteredArcroleFilter filter, System.String usedOnNamespaceURI, System.String usedOnLocalName);
		/// <summary>
		/// Every registered role and arcrole in the loaded registry.
		/// </summary>
		RegisteredRoleList RegisteredRoles
		{
			get;
		}
		RegisteredArcroleList RegisteredArcroles
		{
			get;
		}
	}
}
