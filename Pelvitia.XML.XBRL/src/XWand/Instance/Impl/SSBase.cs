/*
 * Holds the state shared by segment and scenario containers (owning instance, validator and data
 * properties) and the checks run on their XML fragments. checkNamespace walks a node tree
 * depth-first and throws on the first element that lies in the XBRL instance namespace, is
 * directly substitutable for an instance element, or reaches one through its substitution-group
 * chain. checkChildren rejects fragments that are empty or hold no element content. Each subclass
 * supplies LocalName, which only feeds the error parameters so a failure names the enclosing
 * segment or scenario.
 */
using  System;
using  System.Xml;
using  Pelvitia.XML.XBRL.XWand.Common;
using  Pelvitia.XML.XBRL.XWand.Common.Impl;
using  Pelvitia.XML.XBRL.XWand.Helper;
using  Pelvitia.XML.XBRL.XWand.Taxonomy;
using  Pelvitia.XML.XBRL.XWand.Util;

namespace  Pelvitia.XML.XBRL.XWand.Instance.Impl
{

    /// <summary>
    /// <para>
    /// Common base class of segment and scenario.
    /// </para>
    /// </summary>
    /// <seealso cref="SegmentImpl"/>
    /// <seealso cref="ScenarioImpl"/>
    [Serializable]
    public abstract class SSBase
    {
        private String name;

        protected internal Instance instance;

        protected internal XBRLValidator m_validator;

        protected internal XBRLDataProperties m_xdProps;

        /// <summary>
        /// Passed as the last error parameter of EXP_4192, so the message names which container
        /// held the offending element.
        /// </summary>
        protected internal abstract string LocalName
        {
            get;
        }

        public virtual String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        protected internal virtual ExiElementMap ExiElementMap
        {
            get
            {
                // Reads the map from the owning instance, so instance must be a non-null
                // InstanceImpl when this is used.
                return ((InstanceImpl)instance).ExiElementMap;
            }
        }

        //----------------------------------------------------------
        // Constructors
        //----------------------------------------------------------
        public SSBase(Instance instance, XBRLValidator validator, XBRLDataProperties xdProps)
        {
            // validator may be null; checkNamespace then runs only the direct namespace test and
            // skips every substitution-group check.
            this.instance = instance;
            m_validator = validator;
            m_xdProps = xdProps;
        }

        //----------------------------------------------------------
        // Private or protected methods
        //----------------------------------------------------------
        /// <summary>
        /// Checks that the node and its descendants are neither in the XBRL instance
        /// namespace nor substitutable for an XBRL instance element.
        /// </summary>
        /// <param name="node">
        ///        The node to check.
        /// </param>
        /// <exception cref="XBRLDataException">
        ///         If an element violates the namespace condition.
        /// </exception>
        protected internal void checkNamespace(XmlNode node)
        {
            // Only elements are tested; text, comments and other node kinds fall straight through
            // to the child loop.
            if (node.NodeType == XmlNodeType.Element)
            {
                String namespaceURI = node.NamespaceURI;
                String localName = node.LocalName;
                if (namespaceURI != null && localName != null)
                {
                    if (XBRLStringManager.isXbrlInsNsURI(namespaceURI))
                    {
                        throw new XBRLDataException(ErrorInfo.EXP_4192,
                            new String[] { namespaceURI, localName, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, LocalName },
                            new Object[] { node });
                    }
                    // The substitution-group tests below need the validator, so without one only
                    // the namespace test above applies.
                    if (m_validator != null)
                    {
                        if (m_validator.isDefinedAsInsElemSubstitutable(namespaceURI, localName))
                        {
                            throw new XBRLDataException(ErrorInfo.EXP_4192,
                                new String[] { namespaceURI, localName, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, LocalName },
                                new Object[] { node });
                        }

                        // Follow the substitution group chain of the element.
                        String groupNamespaceURI = namespaceURI;
                        String groupLocalName = localName;
                        TaxonomySet taxonomySet = instance.TaxonomySet;
                        XMLSchema schema = taxonomySet.getXMLSchema(groupNamespaceURI);
                        // Each pass steps from an element to the head of its substitution group.
                        // For example, if a substitutes for b and b substitutes for an instance
                        // element, the first pass moves to b and passes, and the second pass
                        // reaches the instance element and throws.
                        for (ElementDecl elemDecl = XMLSchemaUtils.getElementDecl(schema, groupNamespaceURI, groupLocalName);
                             elemDecl != null;
                             elemDecl = XMLSchemaUtils.getElementDecl(schema, groupNamespaceURI, groupLocalName))
                        {
                            groupNamespaceURI = elemDecl.SubstitutionGroupNamespaceURI;
                            groupLocalName = elemDecl.SubstitutionGroupLocalName;
                            // The next lookup searches from the schema that declared the current
                            // element, so a head declared in another schema can still be found.
                            schema = elemDecl.OwnerXMLSchema;
                            // A missing group name means the element heads no further chain, so
                            // nothing more can lead into the instance namespace.
                            if (groupNamespaceURI == null || groupLocalName == null)
                            {
                                break;
                            }
                            // The error still reports the original element's name, not the group
                            // head that matched.
                            if (XBRLStringManager.isXbrlInsNsURI(groupNamespaceURI) || m_validator.isDefinedAsInsElemSubstitutable(groupNamespaceURI, groupLocalName))
                            {
                                throw new XBRLDataException(ErrorInfo.EXP_4192,
                                    new String[] { namespaceURI, localName, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, LocalName },
                                    new Object[] { node });
                            }
                        }
                    }
                }
            }

            // Recurses over every child at any depth, so a forbidden element nested deep inside an
            // allowed one is still rejected.
            for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
            {
                checkNamespace(child);
            }
        }

        /// <summary>
        /// Checks that the fragment has element content and is not empty.
        /// </summary>
        /// <param name="node">
        ///        The fragment to check.
        /// </param>
        /// <exception cref="XBRLDataException">
        ///         If the fragment is empty or has no element content.
        /// </exception>
        protected internal virtual void checkChildren(XmlDocumentFragment node)
        {
            // Tested before element content so that an empty fragment reports EXP_4202 and not the
            // more general EXP_4203.
            if (XMLUtils.hasEmptyContent(node))
            {
                throw new XBRLDataException(ErrorInfo.EXP_4202, null, null);
            }
            if (!XMLUtils.hasElementContent(node))
            {
                throw new XBRLDataException(ErrorInfo.EXP_4203, null, null);
            }
        }
    }
}
