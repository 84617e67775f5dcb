#define INCLUDE_GUID_ATTRIBS
using System;
using System.Runtime.InteropServices;
namespace com.pelvitia.xml.xbrl.datamodel.common
{
	
	/// <summary> The <code>LinkbaseInformation</code> interface represents an information of a linkbase.
	/// <br>
	/// A <code>LinkbaseInformation</code> instance corresponds to XBRL linkbase.
	/// DocumentInformation class represents XBRL taxonomies and linkbases and XBRL instanes. 
	/// <br>
	/// LinkbaseInformation has a link to the descendant linkbase of XBRL. 
	/// LinkbaseInformation has information of the child linkbase.
	/// 
	/// </summary>
	/// <seealso cref="DocumentInformation">
	/// 
	/// </seealso>
	/// <seealso cref="common.DocumentInformation">
	///      common.DocumentInformation
	/// </seealso>
	[Guid("AC0EFB2F-59AE-3D05-8E47-026F221FA36C")]
	public interface LinkbaseInformation:DocumentInformation
	{
		/// <summary> Returns owner document information. 
		/// <br>
		/// </summary>
		DocumentInformation OwnerDocumentInformation
		{
			// The owner can only be read. A linkbase information stays bound to the document
			// information that created it.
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
			// Each of the five counts bounds the index accepted by the matching get method of the
			// same linkbase kind. Valid indexes run from 0 to count minus 1.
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
		XBRLDocumentType DocumentType
		{
			// DocumentType is read-only and tells which XBRLDocumentType this object represents,
			// for example DOCUMENT_TYPE_LINKBASE, without a type test on the interface.
			get;
		}

		/// <summary> Gets a specified presentation linkbase information.
		/// </summary>
		/// <param name="index">The index of presentation linkbase information.
		/// </param>
		LinkbaseInformation getPresentationLinkbaseInformation(int index);

		/// <summary> Adds a specified presentation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addPresentationLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified presentation linkbase information.
		/// 
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertPresentationLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified presentation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removePresentationLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified presentation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsPresentationLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Gets a specified calculation linkbase information.
		/// </summary>
		/// <param name="index">The index of calculation linkbase information.
		/// </param>
		LinkbaseInformation getCalculationLinkbaseInformation(int index);

		/// <summary> Adds a specified calculation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addCalculationLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified calculation linkbase information.
		/// 
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertCalculationLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified calculation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removeCalculationLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified calculation linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsCalculationLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Gets a specified definition linkbase information.
		/// </summary>
		/// <param name="index">The index of definition linkbase information.
		/// </param>
		LinkbaseInformation getDefinitionLinkbaseInformation(int index);

		/// <summary> Adds a specified definition linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addDefinitionLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified definition linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertDefinitionLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified definition linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removeDefinitionLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified definition linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsDefinitionLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Gets a specified label linkbase information.
		/// </summary>
		/// <param name="index">The index of label linkbase information.
		/// </param>
		LinkbaseInformation getLabelLinkbaseInformation(int index);

		/// <summary> Adds a specified label linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addLabelLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified label linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertLabelLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified label linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removeLabelLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified label linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsLabelLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Gets a specified reference linkbase information.
		/// </summary>
		/// <param name="index">The index of reference linkbase information.
		/// </param>
		LinkbaseInformation getReferenceLinkbaseInformation(int index);

		/// <summary> Adds a specified reference linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation.
		/// </param>
		void  addReferenceLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Inserts a specified reference linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to insert.
		/// </param>
		/// <param name="lbInfoRef">The instance of LinkbaseInformation to refer to.
		/// </param>
		void  insertReferenceLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);

		/// <summary> Removes a specified reference linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to remove.
		/// </param>
		bool removeReferenceLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Searchs the specified reference linkbase information.
		/// </summary>
		/// <param name="lbInfo">The instance of LinkbaseInformation to search.
		/// </param>
		bool containsReferenceLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary> Creates LinkbaseInformation instance.
		/// 
		/// </summary>
		/// <returns>Returns LinkbaseInformation instance.
		/// </returns>
		LinkbaseInformation createLinkbaseInformation();

		/// <summary> Creates XBRLXLinkDecl instance.
		/// 
		/// </summary>
		/// <returns>Returns XBRLXLinkDecl instance.
		/// </returns>
		XBRLXLinkDecl createXLinkDecl();

		/// <summary>
		/// SchemaLocation is not declared in DocumentInformation's shown members. It is declared
		/// here and again on InstanceInformation, so both kinds of document expose it separately.
		/// </summary>
		string SchemaLocation
		{
			get;
			set;
		}
	}
	
