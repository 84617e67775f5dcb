#region Using directives

using System;
using System.Collections;

using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Util;

#endregion

namespace Pelvitia.XML.XBRL.Xmlschema.Component {
    /// <summary>
    /// Schema component class.
    /// </summary>
    public class XSCSchema : XSCAbstractSchemaComponent {

        //
        // Private constants
        //

        /// <summary>
        /// Local name of ur-type.
        /// </summary>
        private const string ANYTYPE_NAME = "anyType";

        //
        // Private fields
        //

        /// <summary>
        /// Schema pool.
        /// </summary>
        private XMLSchemaPool m_sPool;
        /// <summary>
        /// Root schema.
        /// </summary>
        private XSCSchema m_root;
        /// <summary>
        /// Parent schema component.
        /// </summary>
        private XMLSchemaComponent m_parent;
        /// <summary>
        /// Whether the data type of the schema component is change from list to array.
        /// </summary>
        private Boolean m_changeFlag;
        /// <summary>
        /// Namespace URI.
        /// </summary>
        private Int32 m_namespaceURI;
        /// <summary>
        /// The schema document location.
        /// </summary>
        private string m_systemId;

        // List of imported schemas.
        private ArrayList m_importedSchemasVec;
        // List of inclueded schemas.
        private ArrayList m_includedSchemasVec;
        // List of redefined schemas.
        private ArrayList m_redefinedSchemasVec;

        // List of data type definitions.
        private ArrayList m_DataTypeVec;
        // Data type definitions.
        private XSCDataTypeDefinition[] m_DataType;
        // The size of data type definitions' buffer.
        private Int32 m_DataTypeBuffSize;
        
        // List of simple data type definitions.
        private ArrayList m_SimpleDataTypeVec;
        // Simple data type definitions.
        private XSCDataTypeDefinition[] m_SimpleDataType;

        // List of attribute declarations.
        private ArrayList m_AttrDeclVec;
        // Attribute declarations.
        private XSCAttributeDeclaration[] m_AttrDecl;
        // The size of attribute declarations' buffer
        private Int32 m_AttrDeclBuffSize;

        // List of element declarations.
        private Hashtable m_ElemDeclMap;
        // List of element declarations.
        private OrderedHashSet m_ElemDeclSet;
        // Element declarations.
        private XSCElementDeclaration[] m_ElemDecl;
        // The size of element declarations' buffer
        private Int32 m_ElemDeclBuffSize;

        // List of attribute group definitions.
        private ArrayList m_AttrGroupVec;
        // Attribute group definitions.
        private XSCAttributeGroupDefinition[] m_AttrGroup;
        // The size of attribute group definitions' buffer.
        private Int32 m_AttrGroupBuffSize;

        // List of model group definitions.
        private ArrayList m_ModelGroupVec;
        // Model group definitions.
        private XSCModelGroupDefinition[] m_ModelGroup;
        // The size of model group definitions' buffer.
        private Int32 m_ModelGroupBuffSize;

        // List of notation declarations.
        private ArrayList m_NotaDeclVec;
        // Notation declarations.
        private XSCNotationDeclaration[] m_NotaDecl;
        // The size of notation declarations' buffer.
        private Int32 m_NotaDeclBuffSize;

        // List of schema annotation.
        private ArrayList m_annotationVec;
        // Schema annotation.
        private XSCAnnotation[] m_annotation;
        // The size of annotations' buffer.
        private Int32 m_annotationBuffSize;

        // List of recursive imported schemas.
        private ArrayList m_importedRecursive;
        // List of recursive inclueded schemas.
        private ArrayList m_includedRecursive;
        // List of recursive redefined schemas.
        private ArrayList m_redefinedRecursive;

        /// <summary>
        /// List of including schema.
        /// </summary>
        private ArrayList m_includingSchemas;

        /// <summary>
        /// Whether searching is started.
        /// </summary>
        private Boolean m_isFindRecursive;

        internal XSCSchema(NamespaceNameList namespaceNames) : base(namespaceNames) {

            // Index zero is the starting target namespace. setTargetNamespace later overwrites it
            // with the interned index.
            m_namespaceURI = 0;

            m_importedSchemasVec = new ArrayList(10);
            m_includedSchemasVec = new ArrayList(10);
            m_redefinedSchemasVec = new ArrayList(10);

            m_DataTypeVec = new ArrayList(10);
            m_DataTypeBuffSize = 0;

            m_AttrDeclVec = new ArrayList(10);
            m_AttrDeclBuffSize = 0;

            m_ElemDeclMap = new Hashtable(10);
            m_ElemDeclSet = new OrderedHashSet();
            m_ElemDeclBuffSize = 0;

            m_AttrGroupVec = new ArrayList(10);
            m_AttrGroupBuffSize = 0;

            m_ModelGroupVec = new ArrayList(10);
            m_ModelGroupBuffSize = 0;

            m_NotaDeclVec = new ArrayList(10);
            m_NotaDeclBuffSize = 0;

            m_annotationVec = new ArrayList(10);
            m_annotationBuffSize = 0;

            m_importedRecursive = new ArrayList(10);
            m_includedRecursive = new ArrayList(10);
            m_redefinedRecursive = new ArrayList(10);

            m_includingSchemas = new ArrayList(10);

            // Filled by init below. The order starts with anySimpleType, and lookups return the
            // first name match.
            m_SimpleDataTypeVec = new ArrayList();
            
            // Create "anySimpleType" and the built-in data types.
            init();
        }

        /// <summary>
        /// This builds a view that stands for equivSchema under another parent. The lists are new
        /// copies, so adds here do not reach equivSchema, but the compacted arrays are shared by
        /// reference with it.
        /// </summary>
        internal XSCSchema(XSCSchema equivSchema, XSCSchema parentSchema, XMLSchemaPool sPool): base(equivSchema.namespaceNameList) {

            m_sPool = sPool;
            // The root is taken from the new parent and not from equivSchema, so the copy belongs
            // to the parent's tree.
            m_root = parentSchema.m_root;
            m_parent = parentSchema;

            m_changeFlag = equivSchema.m_changeFlag;
            m_namespaceURI = equivSchema.m_namespaceURI;
            m_systemId = equivSchema.m_systemId;

            m_importedSchemasVec = new ArrayList(equivSchema.m_importedSchemasVec);
            m_redefinedSchemasVec = new ArrayList(equivSchema.m_redefinedSchemasVec);
            m_includedSchemasVec = new ArrayList(equivSchema.m_includedSchemasVec);

            m_DataTypeVec = new ArrayList(equivSchema.m_DataTypeVec);
            m_DataType = equivSchema.m_DataType;
            m_DataTypeBuffSize = equivSchema.m_DataTypeBuffSize;

            m_SimpleDataTypeVec = new ArrayList(equivSchema.m_SimpleDataTypeVec);
            m_SimpleDataType = equivSchema.m_SimpleDataType;

            m_AttrDeclVec = new ArrayList(equivSchema.m_AttrDeclVec);
            m_AttrDecl = equivSchema.m_AttrDecl;
            m_AttrDeclBuffSize = equivSchema.m_AttrDeclBuffSize;

            m_ElemDeclMap = new Hashtable(equivSchema.m_ElemDeclMap);
            // The cast selects the enumerable-based constructor, so the copy keeps the same
            // elements in the same order.
            m_ElemDeclSet = new OrderedHashSet(equivSchema.m_ElemDeclSet);
            m_ElemDecl = equivSchema.m_ElemDecl;
            m_ElemDeclBuffSize = equivSchema.m_ElemDeclBuffSize;

            m_AttrGroupVec = new ArrayList(equivSchema.m_AttrGroupVec);
            m_AttrGroup = equivSchema.m_AttrGroup;
            m_AttrGroupBuffSize = equivSchema.m_AttrGroupBuffSize;

            m_ModelGroupVec = new ArrayList(equivSchema.m_ModelGroupVec);
            m_ModelGroup = equivSchema.m_ModelGroup;
            m_ModelGroupBuffSize = equivSchema.m_ModelGroupBuffSize;

            m_NotaDeclVec = new ArrayList(equivSchema.m_NotaDeclVec);
            m_NotaDecl = equivSchema.m_NotaDecl;
            m_NotaDeclBuffSize = equivSchema.m_NotaDeclBuffSize;

            m_annotationVec = new ArrayList(equivSchema.m_annotationVec);
            m_annotation = equivSchema.m_annotation;
            m_annotationBuffSize = equivSchema.m_annotationBuffSize;

            m_importedRecursive = new ArrayList(equivSchema.m_importedRecursive);
            m_includedRecursive = new ArrayList(equivSchema.m_includedRecursive);
            m_redefinedRecursive = new ArrayList(equivSchema.m_redefinedRecursive);

            m_includingSchemas = new ArrayList(equivSchema.m_includingSchemas);

            // The re-entry flag is copied as it is. A copy made during a search starts with the
            // guard set.
            m_isFindRecursive = equivSchema.m_isFindRecursive;
        }

        //
        // internal methods
        //

        /// <summary>
        /// Set the target namespace of the schema document.
        /// </summary>
        /// <param name="namespaceURI">Namespace URI of the schema document.</param>
        internal void setTargetNamespace(string namespaceURI) {
            // Interning records the namespace in the shared list and keeps only its index, which
            // the lookups compare with the interned request.
            m_namespaceURI = namespaceNameList.intern(namespaceURI);
        }

        /// <summary>
        /// Get the target namespace of the schema document.
        /// </summary>
        /// <returns>Namespace URI of the schema document.</returns>
        public string getTargetNamespace() {
            // The index is turned back into the namespace string through the shared list.
            return namespaceNameList[m_namespaceURI];
        }

        //
        // data type definition
        //

        /// <summary>
        /// Set the array to store the new data type definition scheme component.
        /// </summary>
        /// <param name="sc">The array of data type definition to be replace.</param>
        internal void setTypeDefinitions(XSCDataTypeDefinition[] sc) {
            // This replaces the whole list, and the count is reset to the new length, nulls
            // included.
            m_DataTypeVec.Clear();
            int len = sc.Length;

            for (int i = 0; i < len; ++i) {
                m_DataTypeVec.Add(sc[i]);
            }
            m_DataTypeBuffSize = len;
        }

