using System;
using System.Collections;

using Pelvitia.XML.XBRL.Dimension.Mes;

namespace Pelvitia.XML.XBRL.Dimension
{

	/// <summary>
	/// <p>This class is a thrown exception by the XBRL Dimension API or an error information to be passed to the exception handler.<br />
	/// Note that as of the current version, the XBRL Dimension API does not pass an error to an exception handler
	/// other than {@link XBRLDimensionConstants#XML_SCHEMA_ERROR} and {@link XBRLDimensionConstants#FJE_EXCEPTION_IN_ERROR_HANDLER}, but throws an exception.
	/// </summary>
	[Serializable]
	public class XBRLDimensionException : Exception
	{
	    #region [Public Constants]
		// Error Namespace URI
	    /// <summary>
	    /// {@link XBRLDimensionConstants#XBRLDTE_HYPERCUBE_ELEMENT_IS_NOT_ABSTRACT_ERROR} etc. are defined with this namespace.<br />
	    /// "http://xbrl.org/2005/xbrldt/errors"
	    /// </summary>
		public const string TAXONOMY_ERROR_NAMESPACE_URI = "http://xbrl.org/2005/xbrldt/errors";
	    /// <summary>
	    /// {@link XBRLDimensionConstants#XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR} is defined with this namespace.<br />
	    /// "http://xbrl.org/2005/xbrldi/errors"
	    /// </summary>
		public const string INSTANCE_ERROR_NAMESPACE_URI = "http://xbrl.org/2005/xbrldi/errors";
	    /// <summary>
	    /// As the name suggests, this is the namespace to be used for XML schema error. Note that it is not OK to define FJE errors,
	    /// which are not defined in XML schema specification in this namespace.<br />
	    /// "http://www.xbrl.org/2005/genericXmlSchemaError"
	    /// </summary>
		public const string XML_SCHEMA_ERROR_NAMESPACE_URI = "http://www.xbrl.org/2005/genericXmlSchemaError";
	    /// <summary>
	    /// {@link XBRLDimensionConstants#FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING} is defined with this namespace.
	    /// </summary>
		public const string FJ_ERROR_NAMESPACE_URI = "http://www.pelvitia.com/xbrl/dimension/errors";

		// Error Prefix
	    /// <summary>
	    /// This is the prefix of {@link XBRLDimensionConstants#TAXONOMY_ERROR_NAMESPACE_URI}, "xbrldte".
	    /// </summary>
		public const string TAXONOMY_ERROR_PREFIX = "xbrldte";
	    /// <summary>
	    /// This is the prefix of {@link XBRLDimensionConstants#INSTANCE_ERROR_NAMESPACE_URI}, "xbrldie".
	    /// </summary>
		public const string INSTANCE_ERROR_PREFIX = "xbrldie";
	    /// <summary>
	    /// As the name suggests, this is the prefix of {@link XBRLDimensionConstants#XML_SCHEMA_ERROR_NAMESPACE_URI}, "sche".
	    /// </summary>
		public const string SCHEMA_ERROR_PREFIX = "sche";
	    /// <summary>
	    /// This is the prefix of {@link XBRLDimensionConstants#FJ_ERROR_NAMESPACE_URI}, "fje".
	    /// </summary>
		public const string FJ_ERROR_PREFIX = "fje";

		// Dimensional Taxonomy
	    /// <summary>
	    /// A hypercube element is not abstract.
	    /// </summary>
		public const int XBRLDTE_HYPERCUBE_ELEMENT_IS_NOT_ABSTRACT_ERROR = 1;
		/// <summary>
		/// Local names are joined with the prefix to form both the QName and the message resource
		/// key, so renaming one changes the looked-up description.
		/// </summary>
		internal const string XBRLDTE_HYPERCUBE_ELEMENT_IS_NOT_ABSTRACT_ERROR_NAME = "HypercubeElementIsNotAbstractError";


	    /// <summary>
	    /// A hypercube source of a hypercube-dimension arc does not denote a hypercube element.
	    /// </summary>
		public const int XBRLDTE_HYPERCUBE_DIMENSION_SOURCE_ERROR = 2;
		internal const string XBRLDTE_HYPERCUBE_DIMENSION_SOURCE_ERROR_NAME = "HypercubeDimensionSourceError";


	    /// <summary>
	    /// A hypercube-dimension arc's target dimension is not an abstract item element that belongs to the dimension substitution group.
	    /// </summary>
		public const int XBRLDTE_HYPERCUBE_DIMENSION_TARGET_ERROR = 3;
		internal const string XBRLDTE_HYPERCUBE_DIMENSION_TARGET_ERROR_NAME = "HypercubeDimensionTargetError";