	/// <summary> The <code>XBRLArc</code> interface represents Abstract of XBRL arc.
	/// <br>
	/// A <code>XBRLArc</code> instance corresponds to xl:arc element of XBRL linkbase.
	/// </summary>
	[Guid("F297F18E-9658-33F1-BC9D-1847BA39706C")]
	public interface XBRLArc
	{
		/// <summary> Sets arcrole.
		/// </summary>
		string ArcRole
		{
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
			// Priority is a plain int with no range shown here, so zero and negative values can be
			// stored. Callers that rank arcs must decide for themselves how equal priorities are
			// ordered.
			get;
			
			set;
		}

		/// <summary> Returns owner XBRLXLinkDecl.
		/// </summary>
		XBRLXLinkDecl OwnerXLinkDecl
		{
			// The owner is read-only. An arc belongs to the XBRLXLinkDecl that created it and
			// cannot be moved to another declaration through this interface.
			get;
		}

		/// <summary> Returns arc type.
		/// </summary>
		XBRLArcType ArcType
		{
			// ArcType has only a getter, so an arc's kind is fixed at creation through
			// XBRLXLinkDecl.createArc. To change the kind, create a new arc.
			get;
		}
	}
	
	/// <summary> The <code>XBRLArcType</code> interface has XBRL arc type constant value.
	/// </summary>
	[Guid("3F2F6B6A-1CD3-3380-82D4-A6F2A1CB5C6D")]
	public enum XBRLArcType
	{
		/// <summary> Arc type presentation.
		/// </summary>
		ARC_TYPE_PRESENTATION = 1,
		
		/// <summary> Arc type calculation.
		/// </summary>
		ARC_TYPE_CALCULATION = 2,
		
		/// <summary> Arc type definition.
		/// </summary>
		ARC_TYPE_DEFINITION = 3,
		
		/// <summary> Arc type label.
		/// </summary>
		ARC_TYPE_LABEL = 4,
		
		/// <summary> Arc type reference.
		/// </summary>
		ARC_TYPE_REFERENCE = 5,
		
		/// <summary> Arc type footnote.
		/// </summary>
		ARC_TYPE_FOOTNOTE = 100
		
	}
	/// <summary>
	/// These three strings are the accepted values for XBRLArc.Use. Compare Use against these
	/// constants rather than retyping the literals, because the match is an exact, case-sensitive
	/// string comparison.
	/// </summary>
	[Guid("6D7A27F8-9614-3995-802A-BD004CD1318B")]
	public struct XBRLArc_Fields
	{
		/// <summary> The value of 'use' attribute. Resouce is optional.
		/// </summary>
		public const string USE_OPTIONAL = "optional";
		
		/// <summary> The value of 'use' attribute. Resouce is prohibited.
		/// </summary>
		public const string USE_PROHIBITED = "prohibited";
		
		/// <summary> The value of 'use' attribute. Resouce is required.
		/// </summary>
		public const string USE_REQUIRED = "required";
	}
	
	/// <summary> The <code>XBRLDocumentType</code> interface has xbrl document constant value.
	/// </summary>
	[Guid("B7811891-C47D-3853-A03D-899A42F6E7E9")]
	public enum XBRLDocumentType
	{
		/// <summary> Document type instance.
		/// </summary>
		DOCUMENT_TYPE_INSTANCE = 1,	// $NON-NLS-1$
		
		/// <summary> Docuemnt type taxonomy.
		/// </summary>
		DOCUMENT_TYPE_TAXONOMY = 2,	// $NON-NLS-1$
		
		/// <summary> Document type linkbase.
		/// </summary>
		DOCUMENT_TYPE_LINKBASE = 3	// $NON-NLS-1$
		
	}
	
	/// <summary> The <code>XBRLLinkDataType</code> interface represents constant values of xbrl link data.
	/// <br>
	/// </summary>
	[Guid("6B4A9183-F734-33E3-B99D-2C81C417ECD1")]
	public enum XBRLLinkDataType
	{
		/// <summary> Presentation link type.
		/// </summary>
		LINK_DATA_TYPE_PRESENTATION = 1,	// $NON-NLS-1$
		
		/// <summary> Calculation link type.
		/// </summary>
		LINK_DATA_TYPE_CALCULATION = 2,	// $NON-NLS-1$
		
		/// <summary> Definition link type.
		/// </summary>
		LINK_DATA_TYPE_DEFINITION = 3,	// $NON-NLS-1$
		
		/// <summary> Label link type.
		/// </summary>
		LINK_DATA_TYPE_LABEL = 4,	// $NON-NLS-1$
		
		/// <summary> Reference link type.
		/// </summary>
		LINK_DATA_TYPE_REFERENCE = 5,	// $NON-NLS-1$
		
		/// <summary> Footnote link type.
		/// </summary>
		LINK_DATA_TYPE_FOOTNOTE = 100	// $NON-NLS-1$
		
	}
	
