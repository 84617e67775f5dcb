#define INCLUDE_GUID_ATTRIBS
using System;
using System.Runtime.InteropServices;
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
	
	/// <summary> The <code>Context</code> interface represents a xbrli:context element.
	/// 
	/// A <code>Context</code> instance corresponds to xbrli:context element that will has child elements, such as xbrli:entity, xbrli:period and so on. 
	/// </summary>
	[Guid("BC580246-7FC0-32D3-8DD2-E340EDFAA354")]
	public interface Context
	{
		/// <summary> Sets id attribute.
		/// </summary>
		string Id
		{
			// Id is settable. Values refer to their context through the Context object itself, so
			// renaming the id does not detach those values.
			get;
			
			set;
		}

		/// <summary> Sets entity element.
		/// </summary>
		XBRLEntity Entity
		{
			// Entity, Period, Unit and Scenario are each single settable parts. Build them with
			// the matching create method on this context before assigning them.
			get;
			
			set;
		}

		/// <summary> Sets period.
		/// </summary>
		Period Period
		{
			get;
			
			set;
		}

		/// <summary> Sets unit.
		/// </summary>
		Unit Unit
		{
			// Unit is carried on the context in this model. A Measure is one Unit kind, chosen
			// through XBRLUnitType in createUnit.
			get;
			
			set;
		}

		/// <summary> Sets scenario.
		/// </summary>
		Scenario Scenario
		{
			get;
			
			set;
		}

		/// <summary> Returns owner instance information.
		/// </summary>
		InstanceInformation OwnerInstanceInformation
		{
			// The owner is read-only. A context is bound to the InstanceInformation given to
			// XBRLDocument.createContext.
			get;
			
		}

		/// <summary> Returns context type.
		/// </summary>
		XBRLContextType ContextType
		{
			// ContextType is fixed at creation. Callers distinguish NumericContext from
			// NonNumericContext by checking it.
			get;
			
		}

		/// <summary> Creates XBRLEntity instance.
		/// 
		/// </summary>
		/// <returns> Returns XBRLEntity instance.
		/// </returns>
		XBRLEntity createEntity();

		/// <summary> Creates Period instance.
		/// 
		/// </summary>
		/// <returns> Returns Period instance.
		/// </returns>
		Period createPeriod(XBRLPeriodType type);

		/// <summary> Creates Unit instance.
		/// 
		/// </summary>
		/// <returns> Returns Unit instance.
		/// </returns>
		Unit createUnit(XBRLUnitType type);

		/// <summary> Creates Scenario instance.
		/// 
		/// </summary>
		/// <returns> Returns Scenario instance.
		/// </returns>
		Scenario createScenario();
	}
	
	/// <summary> The <code>DEPeriod</code> interface represents an instance of 'xbrli:duration' and seat in the instance of 'xbrli:period'.
	/// 
	/// An <code>DEPeriod</code> instance corresponds to xbrli:instant element in xbrli:context element. 
	/// 
	/// </summary>
	[Guid("EB84AEB6-E379-3D59-B338-0F9EAAA02683")]
	public interface DEPeriod:Period
	{
		/// <summary> Sets duration.
		/// </summary>
		string Duration
		{
			// Duration
			get;
			
			// Duration and EndDate are plain strings with no format enforced by this interface.
			// Parsing and checking them is left to the code that reads them.
			set;
		}

		/// <summary> Sets endDate.
		/// </summary>
		string EndDate
		{
			// End date duration
			get;
			
			set;
		}
		// A type of the period
		XBRLPeriodType PeriodType
		{
			// Each Period kind restates PeriodType so callers can branch on it without a type
			// test. DEPeriod, Instant, Forever and EmptyPeriod each report their own value.
			get;
		}
	}
	
	/// <summary> The <code>EmptyPeriod</code> interface represents the empty instance of period.
	/// 
	/// An <code>EmptyPeriod</code> instance corresponds to the value navigated in xbrli:period element has some mistake. 
	/// </summary>
	[Guid("2F3EE8FF-8154-3487-A5BE-06C76BE59928")]
	public interface EmptyPeriod:Period
	{
		// A type of the period
		XBRLPeriodType PeriodType
		{
			// EmptyPeriod stands for a period that could not be read correctly. It has no date
			// members, so callers must check PeriodType before they look for dates.
			get;
		}
	}
	
	/// <summary> The <code>Footnote</code> interface represents Footnote that is target of create a linkage.
	/// 
	/// A <code>Footnote</code> instance corresponds to xbrli:footnote element in instance. 
	/// 
	/// </summary>
	[Guid("BE9BC56E-A607-3A59-823B-B70F83DFCE3D")]
	public interface Footnote
	{
		/// <summary> Sets nodes.
		/// 
		/// 
		/// 
		/// </summary>
		System.Xml.XmlNodeList Nodes
		{
			// Nodes uses a System.Xml node list, while getNodes and setNodes use an MSXML list.
			// These are two separate representations of the footnote content.
			get;
			
			set;
		}

		/// <summary> Sets language.
		/// 
		/// 
		/// 
		/// </summary>
		string Language
		{
			// Language is a free string. No format is enforced here.
			get;
			
			set;
		}

		/// <summary> Returns value iterator.
		/// 
		/// 
		/// </summary>
		
		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		System.Collections.IEnumerator getValues() ;

		/// <summary> Gets list of nodes.
		/// </summary>
		xmllib.IXMLDOMNodeList getNodes();

		/// <summary> Sets list of nodes.
		/// </summary>
		void  setNodes(xmllib.IXMLDOMNodeList list);
	}
	
	/// <summary> The <code>FootnoteArc</code> interface represents xl:arc of footnote link.
	/// <br>
	/// A <code>FootnoteArc</code> corresponds to xl:arc element of XBRL linkbase.
	/// </summary>
	[Guid("02598098-3E39-3E8D-A1EA-7B203C4FEA9D")]
	public interface FootnoteArc:com.pelvitia.xml.xbrl.datamodel.common.XBRLArc
	{
		/// <summary> Sets arcrole.
		/// </summary>
		string ArcRole
		{
		// These members restate XBRLArc for COM exposure. Keep their types and order in step with
		// the base interface.
		get;
		set;
			
		}

		/// <summary> Sets title.
		/// </summary>
		string Title
		{
		get;
		set;
			
		}

		/// <summary> Sets use.
		/// </summary>
		string Use
		{
		get;
		set;
			
		}

		/// <summary> Sets priority.
		/// </summary>
		int Priority
		{
		get;
		set;
			
		}

		/// <summary> Returns owner XBRLXLinkDecl.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.common.XBRLXLinkDecl OwnerXLinkDecl
		{
			get;
			
		}

		/// <summary> Returns arc type.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.common.XBRLArcType ArcType
		{
			// For a footnote arc this is expected to be ARC_TYPE_FOOTNOTE, value 100, which
			// matches LINK_DATA_TYPE_FOOTNOTE.
			get;
			
		}
	}
	/// <summary> The <code>FootnoteArc</code> interface has arc role of footnote linkbase.
	/// </summary>
	[Guid("0E7651C8-9DB5-3809-8224-7A604EACE8C6")]
	public struct FootnoteArc_Fields
	{
		/// <summary> arc role value fact to footnote.
		/// </summary>
		public const string ARC_ROLE_FACT_FOOTNOTE = "http://www.xbrl.org/linkprops/arc/fact-footnote";
		/// <summary> arc role value footnote to fact.
		/// </summary>
		public const string ARC_ROLE_FOOTNOTE_FACT = "http://www.xbrl.org/linkprops/arc/footnote-fact";
	}
	
	/// <summary> The <code>FootnoteLinkData</code> interface represents a table structure to curry on the footnote link data.
	/// 
	/// The FootnoteLinkData instance can acquire the instance succeeded in the validation. The footnote information of the instance can be acquired.
	/// </summary>
	[Guid("53113B95-D8AF-340C-9CA0-4A23F8185D9F")]
	public interface FootnoteLinkData:com.pelvitia.xml.xbrl.datamodel.common.LinkData
	{
		/// <summary> Returns value iterator.
		/// 
		/// 
		/// </summary>
		System.Collections.IEnumerator Values
		{
			// Values lists the facts that have footnotes. getFootnotes and getResolvedFootnotes
			// then take one of those values and return its footnotes.
			[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}

		/// <summary> Gets footnote link data iterator.
		/// 
		/// 
		/// 
		/// </summary>
		/// <param name="value_Renamed">Instance of Value.
		/// </param>
		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		System.Collections.IEnumerator getFootnotes(Value value_Renamed);

		/// <summary> Gets resolved footnote link data iterator.
		/// 
		/// 
		/// 
		/// </summary>
		/// <param name="value_Renamed">Instance of Value.
		/// </param>
		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		System.Collections.IEnumerator getResolvedFootnotes(Value value_Renamed);

		/// <summary> Set footnote.
		/// 
		/// 
		/// 
		/// </summary>
		/// <param name="value_Renamed">Instance of Value.
		/// </param>
		/// <param name="footnote">Instance of Footnote.
		/// </param>
		bool addFootnote(Value value_Renamed, Footnote footnote);

		/// <summary> Removes footnote.
		/// 
		/// 
		/// 
		/// </summary>
		/// <param name="value_Renamed">Instance of Value.
		/// </param>
		/// <param name="footnote">Instance of Footnote.
		/// </param>
		bool removeFootnote(Value value_Renamed, Footnote footnote);

		/// <summary> Gets linkInformation informations.
		/// 
		/// 
		/// 
		/// </summary>
		/// <param name="value_Renamed">Instance of Value.
		/// </param>
		/// <param name="footnote">Instance of Footnote.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.common.LinkInformation getLinkInformation(Value value_Renamed, Footnote footnote);

		/// <summary> Set linkInformation informations.
		/// 
		/// 
		/// 
		/// </summary>
		/// <param name="value_Renamed">Instance of Value.
		/// </param>
		/// <param name="footnote">Instance of Footnote.
		/// </param>
		/// <param name="linkInfo">Instance of LinkInformation.
		/// </param>
		void  setLinkInformation(Value value_Renamed, Footnote footnote, com.pelvitia.xml.xbrl.datamodel.common.LinkInformation linkInfo);

		/// <summary> Creates Footnote instance.
		/// 
		/// 
		/// 
		/// </summary>
		Footnote createFootnote();

		/// <summary> Return owner XBRL document instance.
		/// 
		/// 
		/// 
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument OwnerDocument
		{
			// The owner document is read-only. The footnote link data stays bound to the
			// XBRLDocument that holds it.
			get;
			
		}

		/// <summary> Return link data type.
		/// 
		/// 
		/// 
		/// </summary>
		new com.pelvitia.xml.xbrl.datamodel.common.XBRLLinkDataType LinkDataType
		{
			// The new modifier hides LinkData.LinkDataType. A call through a LinkData reference
			// reaches the base member, so an implementation must return the same value from both.
			get;
			
		}

		/// <summary> Creates LinkInformation instance.
		/// 
		/// 
		/// 
		/// </summary>
		/// <param name="arc">Instance of resource Arc.
		/// </param>
		/// <param name="cArc">Instance of conceptual Arc.
		/// </param>
		/// <param name="srcLoc">Instance of locator of source.
		/// </param>
		/// <param name="destLoc">Instance of locator of destination.
		/// </param>
		new com.pelvitia.xml.xbrl.datamodel.common.LinkInformation createLinkInformation(com.pelvitia.xml.xbrl.datamodel.common.XBRLArc arc, com.pelvitia.xml.xbrl.datamodel.common.XBRLArc cArc, com.pelvitia.xml.xbrl.datamodel.common.XBRLLocator srcLoc, com.pelvitia.xml.xbrl.datamodel.common.XBRLLocator destLoc);
	}
	
	/// <summary> The <code>Forever</code> interface represents 'forever' instance in the instance of 'xbrli:period'.
	/// 
	/// An <code>Forever</code> instance corresponds to xbrli:forever element in xbrli:context element. 
	/// 
	/// </summary>
	[Guid("6C3468BD-A2D7-39FC-8A20-CE46763ED15B")]
	public interface Forever:Period
	{
		// A type of the period
		XBRLPeriodType PeriodType
		{
			get;
		}
	}
	
	/// <summary> The <code>InstanceInformation</code> interface represents information of instance.
	/// 
	/// An <code>InstanceInformation</code> instance corresponds to xbrl instance. The connection to an instance is possible. 
	/// 
	/// </summary>
	[Guid("0E051023-A61E-303C-8059-401548D6480E")]
	public interface InstanceInformation:com.pelvitia.xml.xbrl.datamodel.common.DocumentInformation
	{
		/// <summary> Returns owner XBRL document instance.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument OwnerDocument
		{
			get;
			
		}

		/// <summary> Sets system id.
		/// </summary>
		string SystemId
		{
			get;
			
			set;
		}

		/// <summary> Returns the number of presentation linkbase informations to include this linkbase.
		/// <br>
		/// </summary>
		int PresentationLinkbaseInformationCount
		{
			get;
		}

		/// <summary> Returns the number of calculation linkbase informations to include this linkbase.
		/// <br>
		/// </summary>
		int CalculationLinkbaseInformationCount
		{
			get;
		}

		/// <summary> Returns the number of definition linkbase informations to include this linkbase.
		/// <br>
		/// </summary>
		int DefinitionLinkbaseInformationCount
		{
			get;
		}

		/// <summary> Returns the number of label linkbase informations to include this linkbase.
		/// <br>
		/// </summary>
		int LabelLinkbaseInformationCount
		{
			get;
		}

		/// <summary> Returns the number of reference linkbase informations to include this linkbase.
		/// <br>
		/// </summary>
		int ReferenceLinkbaseInformationCount
		{
			get;
		}

		/// <summary> Returns the type of linkbase.
		/// <br>
		/// </summary>
		new com.pelvitia.xml.xbrl.datamodel.common.XBRLDocumentType DocumentType
		{
			get;
		}

		/// <summary> Gets a specified presentation linkbase information.
		/// </summary>
		/// <param name="index">The index of presentation linkbase information.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getPresentationLinkbaseInformation(int index);

		/// <summary> Adds a specified presentation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addPresentationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified presentation linkbase information.
		/// 
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertPresentationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified presentation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removePresentationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified presentation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsPresentationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Gets a specified calculation linkbase information.
		/// </summary>
		/// <param name="index">The index of calculation linkbase information.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getCalculationLinkbaseInformation(int index);

		/// <summary> Adds a specified calculation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addCalculationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified calculation linkbase information.
		/// 
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertCalculationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified calculation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removeCalculationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified calculation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsCalculationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Gets a specified definition linkbase information.
		/// </summary>
		/// <param name="index">The index of definition linkbase information.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getDefinitionLinkbaseInformation(int index);

		/// <summary> Adds a specified definition linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addDefinitionLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified definition linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertDefinitionLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified definition linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removeDefinitionLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified definition linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsDefinitionLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Gets a specified label linkbase information.
		/// </summary>
		/// <param name="index">The index of label linkbase information.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getLabelLinkbaseInformation(int index);

		/// <summary> Adds a specified label linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addLabelLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified label linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertLabelLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified label linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removeLabelLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified label linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsLabelLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Gets a specified reference linkbase information.
		/// </summary>
		/// <param name="index">The index of reference linkbase information.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getReferenceLinkbaseInformation(int index);

		/// <summary> Adds a specified reference linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addReferenceLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified reference linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertReferenceLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified reference linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removeReferenceLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified reference linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsReferenceLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);

		/// <summary> Creates LinkbaseInformation instance.
		/// 
		/// </summary>
		/// <returns>Returns LinkbaseInformation instance.
		/// </returns>
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation createLinkbaseInformation();

		/// <summary> Creates XBRLXLinkDecl instance.
		/// 
		/// </summary>
		/// <returns>Returns XBRLXLinkDecl instance.
		/// </returns>
		new com.pelvitia.xml.xbrl.datamodel.common.XBRLXLinkDecl createXLinkDecl();
		/// <summary>
		/// SchemaLocation is declared again here, apart from LinkbaseInformation. It is set per
		/// instance document.
		/// </summary>
		string SchemaLocation
		{
			get;
			
			set;
		}
	}
	
	/// <summary> The <code>Instant</code> interface represents 'instance' instance in the instance of 'xbrli:period'.
	/// 
	/// An <code>Instant</code> instance corresponds to xbrli:instant element in xbrli:context element. 
	/// </summary>
	[Guid("345697A5-E599-3AA3-BBF0-8A14709152D4")]
	public interface Instant:Period
	{
		/// <summary> Sets date  value .
		/// </summary>
		string Date
		{
			// Date is a plain string and is not parsed by this interface.
			get;
			
			set;
		}
		// A type of the period
		XBRLPeriodType PeriodType
		{
			get;
		}
	}
	
	/// <summary> The <code>Measure</code> interface represents a xbrli:measure element of instance.
	/// 
	/// A <code>Measure</code> instance corresponds to xbrli:measure element in xbrli:unit element. 
	/// </summary>
	[Guid("059646BC-56EF-3164-A21A-5431248B80EC")]
	public interface Measure:Unit
	{
		// Officiality for mesure
		string Value
		{
			// Value is the measure text as a free string. Nothing shown checks it against a unit
			// list.
			get;
			
			set;
		}
		// A type of the unit
		new XBRLUnitType UnitType
		{
			// UnitType hides Unit.UnitType through new. Both members must give the same value, or
			// callers using a Unit reference will see something different.
			get;
		}
	}
	
	/// <summary> The <code>NonNumericContext</code> interface represents a xbrli:context element that has
	/// a OtherValue.
	/// 
	/// </summary>
	[Guid("9A6E3CC9-BA36-3F65-970F-D2F349464EA1")]
	public interface NonNumericContext:Context
	{
		/// <summary> Sets id attribute.
		/// </summary>
		new string Id
		{
			// Every member here is redeclared with new. A call through a Context reference binds
			// to the base member, so an implementation must keep both in agreement.
			get;
			
			set;
		}

		/// <summary> Sets entity element.
		/// </summary>
		new XBRLEntity Entity
		{
			get;
			
			set;
		}

		/// <summary> Sets period.
		/// </summary>
		new Period Period
		{
			get;
			
			set;
		}

		/// <summary> Sets unit.
		/// </summary>
		new Unit Unit
		{
			get;
			
			set;
		}

		/// <summary> Sets Scenario.
		/// </summary>
		new Scenario Scenario
		{
			get;
			
			set;
		}

		/// <summary> Returns owner instance information.
		/// </summary>
		new InstanceInformation OwnerInstanceInformation
		{
			get;
			
		}

		/// <summary> Returns context type.
		/// </summary>
		new XBRLContextType ContextType
		{
			get;
			
		}

		/// <summary> Creates XBRLEntity instance.
		/// 
		/// </summary>
		/// <returns> Returns XBRLEntity instance.
		/// </returns>
		new XBRLEntity createEntity();

		/// <summary> Creates DEPeriod instance.
		/// 
		/// </summary>
		/// <returns> Returns DEPeriod instance.
		/// </returns>
		new Period createPeriod(XBRLPeriodType type);

		/// <summary> Creates Unit instance.
		/// 
		/// </summary>
		/// <returns> Returns Unit instance.
		/// </returns>
		new Unit createUnit(XBRLUnitType type);

		/// <summary> Creates Scenario instance.
		/// 
		/// </summary>
		/// <returns> Returns Scenario instance.
		/// </returns>
		new Scenario createScenario();
	}
	
	/// <summary> The <code>NonNumericValue</code> interface represents a xbrli:xXXXXX element of instance
	/// that has a OtherValue.
	/// </summary>
	[Guid("3E8071A9-CDBF-3125-B804-42817D4371F9")]
	public interface NonNumericValue:Value
	{
		/// <summary> Sets language.
		/// </summary>
		string Language
		{
			get;
			
			set;
		}

		/// <summary> Sets specified text.
			/// </summary>
		/// <exception cref="if"> specified text is not accepted by facets of a type of element the value structures..
		/// 
		/// </exception>
		/// <see> XBRLSimpleType.validatePattern
		/// 
		/// </see>
		string Specified
		{
			// Setting Specified is documented to reject text that the element type's facets do not
			// accept. Be ready for the setter to fail.
			get;
			
			set;
		}
		// Type of value( *NumericValue)
		new XBRLValueType ValueType
		{
			// ValueType hides Value.ValueType through new. Keep the two getters returning the same
			// value.
			get;
			
		}
	}
	
	/// <summary> The <code>NumericContext</code> interface represents a xbrli:context element.
	/// 
	/// </summary>
	[Guid("67361C63-5A67-3456-9617-94757D533B03")]
	public interface NumericContext:Context
	{
		/// <summary> Sets precision.
		/// </summary>
		int Precision
		{
			// Precision and CWA exist only on NumericContext. Code that holds a Context must check
			// ContextType before it casts to reach them.
			get;
			
			set;
		}

		/// <summary> Sets CWA.
		/// </summary>
		bool CWA
		{
			get;
			
			set;
		}

		/// <summary> Sets id attribute.
		/// </summary>
		new string Id
		{
			get;
			
			set;
		}

		/// <summary> Sets entity element.
		/// </summary>
		new XBRLEntity Entity
		{
			get;
			
			set;
		}

		/// <summary> Sets period.
		/// </summary>
		new Period Period
		{
			get;
			
			set;
		}

		/// <summary> Sets unit.
		/// </summary>
		new Unit Unit
		{
			get;
			
			set;
		}

		/// <summary> Sets Scenario.
		/// </summary>
		new Scenario Scenario
		{
			get;
			
			set;
		}

		/// <summary> Returns owner instance information.
		/// </summary>
		new InstanceInformation OwnerInstanceInformation
		{
			get;
			
		}

		/// <summary> Returns context type.
		/// </summary>
		new XBRLContextType ContextType
		{
			get;
			
		}

		/// <summary> Creates XBRLEntity instance.
		/// 
		/// </summary>
		/// <returns> Returns XBRLEntity instance.
		/// </returns>
		new XBRLEntity createEntity();

		/// <summary> Creates DEPeriod instance.
		/// 
		/// </summary>
		/// <returns> Returns DEPeriod instance.
		/// </returns>
		new Period createPeriod(XBRLPeriodType type);

		/// <summary> Creates Unit instance.
		/// 
		/// </summary>
		/// <returns> Returns Unit instance.
		/// </returns>
		new Unit createUnit(XBRLUnitType type);

		/// <summary> Creates Scenario instance.
		/// 
		/// </summary>
		/// <returns> Returns Scenario instance.
		/// </returns>
		new Scenario createScenario();
	}
	
	/// <summary> The <code>NumericValue</code> interface represents a xbrli:xXXXXX element of instance
	/// that has a NumericValue.
	/// </summary>
	[Guid("BFBED42A-A18E-3259-A493-75E7573EE290")]
	public interface NumericValue:Value
	{
		/// <summary> Sets calculated value.
		/// </summary>
		com.pelvitia.xml.xbrl.math.BigDecimal Calculated
		{
			// Calculated uses the program's own BigDecimal type rather than System.Decimal. It is
			// a separate member from the Specified text.
			get;
			
			set;
		}

		/// <summary> Sets specified text.
			/// </summary>
		/// <exception cref="if"> specified text is not accepted by facets of a type of element the value structures..
		/// 
		/// </exception>
		/// <see> XBRLSimpleType.validatePattern
		/// 
		/// </see>
		string Specified
		{
			// Specified is the text as written and Calculated is a numeric value. Setting one does
			// not necessarily update the other through this interface.
			get;
			
			set;
		}
		// Type of value( *NumericValue)
		new XBRLValueType ValueType
		{
			// ValueType hides Value.ValueType through new. Implementations must return the same
			// value through both interfaces.
			get;
			
		}
	}
}
