/*
 * Holds one named model group of a schema, with its annotations and a modified flag. Setters mark
 * the flag when the value changes. addAnnotation and insertAnnotation always mark it, and
 * removeAnnotation marks it only when something was removed. Marking pushes the flag up to the
 * owning schema, while clearing pushes it down to the model group, and both are skipped while the
 * taxonomy set is loading. isModified consults the taxonomy set first, then its own flag, then the
 * model group.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// A global model group declaration (xs:group name="..."): a named model group that content
	/// models can refer to.
	/// </summary>
	[Serializable]
	public sealed class GroupDeclImpl : GroupDecl, AnnotationHolder, ModificationStatus
	{
		private readonly XMLSchema m_schema;
		private readonly AnnotationHolderImpl m_annotations = new AnnotationHolderImpl();
		private string m_name;
		private ModelGroup m_modelGroup;
		private bool m_modified;

		public GroupDeclImpl(XMLSchema schema)
		{
			// A declaration always has an owner schema; every other member relies on it.
			if (schema == null)
				throw new NullReferenceException();
			m_schema = schema;
		}

		public XMLSchema OwnerXMLSchema
		{
			get { return m_schema; }
		}

		public string Name
		{
			get { return m_name; }
			set
			{
				XBRLValidator v = ((XMLSchemaInt) m_schema).Validator;
				if (v != null && value != null)
				{
					// The validated form replaces the value only when value normalization is
					// enabled; otherwise the value is stored as given.
					string str = v.validateNCName(value, false);
					if (str != null && ((XMLSchemaInt) m_schema).DataProperties.NormalizeValueEnabled)
						value = str;
				}
				// The comparison is made after normalization, so a name that normalizes to the
				// current one does not mark the declaration modified.
				if (!XBRLUtils.equals(m_name, value))
					setModified(true);
				m_name = value;
			}
		}

		public string Namespace
		{
			// Read from the schema on every call, so it follows changes to the including schema's
			// target namespace.
			get { return m_schema.getTargetNamespaceOfIncludingSchema(); }
		}

		public string Prefix
		{
			get
			{
				string ns = Namespace;
				return ns != null ? m_schema.getNamespacePrefix(ns) : null;
			}
		}

		/// <summary>
		/// The model group (all, choice or sequence) the declaration names.
		/// </summary>
		public ModelGroup ModelGroup
		{
			get { return m_modelGroup; }
			set
			{
				// Only a group owned by the same schema is accepted (error 4138); null clears the
				// group.
				if (value != null && value.OwnerXMLSchema != m_schema)
					throw new XBRLDataException(4138);
				if (m_modelGroup != value)
					setModified(true);
				m_modelGroup = value;
			}
		}

		public AnnotationList Annotations
		{
			get { return m_annotations.Annotations; }
		}

		public void addAnnotation(Annotation annotation)
		{
			m_annotations.addAnnotation(annotation);
			setModified(true);
		}

		public void insertAnnotation(Annotation annotation, Annotation ref_Renamed)
		{
			m_annotations.insertAnnotation(annotation, ref_Renamed);
			setModified(true);
		}

		public bool removeAnnotation(Annotation annotation)
		{
			bool removed = m_annotations.removeAnnotation(annotation);
			if (removed)
				setModified(true);
			return removed;
		}

		public bool isModified()
		{
			return isModified(null);
		}

		public bool isModified(SetSupport procSet)
		{
			TaxonomySetImpl taxonomySet = (TaxonomySetImpl) m_schema.OwnerTaxonomySet;
			// An unmodified taxonomy set answers false, even when this declaration's own flag is
			// set.
			if (!taxonomySet.isModified(procSet))
				return false;
			if (m_modified)
				return true;
			if (XMLSchemaUtils.isModified(m_modelGroup, procSet))
			{
				// A modified model group is recorded in this declaration's own flag, so later
				// calls stop at the flag check.
				setModified(true);
				return true;
			}
			return false;
		}

		public void setModified(bool modified)
		{
			setModified(modified, null);
		}

		public void setModified(bool modified, SetSupport procSet)
		{
			// Marking an already marked declaration returns early, so the schema is not notified
			// again; clearing always goes on.
			if (modified && modified == m_modified)
				return;
			TaxonomySetImpl taxonomySet = (TaxonomySetImpl) m_schema.OwnerTaxonomySet;
			// While loading, nothing changes, not even this declaration's own flag.
			if (taxonomySet.isLoading())
				return;
			m_modified = modified;
			if (modified)
				XMLSchemaUtils.setModified(m_schema, true, procSet);
			else
				XMLSchemaUtils.setModified(m_modelGroup, false, procSet);
		}
	}
}
