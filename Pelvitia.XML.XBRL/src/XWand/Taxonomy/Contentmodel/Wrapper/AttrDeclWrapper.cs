using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper
{
    /// <summary>
    /// This class represents a wrapped XML attribute declaration.
    /// </summary>
    /// <since> 1.0</since>
    [Serializable()]
    public sealed class AttrDeclWrapper : AttrDeclInt, AttrDecl, AnnotationHolder
    {
        /// <summary>
        /// Schema wrapper handed to the simple-type wrapper and returned as the owner schema. The
        /// original's schema is never exposed.
        /// </summary>
        private Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper.XMLSchemaWrapper m_wrpSchema;
        private Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl m_orgAttrDecl;
        /// <summary>
        /// Created on first request and then reused.
        /// </summary>
        private SimpleType m_wrpSimpleType = null;

        // =================== Methods required by the general XML Schema object ==================== //
        /// <summary>Return the list of annotations.</summary>
        /// <returns>the list of annotations</returns>
        /// <since> 1.0</since>
        public AnnotationList Annotations
        {
            get
            {
                // Returned as the original's list, not wrapped, unlike SimpleType.
                return m_orgAttrDecl.Annotations;
            }
        }

        // =================== Methods required by the AttrDecl ==================== //

        /// <summary>Return the default value.</summary>
        /// <returns>the default value of the attribute</returns>
        /// <since>1.0</since>
        public System.String Default
        {
            get
            {
                // The getters read the original on every call and cache nothing, so they always
                // show its current values. All the setters throw, because the wrapper is
                // read-only.
                return m_orgAttrDecl.Default;
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>Return the fixed value.</summary>
        /// <returns>the fixed value of the attribute</returns>
        /// <since>1.0</since>
        public System.String Fixed
        {
            get
            {
                return m_orgAttrDecl.Fixed;
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>Return the form.</summary>
        /// <returns>the form of the attribute</returns>
        /// <since>1.0</since>
        public System.String Form
        {
            get
            {
                return m_orgAttrDecl.Form;
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>Return the namespace.</summary>
        /// <returns>the namespace of the attribute</returns>
        /// <since>1.0</since>
        public System.String Namespace
        {
            get
            {
                return m_orgAttrDecl.Namespace;
            }
        }

        /// <summary>Return the namespace prefix.</summary>
        /// <returns>the namespace of the attribute</returns>
        /// <since>1.0</since>
        public System.String Prefix
        {
            get
            {
                return m_orgAttrDecl.Prefix;
            }
        }

        /// <summary>Return the name.</summary>
        /// <returns>the name of the attribute</returns>
        /// <since>1.0</since>
        public System.String Name
        {
            get
            {
                return m_orgAttrDecl.Name;
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>Return the id.</summary>
        /// <returns>the id of the attribute</returns>
        /// <since>1.0</since>
        public System.String Id
        {
            get
            {
                return m_orgAttrDecl.Id;
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>Return the ref namespace URI.</summary>
        /// <returns>the ref namespace URI of the attribute</returns>
        /// <since>1.0</since>
        public System.String RefNamespaceURI
        {
            get
            {
                return m_orgAttrDecl.RefNamespaceURI;
            }
        }

        /// <summary>Return the ref local name.</summary>
        /// <returns>the ref local name of the attribute</returns>
        /// <since>1.0</since>
        public System.String RefLocalName
        {
            get
            {
                return m_orgAttrDecl.RefLocalName;
            }
        }

        /// <summary>Return the type namespace URI.</summary>
        /// <returns>the type namespace URI of the attribute</returns>
        /// <since>1.0</since>
        public System.String TypeNamespaceURI
        {
            get
            {
                return m_orgAttrDecl.TypeNamespaceURI;
            }
        }

        /// <summary>Return the type local name.</summary>
        /// <returns>the type local name of the attribute</returns>
        /// <since>1.0</since>
        public System.String TypeLocalName
        {
            get
            {
                return m_orgAttrDecl.TypeLocalName;
            }
        }

        /// <summary>Return the value for use.</summary>
        /// <returns>the value for use of the attribute</returns>
        /// <since>1.0</since>
        public System.String Use
        {
            get
            {
                return m_orgAttrDecl.Use;
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>Return whether the value for use is specified.</summary>
        /// <returns>whether the value for use of the attribute is specified or not</returns>
        /// <since>1.0</since>
        public bool UseSpecified
        {
            get
            {
                return m_orgAttrDecl.UseSpecified;
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>Return the simple type wrapper created and referenced by this attribute declaration.</summary>
        /// <returns>the simpel type wrapper referenced by the attribute</returns>
        /// <since>1.0</since>
        public SimpleType SimpleType
        {
            get
            {
                // The fast path also covers an original with no simple type. Null is returned
                // without taking the lock.
                if (m_wrpSimpleType != null || m_orgAttrDecl.SimpleType == null)
                {
                    return m_wrpSimpleType;
                }
                else
                {
                    // Both conditions are tested again under the lock, so only one wrapper is ever
                    // created. Once it exists, it is kept even if the original's simple type
                    // changes.
                    lock (this)
                    {
                        if (m_wrpSimpleType == null && m_orgAttrDecl.SimpleType != null)
                        {
                            Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleType orgST = m_orgAttrDecl.SimpleType;
                            // Wrapped with the wrapper schema, so navigation from the type stays
                            // inside the wrapper set.
                            m_wrpSimpleType = new SimpleTypeWrapper(m_wrpSchema, orgST);
                        }
                        return m_wrpSimpleType;
                    }
                }
            }
            set { throw new System.NotSupportedException(); }
        }

        /// <summary>Return the XML schema object having this object as a content.</summary>
        /// <returns>the XML schema object</returns>
        /// <since>1.0</since>
        public XMLSchema OwnerXMLSchema
        {
            get
            {
                // Returns the wrapper schema, not the original's owner, so callers stay within the
                // wrapped taxonomy set.
                return m_wrpSchema;
            }
        }

        /// <summary>Return the taxonomy set object having this XML schema object as a content.</summary>
        /// <returns>the taxonomy set object</returns>
        /// <since>1.0</since>
        public Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper.TaxonomySetWrapper TaxonomySet
        {
            get
            {
                // Reached through the schema wrapper for the same reason, so the result is the
                // wrapper set.
                return m_wrpSchema.TaxonomySet;
            }
        }

        /// <summary>Construct the attribute declaration wrap object.</summary>
        /// <param name="wrpSchema">the wrapper for the schema</param>
        /// <param name="orgAttrDecl">the original attribute declaration object</param>
        /// <since>1.0</since>
        public AttrDeclWrapper(Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper.XMLSchemaWrapper wrpSchema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl orgAttrDecl)
        {
            // Neither argument is checked. A null orgAttrDecl makes every getter throw
            // NullReferenceException.
            m_wrpSchema = wrpSchema;
            m_orgAttrDecl = orgAttrDecl;
        }

        /// <summary>Unsupported operations for the wrapper.</summary>
        /// <param name="annotation">annotation(s)</param>
        /// <since>1.0</since>
        public void addAnnotation(Annotation annotation)
        {
            // Annotation, reference and type changes are not allowed on the wrapper. They always
            // throw.
            throw new System.NotSupportedException();
        }

        /// <summary>Unsupported operations for the wrapper.</summary>
        /// <param name="annotation">annotation(s)</param>
        /// <param name="ref_Renamed">annotation as a referenece</param>
        /// <since>1.0</since>
        public void insertAnnotation(Annotation annotation, Annotation ref_Renamed)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>Unsupported operations for the wrapper.</summary>
        /// <param name="annotation">annotation(s)</param>
        /// <returns>the result of removal of the annotation(s) from the proper place</returns>
        /// <since>1.0</since>
        public bool removeAnnotation(Annotation annotation)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>Unsupported method for the wrapper.</summary>
        /// <param name="namespaceURI">pair of namespace URI</param>
        /// <param name="localName">pair of namepsace suffix</param>
        /// <since>1.0</since>
        public void setRef(System.String namespaceURI, System.String localName)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>Unsupported method for the wrapper.</summary>
        /// <param name="namespaceURI">pair of namespace URI</param>
        /// <param name="localName">pair of namepsace suffix</param>
        /// <since>1.0</since>
        public void setType(System.String namespaceURI, System.String localName)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>Return the string representation of the wrapped object.</summary>
        /// <returns>the string representation of the wrapped object</returns>
        /// <since>1.0</since>
        public override System.String ToString()
        {
            // Gives the same text as the original declaration, so a wrapper and its original
            // cannot be told apart by this string.
            return m_orgAttrDecl.ToString();
        }

        /// <summary>Validate the provided string value to the wrapped attribute declaration and return the value-space normalized value if available.</summary>
        /// <returns>the normalized value</returns>
        /// <since>1.0</since>
        public System.String validate(System.String str, NamespacePrefixMap nsPrefixMap)
        {
            // Validation is delegated to the original. The cast requires the original to implement
            // AttrDeclInt, or an InvalidCastException is thrown.
            return ((AttrDeclInt)this.m_orgAttrDecl).validate(str, nsPrefixMap);
        }
    } // AttrDeclWrapper
} // end of namespace
