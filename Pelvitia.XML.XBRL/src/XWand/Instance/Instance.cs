/*
 * Declares the instance document model, which is itself an XBRLDocument and the root
 * InstanceElement. Factory methods build contexts, periods, units, measures, items, tuples and
 * their parts. Add, insert and remove methods manage the contexts, units and children the instance
 * holds, and lookups search its tree by filter, declaration, name or element type.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// An XBRL instance document: contexts, units, facts, tuples and footnote links.
	/// </summary>
	public interface Instance : XBRLDocument, InstanceElement
	{
		/// <summary>
		/// The ContextImpl id setter runs the instance's duplicate-id check only while Contexts
		/// contains that context, so an id set before the context is in the list is not checked by
		/// that setter.
		/// </summary>
		void addContext(Context context);
		void addUnit(Unit unit);
		Unit getUnitById(string id);
		bool removeContext(Context context);
		bool removeUnit(Unit unit);
		void insertChild(InstanceElement child, InstanceElement ref_Renamed);
		bool removeChild(InstanceElement child);
		InstanceElementList Children {get;}
		ContextList Contexts {get;}
		Context createContext();
		/// <summary>
		/// No scenario is taken here; ContextImpl exposes a separate Scenario setter for that part.
		/// </summary>
		Context createContext(string id, ContextEntity entity, Period period);
		ContextEntity createContextEntity();
		Divide createDivide();
		Divide createDivide(string id);
		Duration createDuration();
		Duration createDuration(string startDate, string endDate);
		Footnote createFootnote();
		Forever createForever();
		Identifier createIdentifier();
		Identifier createIdentifier(string value_Renamed, string scheme);
		Instant createInstant();
		Instant createInstant(string date);
		Measure createMeasure();
		Measure createMeasure(string namespaceURI, string localName);
		Multiply createMultiply();
		Multiply createMultiply(string id);
		NonNumericItem createNonNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl);
		NonNumericItem createNonNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl, Context context, string specified);
		NumericItem createNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl);
		/// <summary>
		/// Unlike the non-numeric overload, this one also takes a Unit, matching NumericItem.Unit.
		/// </summary>
		NumericItem createNumericItem(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl, Context context, Unit unit, string specified);
		Scenario createScenario();
		Segment createSegment();
		Tuple createTuple(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl);
		FootnoteLink FootnoteLink {get;}
		/// <summary>
		/// These four lookups repeat those of InstanceElement; called on the instance, they start
		/// at the root of its tree.
		/// </summary>
		InstanceElementList getDescendantsAndSelf(InstanceElementFilter filter);
		InstanceElementList getDescendantsAndSelf(ElementDecl elemDecl);
		InstanceElementList getDescendantsAndSelf(string namespace_Renamed, string name);
		InstanceElementList getDescendantsAndSelf(InstanceElementType elemType);
		ResourceLink getResourceLink(LinkType linkType);
		SimpleLinkProps getSchemaRefProps(XMLSchema schema);
		InstanceElementList getUserElementsByElementDecl(ElementDecl elemDecl);
		InstanceElementList getUserElementsByElementDecl(string namespace_Renamed, string name);
		XBRLDocumentList Schemas {get;}
		/// <summary>
		/// ProcessInformation.addInformation registers the schemas and linkbases of a taxonomy set,
		/// so documents it already holds are not read again.
		/// </summary>
		TaxonomySet TaxonomySet {get;set;}
		UnitList Units {get;}
	}
}
