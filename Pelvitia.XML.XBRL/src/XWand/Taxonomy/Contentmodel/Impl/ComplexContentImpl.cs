using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// A complex type with complex content: a content model (a model group or a reference to a
	/// named group) and attributes, mixed or not.
	/// </summary>
	[Serializable]
	public sealed class ComplexContentImpl : ContentTypeImpl, ComplexContent
	{
		private ModelGroup m_modelGroup;
		private GroupRef m_groupRef;
		private bool m_mixedOfComplexType;
		private bool m_mixedOfComplexContent;

		public ComplexContentImpl(XMLSchema schema) : base(schema, false)
		{
		}

		public override ContentTypeType getContentType()
		{
			return ContentTypeType.CONTENT_TYPE_COMPLEX;
		}

		/// <summary>
		/// The model group of the content; setting one drops a group reference.
		/// </summary>
		public ModelGroup ModelGroup
		{
			get { return m_modelGroup; }
			set
			{
				if (value != null && value.OwnerXMLSchema != OwnerXMLSchema)
					throw new XBRLDataException(4138);
				if (m_modelGroup != value || m_groupRef != null)
					setModified(true);
				m_modelGroup = value;
				if (value != null)
					m_groupRef = null;
			}
		}

		/// <summary>
		/// The reference to a named model group that is the content; setting one drops a model group.
		/// </summary>
		public GroupRef GroupRef
		{
			get { return m_groupRef; }
			set
			{
				if (value != null && value.OwnerXMLSchema != OwnerXMLSchema)
					throw new XBRLDataException(4138);
				if (m_groupRef != value || m_modelGroup != null)
					setModified(true);
				m_groupRef = value;
				if (value != null)
					m_modelGroup = null;
			}
		}

		/// <summary>The content becomes a choice of references to the elements.</summary>
		public ElementDecl[] ChoiceOfElementRefs
		{
			set { setElementRefs(OwnerXMLSchema.createChoice(), value); }
		}

		/// <summary>The content becomes a sequence of references to the elements.</summary>
		public ElementDecl[] SequenceOfElementRefs
		{
			set { setElementRefs(OwnerXMLSchema.createSequence(), value); }
		}

		/// <summary>The content becomes an all group of references to the elements.</summary>
		public ElementDecl[] AllOfElementRefs
		{
			set { setElementRefs(OwnerXMLSchema.createAll(), value); }
		}

		private void setElementRefs(ModelGroup group, ElementDecl[] elemDecls)
		{
			if (elemDecls != null)
				((ModelGroupImpl) group).addElementRefs(elemDecls);
			ModelGroup = group;
		}

		/// <summary>The mixed attribute of the xs:complexType element.</summary>
		public bool MixedOfComplexType
		{
			get { return m_mixedOfComplexType; }
			set
			{
				if (m_mixedOfComplexType != value)
					setModified(true);
				m_mixedOfComplexType = value;
			}
		}

		/// <summary>The mixed attribute of the xs:complexContent element.</summary>
		public bool MixedOfComplexContent
		{
			get { return m_mixedOfComplexContent; }
			set
			{
				if (m_mixedOfComplexContent != value)
					setModified(true);
				m_mixedOfComplexContent = value;
			}
		}

		public override bool isModified(SetSupport procSet)
		{
			if (base.isModified(procSet))
				return true;
			if (XMLSchemaUtils.isModified(m_modelGroup, procSet) || XMLSchemaUtils.isModified(m_groupRef, procSet))
			{
				setModified(true);
				return true;
			}
			return false;
		}

		public override void setModified(bool modified, SetSupport procSet)
		{
			base.setModified(modified, procSet);
			if (!modified)
			{
				XMLSchemaUtils.setModified(m_modelGroup, false, procSet);
				XMLSchemaUtils.setModified(m_groupRef, false, procSet);
			}
		}
	}
}
