/*
 * Models the built-in xsd:QName simple type, whose values are qualified names resolved through a
 * NamespacePrefixMap. Input is whitespace-collapsed, checked for QName syntax with
 * FiXmlStringType.isQName, and resolved with XSQName.valueOf; a result whose Namespace is null is
 * rejected. The whiteSpace facet is fixed, so setWhiteSpaceFacet only checks what a schema tries
 * to set, and getFacets builds a cached collection holding that one facet. deriveByRestriction
 * produces an XSCQNameDerivedTypeDefinition, which adds the remaining facets on top of this class.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	using System;
	using XSRegex          = Pelvitia.XML.XBRL.Xmlschema.Util.XSRegex;
	using XSQName          = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
	using FiXmlStringType  = Pelvitia.XML.XBRL.Xmlschema.Util.FiXmlStringType;
	using XMLSchemaException = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;
	
	/// <summary> Defines SchemaComponent for xsd:QName kind.
	/// </summary>
	internal class XSCQNameTypeDefinition:XSCAtomicSimpleTypeDefinition
	{
		protected XSCAnnotation m_whiteSpaceAnnotation;
		
		protected FacetCollection m_facets;
		
		/// <summary>
		/// When true, getFacets builds a fresh collection on its next call instead of returning the
		/// cached one.
		/// </summary>
		protected bool m_needGeneration;
		
		internal XSCQNameTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			setName("QName");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			// The built-in QName uses anySimpleType as both its base and its primitive type.
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
			m_root = root;
		}
		public XSCQNameTypeDefinition(NamespaceNameList namespaceNames):this(null, namespaceNames)
		{
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.getFacets">
		/// </seealso>
		public override FacetCollection getFacets()
		{
			// Built lazily and cached; the only facet is whiteSpace, marked fixed and carrying the
			// annotation from setWhiteSpaceFacet when one was given.
			if (m_facets == null || m_needGeneration)
			{
				m_facets = new FacetCollection();
				XSCConstraintFacet wf = new XSCWhiteSpace();
				((XSCWhiteSpace) wf).setValue(4);
				((XSCWhiteSpace) wf).setFixed(true);
				((XSCWhiteSpace) wf).setAnnotation(m_whiteSpaceAnnotation);
				m_facets.Add(wf);
				m_needGeneration = false;
			}
			return m_facets;
		}
		
		/// <summary>
		/// Packs a QName into an XSCEnumeration with value type 12, the same code
		/// getEnumerationType returns.
		/// </summary>
		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			enumeration.setValue(str);
			enumeration.setValueType(12);
			return enumeration;
		}

		/// <seealso cref="XSCSimpleTypeDefinition.setWhiteSpaceFacet(string, bool, XSCAnnotation)">
		/// </seealso>
		internal override void setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.setWhiteSpaceFacet(string, bool)">
		/// </seealso>
		internal override void setWhiteSpaceFacet(System.String facetValue, bool fixed_Renamed)
		{
			// Only "collapse", ignoring surrounding blanks, is accepted (otherwise 6175), and the
			// facet must be declared fixed (otherwise 5970); a null value passes the first check.
			// Nothing is stored, because the facet value never changes.
			if (facetValue != null && !facetValue.Trim().Equals("collapse"))
			{
				throw new XMLSchemaException(6175);
			}
			
			if (fixed_Renamed == false)
			{
				throw new XMLSchemaException(5970);
			}
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.getBasePrimitiveType">
		/// </seealso>
		public override int getBasePrimitiveType()
		{
			return 19;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.toCanonicalRepresentation">
		/// </seealso>
		public override XSQName toCanonicalRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			System.String str_Renamed = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);
			// Syntax is checked on the collapsed text, and XSQName.valueOf is given the same text.
			if (!FiXmlStringType.isQName(str_Renamed))
			{
				System.String[] args;
				args = new System.String[]{getName()!=null?getName():ANONYMOUS_TYPE_NAME, str_Renamed, "QName"}; throw new XMLSchemaException(6188, args);
			}
			
			XSQName qname = XSQName.valueOf(str_Renamed, nspm);
			// Text that is a valid QName but gets no namespace from the prefix map is rejected
			// with the same error, 6188, as bad syntax.
			if (qname.Namespace == null)
			{
				System.String[] args;
				args = new System.String[]{getName()!=null?getName():ANONYMOUS_TYPE_NAME, str_Renamed, "QName"}; throw new XMLSchemaException(6188, args);
			}
			return qname;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.toString">
		/// </seealso>
		public override System.String toString(System.String str)
		{
			// Unlike toCanonicalRepresentation, this does not resolve the prefix; the collapsed
			// text is returned once its syntax passes.
			System.String str_Renamed = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);
			if (!FiXmlStringType.isQName(str_Renamed))
			{
				System.String[] args;
				args = new System.String[]{getName()!=null?getName():ANONYMOUS_TYPE_NAME, str_Renamed, "QName"}; throw new XMLSchemaException(6188, args);
			}
            return str_Renamed;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.validateSimpleTypeXMLRepresentation(string, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap)">
		/// </seealso>
		public override XSQName validateSimpleTypeXMLRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			return toCanonicalRepresentation(str, nspm);
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.deriveByRestriction">
		/// </seealso>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			// Restriction always produces the facet-capable derived class, copied from this
			// instance, with this type as its base and QName as its primitive.
			XSCQNameDerivedTypeDefinition newScmpl1 = new XSCQNameDerivedTypeDefinition(namespaceNameList);
			newScmpl1.Clone(this);
			newScmpl1.m_basetype = this;
			newScmpl1.m_primitiveTypeDefinition = namespaceNameList.qnameTypeInstance;
			newScmpl1.m_derivedByUser = true;
			return newScmpl1;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.getBuiltInType">
		/// </seealso>
		public override int getBuiltInType()
		{
			// Built-in instances report 19, the same code as getBasePrimitiveType; derived types
			// ask their base.
			if (isBuiltIn())
			{
				return 19;
			}
			else
			{
				return getBaseTypeDefinition().getBuiltInType();
			}
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.getOrdered">
		/// </seealso>
		public override int getOrdered()
		{
			// These fixed answers hold for every type built on this class unless a subclass
			// overrides them, as XSCQNameDerivedTypeDefinition does for getCardinality.
			return 3;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.isBounded">
		/// </seealso>
		public override bool isBounded()
		{
			return false;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.getCardinality">
		/// </seealso>
		public override int getCardinality()
		{
			return 1;
		}
		
		/// <seealso cref="XSCSimpleTypeDefinition.isNumeric">
		/// </seealso>
		public override bool isNumeric()
		{
			return false;
		}
		
		private int getEnumerationType()
		{
			return 12;
		}

		/// <summary>
		/// Performs copy of the content of the parameter.
		/// </summary>
		/// <param name="sc">copy source</param>
		internal virtual void  Clone(XSCQNameTypeDefinition sc)
		{
			// The whitespace annotation is copied here before the base class copies its own state.
			m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			base.Clone(sc);
		}
	}
}
