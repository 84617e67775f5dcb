/*
 * COM-visible contract for an XLink extended-link declaration. It holds ordered LinkInformation
 * and IsolatedLinkInformation entries and builds arcs and locators for presentation, calculation,
 * definition, label, reference and footnote links. It can also look up locators by their label.
 * One path the signatures allow is to create two locators and an arc, join them with
 * createLinkInformation, and then pass the result to addLinkInformation. Every member carries a
 * fixed DispId, so late-bound COM callers depend on those numbers staying as they are.
 */
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Instance;
namespace Pelvitia.XML.XBRL.XWand.Common {
	[Guid("03643C21-8AD7"+"-4bd9-964C-"+"4D26E9657EC1")]
	public interface XLinkDecl : TitleHolder, DocumentationHolder {
		#region Title / Documentation
		/// <summary>
		/// The title and documentation members are redeclared with new from TitleHolder and
		/// DocumentationHolder. This puts them directly on this interface with DispIds of its own.
		/// </summary>
		[DispId(1610743808)]new TitleList Titles{get;}
		[DispId(1610743809)]new void addTitle(Title title);
		/// <summary>
		/// ref_Renamed is an existing title that serves as the reference point for the insertion.
		/// </summary>
		[DispId(1610743810)]new void insertTitle(Title title, Title ref_Renamed);
		[DispId(1610743811)]new bool removeTitle(Title title);
		[DispId(1610743812)]new DocumentationList Documentations{get;}
		[DispId(1610743813)]new void addDocumentation(Documentation documentation);
		[DispId(1610743814)]new void insertDocumentation(Documentation documentation, Documentation ref_Renamed);
		[DispId(1610743815)]new bool removeDocumentation(Documentation documentation);
		#endregion

		#region Connectorの生成
		/// <summary>
		/// The createNew* members cover the same arc and locator choices as the overloaded create*
		/// members below. Here each argument list gets its own method name, so no two members share
		/// a name.
		/// </summary>
		[DispId(1610743816)]PresentationArc createNewPresentationArc();
		[DispId(1610743817)]PresentationArc createNewPresentationArcWithArcrole(string arcrole);
		[DispId(1610743818)]CalculationArc createNewCalculationArc();
		[DispId(1610743819)]CalculationArc createNewCalculationArcWithArcrole(string arcrole);
		[DispId(1610743820)]DefinitionArc createNewDefinitionArc();
		[DispId(1610743821)]DefinitionArc createNewDefinitionArcWithArcrole(string arcrole);
		[DispId(1610743822)]LabelArc createNewLabelArc();
		[DispId(1610743823)]LabelArc createNewLabelArcWithArcrole(string arcrole);
		[DispId(1610743824)]ReferenceArc createNewReferenceArc();
		[DispId(1610743825)]ReferenceArc createNewReferenceArcWithArcrole(string arcrole);
		[DispId(1610743826)]FootnoteArc createNewFootnoteArc();
		[DispId(1610743827)]FootnoteArc createNewFootnoteArcWithArcrole(string arcrole);
		[DispId(1610743828)]PresentationLocator createNewPresentationLocator();
		/// <summary>
		/// The WithLang locator variants take a single string parameter named label, matching the
		/// createLocator overloads that take a label.
		/// </summary>
		[DispId(1610743829)]PresentationLocator createNewPresentationLocatorWithLang(string label);
		[DispId(1610743830)]CalculationLocator createNewCalculationLocator();
		[DispId(1610743831)]CalculationLocator createNewCalculationLocatorWithLang(string label);
		[DispId(1610743832)]DefinitionLocator createNewDefinitionLocator();
		[DispId(1610743833)]DefinitionLocator createNewDefinitionLocatorWithLang(string label);
		[DispId(1610743834)]LabelLocator createNewLabelLocator();
		[DispId(1610743835)]LabelLocator createNewLabelLocatorWithLang(string label);
		[DispId(1610743836)]ReferenceLocator createNewReferenceLocator();
		[DispId(1610743837)]ReferenceLocator createNewReferenceLocatorWithLang(string label);
		[DispId(1610743838)]FootnoteLocator createNewFootnoteLocator();
		[DispId(1610743839)]FootnoteLocator createNewFootnoteLocatorWithLang(string label);
		#endregion

		#region プロパティ
		#region Attributes
		/// <summary>
		/// The DispIds in this attribute region are not consecutive. Id, Title and Role each step
		/// by two, while read-only RoleSpecified steps by one. Renumbering any of them breaks COM
		/// clients that bind by DISPID.
		/// </summary>
		[DispId(1610743840)]
		string Id{get; set;}
		[DispId(1610743842)]
		string Title{get; set;}
		[DispId(1610743844)]
		string Role{get; set;}
		/// <summary>
		/// RoleSpecified is read-only and sits beside the settable Role, so it is a separate query
		/// and not an alias for Role.
		/// </summary>
		[DispId(1610743846)]
		bool RoleSpecified{get;}
		#endregion 

		#region Elements
		/// <summary>
		/// These are the entries added through the SET-control members and read back as an ordered
		/// list.
		/// </summary>
		[DispId(1610743847)]LinkInformationList LinkInformationList{get;}
		/// <summary>
		/// Back-reference to the document that owns the declaration. It is read-only.
		/// </summary>
		[DispId(1610743848)]XBRLDocument OwnerDocument{get;}
		#endregion

		/// <summary>
		/// The DispId jumps from 1610743849 here to 1610743851 for the next member.
		/// </summary>
		[DispId(1610743849)]
		string Language{get; set;}
		#endregion

