/*
 * Presents an attribute group declaration under an XMLSchemaWrapper: name, namespace, annotations
 * and AnyAttr are read straight from the original, OwnerXMLSchema answers with the wrapper schema,
 * and the attribute declaration and group reference lists are built on first read by wrapping each
 * original entry with that same schema. Those two lists are cached for the object's lifetime, so
 * entries added to the original after the first read do not appear in them.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Read-only view over an attribute group declaration. The attribute declarations and group
    /// references are wrapped on first use, and every setter or edit method throws
    /// NotSupportedException.
    /// </summary>
    [Serializable]
    public sealed class AttrGroupDeclWrapper : AttrGroupDecl
    {
        public AnnotationList Annotations
        {
            // Annotations come back unwrapped from the original group.
            get { return m_orgGroup.Annotations; }
        }

        public AnyAttr AnyAttr
        {
            get { return m_orgGroup.AnyAttr; }
            set { throw new NotSupportedException(); }
        }

        public AttrDeclList AttrDecls
        {
            get
            {
                // Locking on this keeps two threads from both building the list on a first
                // concurrent read; AttrGroupRefs takes the same lock, so the two properties also
                // wait on each other.
                lock (this)
                {
                    if (m_wrpAttrDeclList == null)
                    {
                        AttrDeclList orgList = m_orgGroup.AttrDecls;
                        AttrDeclListImpl list = new AttrDeclListImpl(orgList.size());
                        for (int i = 0, n = orgList.size(); i < n; i++)
                        {
                            // Wrappers are created in the original order, so index i in the cached
                            // list matches index i in the original list at the time of the first
                            // read.
                            list.add(new AttrDeclWrapper(m_wrpSchema, orgList.get(i)));
                        }
                        m_wrpAttrDeclList = list;
                    }
                    return m_wrpAttrDeclList;
                }
            }
        }

        public AttrGroupRefList AttrGroupRefs
        {
            get
            {
                lock (this)
                {
                    if (m_wrpAttrGroupRefList == null)
                    {
                        AttrGroupRefList orgList = m_orgGroup.AttrGroupRefs;
                        AttrGroupRefListImpl list = new AttrGroupRefListImpl(orgList.size());
                        for (int i = 0, n = orgList.size(); i < n; i++)
                        {
                            list.add(new AttrGroupRefWrapper(m_wrpSchema, orgList.get(i)));
                        }
                        m_wrpAttrGroupRefList = list;
                    }
                    return m_wrpAttrGroupRefList;
                }
            }
        }

        public string Name
        {
            get { return m_orgGroup.Name; }
            set { throw new NotSupportedException(); }
        }

        public string Namespace
        {
            get { return m_orgGroup.Namespace; }
        }

        public XMLSchema OwnerXMLSchema
        {
            // Returns the wrapper schema given to the constructor, not the original group's owner.
            get { return m_wrpSchema; }
        }

        public AttrGroupDeclWrapper(XMLSchemaWrapper wrpSchema, AttrGroupDecl orgGroup)
        {
            m_wrpSchema = wrpSchema;
            m_orgGroup = orgGroup;
        }

        public void addAttrDecl(AttrDecl attrDecl)
        {
            throw new NotSupportedException();
        }

        public void addAttrGroupRef(AttrGroupRef attrGroupRef)
        {
            throw new NotSupportedException();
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

        private XMLSchemaWrapper m_wrpSchema;
        private AttrGroupDecl m_orgGroup;
        /// <summary>
        /// Both cached lists stay null until their property is first read; they are never reset.
        /// </summary>
        private AttrDeclListImpl m_wrpAttrDeclList;
        private AttrGroupRefListImpl m_wrpAttrGroupRefList;
    }
}
