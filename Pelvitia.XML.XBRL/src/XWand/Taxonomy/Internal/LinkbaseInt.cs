namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Internal;

	/// <summary>
	/// Operations on a linkbase that only the processor and the data model use.
	/// </summary>
	public interface LinkbaseInt : Linkbase, XBRLDocumentInt
	{
		void addParentSchema(XMLSchema parentSchema);
		XBRLDocumentList ParentSchemas {get;}
		void removeParentSchema(XMLSchema parentSchema);
	}
}
