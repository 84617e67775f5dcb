/*
 * Builds a union simple type from a list of member specifications. Each entry is a finished
 * definition, a nested unresolved type or a {namespace, local name} pair; resolve turns every
 * entry into a definition, and reports and skips those it cannot find, complex types, and types
 * whose final value forbids union. Union members are flattened into their own member types, and
 * addMemberTypes drops named duplicates. The remaining members are unioned into the new type,
 * which is named, attached to the target and checked against the declaration that uses it. If
 * nothing usable remains, an anySimpleType union stands in.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component {
    
    /// <summary>
    /// m_namespaceURI starts as the union's own namespace and is changed in resolve while name
    /// references are looked up.
    /// </summary>
    public class UnsolvedUnionedSimpleType : UnsolvedSimpleType {
        private XMLSchemaComponent m_target;
        /// <summary>
        /// Entries are XSCSimpleTypeDefinition, UnsolvedSimpleType or String[] pairs; any other
        /// object is reported as an error in resolve.
        /// </summary>
        private ArrayList m_simpleTypeVec;
        private int m_final = 0;
        private XSCAnnotation m_annotation;

        public UnsolvedUnionedSimpleType(XMLSchemaComponent target, String[] targetqName, ArrayList simpleTypeVec, int Final, XSCAnnotation annotation, Locator locator, NamespaceNameList namespaceNameList) : base(namespaceNameList) {
            m_target = target;
            m_targetQName = targetqName;
            // Only a non-empty target name sets the namespace; an anonymous union keeps the base
            // class value.
            if (m_targetQName != null && m_targetQName.Length > 0) {
                m_namespaceURI = namespaceNameList.intern(m_targetQName[0]);
            }
            m_simpleTypeVec = simpleTypeVec;
            m_final = Final;
            m_annotation = annotation;
            m_locator = locator;
        }

        /// <summary>
        /// Always returns true; bad members are skipped rather than failing the whole union.
        /// </summary>
        public override bool resolve(XSCSchema schema, XMLSchemaParser parser) {
			// 2004.02.26 take namespace up 
			String namespaceUp = namespaceNameList[m_namespaceURI];
			if (m_resolved == RESOLVED) {
                return true;
            } else {
                m_resolved = INPROGRESS;
            }
            XSCSimpleTypeDefinition[] memberTypes;
            ArrayList memberTypesVec = new ArrayList(10);
            int length = m_simpleTypeVec.Count;
            // Every entry either yields a definition in simple or is reported and skipped with
            // continue.
            for (int i = 0; i < length; ++i) {
                Object o = m_simpleTypeVec[i];
                
                XSCSimpleTypeDefinition simple = null;
                if (o is XSCSimpleTypeDefinition) {
                    simple = (XSCSimpleTypeDefinition) o;
                } else if (o is UnsolvedSimpleType) {
                    if (((UnsolvedSimpleType) o).resolve(schema , parser)) {
                        simple = ((UnsolvedSimpleType) o).m_simple;
                    }
                    if (simple == null) {
                        continue;
                    }
                } else if (o is String[]) {
					// Outside the XML Schema namespace, namespaceUp, m_namespaceURI and schema are
					// switched to this entry's namespace; they stay switched for later entries, so
					// the next comparison uses this entry's namespace.
					if (!"http://www.w3.org/2001/XMLSchema".Equals(namespaceUp)) {
						namespaceUp = ((String[])o)[0];
						m_namespaceURI = namespaceNameList.intern(namespaceUp);
                        schema = getReferencedSchema();
                        if (schema == null) {
                            if (((String[]) o)[0] == null) {
                                parser.OnError(XSCErrorCodes.CROSS_UNDEFINED_TYPE_LOCAL, new String[]{((String[])o)[1]}, m_locator);
                                continue;
                            } else {
                                parser.OnError(XSCErrorCodes.CROSS_UNDEFINED_TYPE,(String[])o, m_locator);
                                continue; //未定義の名前空間等
                            }
                        }
                    }
                    // Looked up first; if absent, resolveBaseType is tried and the lookup
                    // repeated, then getTypeDefinition is the last fallback.
                    XSCDataTypeDefinition dataType= schema.getTypeDefinitionVector(((String[])o)[0],((String[])o)[1]);
                    if (dataType == null) {
                        try {
							// 2004.02.26 take namespace up
							resolveBaseType(((String[])o)[0],((String[])o)[1], schema, parser);
						}catch (XMLSchemaException e){
                         parser.OnError(e.ErrorCode,e.Message,m_locator);
                         continue;
						}
						dataType = schema.getTypeDefinitionVector(((String[])o)[0],((String[])o)[1]);
                        if (dataType == null) {
							// 2004.02.26 take namespace up
							dataType = getTypeDefinition(((String[])o)[0],((String[])o)[1], schema);
                        }
                    }
                    // A name that still resolves to nothing is reported with or without its
                    // namespace and skipped.
                    if (dataType == null) {
                        if (((String[])o)[0] == null) {
                            parser.OnError(XSCErrorCodes.CROSS_UNDEFINED_TYPE_LOCAL, new String[]{((String[])o)[1]}, m_locator);
                        } else {
                            parser.OnError(XSCErrorCodes.CROSS_UNDEFINED_TYPE,(String[])o, m_locator);
                        }
                        continue;
                    } else if (dataType.isComplexTypeDefinition()) {
                        parser.OnError(XSCErrorCodes.ST_PROPS_CORRECT_3,m_locator);
                        continue;
                    }
                    simple = (XSCSimpleTypeDefinition) dataType;
                } else {
                    parser.OnError(XSCErrorCodes.CVC_SIMPLE_TYPE,new String[]{""},m_locator);
                    continue;
                }
                
    
                // A member whose final bit set includes UNION is reported and left out.
                if ((simple.getFinal() & XSCConst.UNION) == XSCConst.UNION) {
                    parser.OnError(XSCErrorCodes.ST_PROPS_CORRECT_1,m_locator);
                } else {
                    // A union member contributes its own member types rather than itself, so the
                    // result never holds a nested union.
                    if (simple.getVariety() == XSCVariety.UNION) {
                        memberTypes = simple.getMemberTypeDefinitions();
                        if (memberTypes != null) {
                            int len = memberTypes.Length;
                            for (int j = 0;j < len;++j) {
                                addMemberTypes(memberTypesVec, memberTypes[j],parser);
                            }
                        }
                    } else {
                            addMemberTypes(memberTypesVec, simple, parser);
                    }
                }
                
            }
            XSCSimpleTypeDefinition baseType = null;
            length = memberTypesVec.Count;
            // No usable members: an anySimpleType union of anySimpleType is attached, so the
            // target still gets a type.
            if (length == 0) {
                try {
                    m_simple = parser.namespaceNameList.anySimpleTypeInstance.deriveByUnioning(new XSCSimpleTypeDefinition[]{parser.namespaceNameList.anySimpleTypeInstance});
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode, e.Message, m_locator);
                  m_resolved = RESOLVED;
                  return true;
                }
                m_simple.setName(m_targetQName != null ? m_targetQName[1] : null);
                m_simple.setTargetNamespace(parser.m_context.m_targetNamespace);
                try {
                    XSCSimpleTypeDefinitionFactory.setSimpleType(m_target, m_simple);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode,e.Message,m_locator);
                }
                m_resolved = RESOLVED;
                return true;
            }
            
            // The first member serves as the base for the derivation, and all members, including
            // it, become the member types.
            baseType = (XSCSimpleTypeDefinition) memberTypesVec[0];
            memberTypes = new XSCSimpleTypeDefinition[length];
            memberTypesVec.CopyTo(memberTypes);
            try {
                m_simple = baseType.deriveByUnioning(memberTypes);
            }catch (XMLSchemaException e){
              parser.OnError(e.ErrorCode, e.Message, m_locator);
            }
            // A null result, from failure or an exception, leads to the error naming the first
            // member and to an anySimpleType union with no members.
            if (m_simple==null){
                String base0 = memberTypes[0].getName();
                if (base0==null || memberTypes[0] is XSCUnknownSimpleTypeDefinition){
                    parser.OnError(XSCErrorCodes.CVC_SIMPLE_TYPE3, new String[]{""}, m_locator);
                }else if ("ja".Equals(parser.m_langName)){
                    parser.OnError(XSCErrorCodes.CVC_SIMPLE_TYPE3, new String[]{" "+base0}, m_locator);
                }else{
                    parser.OnError(XSCErrorCodes.CVC_SIMPLE_TYPE3, new String[]{base0}, m_locator);
                }
                try {
                    m_simple = parser.namespaceNameList.anySimpleTypeInstance.deriveByUnioning(null);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode, e.Message, m_locator);
                  m_resolved = RESOLVED;
                  return true;
                }
                m_simple.setName(m_targetQName != null ? m_targetQName[1] : null);
                m_simple.setTargetNamespace(parser.m_context.m_targetNamespace);
                try {
                    XSCSimpleTypeDefinitionFactory.setSimpleType(m_target, m_simple);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode,e.Message,m_locator);
                }
                m_resolved = RESOLVED;
                return true;
            }
            
            // Named unions take namespace and name from m_targetQName; anonymous ones take the
            // parser's target namespace.
            if (m_targetQName != null) {
                m_simple.setTargetNamespace(m_targetQName[0]);
                m_simple.setName(m_targetQName[1]);
            } else {
                m_simple.setTargetNamespace(parser.m_context.m_targetNamespace);
                m_simple.setName(null);
            }
            m_simple.setFinal(m_final);
            m_simple.setAnnotation(m_annotation);
            // Attaching and validating match the restriction case: an attribute declaration inside
            // an attribute use is checked through the use.
            try {
                XSCSimpleTypeDefinitionFactory.setSimpleType(m_target, m_simple);
                
                if (m_target is XSCElementDeclaration) {
                    validateElementDecl((XSCElementDeclaration)m_target, parser);
                } else if (m_target is XSCAttributeDeclaration) {
                    XMLSchemaComponent parent = ((XSCAttributeDeclaration)m_target).Parent;
                    if (parent is XSCAttributeUse) {
                        validateAttributeUse((XSCAttributeUse)parent, parser);
                    } else {
                        validateAttributeDecl((XSCAttributeDeclaration)m_target, parser);
                    }
                }
            }catch (XMLSchemaException e){
              parser.OnError(e.ErrorCode,e.Message,m_locator);
            }
            m_resolved = RESOLVED;
            return true;
        }

        /// <summary>
        /// Adds a member unless a named member with the same local name and namespace is already
        /// present; the duplicate is reported and dropped.
        /// </summary>
        internal virtual void addMemberTypes(ArrayList memberTypesVec, XSCSimpleTypeDefinition simple, XMLSchemaParser parser) {
            String localName = simple.getName();
            String targetNamespace = simple.getTargetNamespace();
            // Anonymous members cannot clash and are always added.
            if (localName == null) {
                memberTypesVec.Add(simple);
                return;
            }
            // Compares against each member added so far; for two members named "code" in the same
            // namespace, the second is reported and not added.
            int length = memberTypesVec.Count;
            for (int i = 0; i < length; ++i) {
                XSCSimpleTypeDefinition simple2 = (XSCSimpleTypeDefinition) memberTypesVec[i];
                String local2 = simple2.getName();
                if (local2 != null && localName.Equals(local2)) {
                    // Both namespaces null counts as the same namespace.
                    if (targetNamespace == null && (Object) targetNamespace == (Object) simple2.getTargetNamespace()) {
                        string[] noChange = {localName};
                        parser.OnError(XSCErrorCodes.UNION_MEMBER_TYPES,noChange,m_locator);
                        return;
                    }
                    // With a namespace, a match needs equal strings; the same name in different
                    // namespaces keeps both members.
                    if (targetNamespace != null && targetNamespace.Equals(simple2.getTargetNamespace())) {
                        string[] noChange = {targetNamespace,localName};
                        parser.OnError(XSCErrorCodes.UNION_MEMBER_TYPES_A,noChange,m_locator);
                        return;
                    }
                }
            }
            memberTypesVec.Add(simple);
        }
    }
}