	    /// <summary>
	    /// A has-hypercube source a primary item element, which may never be used as a source element.
	    /// </summary>
		public const int XBRLDTE_HAS_HYPERCUBE_SOURCE_ERROR = 4;
		internal const string XBRLDTE_HAS_HYPERCUBE_SOURCE_ERROR_NAME = "HasHypercubeSourceError";


	    /// <summary>
	    /// A has-hypercube arc's target is not a hypercube element, which may bet the only target element of a has-hypercube arc.
	    /// </summary>
		public const int XBRLDTE_HAS_HYPERCUBE_TARGET_ERROR = 5;
		internal const string XBRLDTE_HAS_HYPERCUBE_TARGET_ERROR_NAME = "HasHypercubeTargetError";


	    /// <summary>
	    /// A has-hypercube arc has no "context element" <code>xlink:arcrole="http://xbrl.org/int/dim/arcrole/all"</code> but primary item relationship set was not empty.
	    /// Since <code>xbrldt:context-element</code> attribute is optional, this error is a warning, rather than an error.
	    /// </summary>
		public const int XBRLDTE_HAS_HYPERCUBE_MISSING_CONTEXT_ELEMENT_ATTRIBUTE_ERROR = 6;
		internal const string XBRLDTE_HAS_HYPERCUBE_MISSING_CONTEXT_ELEMENT_ATTRIBUTE_ERROR_NAME = "HasHypercubeMissingContextElementAttributeError";


	    /// <summary>
	    /// By definition, <code>targetRole</code> attribute value is an absolute URI; thus, for this attribute, 
	    /// <code>xlink:href="mailto:someone@host.example"</code> is identified as the target role for a broken arc, but 
	    /// <code>xlink:href="defghi.xsd#ROLE-0102"</code> is not. This error is returned if none of extended link roles in the DTS is identified as the target role for a broken arc.
	    /// If this error was returned, the broken arc should be ignored at DRS construction.
	    /// </summary>
		public const int XBRLDTE_TARGET_ROLE_NOT_RESOLVED_ERROR = 7;
		internal const string XBRLDTE_TARGET_ROLE_NOT_RESOLVED_ERROR_NAME = "TargetRoleNotResolvedError";


	    /// <summary>
	    /// A may not be a directed cycles in the domain-member relationship network. Note that the value must be tum if any of their hypercube-dimension association specify <code>xbrldt:closed="tum"</code> attribute. 
	    /// </summary>
		public const int XBRLDTE_DRS_DIRECTED_CYCLE_ERROR = 8;
		internal const string XBRLDTE_DRS_DIRECTED_CYCLE_ERROR_NAME = "DRSDirectedCycleError";


	    /// <summary>
	    /// A dimension element is not abstract.
	    /// </summary>
		public const int XBRLDTE_DIMENSION_ELEMENT_IS_NOT_ABSTRACT_ERROR = 9;
		internal const string XBRLDTE_DIMENSION_ELEMENT_IS_NOT_ABSTRACT_ERROR_NAME = "DimensionElementIsNotAbstractError";


	    /// <summary>
	    /// A source or target element of hypercubeS i.e., disclosed members, dimensions, and disclosed primary items lies out of schema of the DTS.
	    /// Note that all elements specified as a network of relationships of one of the following six roles must belong to an imported schema of the DTS: 
	    /// </summary>
		public const int XBRLDTE_OUT_OF_DTS_SCHEMA_ERROR = 10;
		internal const string XBRLDTE_OUT_OF_DTS_SCHEMA_ERROR_NAME = "OutOfDTSSchemaError";


	    /// <summary>
	    /// A <code>xbrldt:typedDomainRef</code> attribute value on dimension-domain and dimension-default arc is not OK against XPointer framework.
	    /// </summary>
		public const int XBRLDTE_TYPED_DOMAIN_REF_ERROR = 11;
		internal const string XBRLDTE_TYPED_DOMAIN_REF_ERROR_NAME = "TypedDomainRefError";


	    /// <summary>
	    /// Elements specified as a dimension is nor an item element.
	    /// </summary>
		public const int XBRLDTE_TYPED_DIMENSION_ERROR = 12;
		internal const string XBRLDTE_TYPED_DIMENSION_ERROR_NAME = "TypedDimensionError";


	    /// <summary>
	    /// <code>xmlns:fje.typedDimension="uri"</code> attribute value on a typed dimension element is missing or not an absolute URI.
	    /// </summary>
		public const int XBRLDTE_TYPED_DIMENSION_URI_ERROR = 13;
		internal const string XBRLDTE_TYPED_DIMENSION_URI_ERROR_NAME = "TypedDimensionURIError";


	    /// <summary>
	    /// A dimension-domain source does not denote a dimension.
	    /// </summary>
		public const int XBRLDTE_DIMENSION_DOMAIN_SOURCE_ERROR = 14;
		internal const string XBRLDTE_DIMENSION_DOMAIN_SOURCE_ERROR_NAME = "DimensionDomainSourceError";