		#region SET制御
		[DispId(1610743851)]void addLinkInformation(LinkInformation linkInfo);
		/// <summary>
		/// The new entry is placed relative to ref_Renamed, which is an existing entry in the list.
		/// </summary>
		[DispId(1610743852)]void insertLinkInformation(LinkInformation linkInfo, LinkInformation ref_Renamed);
		/// <summary>
		/// The bool result tells the caller whether the removal took place.
		/// </summary>
		[DispId(1610743853)]bool removeLinkInformation(LinkInformation linkInfo);
		#endregion

		#region create*
		/// <summary>
		/// Joins a source locator, a destination locator and an arc into one LinkInformation. This
		/// takes existing objects, unlike the label-based overloads further down.
		/// </summary>
		[DispId(1610743854)]LinkInformation createLinkInformation(Locator srcLoc,Locator destLoc,Arc arc);
		/// <summary>
		/// The overload without an argument leaves the arcrole unspecified; the string overload
		/// supplies it.
		/// </summary>
		[DispId(1610743855)]PresentationArc createPresentationArc();
		[DispId(1610743856)]PresentationArc createPresentationArc(string arcrole);
		[DispId(1610743857)]CalculationArc createCalculationArc();
		[DispId(1610743858)]CalculationArc createCalculationArc(string arcrole);
		[DispId(1610743859)]DefinitionArc createDefinitionArc();
		[DispId(1610743860)]DefinitionArc createDefinitionArc(string arcrole);
		[DispId(1610743861)]LabelArc createLabelArc();
		[DispId(1610743862)]LabelArc createLabelArc(string arcrole);
		[DispId(1610743863)]ReferenceArc createReferenceArc();
		[DispId(1610743864)]ReferenceArc createReferenceArc(string arcrole);
		[DispId(1610743865)]FootnoteArc createFootnoteArc();
		[DispId(1610743866)]FootnoteArc createFootnoteArc(string arcrole);
		/// <summary>
		/// The locator overloads mirror the arc overloads, except that the string argument is a
		/// label instead of an arcrole.
		/// </summary>
		[DispId(1610743867)]PresentationLocator createPresentationLocator();
		[DispId(1610743868)]PresentationLocator createPresentationLocator(string label);
		[DispId(1610743869)]CalculationLocator createCalculationLocator();
		[DispId(1610743870)]CalculationLocator createCalculationLocator(string label);
		[DispId(1610743871)]DefinitionLocator createDefinitionLocator();
		[DispId(1610743872)]DefinitionLocator createDefinitionLocator(string label);
		[DispId(1610743873)]LabelLocator createLabelLocator();
		[DispId(1610743874)]LabelLocator createLabelLocator(string label);
		[DispId(1610743875)]ReferenceLocator createReferenceLocator();
		[DispId(1610743876)]ReferenceLocator createReferenceLocator(string label);
		[DispId(1610743877)]FootnoteLocator createFootnoteLocator();
		[DispId(1610743878)]FootnoteLocator createFootnoteLocator(string label);
		#endregion

		#region IsolatedLinkInformation
		/// <summary>
		/// These entries form a separate ordered list from LinkInformationList, with their own add,
		/// insert and remove members.
		/// </summary>
		[DispId(1610743879)]IsolatedLinkInformationList IsolatedLinkInformationList{get;}
		[DispId(1610743880)]void addIsolatedLinkInformation(IsolatedLinkInformation linkInfo);
		[DispId(1610743881)]void insertIsolatedLinkInformation(IsolatedLinkInformation linkInfo, IsolatedLinkInformation ref_Renamed);
		[DispId(1610743882)]bool removeIsolatedLinkInformation(IsolatedLinkInformation linkInfo);
		#endregion

		#region Locatorの検索
		/// <summary>
		/// getLocatorByLabel returns a single locator, while getLocatorsByLabel returns a list. A
		/// label can therefore map to more than one locator.
		/// </summary>
		[DispId(1610743883)]Locator getLocatorByLabel(string label);
		[DispId(1610743884)]LocatorList getLocatorsByLabel(string label);
		#endregion

		#region LinkType指定のcreate*
		/// <summary>
		/// This overload names both ends by locator label and chooses the arc kind with linkType,
		/// not by the caller passing objects in.
		/// </summary>
		[DispId(1610743885)]LinkInformation createLinkInformation(LinkType linkType,string srcLocLabel,string destLocLabel,string arcrole);
		/// <summary>
		/// Here the destination is a resource, given by its label, role and id, in place of a
		/// destination locator.
		/// </summary>
		[DispId(1610743886)]LinkInformation createLinkInformation(LinkType linkType,string srcLocLabel,string destResLabel,string destResRole,string destResId,string arcrole);
		/// <summary>
		/// Pairs one locator with one anchor, with no arc and no second end.
		/// </summary>
		[DispId(1610743887)]IsolatedLinkInformation createIsolatedLinkInformation(Locator loc,Anchor anchor);
		/// <summary>
		/// The generic forms choose the concrete arc or locator kind from linkType. The typed
		/// create* methods above each fix one kind.
		/// </summary>
		[DispId(1610743888)]Arc createArc(LinkType linkType);
		[DispId(1610743889)]Arc createArc(LinkType linkType,string arcrole);
		[DispId(1610743890)]Locator createLocator(LinkType linkType);
		[DispId(1610743891)]Locator createLocator(LinkType linkType,string label);
		#endregion
	}
}