        /// <summary>
        /// Register the data type definition scheme component in the schema document.
        /// </summary>
        /// <param name="sc">Data type definition scheme component.</param>
        internal void addTypeDefinition(XSCDataTypeDefinition sc) {
            // After compaction the list is gone. A type with the same namespace and name replaces
            // the array slot in place, and one with no match is dropped without an error, so the
            // array length never changes.
            if (m_changeFlag) {
                for (int i = 0; i < m_DataType.Length; i++) {
                    XSCDataTypeDefinition data = m_DataType[i];
                    // This equality treats two null target namespaces as equal. A null name on the
                    // existing entry would throw here, because data.getName() is dereferenced
                    // without a check.
                    if (((data.getTargetNamespace() == null) && (sc.getTargetNamespace() == null))
                        ||
                        ((data.getTargetNamespace() != null) && (data.getTargetNamespace().Equals(sc.getTargetNamespace())))) {
                        if (data.getName().Equals(sc.getName())) {
                            m_DataType[i] = sc;
                            return;
                        }
                    }
                }
                return;
            }

            // A null is still stored and counted, so m_DataTypeBuffSize always equals the number
            // of list slots, nulls included. Every loop bounded by the count depends on that.
            if (sc == null) {
                m_DataTypeVec.Add(sc);
                m_DataTypeBuffSize++;
                return;
            }

            string name, namespaceURI;
            if (sc.isSimpleTypeDefinition()) {
                name = ((XSCSimpleTypeDefinition) sc).getName();
                namespaceURI = ((XSCSimpleTypeDefinition) sc).getTargetNamespace();
            } else {
                name = ((XSCComplexTypeDefinition) sc).getName();
                namespaceURI = ((XSCComplexTypeDefinition) sc).getTargetNamespace();
            }

            // Any existing entry with the same name and the same target namespace (null matching
            // null) is a duplicate and raises an error instead of being replaced.
            for (int i = 0; i < m_DataTypeBuffSize; ++i) {
                XSCDataTypeDefinition data = (XSCDataTypeDefinition) m_DataTypeVec[i];
                if (data != null) {
                    string eName, eNamespaceURI;
                    if (data.isSimpleTypeDefinition()) {
                        eName = ((XSCSimpleTypeDefinition) data).getName();
                        eNamespaceURI = ((XSCSimpleTypeDefinition) data).getTargetNamespace();
                    } else {
                        eName = ((XSCComplexTypeDefinition) data).getName();
                        eNamespaceURI = ((XSCComplexTypeDefinition) data).getTargetNamespace();
                    }
                    if ((eName != null && eName.Equals(name)) || (eName == null && eName == name)) {
                        if ((eNamespaceURI != null && eNamespaceURI.Equals(namespaceURI)) || (eNamespaceURI == null && eNamespaceURI == namespaceURI)) {
                            String[] args;
                            // A schema with a target namespace reports the code that takes both
                            // namespace and name. A no-namespace schema reports the one-argument
                            // code with the name alone.
                            if (namespaceURI != null) {
                                args = new string[] { namespaceURI, name };
                                throw new XMLSchemaException(6116, args);
                            } else {
                                args = new string[] { name };
                                throw new XMLSchemaException(6115, args);
                            }
                        }
                    }
                }
            }
            m_DataTypeVec.Add(sc);
            m_DataTypeBuffSize++;
        }