	    /// <summary>
	    /// A dimension-domain target is not a canonical root of a network of domain-members.
	    /// </summary>
		public const int XBRLDTE_DIMENSION_DOMAIN_TARGET_ERROR = 15;
		internal const string XBRLDTE_DIMENSION_DOMAIN_TARGET_ERROR_NAME = "DimensionDomainTargetError";


	    /// <summary>
	    /// A has-hypercube source element of every arc in a DRS from a hypercube element is not polymorphically related.
	    /// </summary>
		public const int XBRLDTE_PRIMARY_ITEM_POLYMORPHISM_ERROR = 16;
		internal const string XBRLDTE_PRIMARY_ITEM_POLYMORPHISM_ERROR_NAME = "PrimaryItemPolymorphismError";


	    /// <summary>
	    /// A domain-member source is not a dimension element.
	    /// </summary>
		public const int XBRLDTE_DOMAIN_MEMBER_SOURCE_ERROR = 17;
		internal const string XBRLDTE_DOMAIN_MEMBER_SOURCE_ERROR_NAME = "DomainMemberSourceError";


	    /// <summary>
	    /// A domain member target is not a domain member.
	    /// </summary>
		public const int XBRLDTE_DOMAIN_MEMBER_TARGET_ERROR = 18;
		internal const string XBRLDTE_DOMAIN_MEMBER_TARGET_ERROR_NAME = "DomainMemberTargetError";


	    /// <summary>
	    /// A dimension-default source is not a dimension element.
	    /// </summary>
		public const int XBRLDTE_DIMENSION_DEFAULT_SOURCE_ERROR = 19;
		internal const string XBRLDTE_DIMENSION_DEFAULT_SOURCE_ERROR_NAME = "DimensionDefaultSourceError";


	    /// <summary>
	    /// A dimension-default target is not a domain member of the related dimension.
	    /// </summary>
		public const int XBRLDTE_DIMENSION_DEFAULT_TARGET_ERROR = 20;
		internal const string XBRLDTE_DIMENSION_DEFAULT_TARGET_ERROR_NAME = "DimensionDefaultTargetError";


	    /// <summary>
	    /// A dimension may not have more than on default member.
	    /// </summary>
		public const int XBRLDTE_TOO_MANY_DEFAULT_MEMBERS_ERROR = 21;
		internal const string XBRLDTE_TOO_MANY_DEFAULT_MEMBERS_ERROR_NAME = "TooManyDefaultMembersError";


		// Dimensional Instance
	    /// <summary>
	    /// If a default member is omitted in the instance based on the DTS, this error in dimension scenario or 
	    /// this error in dimension segment is to be returned.
	    /// </summary>
		public const int XBRLDIE_DEFAULT_VALUE_USED_IN_INSTANCE_ERROR = 257;
		internal const string XBRLDIE_DEFAULT_VALUE_USED_IN_INSTANCE_ERROR_NAME = "DefaultValueUsedInInstanceError";


	    /// <summary>
	    /// An XBRL fact is not valid against a dimensional taxonomy.
	    /// </summary>
		public const int XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR = 258;
		internal const string XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR_NAME = "PrimaryItemDimensionallyInvalidError";


	    /// <summary>
	    /// An item element appearse at most once as dimensional values.
	    /// </summary>
		public const int XBRLDIE_REPEATED_DIMENSION_IN_INSTANCE_ERROR = 259;
		internal const string XBRLDIE_REPEATED_DIMENSION_IN_INSTANCE_ERROR_NAME = "RepeatedDimensionInInstanceError";


	    /// <summary>
	    /// A dimension is not a typed dimension in a taxonomy, but used for a typed dimension in an instance.
	    /// </summary>
		public const int XBRLDIE_TYPED_MEMBER_NOT_TYPED_DIMENSION = 260;
		internal const string XBRLDIE_TYPED_MEMBER_NOT_TYPED_DIMENSION_NAME = "TypedMemberNotTypedDimensionError";


	    /// <summary>
	    /// A dimension is not a explicit dimension in a taxonomy, but used for a typed dimension in an instance.
	    /// </summary>
		public const int XBRLDIE_EXPLICIT_MEMBER_NOT_EXPLICIT_DIMENSION_ERROR = 261;
		internal const string XBRLDIE_EXPLICIT_MEMBER_NOT_EXPLICIT_DIMENSION_ERROR_NAME = "ExplicitMemberNotExplicitDimensionError";


	    /// <summary>
	    /// A dimension value in a explicit dimension does not represent a domain mebmer of the corresponding dimension.
	    /// </summary>
		public const int XBRLDIE_EXPLICIT_MEMBER_UNDEFINED_QNAME_ERROR = 262;
		internal const string XBRLDIE_EXPLICIT_MEMBER_UNDEFINED_QNAME_ERROR_NAME = "ExplicitMemberUndefinedQNameError";


