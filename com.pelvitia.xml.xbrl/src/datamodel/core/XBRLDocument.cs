#define INCLUDE_GUID_ATTRIBS
using System;
using System.Runtime.InteropServices;
namespace com.pelvitia.xml.xbrl.datamodel.core
{
	
	/// <summary> The <code>Item</code> interface represents an item declaration of taxonomy schema of XBRL.
	/// 
	/// An <code>Item</code> instance corresponds to xs:element element that has a type of xs:decimalItemType, xs:stringItemType and other types.
	/// <br>
	/// Item has access the elements corresponding values of instance.
	/// 
	/// </summary>
	[Guid("12A00273-3299-3C86-A1D7-F972A126C56F")]
	public interface Item:XBRLElement
	{
		/// <summary> Sets balance type.
		/// </summary>
		string Balance
		{
			// Balance holds free text. ItemBalanceType lists the expected values, "debit" and
			// "credit", but nothing in the signature restricts the string to them.
			get;
			
			set;
		}

		/// <summary> Sets stock type.
		/// </summary>
		string StockFlow
		{
			// StockFlow is also free text. Its expected values are "stock" and "flow" from
			// ItemStockType.
			get;
			
			set;
		}

		/// <summary> Sets abstract.
		/// </summary>
		bool Abstract
		{
			get;
			
			set;
		}