        /// <summary>
        /// Replace the data type definition scheme component in the schema document.
        /// </summary>
        /// <param name="sc">Data type definition scheme component.</param>
        internal void replaceTypeDefinition(XSCDataTypeDefinition sc) {

            if (sc == null) {
                return;
            }

            // This flag stops a cycle of redefinitions that lead back to this schema. A re-entrant
            // call returns without replacing anything, and the flag is cleared on the single exit
            // path below.
            if (m_isFindRecursive) {
                return;
            }

            m_isFindRecursive = true;

            string name, namespaceURI;
            if (sc.isSimpleTypeDefinition()) {
                name = ((XSCSimpleTypeDefinition) sc).getName();
                namespaceURI = ((XSCSimpleTypeDefinition) sc).getTargetNamespace();
            } else {
                name = ((XSCComplexTypeDefinition) sc).getName();
                namespaceURI = ((XSCComplexTypeDefinition) sc).getTargetNamespace();
            }

            for (int i = 0; i < m_DataTypeBuffSize; ++i) {
                XSCDataTypeDefinition data = (XSCDataTypeDefinition) m_DataTypeVec[i];
                if (data != null) {
                    bool isSimple = data.isSimpleTypeDefinition();
                    string eName, eNamespaceURI;
                    if (isSimple) {
                        eName = ((XSCSimpleTypeDefinition) data).getName();
                        eNamespaceURI = ((XSCSimpleTypeDefinition) data).getTargetNamespace();
                    } else {
                        eName = ((XSCComplexTypeDefinition) data).getName();
                        eNamespaceURI = ((XSCComplexTypeDefinition) data).getTargetNamespace();
                    }
                    if ((eName != null && eName.Equals(name)) || (eName == null && eName == name)) {
                        if ((eNamespaceURI != null && eNamespaceURI.Equals(namespaceURI)) || (eNamespaceURI == null && eNamespaceURI == namespaceURI)) {
                            // Only the first matching slot is replaced. The same replacement is
                            // then pushed into every redefined schema, and a schema redefining
                            // itself is skipped.
                            m_DataTypeVec[i] = sc;
                            int redfSize = m_redefinedSchemasVec.Count;
                            for (int j = 0; j < redfSize; j++) {
                                XSCSchema redf = (XSCSchema) m_redefinedSchemasVec[j];
                                if (!redf.Equals(this)) { // get rid of infinite loop
                                    redf.replaceTypeDefinition(sc);
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // This must stay the only exit after the flag is set. An early return would leave the
            // schema refusing every later replace and Vector lookup.
            m_isFindRecursive = false;
        }

        /// <summary>
        /// Gets the data type definition scheme component that was read by schema document.
        /// </summary>
        /// <returns>Data type definition scheme component.</returns>
        public XSCDataTypeDefinition[] getTypeDefinitions() {
            // This is null before compaction or when no types were registered.
            return m_DataType;
        }

        /// <summary>
        /// Get the data type definition scheme component associated with the target namespace URI 
        /// and local name that is specified in the schema document.
        /// </summary>
        /// <param name="namespaceURI">The target namespace URI of the schema document.</param>
        /// <param name="localName">The local name of the data type definition scheme component.</param>
        /// <returns>The data type definition scheme component associated with the specified target namespace URI 
        /// and local name.</returns>
        public XSCDataTypeDefinition getTypeDefinition(string namespaceURI, string localName) {

            // The ur-type is answered from the shared name list before any storage is consulted,
            // so it resolves the same way in every schema, whatever has been registered.
            if ("http://www.w3.org/2001/XMLSchema".Equals(namespaceURI) && ANYTYPE_NAME.Equals(localName)) {
                return namespaceNameList.anyTypeInstance;
            }

            XSCDataTypeDefinition ret = null;

            // Interning returns the index of the namespace in the shared name list, and equal
            // indices mean equal namespaces. Comparing with m_namespaceURI decides whether the
            // name belongs to this schema or must come from an import.
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            // The XML Schema namespace is never sent to imports, even when it differs from the
            // target namespace, because its built-ins are looked up below.
            if ((!"http://www.w3.org/2001/XMLSchema".Equals(namespaceURI)) && (namespaceIndex != m_namespaceURI)) { // if reference to external schema
                // getImportedSchemas returns null rather than an empty list when nothing was
                // imported, so the size falls back to zero.
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null ? 0 : imported.Count);

                for (int i = 0; i < importedSize; ++i) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    // Only imports whose target namespace equals the requested one are asked. The
                    // first non-null answer wins, so import order decides between two imports that
                    // declare the same name.
                    if (uri == null ?
                            uri == namespaceURI : uri.Equals(namespaceURI)) {
                        // An import that is still loading is searched through its list-based path.
                        // A compacted one is searched through its arrays.
                        if (imp.ChangeToArray) {
                            ret = imp.getTypeDefinition(namespaceURI, localName);
                        } else {
                            ret = imp.getTypeDefinitionVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            return ret;
                        }
                    }
                }
                // A foreign namespace with no matching import yields null; this schema's own types
                // are never searched for it.
                return null;
            }

            XSCDataTypeDefinition tmp;
            // This reads the compacted array, so it presumes changeToArray has run. Before that
            // m_DataType is null and only a zero count keeps the loop from indexing it.
            if ((tmp = getTypeDefinition(namespaceURI, localName, m_DataType, m_DataTypeBuffSize)) != null) {
                return tmp;
            }
            // if reference to self schema
            if ("http://www.w3.org/2001/XMLSchema".Equals(namespaceURI)) {
                // if buitin component's look up
                return getTypeDefinition(namespaceURI, localName, m_SimpleDataType, m_SimpleDataType.Length);
            }
            return null;
        }

        private static XSCDataTypeDefinition getTypeDefinition
            (string namespaceURI, string localName, XSCDataTypeDefinition[] dataTypes, int dataTypesLen) {
            
            // The caller supplies the bound. For the array of user types it equals the array
            // length, because both come from m_DataTypeBuffSize at compaction.
            for (int i = dataTypesLen, j = 0; j < i; ++j) {
                if (dataTypes[j] != null) {
                    string sName = dataTypes[j].getName();
                    string sNamespaceURI = dataTypes[j].getTargetNamespace();
                    // Both name and namespace must match, and a null matches only a null. For
                    // example, a no-namespace type named "a" is not found by a lookup in a named
                    // namespace.
                    if ((sName != null && sName.Equals(localName) || sName == null && sName == localName) &&
                        (sNamespaceURI != null && sNamespaceURI.Equals(namespaceURI) ||
                            sNamespaceURI == null && sNamespaceURI == namespaceURI)) {
                        return dataTypes[j];
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Get the data type definition scheme component from variable.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the schema document.</param>
        /// <param name="localName">Local name of the data type definition.</param>
        /// <returns>Data type definition scheme component.</returns>
        internal XSCDataTypeDefinition getTypeDefinitionVector(string namespaceURI, string localName) {
            // Once compacted, the list-based path hands over to the array-based lookup, because
            // the lists it would read have been cleared.
            if (m_changeFlag) {
                return getTypeDefinition(namespaceURI, localName);
            }

            // This guards against include, redefine and import cycles. A schema already on the
            // current search path answers null, so the search goes on elsewhere. Every return
            // below clears the flag first.
            if (m_isFindRecursive) {
                return null;
            }

            m_isFindRecursive = true;

            // The built-in list is the default store and is kept only for the XML Schema
            // namespace. Any other namespace switches to the user type list and its count.
            ArrayList dataTypes = m_SimpleDataTypeVec;
            int dataTypesLen = m_SimpleDataTypeVec.Count;

            if (!"http://www.w3.org/2001/XMLSchema".Equals(namespaceURI)) {
                dataTypes = this.m_DataTypeVec;
                dataTypesLen = this.m_DataTypeBuffSize;
            } else if (ANYTYPE_NAME.Equals(localName)) {
                m_isFindRecursive = false;
                return namespaceNameList.anyTypeInstance;
            }

            XSCDataTypeDefinition ret = null;

            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            if ((!"http://www.w3.org/2001/XMLSchema".Equals(namespaceURI)) && (namespaceIndex != m_namespaceURI)) { // if reference to external schema
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null ? 0 : imported.Count);

                for (int i = 0; i < importedSize; ++i) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getTypeDefinition(namespaceURI, localName);
                        } else {
                            ret = imp.getTypeDefinitionVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            m_isFindRecursive = false;
                            return ret;
                        }
                    }
                }
                m_isFindRecursive = false;
                return null;
            }

            // Simple and complex types are matched by the same rule. The split only decides which
            // cast reaches getName and getTargetNamespace.
            for (int i = 0; i < dataTypesLen; i++) {
                XSCDataTypeDefinition tmp = (XSCDataTypeDefinition) dataTypes[i];
                // if simple type
                if (tmp != null) {
                    if (tmp.isSimpleTypeDefinition()) {
                        String sName = ((XSCSimpleTypeDefinition) tmp).getName();
                        String sNamespaceURI = ((XSCSimpleTypeDefinition) tmp).getTargetNamespace();
                        if ((sName != null && sName.Equals(localName) || sName == null && sName == localName) &&
                            (sNamespaceURI != null && sNamespaceURI.Equals(namespaceURI) ||
                                sNamespaceURI == null && sNamespaceURI == namespaceURI)) {
                            m_isFindRecursive = false;
                            return (XSCSimpleTypeDefinition) tmp;
                        }
                    } else {
                        String cName = ((XSCComplexTypeDefinition) tmp).getName();
                        String cNamespaceURI = ((XSCComplexTypeDefinition) tmp).getTargetNamespace();
                        if ((cName != null && cName.Equals(localName) || cName == null && cName == localName) &&
                            (cNamespaceURI != null && cNamespaceURI.Equals(namespaceURI) ||
                                cNamespaceURI == null && cNamespaceURI == namespaceURI)) {
                            m_isFindRecursive = false;
                            return (XSCComplexTypeDefinition) tmp;
                        }
                    }
                }
            }

            // Search order is own types, then included schemas, then redefined schemas, then the
            // pool's XML Schema documents. The first hit wins, so a local type hides an included
            // one of the same name.
            ArrayList included = getIncludedSchemas();
            int includedSize = (included == null ? 0 : included.Count);

            for (int i = 0; i < includedSize; ++i) {
                XSCSchema inc = (XSCSchema) included[i];
                // Skipping this schema itself avoids a direct self-include loop. Longer cycles are
                // stopped by the flag in the callee.
                if (!inc.Equals(this)) { // get rid of infinite loop
                    // array version
                    if (inc.ChangeToArray) {
                        ret = inc.getTypeDefinition(namespaceURI, localName);
                    } else {
                        ret = inc.getTypeDefinitionVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }

            ret = null;
            included = getRedefinedSchemas();
            includedSize = (included == null ? 0 : included.Count);
            for (int i = 0; i < includedSize; ++i) {
                XSCSchema inc = (XSCSchema) included[i];
                if (!inc.Equals(this)) { // get rid of infinite loop
                    if (inc.ChangeToArray) {
                        ret = inc.getTypeDefinition(namespaceURI, localName);
                    } else {
                        ret = inc.getTypeDefinitionVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }

            // Only names in the XML Schema namespace fall through to the schema pool. This needs
            // m_sPool to be set, and the list returned for that namespace must not be null.
            if ("http://www.w3.org/2001/XMLSchema".Equals(namespaceURI)) {
                ArrayList sa = m_sPool.getSchemaByTargetNamespace("http://www.w3.org/2001/XMLSchema");
                for (int i = 0 ; i < sa.Count; i++) {
                    XSCSchema builtinSchema = (XSCSchema)sa[i];
                    if (builtinSchema.ChangeToArray) {
                        ret = builtinSchema.getTypeDefinition(namespaceURI, localName);
                    } else {
                        ret = builtinSchema.getTypeDefinitionVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }

            m_isFindRecursive = false;
            return null;
        }

        /// <summary>
        /// Finding the schema direved by include and find whether there is data type definition scheme component 
        /// witch is local name is specified.
        /// </summary>
        /// <param name="localName">Local name of the data type to be searched.</param>
        /// <param name="visitedSchemas">The schema close. 
        /// The schemas to evaluate are contianed in the component items that are searched is excluded.</param>
        internal XSCDataTypeDefinition getTypeDeclarationFromInclusions(string localName, Hashtable visitedSchemas) {
            // visitedSchemas is shared across the whole walk, so each schema is examined at most
            // once per lookup. That stops the walk on include cycles in either direction.
            if (visitedSchemas.Contains(this)) return null;
            visitedSchemas.Add(this, null);

            XSCDataTypeDefinition result = null;

            int len;
            // Matching uses the local name only, with no namespace test. Included schemas share or
            // adopt the including schema's namespace, so the name alone is enough here.
            for (int i = 0, size = m_DataTypeBuffSize; i < size; ++i) {
                // The same index works in both storage modes because the array is copied from the
                // list at the same length.
                XSCDataTypeDefinition data = (m_changeFlag)? m_DataType[i] : (XSCDataTypeDefinition) m_DataTypeVec[i];
                if (data != null) {
                    string sName = data.getName();

                    if (sName != null && sName.Equals(localName) || sName == null && sName == localName) {
                        return data;
                    }
                }
            }

            // Included schemas are visited from last added to first, so a later include wins when
            // two declare the same name.
            for (int i = m_includedSchemasVec.Count - 1; i >= 0; --i) {
                XSCSchema include = (XSCSchema) m_includedSchemasVec[i];
                result = include.getTypeDeclarationFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            // The walk also climbs to the schemas that include this one. A name declared in a
            // sibling include can therefore be reached through their common includer.
            len = m_includingSchemas.Count;
            for (int i = len - 1; i >= 0; --i) {
                XSCSchema including = (XSCSchema) m_includingSchemas[i];
                result = including.getTypeDeclarationFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            return null;
        }

        //
        // attribute declaration
        //

        /// <summary>
        /// Set the attribute declaration scheme component.
        /// </summary>
        /// <param name="attrDecls">The attribute declarations to be set.</param>
        internal void setAttributeDeclarations(XSCAttributeDeclaration[] attrDecls) {
            // Replaces all attribute declarations, and the count is reset to the array length.
            m_AttrDeclVec.Clear();
            int len = attrDecls.Length;

            for (int i = 0; i < len; ++i) {
                m_AttrDeclVec.Add(attrDecls[i]);
            }

            m_AttrDeclBuffSize = len;
        }

        /// <summary>
        /// Register attribute declaration scheme component in the schema document.
        /// </summary>
        /// <param name="attrDecl">The attribute declaration scheme component.</param>
        internal void addAttributeDeclaration(XSCAttributeDeclaration attrDecl) {
            // A null is appended and counted for the same reason as with types: the count must
            // equal the number of list slots.
            if (attrDecl == null) {
                m_AttrDeclVec.Add(attrDecl);
                m_AttrDeclBuffSize++;
                return;
            }

            string name = attrDecl.getName();
            string namespaceURI = attrDecl.getTargetNamespace();

            // An attribute with the same name and the same target namespace (null equal to null)
            // is rejected as a duplicate. Nothing in this class replaces an attribute declaration.
            for (int i = 0; i < m_AttrDeclBuffSize; i++) {
                XSCAttributeDeclaration attr = (XSCAttributeDeclaration) m_AttrDeclVec[i];
                if (attr != null) {
                    string aName = attr.getName();
                    string aNamespaceURI = attr.getTargetNamespace();
                    if ((aName != null && aName.Equals(name)) || (aName == null && aName == name)) {
                        if ((aNamespaceURI != null && aNamespaceURI.Equals(namespaceURI)) || (aNamespaceURI == null && aNamespaceURI == namespaceURI)) {
                            String[] args;
                            if (namespaceURI != null) {
                                args = new String[]{namespaceURI, name};
                                throw new XMLSchemaException (6110, args);
                            } else {
                                args = new String[]{name};
                                throw new XMLSchemaException (6109, args);
                            }
                        }
                    }
                }
            }

            m_AttrDeclVec.Add(attrDecl);
            m_AttrDeclBuffSize++;
        }

        /// <summary>
        /// Get all the attribute declarations.
        /// </summary>
        /// <returns>Attribute declarations.</returns>
        public XSCAttributeDeclaration[] getAttributeDeclarations() {
            return m_AttrDecl;
        }

        /// <summary>
        /// Find an attribute declaration direved by importing.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the search object.</param>
        /// <param name="localName">Local name of the search object.</param>
        /// <returns>Attribute declaration.</returns>
        public XSCAttributeDeclaration getAttributeDeclaration(string namespaceURI, string localName) {
            // if external schema
            XSCAttributeDeclaration ret = null;
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            // This has no exception for the XML Schema namespace, unlike type lookup. Attributes
            // from any other namespace come only from matching imports.
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = this.getImportedSchemas();
                int importedSize = (imported == null ? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getAttributeDeclaration(namespaceURI, localName);
                        } else {
                            ret = imp.getAttributeDeclarationVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            return ret;
                        }
                    }
                }
                return null;
            }
            // if self schema
            for (int i = 0; i < this.m_AttrDeclBuffSize; i++) {
                // This reads the compacted array. Before changeToArray it would be null unless the
                // count is zero.
                if (m_AttrDecl[i] != null) {
                    String aName = m_AttrDecl[i].getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        return m_AttrDecl[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// If the schema document is completely loaded, search the attribute declaration.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the attribute declaration.</param>
        /// <param name="localName">Local name of the attribute declaration to be searched.</param>
        /// <returns>Attribute declaration schema component.</returns>
        internal XSCAttributeDeclaration getAttributeDeclarationVector(string namespaceURI, string localName) {
            if (m_changeFlag) {
                return getAttributeDeclaration(namespaceURI, localName);
            }

            if (m_isFindRecursive) {
                return null;
            }

            m_isFindRecursive = true;

            XSCAttributeDeclaration ret = null;
            // if external schema
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null ? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getAttributeDeclaration(namespaceURI, localName);
                        } else {
                            ret = imp.getAttributeDeclarationVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            m_isFindRecursive = false;
                            return ret;
                        }
                    }
                }
                m_isFindRecursive = false;
                return null;
            }
            // if self schema
            for (int i = 0; i < m_AttrDeclBuffSize; i++) {
                ret = (XSCAttributeDeclaration) m_AttrDeclVec[i];
                if (ret != null) {
                    string aName = ret.getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }

            ArrayList included = getIncludedSchemas();
            int includedSize = (included == null? 0 : included.Count);

            for (int i = 0; i < includedSize; i++) {
                XSCSchema inc = (XSCSchema) included[i];
                if (!inc.Equals(this)) { // get rid of infinite loop
                    if (inc.ChangeToArray) {
                        ret = inc.getAttributeDeclaration(namespaceURI, localName);
                    } else {
                        ret = inc.getAttributeDeclarationVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            ret = null;
            included = getRedefinedSchemas();
            includedSize = (included == null? 0 : included.Count);
            for (int i = 0; i < includedSize; i++) {
                XSCSchema rdf = (XSCSchema) included[i];
                if (!rdf.Equals(this)) { // get rid of infinite loop
                    if (rdf.ChangeToArray) {
                        ret = rdf.getAttributeDeclaration(namespaceURI, localName);
                    } else {
                        ret = rdf.getAttributeDeclarationVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            m_isFindRecursive = false;
            return null;
        }

        /// <summary>
        /// Finding the schema direved by include and find whether there is attribute declaration scheme component 
        /// witch is local name is specified.
        /// </summary>
        /// <param name="localName">Local name of the attribute declaration to be searched.</param>
        /// <param name="visitedSchemas">The schema close. 
        /// The schemas to evaluate are contianed in the component items that are searched is excluded.</param>
        internal XSCAttributeDeclaration getAttributeDeclarationFromInclusions(string localName, Hashtable visitedSchemas) {
            if (visitedSchemas.Contains(this)) return null;
            visitedSchemas.Add(this, null);

            XSCAttributeDeclaration result = null;

            int len;
            for (int i = 0, size = m_AttrDeclBuffSize; i < size; ++i) {
                XSCAttributeDeclaration attr = (m_changeFlag)?
                    m_AttrDecl[i] : (XSCAttributeDeclaration) m_AttrDeclVec[i];
                if (attr != null) {
                    string aName = attr.getName();
    
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        return attr;
                    }
                }
            }

            for (int i = m_includedSchemasVec.Count - 1; i >= 0; --i) {
                XSCSchema include = (XSCSchema) m_includedSchemasVec[i];
                result = include.getAttributeDeclarationFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            len = m_includingSchemas.Count;
            for (int i = len - 1; i >= 0; --i) {
                XSCSchema including = (XSCSchema) m_includingSchemas[i];
                result = including.getAttributeDeclarationFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            return null;
        }

        //
        // element declaration
        //

        /// <summary>
        /// Register element declaration scheme component in the schema document.
        /// </summary>
        /// <param name="elemDecl">Element declaration scheme component.</param>
        internal void addElementDeclaration(XSCElementDeclaration elemDecl) {
            // A null element is ignored rather than stored, unlike the other kinds. The element
            // count therefore counts only real declarations.
            if (elemDecl != null) {
                try {
                    // The map is keyed by local name alone. A second element with the same name
                    // makes Hashtable.Add throw ArgumentException before the set or the count
                    // change, so the three structures stay consistent.
                    m_ElemDeclMap.Add(elemDecl.getName(), elemDecl);
                    m_ElemDeclSet.Add(elemDecl);
                    m_ElemDeclBuffSize++;
                } catch( ArgumentException ) {
                    string namespaceURI = elemDecl.getTargetNamespace();
                    string name = elemDecl.getName();
                    string[] args;
                    if (namespaceURI != null) {
                        args = new string[]{namespaceURI, name};
                        throw new XMLSchemaException (6118, args);
                    } else {
                        args = new string[]{name};
                        throw new XMLSchemaException (6117, args);
                    }
                }
            }
        }

        /// <summary>
        /// Get all the element declaration schema component.
        /// </summary>
        /// <returns>All element declaration schema component.</returns>
        public XSCElementDeclaration[] getElementDeclarations() {
            // This is null before compaction or when no elements were registered.
            return m_ElemDecl;
        }

        /// <summary>
        /// Find an element declaration schema component direved by importing.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the search object.</param>
        /// <param name="localName">Local name of the search object.</param>
        /// <returns>Element declaration schema component.</returns>
        public XSCElementDeclaration getElementDeclaration(string namespaceURI, string localName) {
            XSCElementDeclaration ret = null;
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            // find from import schema which has different targetnamespace
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = this.getImportedSchemas();
                int importedSize = (imported == null? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace(); 
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getElementDeclaration(namespaceURI, localName);
                        } else {
                            ret = imp.getElementDeclarationVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            return ret;
                        }
                    }
                }
                return null;
            }
            // find from its own schemas
            for(int i = 0; i < this.m_ElemDeclBuffSize; i++) {
                if (m_ElemDecl[i] != null) {
                    string aName = m_ElemDecl[i].getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        return m_ElemDecl[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// If the schema document is completely loaded, search the element declaration schema component.
        /// </summary>
        /// <param name="namespaceURI">Element declaration schema component to be searched.</param>
        /// <param name="localName">Element declaration schema component to be searched.</param>
        /// <returns>Element declaration schema component.</returns>
        internal XSCElementDeclaration getElementDeclarationVector(string namespaceURI, string localName) {
            // A null local name returns at once. It could not be a map key, and no registered
            // element can have a null name, because the map would have rejected it.
            if (localName == null) {
                return null;
            }
            if (m_changeFlag) {
                return getElementDeclaration(namespaceURI, localName);
            }

            if (m_isFindRecursive) {
                return null;
            }

            m_isFindRecursive = true;

            XSCElementDeclaration ret = null;
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            // find from import schema which has different targetnamespace
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null ? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getElementDeclaration(namespaceURI, localName);
                        } else {
                            ret = imp.getElementDeclarationVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            m_isFindRecursive = false;
                            return ret;
                        }
                    }
                }
                m_isFindRecursive = false;
                return null;
            }

            // find from its own schemas
            // seek in its own buffer for efficiency
            XSCElementDeclarationFake tmpElem =
                new XSCElementDeclarationFake(
                    this, localName,
                    namespaceNameList[m_namespaceURI], namespaceNameList);
            if (m_ElemDeclSet.Contains(tmpElem)) {
                XSCElementDeclaration found = (XSCElementDeclaration) m_ElemDeclMap[localName];
                m_isFindRecursive = false;
                return found;
            }

            ArrayList included = getIncludedSchemas();
            int includedSize = (included == null ? 0 : included.Count);

            // find from included schemas
            for (int i = 0; i < includedSize; i++) {
                XSCSchema inc = (XSCSchema) included[i];
                if (!inc.Equals(this)) { // get rid of infinite loop
                    if (inc.ChangeToArray) {
                        ret = inc.getElementDeclaration(namespaceURI, localName);
                    } else {
                        ret = inc.getElementDeclarationVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            ret = null;
            included = getRedefinedSchemas();
            includedSize = (included == null ? 0 : included.Count);
            for (int i = 0;i < includedSize; i++) {
                XSCSchema rdf = (XSCSchema) included[i];
                if (!rdf.Equals(this)) { // get rid of infinite loop
                    if (rdf.ChangeToArray) {
                        ret = rdf.getElementDeclaration(namespaceURI, localName);
                    } else {
                        ret = rdf.getElementDeclarationVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            m_isFindRecursive = false;
            return null;
        }

        /// <summary>
        /// Finding the schema direved by include and find whether there is element declaration scheme component 
        /// witch is local name is specified.
        /// </summary>
        /// <param name="localName">Local name of the element declaration to be searched.</param>
        /// <param name="visitedSchemas">The schema close. 
        /// The schemas to evaluate are contianed in the component items that are searched is excluded.</param>
        internal XSCElementDeclaration getElementDeclarationFromInclusions(string localName, Hashtable visitedSchemas) {
            if (visitedSchemas.Contains(this)) return null;
            visitedSchemas.Add(this, null);

            XSCElementDeclaration result = null;
            XSCElementDeclaration[] list;
            // Before compaction there is no array, so one is built from the ordered set in
            // registration order. Its length is the element count, which equals the number of set
            // entries because both grow together in addElementDeclaration.
            if (this.ChangeToArray) {
                list = m_ElemDecl;
            } else {
                list = new XSCElementDeclaration[m_ElemDeclBuffSize];
                IEnumerator ie = m_ElemDeclSet.GetEnumerator();
                int i = 0;
                while (ie.MoveNext()) {
                    list[i] = (XSCElementDeclaration) ie.Current;
                    ++i;
                }
            }
            int len;

            for (int i = 0, size = m_ElemDeclBuffSize; i < size; ++i) {
                XSCElementDeclaration elem = list[i];
                if (elem != null) {
                    string eName = elem.getName();

                    if (eName != null && eName.Equals(localName) || eName == null && eName == localName) {
                        return elem;
                    }
                }
            }

            for (int i = m_includedSchemasVec.Count - 1; i >= 0; --i) {
                XSCSchema include = (XSCSchema) m_includedSchemasVec[i];
                result = include.getElementDeclarationFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            len = m_includingSchemas.Count;
            for (int i = len - 1; i >= 0; --i) {
                XSCSchema including = (XSCSchema) m_includingSchemas[i];
                result = including.getElementDeclarationFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            return null;
        }

        //
        // attribute group defination
        //

        /// <summary>
        /// Set the array to store the new attribute group definition scheme component.
        /// </summary>
        /// <param name="attrGroups">Attribute group definition scheme component to be set.</param>
        internal void setAttributeGroupDefinitions(XSCAttributeGroupDefinition[] attrGroups) {
            // Replaces the whole list, and the count is set to match.
            m_AttrGroupVec.Clear();
            int len = attrGroups.Length;

            for (int i = 0; i < len; ++i) {
                m_AttrGroupVec.Add(attrGroups[i]);
            }

            m_AttrGroupBuffSize = len;
        }

        /// <summary>
        /// Register the attribute group definition scheme component in the schema document.
        /// </summary>
        /// <param name="attrGroup">Attribute group definition scheme component.</param>
        internal void addAttributeGroupDefinition(XSCAttributeGroupDefinition attrGroup) {
            // A null is stored and counted so that the count stays equal to the number of list
            // slots.
            if (attrGroup == null) {
                m_AttrGroupVec.Add(attrGroup);
                m_AttrGroupBuffSize++;
                return;
            }

            string name = attrGroup.getName();
            string namespaceURI = attrGroup.getTargetNamespace();

            // A duplicate is a second group with the same name and target namespace. Redefinition
            // goes through replaceAttributeGroupDefinition and not through this method.
            for (int i = 0; i < m_AttrGroupBuffSize; i++) {
                XSCAttributeGroupDefinition ag = (XSCAttributeGroupDefinition) m_AttrGroupVec[i];
                if (ag != null) {
                    string agName = ag.getName();
                    string agNamespaceURI = ag.getTargetNamespace();
                    if ((agName != null && agName.Equals(name)) || (agName == null && agName == name)) {
                        if ((agNamespaceURI != null && agNamespaceURI.Equals(namespaceURI)) || (agNamespaceURI == null && agNamespaceURI == namespaceURI)) {
                            String[] args;
                            if (namespaceURI != null) {
                                args = new string[]{namespaceURI, name};
                                throw new XMLSchemaException (6113, args);
                            } else {
                                args = new string[]{name};
                                throw new XMLSchemaException (6112, args);
                            }
                        }
                    }
                }
            }

            m_AttrGroupVec.Add(attrGroup);
            m_AttrGroupBuffSize++;
        }

        /// <summary>
        /// Replace the attribute group definition scheme component in the schema document.
        /// </summary>
        /// <param name="attrGroup">Attribute group definition scheme component.</param>
        internal void replaceAttributeGroupDefinition(XSCAttributeGroupDefinition attrGroup) {

            if (attrGroup == null) {
                return;
            }

            // This uses the same re-entry guard as type replacement, so a redefinition that
            // reaches this schema again through a cycle is not applied twice.
            if (m_isFindRecursive) {
                return;
            }

            m_isFindRecursive = true;

            string name = attrGroup.getName();
            string namespaceURI = attrGroup.getTargetNamespace();

            for (int i = 0; i < m_AttrGroupBuffSize; i++) {
                XSCAttributeGroupDefinition ag = (XSCAttributeGroupDefinition) m_AttrGroupVec[i];
                if (ag != null) {
                    string agName = ag.getName();
                    string agNamespaceURI = ag.getTargetNamespace();
                    if ((agName != null && agName.Equals(name)) || (agName == null && agName == name)) {
                        if ((agNamespaceURI != null && agNamespaceURI.Equals(namespaceURI)) || (agNamespaceURI == null && agNamespaceURI == namespaceURI)) {
                            // Only the first match is replaced, and the replacement is then pushed
                            // into each redefined schema except this one.
                            m_AttrGroupVec[i] = attrGroup;
                            int redfSize = m_redefinedSchemasVec.Count;
                            for (int j = 0; j < redfSize; j++) {
                                XSCSchema redf = (XSCSchema) m_redefinedSchemasVec[j];
                                if (!redf.Equals(this)) { // get rid of infinite loop
                                    redf.replaceAttributeGroupDefinition(attrGroup);
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // Clearing the guard here is required. A guard left set would make every later
            // list-based lookup on this schema return null.
            m_isFindRecursive = false;
        }

        /// <summary>
        /// Get all attribute group definition scheme component.
        /// </summary>
        /// <returns>Attribute group definition scheme component.</returns>
        public XSCAttributeGroupDefinition[] getAttributeGroupDefinitions() {
            return m_AttrGroup;
        }

        /// <summary>
        /// Get one attribute group definition scheme component.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the search object.</param>
        /// <param name="localName">Local name of the search object.</param>
        /// <returns>Attribute group definition scheme component.</returns>
        public XSCAttributeGroupDefinition getAttributeGroupDefinition(string namespaceURI, string localName) {
            // if external target namespace
            XSCAttributeGroupDefinition ret = null;
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            if (namespaceIndex != this.m_namespaceURI) {
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null ? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getAttributeGroupDefinition(namespaceURI, localName);
                        } else {
                            ret = imp.getAttributeGroupDefinitionVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            return ret;
                        }
                    }
                }
                return null;
            }
            // if inner target namespace
            for(int i = 0; i < this.m_AttrGroupBuffSize; i++) {
                if (m_AttrGroup[i] != null) {
                    string aName = m_AttrGroup[i].getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        return m_AttrGroup[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// If the constructing for schema document is complete, search the attribute group definition schema component.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the schema document.</param>
        /// <param name="localName">The local name of the attribute group definition scheme component.</param>
        /// <returns>Attribute group definition schema component.</returns>
        internal XSCAttributeGroupDefinition getAttributeGroupDefinitionVector(string namespaceURI, string localName) {
            if (m_changeFlag) {
                return getAttributeGroupDefinition(namespaceURI, localName);
            }

            if (m_isFindRecursive) {
                return null;
            }

            m_isFindRecursive = true;

            XSCAttributeGroupDefinition ret = null;
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null ? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getAttributeGroupDefinition(namespaceURI, localName);
                        } else {
                            ret = imp.getAttributeGroupDefinitionVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            m_isFindRecursive = false;
                            return ret;
                        }
                    }
                }
                m_isFindRecursive = false;
                return null;
            }

            // ret is reused while scanning, so it is cleared again before the redefined pass.
            for (int i = 0; i < m_AttrGroupBuffSize; i++) {
                ret = (XSCAttributeGroupDefinition) m_AttrGroupVec[i];
                if (ret != null) {
                    string aName = ret.getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }

            ArrayList included = getIncludedSchemas(); // if originally included
            int includedSize = (included == null? 0 : included.Count);

            for (int i = 0; i < includedSize; i++) {
                XSCSchema inc = (XSCSchema) included[i];
                if (!inc.Equals(this)) { // get rid of infinite loop
                    if (inc.ChangeToArray) {
                        ret = inc.getAttributeGroupDefinition(namespaceURI, localName);
                    } else {
                        ret = inc.getAttributeGroupDefinitionVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            ret = null;
            included = getRedefinedSchemas();
            includedSize = (included == null? 0 : included.Count);
            for (int i = 0; i < includedSize;i++) {
                XSCSchema rdf = (XSCSchema) included[i];
                if (!rdf.Equals(this)) { // get rid of infinite loop
                    if (rdf.ChangeToArray) {
                        ret = rdf.getAttributeGroupDefinition(namespaceURI, localName);
                    } else {
                        ret = rdf.getAttributeGroupDefinitionVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            m_isFindRecursive = false;
            return null;
        }

        /// <summary>
        /// If the constructing for schema document is complete, search the attribute group definition schema component.
        /// </summary>
        /// <param name="localName">Local name of the attribute group definition scheme component.</param>
        /// <param name="visitedSchemas">The schema close. 
        /// The schemas to evaluate are contianed in the component items that are searched is excluded.</param>
        /// <returns>Attribute group definition schema component.</returns>
        internal XSCAttributeGroupDefinition getAttributeGroupDefinitionFromInclusions(string localName, Hashtable visitedSchemas) {
            if (visitedSchemas.Contains(this)) return null;
            visitedSchemas.Add(this, null);

            XSCAttributeGroupDefinition result = null;

            int len;
            // Name-only matching, as in the other inclusion walks, because namespaces already
            // agree across includes.
            for (int i = 0, size = m_AttrGroupBuffSize; i < size; ++i) {
                XSCAttributeGroupDefinition attrG = (m_changeFlag)?
                    m_AttrGroup[i] : (XSCAttributeGroupDefinition) m_AttrGroupVec[i];
                if (attrG != null) {
                    string aName = attrG.getName();

                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        return attrG;
                    }
                }
            }

            for (int i = m_includedSchemasVec.Count - 1; i >= 0; --i) {
                XSCSchema include = (XSCSchema) m_includedSchemasVec[i];
                result = include.getAttributeGroupDefinitionFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            len = m_includingSchemas.Count;
            for (int i = len - 1; i >= 0; --i) {
                XSCSchema including = (XSCSchema) m_includingSchemas[i];
                result = including.getAttributeGroupDefinitionFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            return null;
        }

        //
        // model group definition
        //


        /// <summary>
        /// Set the array to store the new model group definition scheme component.
        /// </summary>
        /// <param name="modelGroups">Model group definition scheme component to be set.</param>
        internal void setModelGroupDefinitions(XSCModelGroupDefinition[] modelGroups) {
            // Replaces the whole list, and the count is set to match.
            m_ModelGroupVec.Clear();
            int len = modelGroups.Length;

            for (int i = 0; i < len; ++i) {
                m_ModelGroupVec.Add(modelGroups[i]);
            }

            m_ModelGroupBuffSize = len;
        }

        /// <summary>
        /// Register model group definition scheme component in schema document.
        /// </summary>
        /// <param name="modelGroup">Model group definition scheme component.</param>
        internal void addModelGroupDefinition(XSCModelGroupDefinition modelGroup) {
            // A null placeholder keeps the count equal to the number of list slots.
            if (modelGroup == null) {
                m_ModelGroupVec.Add(modelGroup);
                m_ModelGroupBuffSize++;
                return;
            }

            string name = modelGroup.getName();
            string namespaceURI = modelGroup.getTargetNamespace();

            // A model group with the same name and target namespace is a duplicate. Replacement is
            // kept for redefinition.
            for (int i = 0; i < m_ModelGroupBuffSize; i++) {
                XSCModelGroupDefinition mg = (XSCModelGroupDefinition) m_ModelGroupVec[i];
                if (mg != null) {
                    string mgName = mg.getName();
                    string mgNamespaceURI = mg.getTargetNamespace();
                    if ((mgName != null && mgName.Equals(name)) || (mgName == null && mgName == name)) {
                        if ((mgNamespaceURI != null && mgNamespaceURI.Equals(namespaceURI)) || (mgNamespaceURI == null && mgNamespaceURI == namespaceURI)) {
                            String[] args;
                            if (namespaceURI != null) {
                                args = new String[]{namespaceURI, name};
                                throw new XMLSchemaException (6123, args);
                            } else {
                                args = new String[]{name};
                                throw new XMLSchemaException (6122, args);
                            }
                        }
                    }
                }
            }

            m_ModelGroupVec.Add(modelGroup);
            m_ModelGroupBuffSize++;
        }

        /// <summary>
        /// Replace model group definition scheme component in schema document.
        /// </summary>
        /// <param name="modelGroup">Model group definition scheme component.</param>
        internal void replaceModelGroupDefinition(XSCModelGroupDefinition modelGroup) {

            if (modelGroup == null) {
                return;
            }

            // The re-entry guard keeps cycles of redefinitions from recursing without end.
            if (m_isFindRecursive) {
                return;
            }

            m_isFindRecursive = true;

            string name = modelGroup.getName();
            string namespaceURI = modelGroup.getTargetNamespace();

            for (int i = 0; i < m_ModelGroupBuffSize; i++) {
                XSCModelGroupDefinition mg = (XSCModelGroupDefinition) m_ModelGroupVec[i];
                if (mg != null) {
                    string mgName = mg.getName();
                    string mgNamespaceURI = mg.getTargetNamespace();
                    if ((mgName != null && mgName.Equals(name)) || (mgName == null && mgName == name)) {
                        if ((mgNamespaceURI != null && mgNamespaceURI.Equals(namespaceURI)) || (mgNamespaceURI == null && mgNamespaceURI == namespaceURI)) {
                            // The first match is replaced, and the same group is pushed into every
                            // redefined schema except this one.
                            m_ModelGroupVec[i] = modelGroup;
                            int redfSize = m_redefinedSchemasVec.Count;
                            for (int j = 0; j < redfSize; j++) {
                                XSCSchema redf = (XSCSchema) m_redefinedSchemasVec[j];
                                if (!redf.Equals(this)) { // get rid of infinite loop
                                    redf.replaceModelGroupDefinition(modelGroup);
                                }
                            }
                            break;
                        }
                    }
                }
            }

            m_isFindRecursive = false;
        }

        /// <summary>
        /// Get all model group definition scheme component witch is read in the schema document.
        /// </summary>
        /// <returns>Model group definition scheme component witch is read in the schema document.</returns>
        public XSCModelGroupDefinition[] getModelGroupDefinitions() {
            return m_ModelGroup;
        }

        /// <summary>
        /// Get the model group definition scheme component associated with the target namespace URI 
        /// and local name that is specified in the schema document.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the schema document.</param>
        /// <param name="localName">Local name of the model group definition scheme component.</param>
        /// <returns>Model group definition scheme component associated with the specified target namespace URI 
        /// and local name.</returns>
        public XSCModelGroupDefinition getModelGroupDefinition(string namespaceURI, string localName) {
            XSCModelGroupDefinition ret = null;
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getModelGroupDefinition(namespaceURI, localName);
                        } else {
                            ret = imp.getModelGroupDefinitionVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            return ret;
                        }
                    }
                }
                return null;
            }

            // This reads the compacted array. The caller must have compacted this schema or have
            // no model groups.
            for(int i = 0; i < m_ModelGroupBuffSize; i++) {
                if (m_ModelGroup[i] != null) {
                    string aName = m_ModelGroup[i].getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        return m_ModelGroup[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// If the constructing for schema document is complete, search the model group definition schema component.
        /// </summary>
        /// <param name="namespaceURI">The target namespace URI of the schema document.</param>
        /// <param name="localName">The local name of the model group definition schema component.</param>
        /// <returns>Model group definition schema component.</returns>
        internal XSCModelGroupDefinition getModelGroupDefinitionVector(string namespaceURI, string localName) {
            if (m_changeFlag) {
                return getModelGroupDefinition(namespaceURI, localName);
            }

            if (m_isFindRecursive) {
                return null;
            }

            m_isFindRecursive = true;

            XSCModelGroupDefinition ret = null;
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getModelGroupDefinition(namespaceURI, localName);
                        } else {
                            ret = imp.getModelGroupDefinitionVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            m_isFindRecursive = false;
                            return ret;
                        }
                    }
                }
                m_isFindRecursive = false;
                return null;
            }

            for (int i = 0; i < m_ModelGroupBuffSize; i++) {
                ret = (XSCModelGroupDefinition) m_ModelGroupVec[i];
                if (ret != null) {
                    string aName = ret.getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }

            ArrayList included = getIncludedSchemas();
            int includedSize = (included == null? 0 : included.Count);

            for (int i = 0; i < includedSize; i++) {
                XSCSchema inc = (XSCSchema) included[i];
                if (!inc.Equals(this)) { // get rid of infinite loop
                    if (inc.ChangeToArray) {
                        ret = inc.getModelGroupDefinition(namespaceURI, localName);
                    } else {
                        ret = inc.getModelGroupDefinitionVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            ret = null;
            included = getRedefinedSchemas();
            includedSize = (included == null? 0 : included.Count);
            for (int i = 0; i < includedSize;i++) {
                XSCSchema rdf = (XSCSchema) included[i];
                if (!rdf.Equals(this)) { // get rid of infinite loop
                    if (rdf.ChangeToArray) {
                        ret = rdf.getModelGroupDefinition(namespaceURI, localName);
                    } else {
                        ret = rdf.getModelGroupDefinitionVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            m_isFindRecursive = false;
            return null;
        }

        /// <summary>
        /// If the constructing for schema document is complete, search the model group definition schema component.
        /// </summary>
        /// <param name="localName">Local name of the model group definition scheme component.</param>
        /// <param name="visitedSchemas">The schema close. 
        /// The schemas to evaluate are contianed in the component items that are searched is excluded.</param>
        /// <returns>Model group definition schema component.</returns>
        internal XSCModelGroupDefinition getModelGroupDefinitionFromInclusions(string localName, Hashtable visitedSchemas) {
            if (visitedSchemas.Contains(this)) return null;
            visitedSchemas.Add(this, null);

            XSCModelGroupDefinition result = null;

            int len;
            // The array and the list are indexed the same way, whichever storage mode is active.
            for (int i = 0, size = m_ModelGroupBuffSize; i < size; ++i) {
                XSCModelGroupDefinition model = (m_changeFlag)?
                    m_ModelGroup[i] : (XSCModelGroupDefinition) m_ModelGroupVec[i];
                if (model != null) {
                    string aName = model.getName();

                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        return model;
                    }
                }
            }

            for (int i = m_includedSchemasVec.Count - 1; i >= 0; --i) {
                XSCSchema include = (XSCSchema) m_includedSchemasVec[i];
                result = include.getModelGroupDefinitionFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            len = m_includingSchemas.Count;
            for (int i = len - 1; i >= 0; --i) {
                XSCSchema including = (XSCSchema) m_includingSchemas[i];
                result = including.getModelGroupDefinitionFromInclusions(localName, visitedSchemas);
                if (result != null) {
                    return result;
                }
            }

            return null;
        }

        //
        // notation declaration
        //

        /// <summary>
        /// Set the array to store the new notation declaration scheme component.
        /// </summary>
        /// <param name="notationDecls">Notation declaration scheme component to be set.</param>
        internal void setNotationDeclarations(XSCNotationDeclaration[] notationDecls) {
            // Replaces the whole list, and the count is set to match.
            m_NotaDeclVec.Clear();
            int len = notationDecls.Length;

            for (int i = 0; i < len; ++i) {
                m_NotaDeclVec.Add(notationDecls[i]);
            }

            m_NotaDeclBuffSize = len;
        }

        /// <summary>
        /// Register notation declaration scheme component in schema document that is read.
        /// </summary>
        /// <param name="notationDecl">Notation declaration scheme component.</param>
        internal void addNotationDeclaration(XSCNotationDeclaration notationDecl) {
            // A null placeholder keeps the count equal to the number of list slots.
            if (notationDecl == null) {
                m_NotaDeclVec.Add(notationDecl);
                m_NotaDeclBuffSize++;
                return;
            }

            string name = notationDecl.getName();
            string namespaceURI = notationDecl.getTargetNamespace();

            // A notation with the same name and target namespace is a duplicate and raises an
            // error.
            for (int i = 0; i < m_NotaDeclBuffSize; i++) {
                XSCNotationDeclaration not = (XSCNotationDeclaration) m_NotaDeclVec[i];
                if (not != null) {
                    string notName = not.getName();
                    string notNamespaceURI = not.getTargetNamespace();
                    if ((notName != null && notName.Equals(name)) || (notName == null && notName == name)) {
                        if ((notNamespaceURI != null && notNamespaceURI.Equals(namespaceURI)) || (notNamespaceURI == null && notNamespaceURI == namespaceURI)) {
                            String[] args;
                            if (namespaceURI != null) {
                                args = new string[]{namespaceURI, name};
                                throw new XMLSchemaException (6125, args);
                            } else {
                                args = new string[]{name};
                                throw new XMLSchemaException (6124, args);
                            }
                        }
                    }
                }
            }

            m_NotaDeclVec.Add(notationDecl);
            m_NotaDeclBuffSize++;
        }

        /// <summary>
        /// Get all notation declatation scheme components that are read in schema document.
        /// </summary>
        /// <returns>Notation declatation scheme components.</returns>
        public XSCNotationDeclaration[] getNotationDeclarations() {
            return m_NotaDecl;
        }

        /// <summary>
        /// Get the notation declaration scheme component that local name is specified.
        /// </summary>
        /// <param name="name">The local name of the notation declaration schema component to be searched.</param>
        /// <returns>Notation declaration schema component.</returns>
        public XSCNotationDeclaration getNotationDeclaration(string name) {
            // This overload compares the local name only and ignores namespaces and imports. It
            // reads the compacted array.
            for(int i = 0; i < m_NotaDeclBuffSize; i++) {
                if (m_NotaDecl[i] != null) {
                    string aName = m_NotaDecl[i].getName();
                    if (name != null && name.Equals(aName) || name == null && name == aName) {
                        return m_NotaDecl[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get the notation declaration scheme component associated with the target namespace URI 
        /// and local name that is specified in the schema document.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the schema document.</param>
        /// <param name="localName">Local name of the notation declaration scheme component.</param>
        /// <returns>Notation declaration scheme component associated with the specified target namespace URI 
        /// and local name.</returns>
        public XSCNotationDeclaration getNotationDeclaration(string namespaceURI, string localName) {
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            // Unlike the other kinds, this hands over to the first import whose namespace matches
            // and returns its answer, null included, without asking later imports.
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        return imp.ChangeToArray ? imp.getNotationDeclaration(namespaceURI, localName) : imp.getNotationDeclarationVector(namespaceURI, localName);
                    }
                }
                return null;
            }
            for (int i = 0; i < m_NotaDeclBuffSize; i++) {
                if (m_NotaDecl[i] != null) {
                    string aName = m_NotaDecl[i].getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        return m_NotaDecl[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// If the schema document is completely loaded, find notation declaration schema component is searched.
        /// </summary>
        /// <param name="namespaceURI">Target namespace URI of the schema document.</param>
        /// <param name="localName">Local name of the notation declaration scheme component.</param>
        /// <returns>Notation declaration schema component.</returns>
        internal XSCNotationDeclaration getNotationDeclarationVector(string namespaceURI, string localName) {
            // Once compacted, this hands over to the array-based lookup because the list has been
            // cleared.
            if (m_changeFlag) {
                return getNotationDeclaration(namespaceURI, localName);
            }

            if (m_isFindRecursive) {
                return null;
            }

            m_isFindRecursive = true;

            XSCNotationDeclaration ret = null;
            int namespaceIndex = namespaceNameList.intern(namespaceURI);
            if (namespaceIndex != m_namespaceURI) {
                ArrayList imported = getImportedSchemas();
                int importedSize = (imported == null? 0 : imported.Count);

                for (int i = 0; i < importedSize; i++) {
                    XSCSchema imp = (XSCSchema) imported[i];
                    string uri = imp.getTargetNamespace();
                    if (uri == null ? uri == namespaceURI : uri.Equals(namespaceURI)) {
                        if (imp.ChangeToArray) {
                            ret = imp.getNotationDeclaration(namespaceURI, localName);
                        } else {
                            ret = imp.getNotationDeclarationVector(namespaceURI, localName);
                        }
                        if (ret != null) {
                            m_isFindRecursive = false;
                            return ret;
                        }
                    }
                }
                m_isFindRecursive = false;
                return null;
            }

            // ret is reused while scanning and is cleared before the redefined pass.
            for (int i = 0; i < m_NotaDeclBuffSize; i++) {
                ret = (XSCNotationDeclaration) m_NotaDeclVec[i];
                if (ret != null) {
                    string aName = ret.getName();
                    if (aName != null && aName.Equals(localName) || aName == null && aName == localName) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }

            ArrayList included = getIncludedSchemas();
            int includedSize = (included == null? 0 : included.Count);

            for (int i = 0; i < includedSize; i++) {
                XSCSchema inc = (XSCSchema) included[i];
                if (!inc.Equals(this)) { // get rid of infinite loop
                    if (inc.ChangeToArray) {
                        ret = inc.getNotationDeclaration(namespaceURI, localName);
                    } else {
                        ret = inc.getNotationDeclarationVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            ret = null;
            included = getRedefinedSchemas();
            includedSize = (included == null? 0 : included.Count);
            for (int i = 0; i < includedSize;i++) {
                XSCSchema rdf = (XSCSchema) included[i];
                if (!rdf.Equals(this)) { // get rid of infinite loop
                    if (rdf.ChangeToArray) {
                        ret = rdf.getNotationDeclaration(namespaceURI, localName);
                    } else {
                        ret = rdf.getNotationDeclarationVector(namespaceURI, localName);
                    }
                    if (ret != null) {
                        m_isFindRecursive = false;
                        return ret;
                    }
                }
            }
            m_isFindRecursive = false;
            return null;
        }

        //
        // schema's annotation
        //

        /// <summary>
        /// Set an array to store a new annotation schema component.
        /// </summary>
        /// <param name="annotation">Annotation schema component to be set.</param>
        internal void setAnnotations(XSCAnnotation[] annotation) {
            // Replaces the whole list, and the count is set to match.
            m_annotationVec.Clear();
            int len = annotation.Length;

            for (int i = 0; i < len; ++i) {
                m_annotationVec.Add(annotation[i]);
            }

            m_annotationBuffSize = len;
        }

        /// <summary>
        /// Register annotation schema component in schema document.
        /// </summary>
        /// <param name="annotation">Annotation schema component.</param>
        internal void addAnnotation(XSCAnnotation annotation) {
            // Annotations are never checked for duplicates, and a null is stored and counted like
            // any other entry.
            m_annotationVec.Add(annotation);
            m_annotationBuffSize++;
        }

        /// <summary>
        /// Get annotation schema component in schema document.
        /// </summary>
        /// <returns>Annotation schema component in schema document.</returns>
        public XSCAnnotation[] getAnnotations() {
            return m_annotation;
        }

        /// <summary>
        /// Associate the schema component with the schema pool.
        /// </summary>
        /// <param name="sp">XMLSchemaPool</param>
        internal void setSchemaPool(XMLSchemaPool sp) {
            m_sPool = sp;
        }

        /// <summary>
        /// Acquire XMLSchemaPool object.
        /// </summary>
        /// <returns>XMLSchemaPool</returns>
        public XMLSchemaPool getSchemaPool() {
            return m_sPool;
        }

        /// <summary>
        /// Strore root schema of schema component that belongs to the schema.
        /// </summary>
        /// <param name="root">Root schema component of schema component.</param>
        /// <param name="parent">Parent schema component.</param>
        internal void setRoot(XSCSchema root, XMLSchemaComponent parent) {
            m_root = root;
            m_parent = parent;
        }

        /// <summary>
        /// Get root schema of schema component that belongs to the schema.
        /// </summary>
        /// <returns>Root schema component of schema component.</returns>
        internal XSCSchema getRoot() {
            return m_root;
        }

        /// <summary>
        /// Set parent schema component.
        /// </summary>
        /// <param name="parent">Parent schema component.</param>
        internal void setParent(XMLSchemaComponent parent) {
            m_parent = parent;
        }

        /// <summary>
        /// Get parent schema component.
        /// </summary>
        /// <returns>Parent schema component.</returns>
        internal XMLSchemaComponent getParent() {
            return m_parent;
        }

        /// <summary>
        /// Set absolute address of schema document.
        /// </summary>
        /// <param name="systemId">Absolute address of schema document.</param>
        internal void setSystemId(string systemId) {
            // remenber don't excape
            m_systemId = systemId;
        }

        /// <summary>
        /// Get absolute address of schema document.
        /// </summary>
        /// <returns>Absolute address of schema document.</returns>
        public string getSystemId() {
            return m_systemId;
        }

        /// <summary>
        /// Set imported schema.
        /// </summary>
        /// <param name="imported">Imported schema.</param>
        internal void addImportedSchema(XSCSchema imported) {
            m_importedSchemasVec.Add(imported);
        }

        /// <summary>
        /// Set inclueded schema.
        /// </summary>
        /// <param name="included">Inclueded schema.</param>
        internal void addIncludedSchema(XSCSchema included) {
            m_includedSchemasVec.Add(included);
        }

        /// <summary>
        /// Set redefined schema.
        /// </summary>
        /// <param name="redefined">Redefined schema.</param>
        internal void addRedefinedSchema(XSCSchema redefined) {
            m_redefinedSchemasVec.Add(redefined);
        }

        /// <summary>
        /// Set an including schemas.
        /// </summary>
        /// <param name="including">An including schemas.</param>
        internal void addIncludingSchema(XSCSchema including) {
            m_includingSchemas.Add(including);
        }

        /// <summary>
        /// Get a imported schemas list.
        /// </summary>
        /// <returns>Import schemas list.</returns>
        public virtual ArrayList getImportedSchemas() {
            // An empty list is reported as null, not as an empty list. Every lookup that calls
            // this checks for null before reading Count.
            if (m_importedSchemasVec.Count == 0) {
                return null;
            }
            return m_importedSchemasVec;
        }

        /// <summary>
        /// Get an inclueded schemas list.
        /// </summary>
        /// <returns>Inclueded schemas list.</returns>
        public virtual ArrayList getIncludedSchemas() {
            if (m_includedSchemasVec.Count == 0) {
                return null;
            }
            return m_includedSchemasVec;
        }

        /// <summary>
        /// An empty list is reported as null, in the same way as for imported and included schemas.
        /// </summary>
        public virtual ArrayList getRedefinedSchemas() {
            if (m_redefinedSchemasVec.Count == 0) {
                return null;
            }
            return m_redefinedSchemasVec;
        }

        /// <summary>
        /// Get an imported schema key by the system ID.
        /// </summary>
        /// <param name="systemId">System ID of the schema document.</param>
        /// <returns>XSCSchema object.</returns>
        public XSCSchema getImportedSchema(string systemId) {
            if (systemId == null) {
                return null;
            }

            // Stored system IDs are escaped, so the argument is escaped before comparing. For
            // example, a path with a space only matches once the space has been escaped.
            string escapedId = XSAbsolutePath.toEscapedUri(systemId);

            int importedNum = m_importedSchemasVec.Count;
            for (int i = 0; i < importedNum; i++) {
                // XSCSchema map's key is an escaped uri.
                XSCSchema schema = (XSCSchema) (m_importedSchemasVec[i]);
                if (escapedId.Equals(schema.getSystemId())) {
                    return schema;
                }
            }

            return null;
        }

        /// <summary>
        /// Get an included schema key by the system ID.
        /// </summary>
        /// <param name="systemId">System ID of the schema document.</param>
        /// <returns>XSCSchema object.</returns>
        public XSCSchema getIncludedSchema(string systemId) {
            if (systemId == null) {
                return null;
            }

            string escapedId = XSAbsolutePath.toEscapedUri(systemId);

            int includedNum = m_includedSchemasVec.Count;
            for (int i = 0; i < includedNum; i++) {
                XSCSchema schema = (XSCSchema) (this.m_includedSchemasVec[i]);
                // This compares the escaped argument with the stored system ID.
                if (escapedId.Equals(schema.getSystemId())) {
                    return schema;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for a null ID or when no redefined schema has the escaped ID.
        /// </summary>
        public XSCSchema getRedefinedSchema(string systemId) {
            if (systemId == null) {
                return null;
            }

            // This escapes the argument before comparing, as for imports.
            string escapedId = XSAbsolutePath.toEscapedUri(systemId);

            int redefinedNum = m_redefinedSchemasVec.Count;
            for (int i = 0; i < redefinedNum; i++) {
                // XSCSchema map's key is an escaped uri.
                XSCSchema schema = (XSCSchema) (m_redefinedSchemasVec[i]);
                if (escapedId.Equals(schema.getSystemId())) {
                    return schema;
                }
            }

            return null;
        }

        /// <summary>
        /// Add a schema to the recursive imported list.
        /// </summary>
        /// <param name="schema">Imported schema.</param>
        internal void addImportedRecursive(XSCSchema schema) {
            m_importedRecursive.Add(schema);
        }

        /// <summary>
        /// Add a schema to the recursive inclueded list.
        /// </summary>
        /// <param name="schema">Inclueded schema.</param>
        internal void addIncludedRecursive(XSCSchema schema) {
            m_includedRecursive.Add(schema);
        }

        internal void addRedefinedRecursive(XSCSchema schema) {
            m_redefinedRecursive.Add(schema);
        }

        /// <summary>
        /// Get an imported list.
        /// </summary>
        /// <returns>Import list.</returns>
        internal ArrayList getImportedRecursive() {
            return m_importedRecursive;
        }

        /// <summary>
        /// Get an inclueded list.
        /// </summary>
        /// <returns>Include list.</returns>
        internal ArrayList getIncludedRecursive() {
            return m_includedRecursive;
        }

        internal ArrayList getRedefinedRecursive() {
            return m_redefinedRecursive;
        }

        /// <summary>
        /// Generate "anySimpleType" and the built-in data types.
        /// </summary>
        private void init() {
            // set "anySimpleType".
            m_SimpleDataTypeVec.Add(namespaceNameList.anySimpleTypeInstance);

            // set the built-in data types.
            m_SimpleDataTypeVec.Add(namespaceNameList.stringTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.booleanTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.decimalTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.floatTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.doubleTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.integerTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.nonPositiveIntegerTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.negativeIntegerTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.longTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.intTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.shortTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.byteTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.nonNegativeIntegerTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.unsignedLongTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.unsignedIntTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.unsignedShortTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.unsignedByteTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.positiveIntegerTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.normalizedStringTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.tokenTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.languageTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.nameTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.ncnameTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.nmtokenTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.nmtokensTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.idTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.idrefTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.idrefsTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.anyUriTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.qnameTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.durationTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.dateTimeTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.timeTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.dateTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.gYearMonthTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.gYearTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.gMonthDayTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.gDayTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.gMonthTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.hexBinaryTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.base64BinaryTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.notationTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.entityTypeInstance);
            m_SimpleDataTypeVec.Add(namespaceNameList.entitiesTypeInstance);
        }

        /// <summary>
        /// Whether the data type of schema component is changed from vector to array.
        /// </summary>
        internal Boolean ChangeToArray {
            // True once changeToArray has run. From then on, lookups read the arrays and the adds
            // for most kinds no longer apply.
            get {
                return m_changeFlag;
            }
        }

        /// <summary>
        /// Make the array to storage schema component by smal memory size.
        /// </summary>
        internal void changeToArray() {
            // Compaction runs only once. Later calls return at once, so the arrays built the first
            // time are never rebuilt from lists that have since been cleared.
            if (m_changeFlag) {
                return ;
            }
            // to make the array to storage schema component.
            m_changeFlag = true;

            int len;
            len = m_SimpleDataTypeVec.Count;
            // The built-in simple types are always copied, even when there are none, because
            // getTypeDefinition reads m_SimpleDataType.Length without a null check.
            m_SimpleDataType = new XSCDataTypeDefinition[len];
            m_SimpleDataTypeVec.CopyTo(m_SimpleDataType);
            m_SimpleDataTypeVec.Clear();
            // Each array is allocated only when its count is nonzero. For an empty category the
            // getter keeps returning null instead of an empty array, and callers must allow for
            // that.
            if (m_DataTypeBuffSize != 0) {
                m_DataType = new XSCDataTypeDefinition[m_DataTypeBuffSize];
                m_DataTypeVec.CopyTo(m_DataType);
                m_DataTypeVec.Clear();
            }
            if (m_AttrDeclBuffSize != 0) {
                m_AttrDecl = new XSCAttributeDeclaration[m_AttrDeclBuffSize];
                m_AttrDeclVec.CopyTo(m_AttrDecl);
                m_AttrDeclVec.Clear();
            }
            // Elements are read from the ordered set rather than the map, so the array keeps
            // registration order. The map is keyed by local name only and would lose that order.
            if (m_ElemDeclBuffSize != 0) {
                m_ElemDecl = new XSCElementDeclaration[m_ElemDeclBuffSize];
                IEnumerator ie = m_ElemDeclSet.GetEnumerator();
                int i = 0;
                while (ie.MoveNext()) {
                    m_ElemDecl[i] = (XSCElementDeclaration) ie.Current;
                    ++i;
                }
                // Both element collections are emptied after copying. From here on, lookups must
                // go through m_ElemDecl, which the m_changeFlag branches do.
                m_ElemDeclMap.Clear();
                m_ElemDeclSet.Clear();
            }
            if (m_AttrGroupBuffSize != 0) {
                m_AttrGroup = new XSCAttributeGroupDefinition[m_AttrGroupBuffSize];
                m_AttrGroupVec.CopyTo(m_AttrGroup);
                m_AttrGroupVec.Clear();
            }
            if (m_ModelGroupBuffSize != 0) {
                m_ModelGroup = new XSCModelGroupDefinition[m_ModelGroupBuffSize];
                m_ModelGroupVec.CopyTo(m_ModelGroup);
                m_ModelGroupVec.Clear();
            }
            if (m_NotaDeclBuffSize != 0) {
                m_NotaDecl = new XSCNotationDeclaration[m_NotaDeclBuffSize];
                m_NotaDeclVec.CopyTo(m_NotaDecl);
                m_NotaDeclVec.Clear();

            }
            if (m_annotationBuffSize != 0) {
                m_annotation = new XSCAnnotation[m_annotationBuffSize];
                m_annotationVec.CopyTo(m_annotation);
                m_annotationVec.Clear();
            }
            // Contained components are compacted only after this schema's own arrays exist,
            // because these loops index the new arrays and not the cleared lists.
            for (int i = 0; i < m_ElemDeclBuffSize; i++) {
                if (m_ElemDecl[i] != null) {
                    m_ElemDecl[i].changeToArray();
                }
            }
            // Only complex types are asked to compact. Simple type definitions are left as they
            // are.
            for (int i = 0; i < m_DataTypeBuffSize; i++) {
                if (m_DataType[i] != null) {
                    if (m_DataType[i] is XSCComplexTypeDefinition) {
                        ((XSCComplexTypeDefinition)m_DataType[i]).changeToArray();
                    }
                }
            }
            // For a model group definition, the compaction is applied to the model group it wraps,
            // not to the definition itself.
            for (int i = 0; i < m_ModelGroupBuffSize; i++) {
                if (m_ModelGroup[i] != null) {
                    m_ModelGroup[i].getModelGroup().changeToArray();
                }
            }
        }

        /// <summary>
        /// The dmmy element declaration schema component service.
        /// </summary>
        private class XSCElementDeclarationFake: XSCElementDeclaration {
            /// <summary>
            /// This builds a throwaway declaration used only as a membership probe. It passes this
            /// schema as both owner and scope so that it matches declarations registered here.
            /// </summary>
            public XSCElementDeclarationFake(XSCSchema root, string name, string namespaceURI, NamespaceNameList namespaceNames) :
                    base(root, root, namespaceNames) {
                this.setScope(root);
                this.setName(name);
                this.setTargetNamespace(namespaceURI);
            }
        }

    }
}
