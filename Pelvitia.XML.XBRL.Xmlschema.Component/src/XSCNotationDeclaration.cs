/*
 * Holds the parsed properties of a schema notation declaration: name, target namespace, public and
 * system identifiers, and an annotation. XSCNotationDeclarationFactory fills in the internal
 * setters while it reads a notation element, and the public getters expose the values afterward;
 * no value is checked here.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	using System;
	
	/// <summary> Defines SchemaComponent for xsd:notation kind.
	/// 
	/// </summary>
	public class XSCNotationDeclaration:XSCAbstractSchemaComponent
	{
		private XSCAnnotation m_Anno;
		
		private System.String m_name;
		/// <summary>
		/// Stored as the index returned by namespaceNameList.intern, not as text;
		/// getTargetNamespace turns it back into the string through the same list.
		/// </summary>
		private int m_namespaceURI;
		
		private XSCSchema m_root;
		private XMLSchemaComponent m_parent;

		/// <summary>
		/// Either identifier stays null when not supplied; the factory stores only non-empty,
		/// whitespace-collapsed values.
		/// </summary>
		private System.String m_systemId;
		private System.String m_publicId;
		
		/// <summary>
		/// Builds a declaration with no root schema and no parent.
		/// </summary>
		internal XSCNotationDeclaration(NamespaceNameList namespaceNames):this(null, null, namespaceNames)
		{
		}
		
		internal XSCNotationDeclaration(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			m_root = root;
			m_parent = parent;
		}
		
		internal void  setName(System.String name)
		{
			m_name = name;
		}
		
		internal void  setTargetNamespace(System.String namespace_Renamed)
		{
			m_namespaceURI = namespaceNameList.intern(namespace_Renamed);
		}
		
		/// <summary>returns name of SchemaComponent </summary>
		public System.String getName()
		{
			return m_name;
		}

		/// <summary>returns target namespace of SchemaComponent </summary>
		public System.String getTargetNamespace()
		{
			return namespaceNameList[m_namespaceURI];
		}

		internal void  setSystemIdentifier(System.String systemId)
		{
			m_systemId = systemId;
		}
		
		/// <summary>returns systemId of SchemaComponent </summary>
		public System.String getSystemIdentifier()
		{
			return m_systemId;
		}

		internal void  setPublicIdentifier(System.String publicId)
		{
			m_publicId = publicId;
		}
		
		/// <summary>returns publicId of SchemaComponent </summary>
		public System.String getPublicIdentifier()
		{
			return m_publicId;
		}

		internal void  setAnnotation(XSCAnnotation annotation)
		{
			m_Anno = annotation;
		}

		/// <summary>returns annnotation of SchemaComponent </summary>
		public XSCAnnotation getAnnotation()
		{
			return m_Anno;
		}
	}
}
