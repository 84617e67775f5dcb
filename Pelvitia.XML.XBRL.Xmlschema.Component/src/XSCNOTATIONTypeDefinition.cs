/*
 * Models the built-in NOTATION simple type as a QName-derived type. The constructor fixes its
 * name, its namespace and anySimpleType as both base and primitive. getFacets caches the inherited
 * facet collection, and deriveByRestriction produces user-derived copies whose base is this
 * instance.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	internal class XSCNOTATIONTypeDefinition:XSCQNameDerivedTypeDefinition 
	{
		private FacetCollection m_facetlist;
		
		internal XSCNOTATIONTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames): base(namespaceNames)
		{
			setName("NOTATION");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
			m_root = root;
		}
		
		public XSCNOTATIONTypeDefinition(NamespaceNameList namespaceNames):this((XSCSchema) null, namespaceNames)
		{
		}
		
		public override FacetCollection getFacets()
		{
			// The cache is rebuilt when it is empty or when m_facetset marks it stale; clearing
			// the flag afterwards keeps later calls on the cached list.
			if (m_facetlist == null || m_facetset)
			{
				m_facetlist = base.getFacets();
				m_facetset = false;
			}
			return m_facetlist;
		}
		
		public override int getBasePrimitiveType()
		{
			return 20;
		}
		public override XSQName toCanonicalRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			return base.toCanonicalRepresentation(str, nspm);
		}
		
		public override System.String toString(System.String str)
		{
			return base.toString(str);
		}
		public override XSQName validateSimpleTypeXMLRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			if (m_pattern == null)
			{
				return toCanonicalRepresentation(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE), nspm);
			}
			// With a pattern, toString runs and its result is discarded; the QName is then built
			// from the whitespace-collapsed input.
			toString(str);
			return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE), nspm);
		}
		
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCNOTATIONTypeDefinition sc = new XSCNOTATIONTypeDefinition(namespaceNameList);
			sc.Clone(this);
			sc.m_basetype = this;
			// Unlike the built-in instance, a derived type takes notationTypeInstance as its
			// primitive.
			sc.m_primitiveTypeDefinition = namespaceNameList.notationTypeInstance;
			sc.m_derivedByUser = true;
			return sc;
		}
		public override int getBuiltInType()
		{
			// A restriction defers to its base type, so each derivation step walks back up the
			// chain.
			if (isBuiltIn())
			{
				return 20;
			}
			else
			{
				XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
				return basetype.getBuiltInType();
			}
		}
		
		virtual internal void Clone(XSCNOTATIONTypeDefinition sc)
		{
			base.Clone(sc);
		}
	}
}
