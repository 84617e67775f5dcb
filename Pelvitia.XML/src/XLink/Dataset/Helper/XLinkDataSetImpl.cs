using System.Xml;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// The links found in a set of documents, built by XLinkBuilder.
	/// </summary>
	public sealed class XLinkDataSetImpl : XLinkDataSet
	{
		private XmlDocument topDocument;
		internal DocumentHashtableImpl documentsOnScope = new DocumentHashtableImpl();
		internal XLinkDeclarationHashtableImpl xlinkDeclarations = new XLinkDeclarationHashtableImpl();
		internal LocatorHashtableImpl startingResources = new LocatorHashtableImpl();

		/// <param name="topDocument">the document the data set was first built from</param>
		internal XLinkDataSetImpl(XmlDocument topDocument)
		{
			this.topDocument = topDocument;
		}

		public DocumentHashtable DocumentsOnScope
		{
			get { return documentsOnScope; }
		}

		public XLinkDeclarationHashtable XLinkDeclarations
		{
			get { return xlinkDeclarations; }
		}

		public LocatorHashtable ResourceObjects
		{
			get { return startingResources; }
		}
	}
}
