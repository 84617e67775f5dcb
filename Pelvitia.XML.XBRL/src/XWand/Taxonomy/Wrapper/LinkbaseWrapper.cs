/*
 * Wraps a linkbase for read-only use in a taxonomy set view. The view keeps its own list of parent
 * schemas, while documentation is passed through from the wrapped linkbase and every documentation
 * change throws NotSupportedException. The parent list starts empty and grows only through
 * addParentSchema, so what it holds depends on which callers register schemas and in what order.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
    /// <summary>
    /// Read-only view of a linkbase in a taxonomy set view. Its parent schemas are the schema
    /// views that add themselves while they are initialised; documentation is read from the
    /// wrapped linkbase.
    /// </summary>
    [Serializable]
    public sealed class LinkbaseWrapper : XBRLDocumentWrapper, LinkbaseInt, DocumentationHolder
    {
        private Linkbase m_orgLinkbase;
        /// <summary>
        /// Owned by this view and not by the wrapped linkbase, so adding or removing here leaves
        /// the wrapped linkbase's own parents untouched.
        /// </summary>
        private XBRLDocumentListImpl m_wrpPSchemaList;

        public LinkbaseWrapper(TaxonomySetWrapper taxonomySet, Linkbase orgLinkbase)
            : base(taxonomySet, orgLinkbase)
        {
            m_orgLinkbase = orgLinkbase;
            m_wrpPSchemaList = new XBRLDocumentListImpl();
        }

        public XBRLDocumentList ParentSchemas
        {
            get { return m_wrpPSchemaList; }
        }

        /// <summary>
        /// Adds the schema only when contains does not already report it, so registering the same
        /// schema twice leaves one entry.
        /// </summary>
        public void addParentSchema(XMLSchema parentSchema)
        {
            if (!m_wrpPSchemaList.contains(parentSchema))
            {
                m_wrpPSchemaList.add(parentSchema);
            }
        }

        public void removeParentSchema(XMLSchema parentSchema)
        {
            m_wrpPSchemaList.remove(parentSchema);
        }

        public DocumentationList Documentations
        {
            get { return m_orgLinkbase.Documentations; }
        }

        public void addDocumentation(Documentation documentation)
        {
            throw new NotSupportedException();
        }

        public void insertDocumentation(Documentation documentation, Documentation ref_Renamed)
        {
            throw new NotSupportedException();
        }

        public bool removeDocumentation(Documentation documentation)
        {
            throw new NotSupportedException();
        }
    }
}
