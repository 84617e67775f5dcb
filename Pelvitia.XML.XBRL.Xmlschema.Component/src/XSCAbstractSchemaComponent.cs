using System;

using Attributes = Pelvitia.XML.XBRL.Sax.Attributes;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// Base of the schema components: the namespace name list of their pool (namespaces are kept
	/// as indexes into it), the id attribute, and the attributes from other namespaces that were
	/// written on the component's element.
	/// </summary>
	public abstract class XSCAbstractSchemaComponent : XMLSchemaComponent
	{
		/// <summary>The XML Schema namespace.</summary>
		public const string W3C_2001_SchemaNS = XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI;
		/// <summary>Local name of the ur-type.</summary>
		public const string ANY_TYPE = "anyType";

		protected internal readonly NamespaceNameList namespaceNameList;

		private string m_id;
		private Attributes m_nonSchemaNsAttributes;

		protected XSCAbstractSchemaComponent(NamespaceNameList namespaceNames)
		{
			namespaceNameList = namespaceNames;
		}

		internal virtual void setId(string id)
		{
			m_id = id;
		}

		public virtual string getId()
		{
			return m_id;
		}

		internal virtual void setNonSchemaNsAttributes(Attributes attributes)
		{
			m_nonSchemaNsAttributes = attributes;
		}

		public virtual Attributes getNonSchemaNsAttributes()
		{
			return m_nonSchemaNsAttributes;
		}

		public virtual string getNonSchemaNsAttribute(string namespaceURI, string localName)
		{
			return m_nonSchemaNsAttributes == null ? null : m_nonSchemaNsAttributes.getValue(namespaceURI, localName);
		}
	}

	/// <summary>
	/// A type definition: a simple type or a complex type. Both have a name and a target
	/// namespace.
	/// </summary>
	public abstract class XSCDataTypeDefinition : XSCAbstractSchemaComponent
	{
		protected XSCDataTypeDefinition(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
		}

		public abstract string getName();

		public abstract string getTargetNamespace();

		public virtual bool isSimpleTypeDefinition()
		{
			return this is XSCSimpleTypeDefinition;
		}

		public virtual bool isComplexTypeDefinition()
		{
			return this is XSCComplexTypeDefinition;
		}
	}
}