		/// <summary> Returns a list of context instances to element values of instance.
		/// </summary>
		System.Collections.IEnumerator Contexts
		{
			// This MarshalAs attribute makes the enumerator cross to COM as an interface pointer.
			// Removing it changes the exposed COM signature for existing clients.
			[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}

		/// <summary> Sets element type for customized element as simpleItemType
		/// </summary>
		/// <param name="namespaceURI"> Namespace URI of type
		/// </param>
		/// <param name="localName"> Local name of type 
		/// </param>
		void  setType(System.String namespaceURI, System.String localName);

		/// <summary> Gets list of xpaths of instance.
		/// </summary>
		/// <param name="context">context instance refered to.
		/// </param>
		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		System.Collections.IEnumerator getXPaths(com.pelvitia.xml.xbrl.datamodel.instance.Context context);

		/// <summary> Gets list of values of element in a specified xpath.
		/// </summary>
		/// <param name="context">context instance refered to.
		/// </param>
		/// <param name="xpath">Xpath of element.
		/// </param>
		[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		System.Collections.IEnumerator getValues(com.pelvitia.xml.xbrl.datamodel.instance.Context context, string xpath);

		/// <summary> Adds value of instance.
		/// </summary>
		/// <param name="context">Context referemnt.
		/// </param>
		/// <param name="xpath">Xpath of element.
		/// </param>
		/// <param name="value_Renamed">Value instance to add.
		/// </param>
		bool addValue(com.pelvitia.xml.xbrl.datamodel.instance.Context context, string xpath, com.pelvitia.xml.xbrl.datamodel.instance.Value value_Renamed);

		/// <summary> Removes value of instance.
		/// </summary>
		/// <param name="context">Context referemnt.
		/// </param>
		/// <param name="xpath">Xpath of element.
		/// </param>
		/// <param name="value_Renamed">Value instance to remove.
		/// </param>
		bool removeValue(com.pelvitia.xml.xbrl.datamodel.instance.Context context, string xpath, com.pelvitia.xml.xbrl.datamodel.instance.Value value_Renamed);

		/// <summary> Creates value instance. 
		/// </summary>
		/// <param name="type">Constant value of XBRLValueType.
		/// </param>
		/// <returns> Returns an instance of Value.
		/// </returns>
		com.pelvitia.xml.xbrl.datamodel.instance.Value createValue(com.pelvitia.xml.xbrl.datamodel.instance.XBRLValueType type);

		/// <summary> Clears value instances of instance.
		/// </summary>
		void  clearInstance();
		/// <summary>
		/// Name through ElementType repeat the XBRLElement members on this interface. Both
		/// declarations must stay in step, or the COM layout and the implementation will differ.
		/// </summary>
		string Name
		{
			get;
			
			set;
		}

		string Id
		{
			get;
			
			set;
		}

		/// <summary>
		/// The type can only be read here. To change it, call setType with the namespace and local
		/// name together, so the two parts never disagree.
		/// </summary>
		string TypeLocalName
		{
			get;
			
		}

		string TypeNamespaceURI
		{
			get;
			
		}

		string Documentation
		{
			get;
			
			set;
		}

		/// <summary>
		/// The owning taxonomy is read-only. An element stays attached to the TaxonomyInformation
		/// passed to XBRLDocument.createElement.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation OwnerTaxonomyInformation
		{
			get;
			
		}

		/// <summary>
		/// For an Item this is expected to read ELEMENT_TYPE_ITEM. ElementType is how callers tell
		/// Item, Tuple and OtherElement apart through an XBRLElement reference.
		/// </summary>
		XBRLElementType ElementType
		{
			get;
			
		}

	}
	
	/// <summary> The <code>ItemBalanceType</code> interface represents constant values of balance-type.</summary>
	[Guid("7E593885-FAD5-3CC4-BDEF-549F05FBE8F1")]
	public struct ItemBalanceType
    {
        
		/// <summary> balance type Debit.
		/// </summary>
        public const string BALANCE_DEBIT = "debit";
        
		/// <summary> balance type Credit.
		/// </summary>
        public const string BALANCE_CREDIT = "credit";
    }
	
	/// <summary> The <code>ItemStockType</code> interface represents constant values of stock-flow-type.</summary>
	[Guid("E9E3DC78-7D9A-37C3-8B3C-A7446477611F")]
    public struct ItemStockType
    {
        
		/// <summary> stock flow type stock.
		/// </summary>
        public const string STOCK_FLOW_STOCK = "stock";
        
		/// <summary> stock flow type flow.
		/// </summary>
        public const string STOCK_FLOW_FLOW = "flow";
    }
	
	/// <summary> The <code>OtherElement</code> interface represents an element declaration of taxonomy schema of XBRL.
	/// <br>
	/// A <code>OtherElement</code> instance corresponds to xs:element element that has xbrll:nonNumbericValued facet.
	/// </summary>
	[Guid("09B122C4-CB15-3DAF-8347-8D88040F19DB")]
	public interface OtherElement: XBRLElement
	{
		/// <summary> Returns name of substitution group type.
		/// </summary>
		string SubstitutionGroupLocalName
		{
			// The substitution group is split into a local name and a namespace. Both parts are
			// set together through setSubstitutionGroup, and each getter returns only its own
			// part.
			get;
			
		}

		/// <summary> Returns namespace URI of substitution group type.
		/// </summary>
		string SubstitutionGroupNamespaceURI
		{
			get;
			
		}

		/// <summary> Sets substitution group.
		/// </summary>
		void  setSubstitutionGroup(System.String namespaceURI, System.String localName);

		string Name
		{
			get;
			
			set;
		}

		string Id
		{
			get;
			
			set;
		}

		string TypeLocalName
		{
			get;
			
		}

		string TypeNamespaceURI
		{
			get;
			
		}

		bool Abstract
		{
			get;
			
			set;
		}

		string Documentation
		{
			get;
			
			set;
		}

		com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation OwnerTaxonomyInformation
		{
			get;
			
		}

		XBRLElementType ElementType
		{
			get;
			
		}

		/// <summary> Sets type.
		/// </summary>
		/// <param name="namespaceURI">Type namespace URI.
		/// </param>
		/// <param name="localName">Type local name.
		/// </param>
		void  setType(System.String namespaceURI, System.String localName);
	}
	
	/// <summary> The <code>Tuple</code> interface represents an tuple declaration of taxonomy schema of XBRL.
	/// <br>
	/// A <code>Tuple</code> instance correspond to an xs:element element that has type of xbrli:tupleType.
	/// 
	/// </summary>
	[Guid("72ACCB1E-D30B-3550-AEF5-ACA54D8182F1")]
	public interface Tuple:XBRLElement
	{
		/// <summary> Returns type name of the element.
		/// </summary>
		string TypeLocalName
		{
			// Tuple repeats the XBRLElement members. Tuple_Fields.TYPE_TUPLE holds the local name
			// "tupleType" only; the namespace is given separately when calling setType.
			get;
			
		}

		/// <summary> Returns type namespace URI of the element, 
		/// </summary>
		string TypeNamespaceURI
		{
			get;
			
		}

		/// <summary> Sets element type for customized element as tupleType
		/// </summary>
		/// <param name="namespaceURI"> Namespace URI of type
		/// </param>
		/// <param name="localName"> Local name of type 
		/// </param>
		void  setType(System.String namespaceURI, System.String localName);

		string Name
		{
			get;
			
			set;
		}

		string Id
		{
			get;
			
			set;
		}

		bool Abstract
		{
			get;
			
			set;
		}

		string Documentation
		{
			get;
			
			set;
		}

		com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation OwnerTaxonomyInformation
		{
			get;
			
		}

		XBRLElementType ElementType
		{
			get;
			
		}
	}
	/// <summary> The <code>Tuple</code> interface represents constant values.
	/// </summary>
	[Guid("5DE56CD8-1176-31B7-B9FA-7027069AEFF2")]
	public struct Tuple_Fields
	{
		/// <summary> The value of type attribute. tupleType.
		/// </summary>
		public const string TYPE_TUPLE = "tupleType";
	}
	
	/// <summary> The <code>XBRLDocument</code> interface represents process level data of XBRL instance document.
	/// 
	/// A <code>XBRLDocument</code> instance corresponds to process level data of instance. It has access to ' link data of the element tree.
	/// <br>
	/// XBRLDocument can create various instances. These instances are sources of other instances.
	/// 
	/// </summary>
	[Guid("F22A4931-7D27-3AE5-A8EB-F469F0DFBF61")]
	public interface XBRLDocument
	{
		/// <summary> Gets count of presentation link data.
		/// </summary>
		int RootPresentationLinkDataCount
		{
			// The three root counts bound the index passed to the matching getRoot...LinkData
			// method, from 0 to count minus 1.
			get;
			
		}

		/// <summary> Gets count of calculation link data.
		/// </summary>
		int RootCalculationLinkDataCount
		{
			get;
			
		}

		/// <summary> Gets count of definition link data.
		/// </summary>
		int RootDefinitionLinkDataCount
		{
			get;
			
		}

		/// <summary> Gets label link data.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.taxonomy.LabelLinkData LabelLinkData
		{
			// Label, reference and footnote link data are single objects with setters.
			// Presentation, calculation and definition link data are indexed lists of roots.
			get;
			
			set;
		}

		/// <summary> Gets reference link data.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.taxonomy.ReferenceLinkData ReferenceLinkData
		{
			get;
			
			set;
		}

		/// <summary> Gets footnote link data.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.instance.FootnoteLinkData FootnoteLinkData
		{
			get;
			
			set;
		}

		/// <summary> Gets count of elements if instance is taxonomy.
		/// </summary>
		int ElementCount
		{
			// ElementCount bounds getElement. Elements can also be found by name or id, but only
			// within a given TaxonomyInformation, so the same name may occur in two taxonomies.
			get;
			
		}

		/// <summary> Gets count of contexts.
		/// </summary>
		int ContextCount
		{
			// ContextCount bounds getContext. Contexts are created against an InstanceInformation
			// and a XBRLContextType, then added with addContext.
			get;
			
		}

		/// <summary> Gets count of taxonomy informations.
		/// </summary>
		int TaxonomyInformationCount
		{
			get;
			
		}

		/// <summary> Gets instance information.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.instance.InstanceInformation InstanceInformation
		{
			// InstanceInformation is a single settable object per document. It is distinct from
			// the indexed list of taxonomy informations.
			get;
			
			set;
		}

		/// <summary> Gets a specified presentation link data.
		/// </summary>
		/// <param name="index">The index of presentation link data.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.taxonomy.PresentationLinkData getRootPresentationLinkData(int index);

		/// <summary> Adds a specified presentation link data.
		/// </summary>
		/// <param name="linkData">The instance of PresentationLinkData.
		/// </param>
		void  addRootPresentationLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.PresentationLinkData linkData);

		/// <summary> Insert a specified presentation link data.
		/// </summary>
		/// <param name="linkData">The instance of PresentationLinkData to insert.
		/// </param>
		/// <param name="linkDataRef">The instance of PresentationLinkData to refer to.
		/// </param>
		void  insertRootPresentationLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.PresentationLinkData linkData, com.pelvitia.xml.xbrl.datamodel.taxonomy.PresentationLinkData linkDataRef);