	    /// <summary>
	    /// If the specified QName is not allowed within a typed dimension element in the XML Schema namespace, then this is the error.
	    /// for example, if only one namespace is defined for a target namespace and the unique QName is specified, then NO such an error is returned.
	    /// </summary>
		public const int XBRLDIE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR = 263;
		internal const string XBRLDIE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR_NAME = "IllegalTypedDimensionContentError";



		// XML schema error
	    /// <summary>
	    /// Though the XBRL Dimension API checks XML schema validity of a taxonomy and an instance at initialization, 
	    /// there are a couple of things to validate which no XML Schema 1.0 validator can check, such as complex key
	    /// constraints, or no XML Schema 1.0 validator has checked. Since all arcroles and roles of XBRL Dimension are known,
	    /// it may be useful to check the document against them at taxonomy load. On the other hand, it may be reasonable to
	    /// check first all taxonomy referred by instance, then check all instance included in a single-reporting of XBRL.<br />
	    /// If the error with the above code is returned, {@link XBRLDimensionConstants#SCHEMA_ERROR_NAMESPACE_URI} should be set as a namespace.
	    /// </summary>
		public const int XML_SCHEMA_ERROR = 513;
		internal const string XML_SCHEMA_ERROR_NAME = "XmlSchemaError";

		
		// Extended Errors
	    /// <summary>
	    /// A consecutive triple of arcs in the same relationship set was not found in a digraph of relationship, while a generic link 
	    /// has a <code>relationshipSet</code> element with the relevant <code>arcroleFilter</code> element.
	    /// </summary>
		public const int FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING = 769;
		internal const string FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING_NAME = "ConsecutiveRelationshipNotFoundWarning";


	    /// <summary>
	    /// If a taxonomy element bound to a target role URI has no <code>roleRef</code> element, this error is returned.
	    /// This only arises when the schemaRef of such a taxonomy was not specified in the XBRL instance.
	    /// </summary>
		public const int FJE_ROLE_REF_ELEMENT_FOR_TARGET_ROLE_ADDED_WARNING = 770;
		internal const string FJE_ROLE_REF_ELEMENT_FOR_TARGET_ROLE_ADDED_WARNING_NAME = "RoleRefElementForTargetRoleAddedWarning";


	    /// <summary>
	    /// Specified as not a best mach.<br />
	    /// If this error is returned, {@link XBRLDimensionConstants#XBRLDIE_TYPED_MEMBER_NOT_TYPED_DIMENSION} or 
	    /// {@link XBRLDimensionConstants#XBRLDIE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR} should be thrown properly.
	    /// @deprecated use {@link XBRLDimensionConstants#XBRLDIE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR}
	    /// </summary>
		[Obsolete]
		public const int FJE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR = 784;
		/// <summary>
		/// This local name equals XBRLDIE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR_NAME, but the two
		/// codes differ in namespace and prefix, so their message keys ("fje." against "xbrldie.")
		/// and QNames stay distinct.
		/// </summary>
		internal const string FJE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR_NAME = "IllegalTypedDimensionContentError";



	    /// <summary>
	    /// Internal error which is no category.
	    /// </summary>
		public const int FJE_INTERNAL_ERROR = 1025;
		internal const string FJE_INTERNAL_ERROR_NAME = "InternalError";


	    /// <summary>
	    /// The error handler threw an exception.
	    /// </summary>
		public const int FJE_EXCEPTION_IN_ERROR_HANDLER = 1026;
		internal const string FJE_EXCEPTION_IN_ERROR_HANDLER_NAME = "ExceptionInErrorHandler";

	    /// <summary>
	    /// This is the sub-type of {@link #XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR}.
	    /// This error is thrown when DRSes from the same primary item refer to different taxonomy sets, which are defined as
	    /// a DTS defining roles only of the same sets of extended link and arcrole type which is attached to the same DRS-role URI. 
	    /// </summary>
		public const int FJE_DIFFERENT_TAXONOMY_SETS_REFERRED = 1281;
		/// <summary>
		/// Lies outside the 769 block but is still registered through FJ_ERRORS, so it takes the FJ
		/// namespace and "fje" prefix.
		/// </summary>
		internal const string FJE_DIFFERENT_TAXONOMY_SETS_REFERRED_NAME = "DifferentTaxonomySetsReferred";

		// Names under which the instance checks raise the codes above.
		public const int IC_DEFAULT_VALUE_USED = XBRLDIE_DEFAULT_VALUE_USED_IN_INSTANCE_ERROR;
		public const int IC_ELEMENTS_OF_SAME_DIMENSION = XBRLDIE_REPEATED_DIMENSION_IN_INSTANCE_ERROR;
		public const int IC_UNDEFINED_DOMAIN_MEMBER = XBRLDIE_EXPLICIT_MEMBER_UNDEFINED_QNAME_ERROR;
		public const int IC_INVALIDVALUE_TYPEDMEMBER = XBRLDIE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR;
		public const int IL_UNKNOWN = XML_SCHEMA_ERROR;
		#endregion

