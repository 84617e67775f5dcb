/*
 * Holds the wildcard's namespace and processContents values, each paired with its own settable
 * Specified flag.
 */
using System;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// An xs:anyAttribute wildcard.
	/// </summary>
	public interface AnyAttr
	{
		System.String Namespace {get;set;}
		bool NamespaceSpecified {get;set;}
		System.String ProcessContents {get;set;}
		bool ProcessContentsSpecified {get;set;}
	}
}
