/*
 * Declares the xs:any wildcard particle: a namespace string and a processContents string, each
 * paired with its own Specified flag.
 */
using System;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// An xs:any wildcard particle.
	/// </summary>
	public interface Any : Particle
	{
		/// <summary>
		/// Any_Fields holds the string constants for this value, such as ##any and ##other.
		/// </summary>
		System.String Namespace {get;set;}
		bool NamespaceSpecified {get;set;}
		System.String ProcessContents {get;set;}
		bool ProcessContentsSpecified {get;set;}
	}
}
