namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// The links of a set of documents.
	/// </summary>
	public interface XLinkDataSet
	{
		/// <summary>The documents read, by URI.</summary>
		DocumentHashtable DocumentsOnScope { get; }
		/// <summary>The links, by owner document.</summary>
		XLinkDeclarationHashtable XLinkDeclarations { get; }
		/// <summary>The locators and resources that start arcs, by the node they stand
		/// for.</summary>
		LocatorHashtable ResourceObjects { get; }
	}
}