		#region [Error Categories] 
		//-------------
		// Taxonomy
		//-------------
		private static readonly DimensionErrorInfo[] TAXONOMY_ERRORS = {
			new DimensionalTaxonomyErrorInfo(XBRLDTE_HYPERCUBE_ELEMENT_IS_NOT_ABSTRACT_ERROR, XBRLDTE_HYPERCUBE_ELEMENT_IS_NOT_ABSTRACT_ERROR_NAME, "Dim Err, 1", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_HYPERCUBE_DIMENSION_SOURCE_ERROR, XBRLDTE_HYPERCUBE_DIMENSION_SOURCE_ERROR_NAME, "Dim Err, 2", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_HYPERCUBE_DIMENSION_TARGET_ERROR, XBRLDTE_HYPERCUBE_DIMENSION_TARGET_ERROR_NAME, "Dim Err, 3", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_HAS_HYPERCUBE_SOURCE_ERROR, XBRLDTE_HAS_HYPERCUBE_SOURCE_ERROR_NAME, "Dim Err, 4", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_HAS_HYPERCUBE_TARGET_ERROR, XBRLDTE_HAS_HYPERCUBE_TARGET_ERROR_NAME, "Dim Err, 5", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_HAS_HYPERCUBE_MISSING_CONTEXT_ELEMENT_ATTRIBUTE_ERROR, XBRLDTE_HAS_HYPERCUBE_MISSING_CONTEXT_ELEMENT_ATTRIBUTE_ERROR_NAME, "Dim Err, 6", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_TARGET_ROLE_NOT_RESOLVED_ERROR, XBRLDTE_TARGET_ROLE_NOT_RESOLVED_ERROR_NAME, "Dim Err, 7", new Type[] {typeof(string), typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_DRS_DIRECTED_CYCLE_ERROR, XBRLDTE_DRS_DIRECTED_CYCLE_ERROR_NAME, "Dim Err, 8", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_DIMENSION_ELEMENT_IS_NOT_ABSTRACT_ERROR, XBRLDTE_DIMENSION_ELEMENT_IS_NOT_ABSTRACT_ERROR_NAME, "Dim Err, 9", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_OUT_OF_DTS_SCHEMA_ERROR, XBRLDTE_OUT_OF_DTS_SCHEMA_ERROR_NAME, "Dim Err, 10", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_TYPED_DOMAIN_REF_ERROR, XBRLDTE_TYPED_DOMAIN_REF_ERROR_NAME, "Dim Err, 11", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_TYPED_DIMENSION_ERROR, XBRLDTE_TYPED_DIMENSION_ERROR_NAME, "Dim Err, 12", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_TYPED_DIMENSION_URI_ERROR, XBRLDTE_TYPED_DIMENSION_URI_ERROR_NAME, "Dim Err, 13", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_DIMENSION_DOMAIN_SOURCE_ERROR, XBRLDTE_DIMENSION_DOMAIN_SOURCE_ERROR_NAME, "Dim Err, 14", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_DIMENSION_DOMAIN_TARGET_ERROR, XBRLDTE_DIMENSION_DOMAIN_TARGET_ERROR_NAME, "Dim Err, 15", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_PRIMARY_ITEM_POLYMORPHISM_ERROR, XBRLDTE_PRIMARY_ITEM_POLYMORPHISM_ERROR_NAME, "Dim Err, 16", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_DOMAIN_MEMBER_SOURCE_ERROR, XBRLDTE_DOMAIN_MEMBER_SOURCE_ERROR_NAME, "Dim Err, 17", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_DOMAIN_MEMBER_TARGET_ERROR, XBRLDTE_DOMAIN_MEMBER_TARGET_ERROR_NAME, "Dim Err, 18", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_DIMENSION_DEFAULT_SOURCE_ERROR, XBRLDTE_DIMENSION_DEFAULT_SOURCE_ERROR_NAME, "Dim Err, 19", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_DIMENSION_DEFAULT_TARGET_ERROR, XBRLDTE_DIMENSION_DEFAULT_TARGET_ERROR_NAME, "Dim Err, 20", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionalTaxonomyErrorInfo(XBRLDTE_TOO_MANY_DEFAULT_MEMBERS_ERROR, XBRLDTE_TOO_MANY_DEFAULT_MEMBERS_ERROR_NAME, "Dim Err, 21", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
		};
		/// <summary>
		/// Fixes the namespace to the taxonomy error URI so each taxonomy entry gets the "xbrldte"
		/// prefix.
		/// </summary>
		private sealed class DimensionalTaxonomyErrorInfo : DimensionErrorInfo
		{
			public DimensionalTaxonomyErrorInfo(int code, string name, string specRef) : base(code, TAXONOMY_ERROR_NAMESPACE_URI, name, specRef) { }
			public DimensionalTaxonomyErrorInfo(int code, string name, string specRef, Type[] supObjClasses) : base(code, TAXONOMY_ERROR_NAMESPACE_URI, name, specRef, supObjClasses) { }
		}


		//-------------
		// Instance
		//-------------
		private static readonly DimensionErrorInfo[] INSTANCE_ERRORS = {
			new DimensionalInstanceErrorInfo(XBRLDIE_DEFAULT_VALUE_USED_IN_INSTANCE_ERROR, XBRLDIE_DEFAULT_VALUE_USED_IN_INSTANCE_ERROR_NAME, "Ins Err, 1", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Instance.Context), typeof(System.Xml.XmlElement)}),
			new DimensionalInstanceErrorInfo(XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR, XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR_NAME, "Ins Err, 2", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Instance.Item)}),
			new DimensionalInstanceErrorInfo(XBRLDIE_REPEATED_DIMENSION_IN_INSTANCE_ERROR, XBRLDIE_REPEATED_DIMENSION_IN_INSTANCE_ERROR_NAME, "Ins Err, 3", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Instance.Context), typeof(System.Xml.XmlElement)}),
			new DimensionalInstanceErrorInfo(XBRLDIE_TYPED_MEMBER_NOT_TYPED_DIMENSION, XBRLDIE_TYPED_MEMBER_NOT_TYPED_DIMENSION_NAME, "Ins Err, 4", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Instance.Context), typeof(System.Xml.XmlElement)}),
			new DimensionalInstanceErrorInfo(XBRLDIE_EXPLICIT_MEMBER_NOT_EXPLICIT_DIMENSION_ERROR, XBRLDIE_EXPLICIT_MEMBER_NOT_EXPLICIT_DIMENSION_ERROR_NAME, "Ins Err, 5", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Instance.Context), typeof(System.Xml.XmlElement)}),
			new DimensionalInstanceErrorInfo(XBRLDIE_EXPLICIT_MEMBER_UNDEFINED_QNAME_ERROR, XBRLDIE_EXPLICIT_MEMBER_UNDEFINED_QNAME_ERROR_NAME, "Ins Err, 6", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Instance.Context), typeof(System.Xml.XmlElement)}),
			new DimensionalInstanceErrorInfo(XBRLDIE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR, XBRLDIE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR_NAME, "Ins Err, 7", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Instance.Context), typeof(System.Xml.XmlElement)}),
		};
		/// <summary>
		/// Fixes the namespace to the instance error URI so each instance entry gets the "xbrldie"
		/// prefix.
		/// </summary>
		private sealed class DimensionalInstanceErrorInfo : DimensionErrorInfo
		{
			public DimensionalInstanceErrorInfo(int code, string name, string specRef) : base(code, INSTANCE_ERROR_NAMESPACE_URI, name, specRef) { }
			public DimensionalInstanceErrorInfo(int code, string name, string specRef, Type[] supObjClasses) : base(code, INSTANCE_ERROR_NAMESPACE_URI, name, specRef, supObjClasses) { }
		}


		//-------------
		// Extended FJ
		//-------------
		private static readonly DimensionErrorInfo[] FJ_ERRORS = {
			new DimensionErrorInfo(FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING, FJ_ERROR_NAMESPACE_URI, FJE_CONSECUTIVE_RELATIONSHIP_NOT_FOUND_WARNING_NAME, "", new Type[] {typeof(string), typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl), typeof(Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel)}),
			new DimensionErrorInfo(FJE_ROLE_REF_ELEMENT_FOR_TARGET_ROLE_ADDED_WARNING, FJ_ERROR_NAMESPACE_URI, FJE_ROLE_REF_ELEMENT_FOR_TARGET_ROLE_ADDED_WARNING_NAME, "", new Type[] {typeof(string), typeof(Pelvitia.XML.XBRL.XWand.Common.XBRLDocument)}),
			new DimensionErrorInfo(FJE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR, FJ_ERROR_NAMESPACE_URI, FJE_ILLEGAL_TYPED_DIMENSION_CONTENT_ERROR_NAME, "", new Type[] {typeof(Pelvitia.XML.XBRL.XWand.Instance.Context), typeof(System.Xml.XmlElement)}),
			new DimensionErrorInfo(FJE_INTERNAL_ERROR, FJ_ERROR_NAMESPACE_URI, FJE_INTERNAL_ERROR_NAME, ""),
			new DimensionErrorInfo(FJE_EXCEPTION_IN_ERROR_HANDLER, FJ_ERROR_NAMESPACE_URI, FJE_EXCEPTION_IN_ERROR_HANDLER_NAME, ""),
			new DimensionErrorInfo(FJE_DIFFERENT_TAXONOMY_SETS_REFERRED, FJ_ERROR_NAMESPACE_URI, FJE_DIFFERENT_TAXONOMY_SETS_REFERRED_NAME, ""),
		};

		//-------------
		// XML Schema
		//-------------
		private static readonly DimensionErrorInfo[] SCHEMA_ERRORS = {
			new DimensionErrorInfo(XML_SCHEMA_ERROR, XML_SCHEMA_ERROR_NAMESPACE_URI, XML_SCHEMA_ERROR_NAME, ""),
		};
		#endregion


		/// <summary>
		/// Maps each int code to its DimensionErrorInfo; filled only by the static constructor and
		/// read afterwards, so lookups need no locking.
		/// </summary>
		private static readonly IDictionary ERROR_MAP = new Hashtable();

		/// <summary>
		/// Shared empty array handed out for every exception built without source objects.
		/// </summary>
		private static readonly object[] EMPTY_SRCOBJS = new object[0];


		#region Constructor
		/// <summary>
		/// Order of registration matters only on duplicate codes: a later table overwrites an
		/// earlier entry with the same code in ERROR_MAP, so FJ_ERRORS wins over SCHEMA_ERRORS,
		/// which wins over INSTANCE_ERRORS and TAXONOMY_ERRORS.
		/// </summary>
		static XBRLDimensionException() {
			putErrors(TAXONOMY_ERRORS);
			putErrors(INSTANCE_ERRORS);
			putErrors(SCHEMA_ERRORS);
			putErrors(FJ_ERRORS);
		}
	
		private static void putErrors(DimensionErrorInfo[] infos) {
			for (int i = 0; i < infos.Length; i ++) {
				DimensionErrorInfo info = infos[i];
				ERROR_MAP [info.Code] = info;
			}
		}
		/// <summary>
		/// Returns null for a code absent from all four tables.
		/// </summary>
		private static DimensionErrorInfo getError(int code) {
			return (DimensionErrorInfo) ERROR_MAP[code];
		}

		/// <summary>Constucts XBRLDimensionException with the specified error code, replaced strings and source objects</summary>
		/// <param name="code">int error code, for example XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR = 258</param>
		/// <param name="repStrs">strings, which will replace character strings which is defined within Message Resource</param>
		/// <param name="srcObjs">Object array, providing specific information about an error</param>
		public XBRLDimensionException(int code, object[] repStrs, object[] srcObjs) : this(code, repStrs, srcObjs, null) { }

		/// <summary>Constucts XBRLDimensionException for an element of a context: the source objects are the context and the element</summary>
		public XBRLDimensionException(int code, object[] repStrs, Pelvitia.XML.XBRL.XWand.Instance.Context context, System.Xml.XmlElement element) : this(code, repStrs, new object[] { context, element }, null) { }

		/// <summary>Constucts XBRLDimensionException with the specified error code, replaced strings and source objects</summary>
		public XBRLDimensionException(int code, object[] repStrs, object[] srcObjs, Exception ex) : base("", ex) {
			info = getError(code);
			// An unknown code is rejected here rather than later, so every constructed exception
			// has a non-null info and Message, Code and the other members never dereference null.
			if (info == null) throw new System.ArgumentException("Undefined code specified : " + code);
			msgArgs = repStrs;
			if (srcObjs != null) {
				this.srcObjs = srcObjs;
			} else {
				// Never leave srcObjs null, so SourceObjects always returns an array, empty when
				// none were given.
				this.srcObjs = EMPTY_SRCOBJS;
			}
			checkSrcObjTypes();
		}
		
		private void checkSrcObjTypes() {
			if (info == null) return;
			if (srcObjs == null) return;
			// Codes registered without a Type array, such as FJE_INTERNAL_ERROR, accept any number
			// and kind of source objects.
			if (info.SourceObjectClasses == null) return;

			Type[] cls = info.SourceObjectClasses;
			// When a code declares source object classes, the array length must match exactly; a
			// null srcObjs was already replaced by EMPTY_SRCOBJS, so passing null for such a code
			// fails here with a length error (0 against, for example, 3 for code 2).
			if (srcObjs.Length != cls.Length) throw new ArgumentException("The length of source objects is invalid");
			for (int i = 0, cnt = srcObjs.Length; i < cnt; i ++) {
				object obj = srcObjs[i];
				Type cl = cls[i];
				// A null element passes for any declared class, and subclasses are accepted; only
				// a non-null object of an unrelated type is rejected.
				if (! (obj == null || cl.IsAssignableFrom(obj.GetType()))) {
					throw new System.ArgumentException("The class of the source object is invalid : srcObj = "
					  + obj + "  correct class = " + cl);
				}
			}
		}

		#endregion
		
		#region Nested class
		/// <summary>
		/// Describes one error code: its namespace, local name, specification reference, localized
		/// description and the expected types of the source objects, position by position.
		/// </summary>
		[Serializable]
		private class DimensionErrorInfo {
			protected internal DimensionErrorInfo(int code, string namespaceURI, string name, string specRef) : this(code, namespaceURI, name, specRef, null) {}
			protected internal DimensionErrorInfo(int code, string namespaceURI, string name, string specRef, Type[] srcObjClasses) {
				this.code = code;
				this.namespaceURI = namespaceURI;
				this.name = name;
				this.specReference = specRef;
				this.srcObjClasses = srcObjClasses;
				// The description is looked up once per code when the static tables are built,
				// keyed as prefix, dot, local name, e.g.
				// "xbrldte.HypercubeElementIsNotAbstractError". Prefix must therefore be derivable
				// from namespaceURI at this point, which it is because the namespace is assigned
				// just above.
				this.meaning = MSG.getMessage(Prefix + "." + name);
			}
			private static XBRLDimensionMsg MSG = new XBRLDimensionMsg();

			private int code;
			private string namespaceURI;
			private string name;
			private string meaning;
			private string specReference;
			private Type[] srcObjClasses;
			
			public virtual int Code { get { return code; } }

			public virtual string Description { get { return meaning; } }

			public virtual string Message {
				get {
					// Produces "[specRef] prefix:name : description", e.g. "[Dim Err, 1]
					// xbrldte:HypercubeElementIsNotAbstractError : ..."; the bracketed part is
					// dropped when specReference is null or empty, as for every FJ and schema
					// entry.
					string result = Prefix + ":" + Name + " : " + Description;
					if (specReference != null && specReference.Length > 0) {
						result = "[" + specReference + "] " + result;
					}
					return result;
				}
			}

			public virtual string Name { get { return name; } }

			public virtual string NamespaceURI { get { return namespaceURI; } }
			
			public virtual string SpecReference { get { return specReference; } }

			public virtual string Prefix { get {
				if (TAXONOMY_ERROR_NAMESPACE_URI.Equals(namespaceURI)) return TAXONOMY_ERROR_PREFIX;
				if (INSTANCE_ERROR_NAMESPACE_URI.Equals(namespaceURI)) return INSTANCE_ERROR_PREFIX;
				if (XML_SCHEMA_ERROR_NAMESPACE_URI.Equals(namespaceURI)) return SCHEMA_ERROR_PREFIX;
				// Any namespace other than the three spec namespaces maps to "fje", including
				// FJ_ERROR_NAMESPACE_URI itself.
				return FJ_ERROR_PREFIX;
			} }

			/// <summary>
			/// True only for entries in the taxonomy namespace; instance, schema and FJ entries
			/// return false.
			/// </summary>
			public virtual bool TaxonomyError { get {
				return TAXONOMY_ERROR_NAMESPACE_URI.Equals(namespaceURI);
			} }

			/// <summary>
			/// Null means the source objects are not type-checked at all; otherwise element i is
			/// the type required at index i.
			/// </summary>
			public virtual Type[] SourceObjectClasses {
				get {
					return srcObjClasses;
				}
			}
		}
		#endregion
		
		#region [Members] 
		private DimensionErrorInfo info;
		private object[] msgArgs;
		private object[] srcObjs;

		/// <summary>
		/// The base message passed to Exception is empty; the text is always built from info and
		/// msgArgs on each read.
		/// </summary>
		public override string Message {
			get {
				string message = info.Message;
				if (msgArgs != null) {
					// The whole composed message, including the spec reference and QName, is used
					// as the format string, so any brace in it counts as a format item; an
					// argument list shorter than the highest placeholder index makes string.Format
					// throw FormatException.
					return string.Format(info.Message, msgArgs);
				} else {
					return message;
				}
			}
		}

		public virtual int Code {
			get {
				return info.Code;
			}
		}
		
		public virtual string NamespaceURI {
			get {
				return info.NamespaceURI;
			}
		}

		public virtual string LocalName {
			get {
				return info.Name;
			}
		}

		public virtual string Prefix {
			get {
				return info.Prefix;
			}
		}

		/// <summary>
		/// Built from the prefix and local name, e.g.
		/// "xbrldie:PrimaryItemDimensionallyInvalidError" for code 258.
		/// </summary>
		public virtual string QName {
			get {
				return info.Prefix + ":" + info.Name;
			}
		}

		public virtual string Description {
			get {
				if (msgArgs == null) {
					return info.Description;
				}
				// Only the description is formatted here, unlike Message, so the same msgArgs must
				// fit the placeholders of both strings.
				return string.Format(info.Description, msgArgs);
			}
		}

		public virtual object[] SourceObjects {
			get {
				return srcObjs;
			}
		}

		#endregion
	
	}
}
