/*
 * Resolves a complexType that restricts simpleContent, once its base type can be found. The
 * constructor stores the parsed parts: base QName, attribute uses, attribute-group references,
 * prohibited names, wildcard, facet strings with fixed flags, locators and annotations, pattern
 * and enumeration lists, and an optional inline simpleType. setIdValues and
 * setNonSchemaNsAttributes add id and foreign-attribute data, which resolve later copies onto the
 * facets. resolve finds the base complex type, derives a restricted simple type, merges group
 * attributes, checks them against the base, applies prohibitions, required-attribute and wildcard
 * rules, then applies facets by variety. It returns false with UNPROCESSED when something it needs
 * is not ready yet, so the caller can call it again.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary> Component, wrapper external component, Description of a method factory for formal
    /// expression of schema, which corresponds to
    /// replacement of complexType element and element declarations.  Provides a function which
    /// determines base type and which resolves
    /// datatype, when referring to simpleType element still after decision.
    /// 
    /// </summary>
    public class UnsolvedRestrictedSimpleContent:UnsolvedComplexType
    {
        
        /// <summary> Initialization of variable block</summary>
        private void  InitBlock()
        {
            // Gives all four lists empty defaults. The constructor then overwrites m_attrUseVec
            // and m_prohibitedQName, while m_ptrnIdValues and m_enumIdValues keep these empty
            // lists until setIdValues replaces them; 10 is only the initial capacity.
            m_attrUseVec = new ArrayList(10);
            m_prohibitedQName = new ArrayList(10);
            m_ptrnIdValues = new ArrayList(10);
            m_enumIdValues = new ArrayList(10);
        }
        
        /// <summary> Constructor</summary>
        /// <param name="target">complexType element declaration which becomes Target of the replacement
        /// 
        /// </param>
        /// <param name="expandedName">[0,]=[Namespace name of base type definition]  [,1]=[local name of referred type definition]
		///  
        /// </param>
        /// <param name="attrUseVec">Attribute use vector replaced
        /// </param>
        /// <param name="attrGroupVec">Attribute group reference vector replaced
        /// </param>
        /// <param name="wildcard">Attribute wildcard replaced
        /// </param>
        /// <param name="annotation">attribute declaration annotation
        /// </param>
        /// <param name="fixed">Fixed value attribute
        ///  fixed = new boolean[]{length, minLength, maxLength, whiteSpace,
        /// maxInclusive,maxExclusive,minExclusive,minInclusive,totalDigits, fractionDigits}
        /// 
        /// </param>
        /// <param name="facets">Value of facet value
        /// </param>
        /// <param name="locates">Character location of facet value
        ///  locates = new Locator[]{length, minLength, maxLength, whiteSpace,
        /// maxInclusive,maxExclusive,minExclusive,minInclusive,totalDigits, fractionDigits}
        /// 
        /// </param>
        /// <param name="facetAnno">Annotation of facet value
        /// </param>
        /// <param name="patterns">pattern  facet value
        /// </param>
        /// <param name="patternLocates">Character position of pattern facet
        /// </param>
        /// <param name="patternAnno">Annotation of pattern facet
        /// </param>
        /// <param name="enums">Enumeration facet value
        /// </param>
        /// <param name="enumLocates">Character position of enumeration facet
        /// </param>
        /// <param name="enumAnno">Annotation of pattern facet
        /// </param>
        /// <param name="simpleExist">"true" if a "simpleType" child element exists, "false" if it does not
        /// </param>
        /// <param name="unsolved">UnsolvedSimpleType of the "simpleType" child element, "null" if it does not exist
        /// </param>
        /// <param name="isRedefined">!false if replaced to redefine element
        /// 
        /// </param>
        /// <param name="locator">Character location of replacement
        /// 
        /// </param>
        public UnsolvedRestrictedSimpleContent(XSCComplexTypeDefinition target, string[] expandedName, 
							  ArrayList attrUseVec, ArrayList attrGroupVec, 
							  ArrayList prohibitedQName,
							  XSCWildcard wildcard, XSCAnnotation annotation, bool[] fixed_Renamed,
							  string[] facets, Locator[] locates, XSCAnnotation[] facetAnno,
							  ArrayList patterns, ArrayList patternLocates,
							  ArrayList patternAnno, ArrayList enums,
							  ArrayList enumLocates, ArrayList enumAnno, bool simpleExist, 
							  UnsolvedSimpleType unsolved, bool isRedefineBase,
							  bool isRedefined, Locator locator):base(target.namespaceNameList)
        {
            // Must run before the assignments below, otherwise its empty defaults would overwrite
            // the lists passed in.
            InitBlock();
            
            // Every outcome of resolve is written into this target: its base type, content model,
            // attribute uses and wildcard.
            m_complex = target;

            // expandedName needs at least two entries, namespace at 0 and local name at 1. The
            // namespace is stored as whatever intern returns, and resolve turns it back into a
            // string with namespaceNameList[m_namespaceURI].
            m_namespaceURI = namespaceNameList.intern(expandedName[0]);
            m_localName = expandedName[1];

            // The lists are kept by reference, so resolve's later inserts into m_attrUseVec also
            // show in the caller's list.
            m_attrUseVec = attrUseVec;
            m_attrGroupVec = attrGroupVec;
            m_prohibitedQName = prohibitedQName;
            m_wildcard = wildcard;
            m_annotation = annotation;
            // m_fixed, m_facets, m_locates and m_facetAnnotation are parallel arrays indexed by
            // the XSCRestrictedSimpleTypeDefinitionFactory constants; a null entry in m_facets
            // means that facet was not given.
            m_fixed = fixed_Renamed;
            m_facets = facets;
            m_locates = locates;
            m_facetAnnotation = facetAnno;
            // Patterns and enumerations each come as three parallel lists; only the first locator
            // of each list is used when an error is reported.
            m_patterns = patterns;
            m_patternLocates = patternLocates;
            m_patternAnnotation = patternAnno;
            m_enums = enums;
            m_enumLocates = enumLocates;
            m_enumAnnotation = enumAnno;
            // Together with m_unsolved this picks where resolve gets the simple type to restrict:
            // false uses the base's content model, true with null m_unsolved uses the target's
            // current content model, and true with a non-null value resolves the inline type.
            m_simpleExist = simpleExist;
            m_unsolved = unsolved;
            m_isRedefineBase = isRedefineBase;
            m_isRedefined = isRedefined;
            m_locator = locator;
            // Set unconditionally: every instance of this class describes simpleContent.
            m_isSimpleContent = true;
        }
        
        /// <summary> Resolve replacement.  Determine base type Production complexType element and an element declaration from information
        /// replaced and replaced and substitute them. DataType is resolved, but when the referred
        /// simpleType element could not be determined, told, set
        /// anySimpleType.  Finally return .true. in the complete resolution, as well since managing
        /// .resolved.in process .false. Return .
        /// 
        /// </summary>
        /// <param name="dummySchema">
        /// <param name="sCompat">Schema parse engine object
        /// 
        /// </param>
        /// <returns>replaced success  .true. (resolution completed) , replaced a fault
        /// (resolution did not determine)   .false.
        /// 
        /// </returns>
        public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser)
        {
            // Reused as the argument array for several error messages further down.
            string[] e;
            XSCSchema base_Renamed;
            // Can be null when the base type has no namespace; the comparisons below treat null as
            // equal only to null.
            string baseURI = namespaceNameList[m_namespaceURI]; 
            
            // Makes repeated calls cheap: once resolved, later calls return true without redoing
            // any work.
            if (m_resolved == COMPLETE)
                return true;
            // Stays DOING only while this call runs; each return below sets COMPLETE or
            // UNPROCESSED first.
            m_resolved = DOING;
            
            // Determine schema composition in which base type definition exists.  In case of XML Schema built-in, the
            // own schema is referenced.
            if (!("http://www.w3.org/2001/XMLSchema".Equals(baseURI)))
            {
                // For any namespace other than the XML Schema one, the schema holding the base
                // comes from getReferencedSchema; null means it could not be found.
                base_Renamed = base.getReferencedSchema();
                if (base_Renamed == null)
                {
                    // When the referred schema composition  did not understand, resolution is denied
                    parser.OnError(6129, m_locator);
                    // The failure is final: the result is COMPLETE and true, so the caller does
                    // not retry this replacement.
                    setUnknownSimpleContent(dummySchema, parser);
                    m_resolved = COMPLETE;
                    return true;
                }
            }
            else
            {
                // Built-in base types are looked up in this component's own schema.
                base_Renamed = m_schema;
            }
            
            // It became error if a base type of the derived type including targetnamespace is the derived type.
			if ((m_complex.getName() != null) &&
				m_localName.Equals(m_complex.getName()))
			{
	            // Catches a type restricting itself: same local name and same target namespace,
	            // with null matching null. For example, a complexType named price in namespace N
	            // whose base is N:price.
	            if ((baseURI == null && (baseURI == m_complex.getTargetNamespace())) ||
					(baseURI != null && baseURI.Equals(m_complex.getTargetNamespace())))
				{
	                // Inside a redefine this self reference is allowed and resolution falls
	                // through; otherwise the target gets the fallback below.
	                if (!m_isRedefined)
	                {
	                    parser.OnError(XMLSchemaException.SC_P_COMPLEXTYPE_ANYTYPE_ERR, m_locator);
	                    // Standard fallback used on several error paths: base anyType and content
	                    // anySimpleType, then COMPLETE.
	                    m_complex.setBaseTypeDefinition(new XSCAnyType(parser.namespaceNameList));
	                    m_complex.setContentModel(new XSCAnySimpleType(parser.namespaceNameList));
	                    m_resolved = COMPLETE;
	                    // Called with null schema and type because no valid base was found.
	                    replaceComplexType(null, null, parser);
	                    return true;
	                }
	                // If isRedefined, finally RedefineContentReplacer throws error
	            }
			}
            
            // Determine complexType element refered by the base type multiplicity name
            XSCDataTypeDefinition type = base_Renamed.getTypeDefinitionVector(baseURI, m_localName);
            // The type table of the base schema is tried first; getTypeDefinition is the second
            // lookup.
            if (type == null)
            {
                // Second lookup, used only when the base schema's own table has no entry for this
                // name.
                type = getTypeDefinition(base_Renamed);
            }
            if (type == null)
            {
                // Neither lookup found the base, so setUnknownSimpleContent is called, here with
                // null instead of dummySchema.
                parser.OnError(6129, m_locator);
                setUnknownSimpleContent(null, parser);
                m_resolved = COMPLETE;
                return true;
            }
            
            // If base type did not become complexType Error
            if (type.isSimpleTypeDefinition())
            {
                // A simpleContent restriction needs a complex base, so a simple type is rejected
                // with the fallback.
                parser.OnError(6131, m_locator);
                m_complex.setBaseTypeDefinition(new XSCAnyType(parser.namespaceNameList));
                m_complex.setContentModel(new XSCAnySimpleType(parser.namespaceNameList));
                m_resolved = COMPLETE;
                replaceComplexType(null, null, parser);
                return true;
            }
            
            // If base type contentType did not become simple Error
			if (((XSCComplexTypeDefinition)type).getContentType() != XSCComplexTypeDefinition.TYPE_SIMPLE)
            {
                // The complex base must itself have simple content; for example, a base with
                // element-only content is rejected here with the same error code.
                parser.OnError(6131, m_locator);
                m_complex.setBaseTypeDefinition(new XSCAnyType(parser.namespaceNameList));
                m_complex.setContentModel(new XSCAnySimpleType(parser.namespaceNameList));
                m_resolved = COMPLETE;
                replaceComplexType(null, null, parser);
                return true;
            }
            
            // If redefined and the base type is not processed  Error
            if (m_isRedefined && ((XSCComplexTypeDefinition) type).getBuildPosition() != 1)
            {
                // Only reports the error and resolution continues. A base with no target namespace
                // uses the one-argument message, otherwise namespace and name are both passed.
                if (((XSCComplexTypeDefinition) type).getTargetNamespace() == null)
                {
                    e = new string[1];
                    e[0] = ((XSCComplexTypeDefinition) type).getName();
                    parser.OnError(XMLSchemaException.SC_P_REDEFINE_IRREGULAR_ERR, e, m_locator);
                }
                else
                {
                    e = new string[2];
                    e[0] = ((XSCComplexTypeDefinition) type).getTargetNamespace();
                    e[1] = ((XSCComplexTypeDefinition) type).getName();
                    parser.OnError(XMLSchemaException.SC_P_REDEFINE_IRREGULAR_NS_ERR, e, m_locator);
                }
            }
            
            // Resolve base type definition.  resolve when base type has not unknown base type
            XSCDataTypeDefinition baseType = ((XSCComplexTypeDefinition) type).getBaseTypeDefinition();
            // A found base whose own base type is still null is resolved first by its target
            // namespace and name, so that its attribute uses and content model can be read.
            if (baseType == null)
            {
                try
                {
                    resolveBaseType(((XSCComplexTypeDefinition) type).getTargetNamespace(), ((XSCComplexTypeDefinition) type).getName(),
                                    base_Renamed, parser);
                }
                catch (XMLSchemaException ex)
                {
                    // Inside a redefine the exception is dropped and the re-read below decides
                    // what happens; otherwise the error is reported and the target gets anyType
                    // and anySimpleType.
                    if (!m_isRedefined)
                    {
                        parser.OnError(ex.ErrorCode, ex.Message, m_locator);
                        m_complex.setBaseTypeDefinition(new XSCAnyType(parser.namespaceNameList));
                        m_complex.setContentModel(new XSCAnySimpleType(parser.namespaceNameList));
                        m_resolved = COMPLETE;
                        return true;
                    }
                }
				
                // Re-read after the attempt; if it is still null, an unknown simple type stands in
                // as both base and content model, and resolution ends as COMPLETE.
                baseType = ((XSCComplexTypeDefinition) type).getBaseTypeDefinition();
                if (baseType == null)
                {
                    parser.OnError(6129, m_locator);
                    XSCUnknownSimpleTypeDefinition unknownSimpleType =
                        new XSCUnknownSimpleTypeDefinition(base_Renamed, m_schema.namespaceNameList);
                    m_complex.setBaseTypeDefinition(unknownSimpleType);
                    m_complex.setContentModel(unknownSimpleType);
                    replaceComplexType(null, null, parser);
                    m_resolved = COMPLETE;
                    return true;
                }
            }
            
            // Determine replaced
            XSCDataTypeDefinition unsolved = null;
            // Picks the simple type that will be restricted, following the three cases set by
            // m_simpleExist and m_unsolved.
            if (!m_simpleExist)
            {
                // With no inline simpleType the base's own simple content is restricted directly.
                unsolved = (XSCDataTypeDefinition) ((XSCComplexTypeDefinition) type).getContentModel();
            }
            else
            {
                if (m_unsolved == null)
                {
                    // Inline child without an UnsolvedSimpleType: whatever content model the
                    // target already holds is used.
                    unsolved = (XSCDataTypeDefinition) m_complex.getContentModel();
                }
                else if (m_unsolved.resolve(base_Renamed, parser))
                {
                    // The inline type resolved, so its resolved simple definition is used.
                    unsolved = m_unsolved.m_simple;
                }
                else
                {
                    // The inline type could not resolve; an unknown simple type stands in and
                    // resolution goes on with it.
                    unsolved = new XSCUnknownSimpleTypeDefinition(base_Renamed, parser.namespaceNameList);
                }
				
                // Error of checkEquals(XMLSchemaComponent obj) Check.  Mean base of base type contentModel and
                // replaced contentModel, base be equal.
                if (!((XSCSimpleTypeDefinition)((XSCComplexTypeDefinition) type).getContentModel()).Equals(((XSCSimpleTypeDefinition) unsolved).getBaseTypeDefinition()))
					
                {
                    // The inline type's base has to equal the base complex type's content model; a
                    // mismatch is only reported.
                    parser.OnError(XMLSchemaException.SC_P_REDEFINE_SIMPLETYPENOTEQUAL_ERR, m_locator);
                }
            }
            // Nothing to restrict yet, for example when the base's content model is still null, so
            // the state goes back to UNPROCESSED and false asks the caller to try again later.
            if (unsolved == null)
            {
                m_resolved = UNPROCESSED;
                return false;
            }
            
            // Derived simpleType element(restriction) Production
            XSCSimpleTypeDefinition derived = ((XSCSimpleTypeDefinition) unsolved).deriveByRestriction();
            // A null result from deriveByRestriction means the source type cannot be restricted;
            // the target then gets the standard fallback.
            if (derived == null)
            {
                string name = ((XSCSimpleTypeDefinition) unsolved).getName();
                // Anonymous or unknown types get an empty name argument. When parser.m_langName is
                // "ja" a leading space is put before the name; otherwise the bare name is passed.
                if (name == null || unsolved is XSCUnknownSimpleTypeDefinition)
                {
                    parser.OnError(XMLSchemaException.SC_S_RESTRICTION_UNKNOWNTYPE_ERR, new string[] {""}, m_locator);
                }
                else if (("ja".Equals(parser.m_langName)))
                {
                    parser.OnError(XMLSchemaException.SC_S_RESTRICTION_UNKNOWNTYPE_ERR, new string[] {" " + name}, m_locator);
                }
                else
                {
                    parser.OnError(XMLSchemaException.SC_S_RESTRICTION_UNKNOWNTYPE_ERR, new string[] {name}, m_locator);
                }
                
                // Same fallback as the other fatal paths, with replaceComplexType receiving nulls.
                m_complex.setBaseTypeDefinition(new XSCAnyType(parser.namespaceNameList));
                m_complex.setContentModel(new XSCAnySimpleType(parser.namespaceNameList));
                replaceComplexType(null, null, parser);
                m_resolved = COMPLETE;
                return true;
            }
			
            // Set targetnamespace and name in the case of Anonymous simpleType
            if (m_simpleExist)
            {
                // A type derived from an inline child is anonymous: it takes the target namespace
                // from the parser context and has no name.
                derived.setTargetNamespace(parser.m_context.m_targetNamespace);
                derived.setName(null);
            }
			
            // Derivation method check   error of "the derivation method control set of [base type]"
            if ((((XSCComplexTypeDefinition) type).getFinal() & DerivationMethod.RESTRICTION) == DerivationMethod.RESTRICTION)
			
            {
                // Bit test on the base's final set: if the RESTRICTION bit is set, deriving by
                // restriction is forbidden. This is reported, but resolution continues.
                parser.OnError(XMLSchemaException.SC_P_DERIVATION_PERMIT_ERR, m_locator);
            }
			
            // Compensate propety of component of base type
            //
            // Control of completeness
            // Copy attribute of base type to derivative type.
            // When can't copy as just as it is, treat orphan component, return.
            try
            {
				
                // If checkCompleteComplex returns true, the base is not ready, so the call ends as
                // UNPROCESSED and false.
                if (checkCompleteComplex((XSCComplexTypeDefinition) type, parser))
                {
                    m_resolved = UNPROCESSED;
                    return false;
                }
				
                // Copies the base's attribute uses into the target; false means the copy could not
                // be made yet, and the whole resolve is retried later.
                if (!XSCComplexTypeDefinitionFactory.copyAttributeUses((XSCComplexTypeDefinition) type, m_complex,
                                                                       parser.m_context.m_root))
                {
                    m_resolved = UNPROCESSED;
                    return false;
                }
            }
            catch (XMLSchemaException ex)
            {
                // An exception from either check is reported and resolution carries on with
                // whatever was copied.
                parser.OnError(ex.ErrorCode, ex.Message, m_locator);
            }
            
            // simpleType is propety.
            m_complex.setBaseTypeDefinition(type);
            
            // Typed alias of the base, used by the attribute, required-attribute and wildcard
            // checks below.
            XSCComplexTypeDefinition baseComplex
                = (XSCComplexTypeDefinition) type;
            // The derived type becomes the content model; its facets are set further down on this
            // same object.
            m_complex.setContentModel(derived);
            m_complex.addAnnotation(m_annotation);
            
            // Process of of attribute group
            int imax = m_attrGroupVec.Count;
            // Collects the wildcard of all referenced groups: the first one found is cloned with
            // makeClone, and later ones are intersected into it.
            XSCWildcard attrWildcard = null;
            // Walks the group references from last to first.
            while ((-- imax) >= 0)
            {
                string[] qName = (string[]) m_attrGroupVec[imax];
                // qName holds the namespace at 0 and the local name at 1. A null schema skips the
                // table lookup and leaves only getAttributeGroupDefinition.
                XSCSchema schema = base.getReferencedSchema(qName[0]);
                XSCAttributeGroupDefinition attrGroup = null;
                
                if (schema != null)
                {
                    attrGroup = schema.getAttributeGroupDefinitionVector(qName[0], qName[1]);
                }
                if (attrGroup == null)
                {
                    attrGroup = getAttributeGroupDefinition(qName[0], qName[1], schema);
                }
                // Unknown group: reported without a namespace when qName[0] is null, otherwise
                // with qName itself as the two arguments.
                if (attrGroup == null)
                {
                    // Error if the attribute group  did not become full
                    if (qName[0] == null)
                    {
                        
                        e = new string[1];
                        e[0] = qName[1];
                        parser.OnError(XMLSchemaException.SC_P_EXIST_ATTRGROUPDEF_ERR, e, m_locator);
                    }
                    else
                    {
                        parser.OnError(XMLSchemaException.SC_P_EXIST_ATTRGROUPDEF_NS_ERR, qName, m_locator);
                    }
                }
                else
                {
                    // Replace attribute list, add
                    ArrayList attrList = attrGroup.AttributeUse;
                    // The array is filled by copyAttributeUses; an empty group skips the copy and
                    // adds no uses.
                    int attrSize = attrList.Count;
                    XSCAttributeUse[] attrUse = new XSCAttributeUse[attrSize];
                    if (attrSize > 0)
                    {
                        try
                        {
                            // False means the group's uses could not be copied yet; resolve ends
                            // as UNPROCESSED so it can be run again.
                            if (!XSCComplexTypeDefinitionFactory.copyAttributeUses(m_complex, attrList, attrUse,
                                                                                   schema))
                            {
                                m_resolved = UNPROCESSED;
                                return false;
                            }
                        }
                        catch (XMLSchemaException ex)
                        {
                            parser.OnError(ex.ErrorCode, ex.Message, m_locator);
                        }
                    }
                    // Each copied group use is compared with m_attrUseVec by local name and
                    // namespace. Because surviving group uses are inserted into that same list,
                    // later groups are also checked against earlier ones.
                    for (int k = 0; k < attrSize; k++)
                    {
                        string attrLocalName = attrUse[k].getAttributeDeclaration().getName();
                        string attrNS = attrUse[k].getAttributeDeclaration().getTargetNamespace();
                        
                        int jmax = m_attrUseVec.Count;
                        for (int j = 0; j < jmax; j++)
                        {
                            XSCAttributeUse rattr = (XSCAttributeUse) m_attrUseVec[j];
                            XSCAttributeDeclaration rattrDecl = rattr.getAttributeDeclaration();
                            if (rattrDecl != null && attrLocalName.Equals(rattrDecl.getName()))
                            {
                                // Null-safe namespace equality: two null namespaces match, and a
                                // null never matches a non-null one.
                                if ((attrNS == null && (attrNS == rattrDecl.getTargetNamespace())) ||
									(attrNS != null && attrNS.Equals(rattrDecl.getTargetNamespace())))
								{
	                                if (attrNS == null)
	                                {
	                                    string[] temp = new[] {attrLocalName};
	                                    parser.OnError(XMLSchemaException.SC_P_ATTR_MULTIPED_ERR, temp, m_locator);
	                                }
	                                else
	                                {
	                                    string[] temp = new[] {attrNS, attrLocalName};
	                                    parser.OnError(XMLSchemaException.SC_P_ATTR_MULTIPED_NS_ERR, temp, m_locator);
	                                }
	                                // A duplicate is reported and dropped; the entry already in
	                                // m_attrUseVec is the one kept.
	                                attrUse[k] = null;
	                                break;
	                            }
							}
                        }
                        
                        // Survivors go to the front of m_attrUseVec, ahead of the explicitly
                        // declared uses.
                        if (attrUse[k] != null)
                            m_attrUseVec.Insert(0, attrUse[k]);
                    }
                    
                    // Only groups that carry a wildcard take part in the merge.
                    XSCWildcard attrWild = attrGroup.getAttributeWildcard();
                    if (attrWild != null)
                    {
                        if (attrWildcard != null)
                        {
                            try
                            {
                                attrWildcard.intersection(attrWild);
                            }
                            catch (XMLSchemaException)
                            {
                                // A failed intersection is only reported, and the wildcard
                                // collected so far is kept.
                                parser.OnError(XMLSchemaException.SC_P_ITS_NSCONSTRT_ERR, m_locator);
                            }
                        }
                        else
                        {
                            attrWildcard = XSCWildcardFactory.makeClone(attrWild, schema);
                        }
                    }
                }
            }
            
            // Check restriction relation between attribute and base type attribute between each
            // Simultaneous attention of an attribute id value and generation of referential relation to this element (deferred because it depends on whether the attribute whose id is different is passed through here on the way)
            imax = m_attrUseVec.Count;
            // Every use gathered here, declared or from a group, is matched against the base uses
            // copied into the target earlier.
            while ((-- imax) >= 0)
            {
                XSCAttributeUse attrUse = (XSCAttributeUse) m_attrUseVec[imax];
                XSCAttributeDeclaration attrDecl = attrUse.getAttributeDeclaration();
                string localName = attrDecl.getName();
                string namespaceURI = attrDecl.getTargetNamespace();
                
                // Localpart Ns multiplicity of the attribute  Deny
                ArrayList v = m_complex.getAttributeUse();
                // v is the list returned by getAttributeUse; on a match the base entry is removed
                // from it, so the restricting use added below takes its place.
                int kmax = v.Count;
                int k = 0;
                for (; k < kmax; k++)
                {
                    XSCAttributeUse ru = (XSCAttributeUse) v[k];
                    XSCAttributeDeclaration rd = ru.getAttributeDeclaration();
                    if (rd != null && localName.Equals(rd.getName()))
                    {
                        if ((namespaceURI == null && (namespaceURI == rd.getTargetNamespace())) ||
							(namespaceURI != null && namespaceURI.Equals(rd.getTargetNamespace())))
						{
                            // Checks that the restricting use is a valid restriction of the
                            // matching base use.
                            parser.m_context.checkRestrictedAttrDecl(attrUse, ru, m_locator);
                            v.RemoveAt(k);
                            break;
                        }
					}
                }
                
                // Attribute located only in this element
                if (k == kmax)
                {
                    // A use with no counterpart in the base is only allowed if the base's
                    // attribute wildcard admits it.
                    XSCWildcard baseWildcard = baseComplex.getAttributeWildcard();
                    if (!isAttrIncludeWildcard(attrUse, baseWildcard))
                    {
                        if (namespaceURI == null)
                        {
                            parser.OnError(XMLSchemaException.SC_P_RESTRICTION_ATTR_NOMATCH_ERR, new[] {localName}, m_locator);
                        }
                        else
                        {
                            parser.OnError(XMLSchemaException.SC_P_RESTRICTION_ATTR_NOMATCH_NS_ERR,
                                           new[] {namespaceURI, localName}, m_locator);
                        }
                    }
                }
                // The use is added to the target whether or not it matched a base use or caused an
                // error.
                if (attrUse != null)
                {
                    m_complex.addAttributeUsePair(attrUse);
                }
            }
            
            // Process of prohibited attribute  Delete prohibited attribute name from attribute vector
            if (m_prohibitedQName.Count != 0)
            {
                // Works on a copy of the target's uses, then clears the target and adds back the
                // survivors. Each prohibited name removes at most one match; for example, {null,
                // "currency"} removes the use named currency that has no namespace.
                imax = m_prohibitedQName.Count;
                // Clone makes a shallow copy of the list, so RemoveAt below does not change the
                // target's list while it is being scanned.
                ArrayList tmpList = (ArrayList) m_complex.getAttributeUse().Clone();
                while ((-- imax) >= 0)
                {
                    string[] qName = (string[]) m_prohibitedQName[imax];
                    int jmax = tmpList.Count;
                    while ((-- jmax) >= 0)
                    {
                        XSCAttributeDeclaration attrDecl = ((XSCAttributeUse) tmpList[jmax]).getAttributeDeclaration();
                        if (attrDecl != null)
                        {
                            string tns = attrDecl.getTargetNamespace();
                            // qName[1] must be non-null here, as Equals is called on it.
                            if (qName[1].Equals(attrDecl.getName()))
                            {
                                // routine depend on tns
                                if ((qName[0] == null && (qName[0] == tns)) ||
									(qName[0] != null && qName[0].Equals(tns)))
								{
	                                tmpList.RemoveAt(jmax);
                                    break;
                                }
							}
                        }
                    }
                }
                
                // Replace attribute list
                m_complex.setAttributeUsePairs(new XSCAttributeUse[0]);
                // Survivors are added back in their original order.
                imax = tmpList.Count;
                for (int i = 0; i < imax; i++)
                {
                    m_complex.addAttributeUsePair((XSCAttributeUse) tmpList[i]);
                }
            }
            
            // Process for required attribute  Return error when there is no required attribute in base type.
            ArrayList baseAttrList = baseComplex.getAttributeUse();
            // Every required base use must still be on the target by name and namespace. For
            // example, if the base requires unit and unit was prohibited above, the error is
            // reported with the local name only.
            ArrayList currentAttrList = m_complex.getAttributeUse();
            imax = baseAttrList.Count;
            while ((-- imax) >= 0)
            {
                XSCAttributeUse baseUse = (XSCAttributeUse) baseAttrList[imax];
                if (baseUse.isRequired())
                {
                    string localName = baseUse.getAttributeDeclaration().getName();
                    string namespaceURI = baseUse.getAttributeDeclaration().getTargetNamespace();
                    int jmax = currentAttrList.Count;
                    while ((-- jmax) >= 0)
                    {
                        XSCAttributeDeclaration decl = ((XSCAttributeUse) currentAttrList[jmax]).getAttributeDeclaration();
                        if (localName.Equals(decl.getName()) &&
                            ((namespaceURI == null && (namespaceURI == decl.getTargetNamespace())) ||
							 (namespaceURI != null && namespaceURI.Equals(decl.getTargetNamespace()))))
						
						{
                            break;
                        }
                    }
                    // The inner loop ends with jmax at -1 exactly when no current use matched.
                    if (jmax < 0)
                    {
                        
                        e = new string[1];
                        e[0] = localName;
                        parser.OnError(XMLSchemaException.SC_P_REQUIRED_NOTFIND_ERR, e, m_locator);
                    }
                }
            }
            
            // Process for attribute wildcard
            m_complex.setAttributeWildcard(m_wildcard);
            // With only group wildcards, the merged one is used with its annotation cleared. With
            // a local wildcard as well, the local one, set just above, is intersected with the
            // group result.
            if (attrWildcard != null)
            {
                if (m_wildcard == null)
                {
                    // The merged wildcard gets no annotation of its own.
                    attrWildcard.setAnnotation(null);
                    m_complex.setAttributeWildcard(attrWildcard);
                }
                else
                {
                    try
                    {
                        // getAttributeWildcard returns m_wildcard here, as it was set just before
                        // this block.
                        m_complex.getAttributeWildcard().intersection(attrWildcard);
                    }
                    catch (XMLSchemaException)
                    {
                        parser.OnError(XMLSchemaException.SC_P_ITS_NSCONSTRT_ERR, m_locator);
                    }
                }
            }
            
            // A base without a wildcard allows none on the derived type, so any wildcard there is
            // reported and removed. A base with one requires the derived wildcard's namespaces to
            // be a subset of the base's.
            XSCWildcard baseWildcard1 = baseComplex.getAttributeWildcard();
            if (baseWildcard1 == null)
            {
                if (m_complex.getAttributeWildcard() != null)
                {
                    parser.OnError(XMLSchemaException.SC_P_WILDCARD_BASE_ERR, m_locator);
                    m_complex.setAttributeWildcard(null);
                }
            }
            else if ((attrWildcard = m_complex.getAttributeWildcard()) != null)
            {
                try
                {
                    // isNSSubset is called on the base wildcard with the derived one as its
                    // argument.
                    if (!baseWildcard1.isNSSubset(attrWildcard))
                    {
                        parser.OnError(XMLSchemaException.SC_P_RESTRICTION_WILD_ERR, m_locator);
                    }
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message, m_locator);
                }
            }            

            // if "simpleType" Determine facet about surrogate class by element va| replaced.  The facet value
            // of derivative type is specified at  .
            // for SimpleType... anonimous from element  whether not being false
            if (derived.getVariety() == Variety.ATOMIC)

            {
                // Facets are applied according to the variety of the derived type; a variety other
                // than these three gets no facets.
                setAtomicFacets(derived, parser);
            }
            else if (derived.getVariety() == Variety.LIST)

            {
                setListFacets(derived, parser);
            }
            else if (derived.getVariety() == Variety.UNION)
                
            {
                setUnionFacets(derived, parser);
            }
            
            // Make it replaceed
            replaceComplexType(base_Renamed, type, parser);
            
            // Runs after replaceComplexType. The element's id and foreign attributes go on the
            // derived type, and the per-facet ids and attributes are handed to
            // setAttributesForFacets.
            derived.setId(m_idValue);
            derived.setNonSchemaNsAttributes(m_nonSchemaNsAttributes);
            
            XSCRestrictedSimpleTypeDefinitionFactory.setAttributesForFacets(derived.getFacets(),
                                                                            m_idValues, m_ptrnIdValues,
                                                                            m_enumIdValues, m_nonSCNsAtts,
                                                                            m_ptrnNonSCNsAtts, m_enumNonSCNsAtts);

            // Improve the information of { value } of element declaration, when XSCComplexTypeDefinition which is the
            // value of { type definition } of simple type element is  unknown
            XMLSchemaComponent parent = m_complex.Parent;
            // Only an element declaration with an inline simpleType that had no UnsolvedSimpleType
            // is checked again here.
            if ((parent) is XSCElementDeclaration && m_simpleExist && m_unsolved == null)
            {
                validateElementDecl((XSCElementDeclaration) parent, parser);
            }
            // Only this path and the fallbacks above end as COMPLETE; the retry paths leave
            // UNPROCESSED.
            m_resolved = COMPLETE;
            return true;
        }

        /// <summary>
        /// Applies each facet whose string is non-null, in a fixed order: length, minLength,
        /// maxLength, whiteSpace, the four bounds, totalDigits, fractionDigits, then patterns and
        /// enumerations. A failing facet is reported at its own locator, and the rest are still
        /// applied.
        /// </summary>
        private void  setAtomicFacets(XSCSimpleTypeDefinition derived, XMLSchemaParser parser)
        {
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH] != null)
            {
                try
                {
                    // Uses the same index into the value, fixed-flag and annotation arrays.
                    derived.setLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH],

                                           m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH],
                                           m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
                }
                catch (XMLSchemaException ex)
                {
                    // The error points at this facet's own location, not at the whole replacement.
                    parser.OnError(ex.ErrorCode, ex.Message, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH] != null)
            {
                try
                {
                    derived.setMinLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH],

                                              m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH],
                                              m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH]);
                }
                catch (XMLSchemaException xsex)
                {
                    parser.OnError(xsex.ErrorCode, xsex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH] != null)
            {
                try
                {
                    derived.setMaxLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH],

                                              m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH],
                                              m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH]);
                }
                catch (XMLSchemaException xsex)
                {
                    parser.OnError(xsex.ErrorCode, xsex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE] != null)
            {
                try
                {
                    derived.setWhiteSpaceFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE],
                                               m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE],
                                               m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE] != null)
            {
                try
                {
                    derived.setMaxInclusiveFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE],

                                                 m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE],
                                                 m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE] != null)
            {
                try
                {
                    derived.setMaxExclusiveFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE],

                                                 m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE],
                                                 m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE] != null)
            {
                try
                {
                    derived.setMinExclusiveFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE],

                                                 m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE],
                                                 m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE] != null)
            {
                try
                {
                    derived.setMinInclusiveFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE],

                                                 m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE],
                                                 m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS] != null)
            {
                try
                {
                    derived.setTotalDigitsFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS],

                                                m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS],
                                                m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS] != null)
            {
                try
                {
                    derived.setFractionDigitsFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS],

                                                   m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS],
                                                   m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS]);
                }
            }
            // All patterns are set in one call; an error is reported at the first pattern's
            // locator.
            if (m_patterns.Count != 0)
            {
                try
                {
                    derived.setPatternFacet(m_patterns, m_patternAnnotation);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message, (Locator) m_patternLocates[0]);
                }
            }
            if (m_enums.Count != 0)
            {
                // Enumerations on a type whose primitive base is NOTATION are reported with
                // SC_P_ENUM_NOTATION_ERR instead of being set.
                if (derived.getBasePrimitiveType() != PrimitiveType.NOTATION)
                {
                    try
                    {
                        derived.setEnumerationFacet(m_enums, m_enumAnnotation);
                    }
                    catch (XMLSchemaException ex)
                    {
                        parser.OnError(ex.ErrorCode, ex.Message, (Locator) m_enumLocates[0]);
                    }
                }
                else
                {
                    parser.OnError(XMLSchemaException.SC_P_ENUM_NOTATION_ERR, (Locator) m_enumLocates[0]);
                }
            }
        }
        
        /// <summary>
        /// For list types only length, minLength, maxLength, whiteSpace, pattern and enumeration
        /// are applied.
        /// </summary>
        private void  setListFacets(XSCSimpleTypeDefinition derived, XMLSchemaParser parser)
        {
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH] != null)
            {
                try
                {
                    derived.setLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH],

                                           m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH],
                                           m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH] != null)
            {
                try
                {
                    derived.setMinLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH],

                                              m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH],
                                              m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH]);
                }
                catch (XMLSchemaException xsex)
                {
                    parser.OnError(xsex.ErrorCode, xsex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH] != null)
            {
                try
                {
                    derived.setMaxLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH],

                                              m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH],
                                              m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH]);
                }
                catch (XMLSchemaException xsex)
                {
                    parser.OnError(xsex.ErrorCode, xsex.Message,
                                   m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE] != null)
            {
                try
                {
                    derived.setWhiteSpaceFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE],
                                               m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE],
                                               m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE]);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE]);
                }
            }
            if (m_patterns.Count != 0)
            {
                try
                {
                    derived.setPatternFacet(m_patterns, m_patternAnnotation);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message, (Locator) m_patternLocates[0]);
                }
            }
            if (m_enums.Count != 0)
            {
                if (derived.getBasePrimitiveType() != PrimitiveType.NOTATION)
                {
                    try
                    {
                        derived.setEnumerationFacet(m_enums, m_enumAnnotation);
                    }
                    catch (XMLSchemaException ex)
                    {
                        parser.OnError(ex.ErrorCode, ex.Message, (Locator) m_enumLocates[0]);
                    }
                }
                else
                {
                    parser.OnError(XMLSchemaException.SC_P_ENUM_NOTATION_ERR, (Locator) m_enumLocates[0]);
                }
            }
            // The bound and digit facets are not set on list types; each one given is reported
            // separately at its own locator.
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_LIST_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_LIST_NG,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_LIST_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_LIST_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_LIST_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_LIST_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS]);
            }
        }
        
        /// <summary>
        /// For union types only pattern and enumeration are applied.
        /// </summary>
        private void  setUnionFacets(XSCSimpleTypeDefinition derived, XMLSchemaParser parser)
        {
            if (m_patterns.Count != 0)
            {
                try
                {
                    derived.setPatternFacet(m_patterns, m_patternAnnotation);
                }
                catch (XMLSchemaException ex)
                {
                    parser.OnError(ex.ErrorCode, ex.Message, (Locator) m_patternLocates[0]);
                }
            }
            if (m_enums.Count != 0)
            {
                if (derived.getBasePrimitiveType() != PrimitiveType.NOTATION)
                {
                    try
                    {
                        derived.setEnumerationFacet(m_enums, m_enumAnnotation);
                    }
                    catch (XMLSchemaException ex)
                    {
                        parser.OnError(ex.ErrorCode, ex.Message, (Locator) m_enumLocates[0]);
                    }
                }
                else
                {
                    parser.OnError(XMLSchemaException.SC_P_ENUM_NOTATION_ERR, (Locator) m_enumLocates[0]);
                }
            }
            // Each of the ten indexed facets is rejected for unions and reported at its own
            // locator.
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MINLENGTH]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXLENGTH]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.WHITESPACE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXINCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAXEXCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MINEXCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MININCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.TOTALDIGITS]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS] != null)
            {
                parser.OnError(XMLSchemaException.SC_P_RESTRICTION_UNION_NG, m_locates[XSCRestrictedSimpleTypeDefinitionFactory.FRACTIONDIGITS]);
            }
        }
        
        
        /// <summary>
        /// Replaces the empty id lists from InitBlock. resolve passes these values unchanged to
        /// setAttributesForFacets.
        /// </summary>
        internal void  setIdValues(string idValue, string[] facetIdValues, ArrayList patternIdValues, ArrayList enumIdValues)
        {
            m_idValue = idValue;
            m_idValues = facetIdValues;
            m_ptrnIdValues = patternIdValues;
            m_enumIdValues = enumIdValues;
        }
        
        /// <summary>
        /// Stores foreign-namespace attributes for the element, the indexed facets, patterns and
        /// enumerations. resolve puts them on the derived type and its facets.
        /// </summary>
        internal void  setNonSchemaNsAttributes(Attributes atts, Attributes[] facetAtts, ArrayList patternAtts,
                                                ArrayList enumAtts)
        {
            m_nonSchemaNsAttributes = atts;
            m_nonSCNsAtts = facetAtts;
            m_ptrnNonSCNsAtts = patternAtts;
            m_enumNonSCNsAtts = enumAtts;
        }
        
        /// <summary>
        /// Declared attribute uses; resolve inserts accepted group uses at the front of this list.
        /// </summary>
        private ArrayList m_attrUseVec;
        /// <summary>
        /// Each entry is a string array of namespace and local name.
        /// </summary>
        private ArrayList m_attrGroupVec;
        /// <summary>
        /// Each entry is a string array of namespace and local name, matched against attribute
        /// declarations.
        /// </summary>
        private ArrayList m_prohibitedQName;
        /// <summary>
        /// Local attribute wildcard; null when none was declared.
        /// </summary>
        private XSCWildcard m_wildcard;
        private XSCAnnotation m_annotation;
        private string m_idValue;
        private Attributes m_nonSchemaNsAttributes;
        /// <summary>
        /// Fixed flag per facet, using the same index as m_facets.
        /// </summary>
        private bool[] m_fixed;
        /// <summary>
        /// Id per indexed facet; null until setIdValues runs.
        /// </summary>
        private string[] m_idValues;
        private Attributes[] m_nonSCNsAtts;
        protected internal System.Collections.ArrayList m_ptrnIdValues;
        private ArrayList m_ptrnNonSCNsAtts;
        protected internal System.Collections.ArrayList m_enumIdValues;
        private ArrayList m_enumNonSCNsAtts;
        /// <summary>
        /// Facet values as written; a null entry means the facet is absent.
        /// </summary>
        private string[] m_facets;
        private Locator[] m_locates;
        private XSCAnnotation[] m_facetAnnotation;
        private ArrayList m_patterns;
        private ArrayList m_patternLocates;
        private ArrayList m_patternAnnotation;
        private ArrayList m_enums;
        private ArrayList m_enumLocates;
        private ArrayList m_enumAnnotation;
        /// <summary>
        /// True when an inline simpleType child was present.
        /// </summary>
        private bool m_simpleExist;
        /// <summary>
        /// Resolver for the inline simpleType; may be null even when m_simpleExist is true.
        /// </summary>
        private UnsolvedSimpleType m_unsolved;
    }
}
