/*
 * Holds an attribute group definition of a schema: its name, target namespace, attribute uses,
 * optional attribute wildcard, annotation and a build position. The target namespace is stored as
 * an index interned in the shared namespace name list and mapped back to a string on read. Setters
 * are internal, so only code inside the assembly fills the definition.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    public class XSCAttributeGroupDefinition : XSCAbstractSchemaComponent
    {
        private void InitBlock()
        {
            m_buildPosition = 0;
            // The list starts empty with room for ten uses and grows as needed.
            m_AttrUseVec = new ArrayList(10);
        }

        /// <summary>
        /// Returns the live list itself, so changes made through it affect this group.
        /// </summary>
        internal System.Collections.ArrayList AttributeUse
        {
            get
            {
                return m_AttrUseVec;
            }// internal
        }
        internal XSCSchema Root
        {
            set
            {
                m_root = value;
            }// internal

            get
            {
                return m_root;
            }
        }
        internal XMLSchemaComponent Parent
        {
            set
            {
                m_parent = value;
            }// internal

            get
            {
                return m_parent;
            }
        }

        private XSCSchema m_root = null;
        private XMLSchemaComponent m_parent;
        /// <summary>
        /// Starts at 0 and changes only through setBuildPosition.
        /// </summary>
        private int m_buildPosition;
        private System.String m_name;
        private int m_namespaceURI;
        private ArrayList m_AttrUseVec = null;
        private XSCWildcard m_Wildcard;
        private XSCAnnotation m_annotation;

        /// <summary>
        /// Builds a definition with no root or parent; the Root and Parent properties can set them
        /// later.
        /// </summary>
        internal XSCAttributeGroupDefinition(NamespaceNameList namespaceNames) : this(null, null, namespaceNames)
        {
        }
        internal XSCAttributeGroupDefinition(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames) : base(namespaceNames)
        {
            InitBlock();
            m_root = root;
            m_parent = parent;
        }

        internal void setName(System.String name)// internal
        {
            m_name = name;
        }
        public System.String getName()
        {
            return m_name;
        }

        internal void setTargetNamespace(string namespace_Renamed) // internal
        {
            // Only the interned index is kept; getTargetNamespace looks the string up through the
            // same list.
            m_namespaceURI = namespaceNameList.intern(namespace_Renamed);
        }
        public string getTargetNamespace()
        {
            return namespaceNameList[m_namespaceURI];
        }

        /// <summary>
        /// Replaces the contents but keeps the same list object, so a reference obtained from
        /// AttributeUse stays valid. A null array throws NullReferenceException before anything is
        /// cleared.
        /// </summary>
        internal void setAttributeUse(XSCAttributeUse[] attrUse)// internal
        {
            int size = attrUse.Length;
            m_AttrUseVec.Clear();

            for (int i = 0; i < size; i++)
                m_AttrUseVec.Add(attrUse[i]);
        }
        internal void addAttributeUse(XSCAttributeUse attrUse)
        {
            m_AttrUseVec.Add(attrUse);
        }

        internal void setAttributeWildcard(XSCWildcard wildcard)// internal
        {
            m_Wildcard = wildcard;
        }
        public XSCWildcard getAttributeWildcard()
        {
            return m_Wildcard;
        }

        internal void setAnnotation(XSCAnnotation annotation)// internal
        {
            m_annotation = annotation;
        }
        public XSCAnnotation getAnnotation()
        {
            return m_annotation;
        }

        internal int getBuildPosition()
        {
            return m_buildPosition;
        }
        internal void setBuildPosition(int buildPosition)
        {
            m_buildPosition = buildPosition;
        }
    }
}	