		/// <summary> Removes a specified presentation link data.
		/// </summary>
		/// <param name="linkData">PresentationLinkData instance to the remove.
		/// </param>
		bool removeRootPresentationLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.PresentationLinkData linkData);

		/// <summary> Search a specified presentation link data.
		/// </summary>
		/// <param name="linkData">The instance of PresentationLinkData to search.
		/// </param>
		bool containsRootPresentationLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.PresentationLinkData linkData);

		/// <summary> Gets a specified calculation link data.
		/// </summary>
		/// <param name="index">The index of calculation link data.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.taxonomy.CalculationLinkData getRootCalculationLinkData(int index);

		/// <summary> Adds a specified calculation link data.
		/// </summary>
		/// <param name="linkData">The instance of CalculationLinkData.
		/// </param>
		void  addRootCalculationLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.CalculationLinkData linkData);

		/// <summary> Inserts a specified calculation link data.
		/// </summary>
		/// <param name="linkData">The instance of CalculationLinkData to insert.
		/// </param>
		/// <param name="linkDataRef">The instance of CalculationLinkData to refer to.
		/// </param>
		void  insertRootCalculationLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.CalculationLinkData linkData, com.pelvitia.xml.xbrl.datamodel.taxonomy.CalculationLinkData linkDataRef);

		/// <summary> Removes a specified calculation link data.
		/// </summary>
		/// <param name="linkData">CalculationLinkData instance to the remove.
		/// </param>
		bool removeRootCalculationLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.CalculationLinkData linkData);

		/// <summary> Searchs a specified calculation link data.
		/// </summary>
		/// <param name="linkData">The instance of CalculationLinkData to search.
		/// </param>
		bool containsRootCalculationLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.CalculationLinkData linkData);

		/// <summary> Gets a specified definition link data.
		/// </summary>
		/// <param name="index">The index of definition link data.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.taxonomy.DefinitionLinkData getRootDefinitionLinkData(int index);

		/// <summary> Adds a specified definition link data.
		/// </summary>
		/// <param name="linkData">The instance of DefinitionLinkData.
		/// </param>
		void  addRootDefinitionLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.DefinitionLinkData linkData);

		/// <summary> Inserts a specified definition link data.
		/// </summary>
		/// <param name="linkData">The instance of DefinitionLinkData to insert.
		/// </param>
		/// <param name="linkDataRef">The instance of DefinitionLinkData to refer to.
		/// </param>
		void  insertRootDefinitionLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.DefinitionLinkData linkData, com.pelvitia.xml.xbrl.datamodel.taxonomy.DefinitionLinkData linkDataRef);

		/// <summary> Searchs a specified definition link data.
		/// </summary>
		/// <param name="linkData">The instance of DefinitionLinkData to search.
		/// </param>
		bool containsRootDefinitionLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.DefinitionLinkData linkData);

		/// <summary> Removes a specified definition link data.
		/// </summary>
		/// <param name="linkData">DefinitionLinkData instance to the remove.
		/// </param>
		bool removeRootDefinitionLinkData(com.pelvitia.xml.xbrl.datamodel.taxonomy.DefinitionLinkData linkData);

		/// <summary> Gets a specified element.
		/// </summary>
		/// <param name="index">The index of element.
		/// </param>
		XBRLElement getElement(int index);

		/// <summary> Gets a specified element by name attribute.
		/// </summary>
		/// <param name="taxInfo">TaxonomyInformation instance.
		/// </param>
		/// <param name="name">Value of name attribute.
		/// </param>
		XBRLElement getElementByName(com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation taxInfo, System.String name);

		/// <summary> Gets a specified element by id attribute.
		/// </summary>
		/// <param name="taxInfo">TaxonomyInformation instance.
		/// </param>
		/// <param name="id">Value of id attribute.
		/// </param>
		XBRLElement getElementById(com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation taxInfo, System.String id);

		/// <summary> Adds a element of XBRL.
		/// </summary>
		/// <param name="elem">XBRL element.
		/// </param>
		void  addElement(XBRLElement elem);

		/// <summary> Insert a specified element.
		/// </summary>
		/// <param name="elem">The instance of XBRLElement to insert.
		/// </param>
		/// <param name="elemRef">The instance of XBRLElement to refer to.
		/// </param>
		void  insertElement(XBRLElement elem, XBRLElement elemRef);

		/// <summary> Removes a specified element.
		/// </summary>
		/// <param name="elem">XBRLElement instance to the remove.
		/// </param>
		bool removeElement(XBRLElement elem);

		/// <summary> Search a specified element.
		/// </summary>
		/// <param name="elem">The instance of XBRLElement to search.
		/// </param>
		bool containsElement(XBRLElement elem);

		/// <summary> Gets a context.
		/// </summary>
		/// <param name="index">The index of context.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.instance.Context getContext(int index);

		/// <summary> Adds a context.
		/// </summary>
		/// <param name="context">Context instance.
		/// </param>
		void  addContext(com.pelvitia.xml.xbrl.datamodel.instance.Context context);

		/// <summary> Insert a specified context.
		/// </summary>
		/// <param name="context">The instance of Context to insert.
		/// </param>
		/// <param name="contextRef">The instance of Context to refer to.
		/// </param>
		void  insertContext(com.pelvitia.xml.xbrl.datamodel.instance.Context context, com.pelvitia.xml.xbrl.datamodel.instance.Context contextRef);

		/// <summary> Removes a specified context.
		/// </summary>
		/// <param name="context">Context instance to the remove.
		/// </param>
		bool removeContext(com.pelvitia.xml.xbrl.datamodel.instance.Context context);

		/// <summary> Search a specified context.
		/// </summary>
		/// <param name="context">The instance of Context to search.
		/// </param>
		bool containsContext(com.pelvitia.xml.xbrl.datamodel.instance.Context context);

		/// <summary> Gets a taxonomy information.
		/// </summary>
		/// <param name="index">The index of Taxonomy Information.
		/// </param>
		com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation getTaxonomyInformation(int index);

		/// <summary> Adds a Taxonomy Information.
		/// </summary>
		/// <param name="taxInfo">The instance of Taxonomy Information.
		/// </param>
		void  addTaxonomyInformation(com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation taxInfo);

		/// <summary> Insert a specified Taxonomy Information.
		/// 
		/// </summary>
		/// <param name="taxInfo">The instance of Taxonomy Information to insert.
		/// </param>
		/// <param name="taxInfoRef">The instance of Taxonomy Information to refer to.
		/// </param>
		void  insertTaxonomyInformation(com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation taxInfo, com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation taxInfoRef);

		/// <summary> Removes a specified Taxonomy Information.
		/// </summary>
		/// <param name="taxInfo">Taxonomy Information to the remove.
		/// </param>
		bool removeTaxonomyInformation(com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation taxInfo);

		/// <summary> Search a specified Taxonomy Information.
		/// </summary>
		/// <param name="taxInfo">The instance of Taxonomy Information to search.
		/// </param>
		bool containsTaxonomyInformation(com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation taxInfo);

		/// <summary> Creates an instance of LinkData
		/// 
		/// </summary>
		/// <param name="type">Value is one of XBRLLinkDataType
		/// </param>
		/// <returns> Returns a LinkData instance
		/// </returns>
		com.pelvitia.xml.xbrl.datamodel.common.LinkData createLinkData(com.pelvitia.xml.xbrl.datamodel.common.XBRLLinkDataType type);

		/// <summary> Creates an instance of TaxonomyInformation.
		/// 
		/// </summary>
		/// <returns> Returns a TaxonomyInformation instance
		/// </returns>
		com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation createTaxonomyInformation();

		/// <summary> Creates an instance of InstanceInformation.
		/// 
		/// </summary>
		/// <returns> Returns a InstanceInformation instance
		/// </returns>
		com.pelvitia.xml.xbrl.datamodel.instance.InstanceInformation createInstanceInformation();

		/// <summary> Creates an instance of Context.
		/// 
		/// </summary>
		/// <param name="insInfo">An instance of InstanceInformation
		/// </param>
		/// <param name="type">Value is one of XBRLContextType
		/// </param>
		/// <returns> Returns a Context instance
		/// </returns>
		com.pelvitia.xml.xbrl.datamodel.instance.Context createContext(com.pelvitia.xml.xbrl.datamodel.instance.InstanceInformation insInfo, com.pelvitia.xml.xbrl.datamodel.instance.XBRLContextType type);

		/// <summary> Creates an instance of element.
		/// 
		/// </summary>
		/// <param name="taxInfo">An instance of taxonomy information.
		/// </param>
		/// <param name="type">Value is one of XBRLElementType.
		/// </param>
		/// <returns> Returns a element instance.
		/// </returns>
		XBRLElement createElement(com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation taxInfo, XBRLElementType type);

		/// <summary> Clears instance.
		/// </summary>
		void  clearInstance();
	}
	
	/// <summary> An interface of element that consists of taxonomy schema of XBRL instances.
	/// <br>
	/// </summary>
	[Guid("006288AF-3AB1-3F9E-95B9-AE2E008E2D93")]
	public interface XBRLElement
	{
		/// <summary>
		/// This base interface declares the members shared by Item, Tuple and OtherElement. Derived
		/// interfaces restate them, so any change here must be mirrored in each of them.
		/// </summary>
		string Name
		{
			// name attribute
			get;
			
			set;
		}
		// id attribute
		string Id
		{
			get;
			
			set;
		}
		// Taxonomy type attribute
		string TypeLocalName
		{
			// Neither type part has a setter. setType is the only way to change them, and it takes
			// both parts at once.
			get;
		}
		// Taxonomy type attribute
		string TypeNamespaceURI
		{
			get;
		}
		// Element is abstract
		bool Abstract
		{
			get;
			
			set;
		}

		string Documentation
		{
			get;
			
			set;
		}

		com.pelvitia.xml.xbrl.datamodel.taxonomy.TaxonomyInformation OwnerTaxonomyInformation
		{
			get;
			
		}

		XBRLElementType ElementType
		{
			// The values of ElementType are those of XBRLElementType. createElement uses the same
			// enum to choose which element kind to build.
			get;
			
		}

		/// <summary> Sets type.
		/// </summary>
		/// <param name="namespaceURI">Type namespace URI.
		/// </param>
		/// <param name="localName">Type local name.
		/// </param>
		void  setType(System.String namespaceURI, System.String localName);
	}
	
	/// <summary> An constant value of XBRLElementType.
	/// <br>
	/// XBRL reserve
	/// </summary>
	[Guid("5EEB81B7-B9B5-3D9B-A8AA-C420F7B69A13")]
	public enum XBRLElementType
	{
		
		/// <summary> XBRL Item. 
		/// 
		/// XBRL item is declared with substGroup="item". 
		/// An instance of Item class is created.
		/// </summary>
		ELEMENT_TYPE_ITEM = 1,
		
		/// <summary> XBRL Tuple. 
		/// 
		/// XBRL tuple is declared with substGroup="tuple". 
		/// An instance of Tuple class is created.
		/// </summary>
		ELEMENT_TYPE_TUPLE = 2,
		
		/// <summary> XBRL non numeric value. 
		/// 
		/// XBRL non numeric val is declared with nillable="true"" and complextType. 
		/// An instance of NonNumericValue is created.
		/// </summary>
		ELEMENT_TYPE_OTHER = 3
		
	}
	/// <summary>
	/// The instance namespace URI must match the namespace of the documents exactly. Changing this
	/// string changes which documents are recognised.
	/// </summary>
	[Guid("9DF0AF66-803A-3DB5-928E-2E9ADE3272E6")]
	public struct XBRLElement_Fields
	{
		/// <summary> The url of XBRL instance namespace.
		/// </summary>
		public const string XBRL_INSTANCE_NS_URI = "http://www.xbrl.org/2001/instance";
	}
	/// <summary>
	/// These are type local names only, such as "monetaryItemType", with no namespace prefix. Pair
	/// them with a namespace when calling setType.
	/// </summary>
	[Guid("4BF0887C-EC4B-3139-8C8F-97C9A4EB23A5")]
	public struct XBRLItemType
	{
		/// <summary> The value of type attribute. monetaryItemType.
		/// </summary>
		public const string TYPE_MONETARY_ITEM = "monetaryItemType";
		
		/// <summary> The value of type attribute. sharesItemType.
		/// </summary>
		public const string TYPE_SHARES_ITEM = "sharesItemType";
		
		/// <summary> The value of type attribute. decimalItemType.
		/// </summary>
		public const string TYPE_DECIMAL_ITEM = "decimalItemType";
		
		/// <summary> The value of type attribute. stringItemType.
		/// </summary>
		public const string TYPE_STRING_ITEM = "stringItemType";
		
		/// <summary> The value of type attribute. uriItemType.
		/// </summary>
		public const string TYPE_URI_ITEM = "uriItemType";
		
		/// <summary> The value of type attribute. dateTimeItemType.
		/// </summary>
		public const string TYPE_DATE_TIME_ITEM = "dateTimeItemType";
	}
}