	/// <summary> The <code>XBRLLocator</code> interface represents abstract of xbrll:loc.
	/// <br>
	/// A <code>XBRLLocator</code> instance corresponds to xbrll:loc of XBRL linkbase.
	/// XBRLLocator has a link to XBRLXLinkDecl.
	/// 
	/// </summary>
	[Guid("0DF91834-FD1D-31CB-80EA-A29A1C6FF9F7")]
	public interface XBRLLocator
	{
		/// <summary> Sets title.
		/// </summary>
		string Title
		{
			get;
			
			set;
		}

		/// <summary> Sets role.
		/// </summary>
		string Role
		{
			get;
			
			set;
		}

		/// <summary> Sets label.
		/// </summary>
		string Label
		{
			get;
			
			set;
		}

		/// <summary> Returns owner XBRLXLinkDecl.
		/// </summary>
		XBRLXLinkDecl OwnerXLinkDecl
		{
			// A locator cannot be moved between declarations. It is made by
			// XBRLXLinkDecl.createLocator and keeps that owner.
			get;
		}
	}
	/// <summary>
	/// ROLE_ROOT is a locator role, while ROLE_STANDARD and ROLE_TOTAL use label role addresses but
	/// are grouped here as locator role values. Keep each string byte-exact, because roles are
	/// compared as whole URIs.
	/// </summary>
	[Guid("1997D2E5-01A0-3B78-9F16-7A1BA0810915")]
	public struct XBRLLocator_Fields
	{
		/// <summary> The value of 'role' attribute. root.
		/// </summary>
		public const string ROLE_ROOT = "http://www.xbrl.org/linkprops/locator/root";
		
		/// <summary> The value of 'role' attribute. standard.
		/// </summary>
		public const string ROLE_STANDARD = "http://www.xbrl.org/linkprops/label/standard";
		
		/// <summary> The value of 'role' attribute. total.
		/// </summary>
		public const string ROLE_TOTAL = "http://www.xbrl.org/linkprops/label/total";
	}
	
	/// <summary> The <code>XBRLXLinkDecl</code> interface represents the abstract of xbrll:extends.
	/// <br>
	/// A <code>XBRLXLinkDecl</code> instance corresponds to a xbrll:extends element or xl:extends element of XBRL instance.
	/// </summary>
	[Guid("D3E869DF-6C67-3B3B-9ED0-7A035770AEB7")]
	public interface XBRLXLinkDecl
	{
		/// <summary> Sets title.
		/// </summary>
		string Title
		{
			get;
			
			set;
		}

		/// <summary> Sets role.
		/// </summary>
		string Role
		{
			get;
			
			set;
		}

		/// <summary> Returns owner DocumentInformation.
		/// </summary>
		DocumentInformation OwnerDocumentInformation
		{
			// The owner document is fixed when the declaration is made by a createXLinkDecl call
			// and cannot be reassigned.
			get;
		}

		/// <summary> Creates XBRLArc instance.
		/// 
		/// </summary>
		/// <param name="type">Arc type.
		/// </param>
		/// <returns> Returns XBRLArc instance.
		/// </returns>
		XBRLArc createArc(XBRLArcType type);

		/// <summary> Creates XBRLLocator instance.
		/// 
		/// </summary>
		/// <returns> Returns XBRLLocator instance.
		/// </returns>
		XBRLLocator createLocator();
	}
	/// <summary>
	/// These role addresses select the statement an extended link describes. A misspelt URI is
	/// simply a different role, so use the constants instead of copies of the literals.
	/// </summary>
	[Guid("510F022E-A431-33EA-999B-14F8DC0067D4")]
	public struct XBRLXLinkDecl_Fields
	{
		/// <summary> The value of 'role' attribute. balanceSheet.
		/// </summary>
		public const string ROLE_BALANCE_SHEET = "http://www.xbrl.org/linkprops/extended/balanceSheet";
		
		/// <summary> The value of 'role' attribute. incomeStatement.
		/// </summary>
		public const string ROLE_INCOME_STATEMENT = "http://www.xbrl.org/linkprops/extended/incomeStatement";
		
		/// <summary> The value of 'role' attribute. statementOfComrehensiveIncome.
		/// </summary>
		public const string ROLE_STATEMENT_OF_COMPREHENSIVE_INCOME = "http://www.xbrl.org/linkprops/extended/statementOfComprehensiveIncome";
		
		/// <summary> The value of 'role' attribute. statementOfStockholdersEquity.
		/// </summary>
		public const string ROLE_STATEMENT_OF_STOCKHOLDERS_EQUITY = "http://www.xbrl.org/linkprops/extended/statementOfStockholdersEquity";
		
		/// <summary> The value of 'role' attribute. cashFlows.
		/// </summary>
		public const string ROLE_CASH_FLOWS = "http://www.xbrl.org/linkprops/extended/cashFlows";
	}
}
