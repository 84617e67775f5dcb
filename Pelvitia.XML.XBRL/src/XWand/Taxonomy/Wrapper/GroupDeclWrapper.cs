/*
 * Presents a schema group declaration as a read-only view inside a wrapper schema. Name,
 * namespace, prefix and annotations are read from the wrapped group, while setters and annotation
 * edits throw NotSupportedException. The model group is wrapped on first access and cached. The
 * owner schema and taxonomy set come from the wrapper schema, not the wrapped group.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    using GroupDecl = Pelvitia.XML.XBRL.XWand.Taxonomy.GroupDecl;

    [Serializable]
    public sealed class GroupDeclWrapper : GroupDecl
    {
        public AnnotationList Annotations
        {
            get { return m_orgGroup.Annotations; }
        }

        public string Namespace
        {
            get { return m_orgGroup.Namespace; }
        }

        public string Prefix
        {
            get { return m_orgGroup.Prefix; }
        }

        public string Name
        {
            get { return m_orgGroup.Name; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The first check runs without the lock and returns the cache, or null when the wrapped
        /// group has none. Inside the lock the check is repeated so only one ModelGroupWrapper is
        /// created and kept.
        /// </summary>
        public ModelGroup ModelGroup
        {
            get
            {
                if (m_wrpModelGroup != null || m_orgGroup.ModelGroup == null)
                {
                    return m_wrpModelGroup;
                }

                ModelGroup orgGM;

                lock (this)
                {
                    if (m_wrpModelGroup == null && m_orgGroup.ModelGroup != null)
                    {
                        orgGM = m_orgGroup.ModelGroup;
                        m_wrpModelGroup = ModelGroupWrapper.createModelGroup(m_wrpSchema, null, orgGM);
                    }

                    return m_wrpModelGroup;
                }
            }
            set { throw new NotSupportedException(); }
        }

        public XMLSchema OwnerXMLSchema
        {
            get { return m_wrpSchema; }
        }

        public TaxonomySetWrapper TaxonomySet
        {
            get { return m_wrpSchema.TaxonomySet; }
        }

        /// <summary>
        /// Both arguments are stored as given; the model group wrapper is built later, on first
        /// read.
        /// </summary>
        public GroupDeclWrapper(XMLSchemaWrapper wrpSchema, GroupDecl orgGroup)
        {
            m_wrpSchema = wrpSchema;
            m_orgGroup = orgGroup;
        }

        public void addAnnotation(Annotation annotation)
        {
            throw new NotSupportedException();
        }

        public void insertAnnotation(Annotation annotation, Annotation ref_Renamed)
        {
            throw new NotSupportedException();
        }

        public bool removeAnnotation(Annotation annotation)
        {
            throw new NotSupportedException();
        }

        // member variables
        private XMLSchemaWrapper m_wrpSchema;
        private GroupDecl m_orgGroup;
        /// <summary>
        /// Null until ModelGroup is first read.
        /// </summary>
        private ModelGroup m_wrpModelGroup;
    }
}
