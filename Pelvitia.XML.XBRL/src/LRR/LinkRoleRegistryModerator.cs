using System;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Sax;
namespace Pelvitia.XML.XBRL.LRR
{
	
	/// <summary>accesses official LRR defined at resources/&lt;version-date&gt;.xml.<br />
	/// &lt;version-date&gt; means "yyyy-mm-dd" format version publish date.
	/// </summary>
	[System.Runtime.InteropServices.Guid("F087403F-3C1C-4a98-89C1-F833166A01FD")]
	public interface LinkRoleRegistryModerator
	{
		/// <summary>
		/// Resolver and builder used when the registry document is parsed.
		/// </summary>
		EntityResolver EntityResolver
		{
			get;
			set;
		}
		
		DocumentBuilder DocumentBuilder
		{
			get;
			set;
		}
		
		/// <summary>
		/// The parameterless overload loads the default registry, while the other takes a publish
		/// date in "yyyy-mm-dd" form.
		/// </summary>
		LinkRoleRegistryDataModel loadLinkRoleRegistry();
		
		LinkRoleRegistryDataModel loadLinkRoleRegistry(System.String versionDate);
	}
}
