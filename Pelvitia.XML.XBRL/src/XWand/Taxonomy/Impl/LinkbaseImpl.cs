using System;
using System.Runtime.Serialization;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// A linkbase document: its links are the XLink declarations of the document, and it keeps
	/// its link:documentation children and the schemas that refer to it by linkbaseRef.
	/// </summary>
	[Serializable]
	public class LinkbaseImpl : XBRLDocumentImpl, LinkbaseInt, DocumentationHolder
	{
		private XBRLDocumentListImpl m_parentSchemaList;
		private DocumentationHolderImpl m_docHolder;

		/// <summary>
		/// With embedDefaultNs the linkbase, XLink and XML Schema instance prefixes are declared
		/// up front.
		/// </summary>
		public LinkbaseImpl(TaxonomySet taxonomySet, XBRLValidator validator, XBRLDataProperties xdProps, bool embedDefaultNs)
			: base(taxonomySet, validator, xdProps)
		{
			m_parentSchemaList = new XBRLDocumentListImpl();
			m_docHolder = new DocumentationHolderImpl();
			if (embedDefaultNs)
			{
				putNamespacePrefix(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_XBRLL);
				putNamespacePrefix(XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_XLINK);
				putNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, XBRLWords_Fields.W_XSI);
			}
		}

		public override XBRLDocumentType DocumentType
		{
			get { return XBRLDocumentType.DOCUMENT_TYPE_LINKBASE; }
		}

		public override bool isLoading()
		{
			return ((TaxonomySetImpl)TaxonomySet).isLoading();
		}

		/// <summary>The schemas whose linkbaseRef points at this linkbase.</summary>
		public XBRLDocumentList ParentSchemas
		{
			get { return m_parentSchemaList; }
		}

		public void addParentSchema(XMLSchema parentSchema)
		{
			if (!m_parentSchemaList.contains(parentSchema))
			{
				m_parentSchemaList.add(parentSchema);
			}
		}

		public void removeParentSchema(XMLSchema parentSchema)
		{
			m_parentSchemaList.remove(parentSchema);
		}

		public DocumentationList Documentations
		{
			get { return m_docHolder.Documentations; }
		}

		public void addDocumentation(Documentation documentation)
		{
			m_docHolder.addDocumentation(documentation);
		}

		public void insertDocumentation(Documentation documentation, Documentation ref_Renamed)
		{
			m_docHolder.insertDocumentation(documentation, ref_Renamed);
		}

		public bool removeDocumentation(Documentation documentation)
		{
			return m_docHolder.removeDocumentation(documentation);
		}

		protected LinkbaseImpl(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}

	/// <summary>
	/// The linkbase written inside the annotation of an XML Schema document: it has the system id
	/// and the DOM document of that schema.
	/// </summary>
	[Serializable]
	public sealed class LinkbaseInXMLSchemaImpl : LinkbaseImpl
	{
		private XMLSchemaInt m_schema;

		public LinkbaseInXMLSchemaImpl(XMLSchemaInt schema)
			: base(schema.OwnerTaxonomySet, ((XBRLDocumentImpl)schema).Validator, ((XBRLDocumentImpl)schema).DataProperties, false)
		{
			m_schema = schema;
			SystemId = schema.SystemId;
			setDocument(schema.Document);
		}

		/// <summary>The schema that holds this linkbase.</summary>
		public XMLSchema OwnerXMLSchema
		{
			get { return m_schema; }
		}

		private LinkbaseInXMLSchemaImpl(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
