using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XLink.Dataset;
using System;
namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	/// <summary>
	/// A processor that reads one kind of link (presentation, calculation, label, ...) of the
	/// documents of a taxonomy set or instance into the data model.
	/// </summary>
	public interface LinkProcessor
	{
		void addDocument(DOMResource domRes);
		bool canProcess(String role, String href, String mode);
		bool canProcess(XLinkDeclaration xlDecl);
		void clear();
		XBRLErrorHandler ErrorHandler {get;set;}
		LinkType LinkType {get;}
		String Name {get;}
		void process(System.Object xbrlObj, ProcessInformation procInfo);
		XLinkDataSet XLinkDataSet {get;}
	}
}
