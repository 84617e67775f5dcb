using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xmlschema.Util;
/// <summary>
/// <p>It corresponds to a component XSUnionSimpleTypeDefinition.</p>
/// <p>XSUnionSimpleTypeDefinition has multiple XSSimpleTypeDefinition, and
/// it is used when an element or an attribute declaration has a union type
/// definition.</p>
/// </summary>
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{


/// <summary>
/// Models a union simple type. Each conversion tries the member types in array order, and the first
/// member that does not throw an XMLSchemaException decides the result, so member order matters.
/// The type's own pattern and enumeration facets are checked on top of the member rules.
/// </summary>
public class XSCUnionSimpleTypeDefinition:XSCSimpleTypeDefinition{
    /// <summary>
    /// Member type definition 
    /// </summary>
    private XSCSimpleTypeDefinition[]   m_memberTypeDefinitions;
    /// <summary>
    /// Flag whether pattern facet and enumera facet were set
    /// </summary>
    private  bool                      m_changeFlag;
    /// <summary>
    /// Pattern facet, enumeration facet and its annotation
    /// </summary>
    private System.Collections.ArrayList m_pattern;
    /// <summary>
    /// Holds the converted form of each pattern in m_pattern, in the same order. It is filled only
    /// when regex support is on, and it is the list that checkValidationString tests against.
    /// </summary>
    private System.Collections.ArrayList m_repPattern;
    private System.Collections.ArrayList m_patternAnnotation;
    /// <summary>
    /// Holds the enumeration values already converted by a member type: boxed scalars or typed
    /// arrays. A null value means no enumeration facet, and every check is skipped. The
    /// isInEnumeration overloads match only entries of the same runtime type, so an Int32 entry
    /// never matches an Int64 value.
    /// </summary>
    private System.Object[]	m_enumeration;
    private System.Collections.ArrayList m_enumerationAnnotation;
    /// <summary>
    /// Holds, for each entry of m_enumeration, the type code of the member that converted it. It
    /// has the same length and order as m_enumeration.
    /// </summary>
    private int[]          m_enumeration_type;
    /// <summary>
    /// Value set of FacetCollection type
    /// </summary>
    private FacetCollection m_facetlist;
    /// <summary>
    /// The flag which showed that there was a change
    /// information of a facet.
    /// </summary>
    private bool           m_facetset;
        

    /// <summary>
    /// The constructor of XSCUnionSimpleTypeDefinition. 
    /// </summary>
    internal XSCUnionSimpleTypeDefinition(XSCSchema root,NamespaceNameList namespaceNames):base(namespaceNames){
        m_root=root;
    }

    /// <summary>
    /// The constructor of XSCUnionSimpleTypeDefinition. 
    /// </summary>
    internal XSCUnionSimpleTypeDefinition(NamespaceNameList namespaceNames):this(null,namespaceNames){
    }

    /// <summary>
    /// Acquire every Facets of this XSCUnionSimpleTypeDefinition.
    /// @Return FacetCollction Class Facets are returned.
    /// </summary>
    public override FacetCollection getFacets(){
        // make a list of the facet
        if(m_facetlist==null || m_facetset){
	    // Rebuilds the list when a setter has changed facets since the last call. Otherwise the
	    // cached collection is returned as is.
	    m_facetlist=new FacetCollection();
	    // pattern facet
	    if(m_pattern!=null){
		// m_patternAnnotation is read with the same index, so both lists must stay the same
		// length.
		for(int i=0;i<m_pattern.Count;i++){
		    XSCConstraintFacet facet=new XSCPattern();
		    // Set values that become the facet
		    ((XSCPattern)facet).setValue((System.String)m_pattern[i]);
		    ((XSCPattern)facet).setAnnotation((XSCAnnotation)m_patternAnnotation[i]);
		    // add the facet object
		    m_facetlist.Add(facet);
		}}
	    // enumeration facet
	    if(m_enumeration!=null){
		// m_enumeration, m_enumeration_type and m_enumerationAnnotation are read with the same
		// index, so all three must stay aligned.
		for(int i=0;i<m_enumeration.Length;i++){
		    XSCConstraintFacet facet=new XSCEnumeration();
		    // Set values that become the facet
		    ((XSCEnumeration)facet).setValue(m_enumeration[i]);
		    ((XSCEnumeration)facet).setValueType(m_enumeration_type[i]);
		    ((XSCEnumeration)facet).setAnnotation(m_enumerationAnnotation!=null ? (XSCAnnotation)m_enumerationAnnotation[i] : null);
		    // add the facet object
		    m_facetlist.Add(facet);
		}
	    }
	    // Clearing the flag lets later calls reuse this collection until another facet setter
	    // runs.
	    m_facetset=false;
	}
	return m_facetlist;
    }
    /// <summary>
    /// Acquire a varity of Variety Type definition.
    /// @Return int Variety type
    /// </summary>
    public override int getVariety() {
	return Variety.UNION;
    }

    /// <summary>
    /// Acquire member type definitions.
    /// @Return XSCSimpleTypeDefinition[] Member type definitions.
    /// </summary>
    public override XSCSimpleTypeDefinition[] getMemberTypeDefinitions() {
	return m_memberTypeDefinitions;
    }

    /// <summary>
    /// Set member type definitions.
    /// @Param XSCSimpleTypeDefinition[] Member type definitions.
    /// </summary>
    internal override void setMemberTypeDefinitions( XSCSimpleTypeDefinition[] memberType) {
	// A null array throws here.
	int count=memberType.Length;
	m_memberTypeDefinitions=new XSCSimpleTypeDefinition[count];
	// The elements are copied into a new array, so later writes to the caller's array do not
	// change this type's members.
	for(int i=0;i<count;i++){
	    m_memberTypeDefinitions[i]=memberType[i];
	}
    }

    /// <summary>
    /// It is derived with the restriction of this Simple Type definitions.
    /// @Return XSCSimpleTypeDefinition  Simple Type definition
    /// </summary>
    protected internal override XSCSimpleTypeDefinition deriveByRestriction() {
        // The copy gets the same member types and facets through Clone. Only the base type and the
        // user-derived flag differ from this instance.
        XSCUnionSimpleTypeDefinition cpy=new XSCUnionSimpleTypeDefinition(this.namespaceNameList);
        // Clone assigns the member array and the facet lists by reference, so the copy and this
        // type share them until a setter replaces a list.
        cpy.Clone(this);
        // Change parent
        cpy.m_basetype=this;
	// Change flag
	cpy.m_derivedByUser=true;
	return cpy;
    }

    /// <summary>
    /// Set pattern
    /// @param ArrayList facetValue
    /// </summary>
    internal override void setPatternFacet(ArrayList facetValue, ArrayList annotation) {
        XMLSchemaException err=null;
	// Without regex support, patterns are stored as given and never converted. m_repPattern keeps
	// whatever it held before.
	if(!XSCSimpleTypeDefinition.m_regexSupport) {
	    m_pattern = facetValue ;
	    m_patternAnnotation=annotation;
	} else {
	    // With an empty list, m_repPattern is not replaced, and m_pattern becomes an empty list.
	    int size = facetValue.Count;
	    if(size!=0){
	        m_repPattern = new System.Collections.ArrayList(10) ;
	    }
	    // new ArrayList is created with this method, because this update
	    // m_pattern only when there is no error. This code is created for
	    // app-Facets-schM3V.
	    System.Collections.ArrayList newPattern = new System.Collections.ArrayList(10);
	    System.Collections.ArrayList newAnnotation = new System.Collections.ArrayList(10);
	    for(int i=0; i<size; i++) {
		try {
		    string pattern=(System.String)facetValue[i] ;
		    // The converted pattern is added before the source pattern. If conversion throws,
		    // neither list gains an entry, which keeps the two lists index-aligned.
		    m_repPattern.Add(XSRegex.toJavaRegex(pattern)) ;
		    newPattern.Add(pattern);
		    newAnnotation.Add(annotation!=null ? annotation[i] : null);
		} catch(XMLSchemaException e){
		    // Only the first conversion error is kept. The rest of the list is still processed so
		    // that every valid pattern is stored.
		    if(err==null){
		        err=e;
		    }
		}
	    }
	    m_pattern=newPattern;
	    m_patternAnnotation=newAnnotation;
	}
	// The error is thrown only after the new lists are stored and the facet cache is marked stale.
	// A caller that catches it still sees the valid patterns in effect.
	m_facetset=true;
	if(err!=null){
	    throw err;
	}
    }

    /// <summary>
    /// Set pattern
    /// @param ArrayList facetValue
    /// </summary>
    internal override void setPatternFacet(System.Collections.ArrayList facetValue) {
	// The annotation list passed on is null.
	setPatternFacet(facetValue,null);
    }

    /// <summary>
    /// Set enumeration
    /// @param ArrayList facetValue
    /// </summary>
    internal override void setEnumerationFacet(ArrayList facetValue, ArrayList annotation) {
	// The values are converted first. If conversion throws, the annotations are not stored either.
	setEnumerationFacet(facetValue);
	// The annotation list must line up index by index with the values, because getFacets reads
	// both with the same index.
	m_enumerationAnnotation=annotation;
    }

    /// <summary>
    /// Set enumeration
    /// @param ArrayList facetValue
    /// </summary>
    internal override void setEnumerationFacet(ArrayList facetValue) {
	// A null list is treated as empty. An empty list leaves any earlier enumeration in place,
	// because checktype_setenum returns without assigning.
	if(facetValue==null){
	    facetValue=new ArrayList(10);
	}
	// Converts each literal through the member types. This throws if a literal fits no member.
	checktype_setenum(facetValue);
	m_facetset=true;
    }

    /// <summary>
    /// Return object corresponding to the character string. </p>
    /// The processing in evaluateString(XSQName) of the XMLSchemaSimpleType
    /// is performed by referring to the schema of W3C.
    /// @param str Character string
    /// @return Object corresponding to the input character string.
    /// </summary>
    internal override BaseTypeDependValue evaluateString(XSQName str){
	// Returns the value from the first member that accepts the name.
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
	        return m_memberTypeDefinitions[i].evaluateString(str);
	    }catch(XMLSchemaException e){
		;
	    }
	}
	// If no member accepts the name, no error is raised. The text is wrapped as a string-typed
	// enumeration value instead, and toString still applies this type's pattern and enumeration
	// rules to it.
	XSCEnumeration enumValue=new XSCEnumeration();
	enumValue.setValue(toString(str.QualifiedName));
	enumValue.setValueType(Type.STRING);
	return enumValue;
    }

    /// <summary>
    /// Return the corresponding canonical expression. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Param nspm Prefix name for the canonical expression of type QName.
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override XSQName toCanonicalRepresentation(System.String str,
				NamespacePrefixMap nspm){
	// The enumeration is tested against the input before any member converts it. A value outside
	// the enumeration therefore fails with the enumeration error code, not with the generic one.
	if(m_enumeration!=null && !isInEnumeration(str)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	XSQName n;
	// The first member that yields a canonical form wins. Later members are never consulted for
	// that value.
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		n=m_memberTypeDefinitions[i].toCanonicalRepresentation(
			str,nspm);
		return n;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	// This is reached only when every member has thrown, or when there are no members at all.
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(System.Boolean b){
	// The enumeration is checked on the input value first, so the member loop only runs for
	// allowed values. The same order holds in every value overload below.
	if(m_enumeration!=null && !isInEnumeration(b)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(b);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(System.Single f){
	if(m_enumeration!=null && !isInEnumeration(f)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(f);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(System.Double d){
	if(m_enumeration!=null && !isInEnumeration(d)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(d);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(System.Int32 i){
	if(m_enumeration!=null && !isInEnumeration(i)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int j=0; j<m_memberTypeDefinitions.Length; j++){
	    try{
		s=m_memberTypeDefinitions[j].toCanonicalRepresentation(i);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(XSDateTime t){
	if(m_enumeration!=null && !isInEnumeration(t)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(t);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(XSDuration dur){
	if(m_enumeration!=null && !isInEnumeration(dur)) {
	    String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(dur);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(sbyte[] b){
	if(m_enumeration!=null && !isInEnumeration(b)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(b);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(System.Decimal d){
	if(m_enumeration!=null && !isInEnumeration(d)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(d);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a character string. </p>
    /// Return the canonical expression of the character string.
    /// @Param str Character string
    /// @Return Canonical expression of the character string.
    /// </summary>
    public override String toCanonicalRepresentation(System.Int64 l){
	if(m_enumeration!=null && !isInEnumeration(l)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(l);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the result of evaluation corresponding to the character string.
    /// @param string Evaluation result
    /// </summary>
    public override System.String toString(System.String str) {
	// The pattern facets of this type and of any union base types are checked once, before any
	// member is tried. A pattern failure therefore propagates directly and is not turned into the
	// generic error below.
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    String s;
	    try{
		s=m_memberTypeDefinitions[i].toString(str);
		// The enumeration is checked on the member's result, not on the raw text. Its exception is
		// caught by the catch just below, so the next member is tried. When no member succeeds,
		// the caller sees the generic error code, not the enumeration one. The same pattern holds
		// in every string conversion that follows.
		if(m_enumeration!=null && !isInEnumeration(s)){
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		// Returns the first member result that passes the enumeration check.
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into a logical value.
    /// @param str Character string.
    /// @return Converted logical value.
    /// </summary>
    public override System.Boolean toBoolean(System.String str) {
	// Pattern check first, then member conversion, then enumeration check on the converted value,
	// as in toString.
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    bool b;
	    try{
		b=m_memberTypeDefinitions[i].toBoolean(str);
		if(m_enumeration!=null && !isInEnumeration(b)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return b;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into a single-precision number.
    /// @param str Character string.
    /// @return Converted single-precision number.
    /// </summary>
    public override System.Single toFloat(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    float f;
	    try{
		f=m_memberTypeDefinitions[i].toFloat(str);
		if(m_enumeration!=null && !isInEnumeration(f)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return f;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into a real number (double precision).
    /// @param str Character string.
    /// @return Converted real number.
    /// </summary>
    public override System.Double toDouble(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    double d;
	    try{
		d=m_memberTypeDefinitions[i].toDouble(str);
		if(m_enumeration!=null && !isInEnumeration(d)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return d;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an integer.
    /// @param str Character string.
    /// @return Converted integer.
    /// </summary>
    public override System.Int32 toInt(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    int j;
	    try{
		j=m_memberTypeDefinitions[i].toInt(str);
		if(m_enumeration!=null && !isInEnumeration(j)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return j;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }


    /// <summary>
    /// Convert the character string into an XSDateTime class.
    /// @param str Character string.
    /// @return Converted XSDateTime class.
    /// </summary>
    public override XSDateTime toDateTime(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    XSDateTime d;
	    try{
		d=m_memberTypeDefinitions[i].toDateTime(str);
		if(m_enumeration!=null && !isInEnumeration(d)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return d;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an XSDuration class.
    /// @param str Character string.
    /// @return Converted XSDuration class.
    /// </summary>
    public override XSDuration toTimeDuration(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    XSDuration d;
	    try{
		d=m_memberTypeDefinitions[i].toTimeDuration(str);
		if(m_enumeration!=null && !isInEnumeration(d)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return d;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into a byte type array.
    /// @param str Character string.
    /// @return Converted byte type array.
    /// </summary>
    public override sbyte[] toBinary(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    sbyte[] b;
	    try{
		b=m_memberTypeDefinitions[i].toBinary(str);
		if(m_enumeration!=null && !isInEnumeration(b)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return b;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into a decimal number class (BigDecimal class).
    /// @param str Character string.
    /// @return Converted decimal number class.
    /// </summary>
    public override System.Decimal toDecimal(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    System.Decimal b;
	    try{
		b=m_memberTypeDefinitions[i].toDecimal(str);
		if(m_enumeration!=null && !isInEnumeration(b)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return b;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into a long integer.
    /// @param str Character string.
    /// @return Converted long integer.
    /// </summary>
    public override System.Int64 toLong(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    long l;
	    try{
		l=m_memberTypeDefinitions[i].toLong(str);
		if(m_enumeration!=null && !isInEnumeration(l)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return l;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expressions of a character string array.
    /// @Param str Character string array
    /// @Param nspm Prefix name for the canonical expression of type QName.
    /// @Return Canonical expressions of the character strings.
    /// </summary>
    public override XSQName[] toCanonicalRepresentation(System.String[] str,
				NamespacePrefixMap nspm){
	if(m_enumeration!=null && !isInEnumeration(str)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	XSQName[] n;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		n=m_memberTypeDefinitions[i].toCanonicalRepresentation(
			str,nspm);
		return n;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a logical value array.
    /// @Param b Logical value array
    /// @Return Canonical expression of the array.
    /// </summary>
    public override String toCanonicalRepresentation(System.Boolean[] b){
	if(m_enumeration!=null && !isInEnumeration(b)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(b);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a single-precision number array.
    /// @Param f Single-precision number array
    /// @Return Canonical expression of the array.
    /// </summary>
    public override String toCanonicalRepresentation(System.Single[] f){
	if(m_enumeration!=null && !isInEnumeration(f)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(f);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a real number array.
    /// @Param d Real number array
    /// @Return Canonical expression of the array.
    /// </summary>
    public override String toCanonicalRepresentation(System.Double[] d){
	if(m_enumeration!=null && !isInEnumeration(d)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(d);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of an integer array.
    /// @Param i Integer array
    /// @Return Canonical expression of the array.
    /// </summary>
    public override String toCanonicalRepresentation(System.Int32[] i){
	if(m_enumeration!=null && !isInEnumeration(i)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int j=0; j<m_memberTypeDefinitions.Length; j++){
	    try{
		s=m_memberTypeDefinitions[j].toCanonicalRepresentation(i);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of a long integer array.
    /// @Param l Long integer array
    /// @Return Canonical expression of the array.
    /// </summary>
    public override String toCanonicalRepresentation(System.Int64[] l){
	if(m_enumeration!=null && !isInEnumeration(l)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(l);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of an XSDateTime array.
    /// @Param t XSDateTime array
    /// @Return Canonical expression of the array.
    /// </summary>
    public override String toCanonicalRepresentation(XSDateTime[] t){
	if(m_enumeration!=null && !isInEnumeration(t)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(t);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of an XSDuration array.
    /// @Param d XSDuration array
    /// @Return Canonical expression of the array.
    /// </summary>
    public override String toCanonicalRepresentation(XSDuration[] d){
	if(m_enumeration!=null && !isInEnumeration(d)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(d);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Return the canonical expression of an array of byte type arrays.
    /// @Param b Array of byte type arrays
    /// @Return Canonical expression of the array.
    /// </summary>
    public override String toCanonicalRepresentation(sbyte[][] b){
	if(m_enumeration!=null && !isInEnumeration(b)) {
            String[] args={getName(),"enumeration"};
	    if( args[0]==null)
		args[0]=ANONYMOUS_TYPE_NAME;
	    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
	}
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		s=m_memberTypeDefinitions[i].toCanonicalRepresentation(b);
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of character string
    /// (a white space has a break).
    /// @param str Character string.
    /// @return Converted character string array.
    /// </summary>
    public override System.String[] toStringList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	// The list forms follow the same order: patterns on the whole text, then the first member
	// whose list result passes the enumeration check.
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    String[] s;
	    try{
		s=m_memberTypeDefinitions[i].toStringList(str);
		if(m_enumeration!=null && !isInEnumeration(s)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return s;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of logical value
    /// (a white space has a break).
    /// @param str Character string.
    /// @return Array of converted logical value.
    /// </summary>
    public override System.Boolean[] toBooleanList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    bool[] b;
	    try{
		b=m_memberTypeDefinitions[i].toBooleanList(str);
		if(m_enumeration!=null && !isInEnumeration(b)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return b;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of single-precision number
    /// (a white space has a break).
    /// @param str Character string.
    /// @return Array of converted single-precision number.
    /// </summary>
    public override System.Single[] toFloatList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    float[] f;
	    try{
		f=m_memberTypeDefinitions[i].toFloatList(str);
		if(m_enumeration!=null && !isInEnumeration(f)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return f;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of real number
    /// (double precision, a white space has a break).
    /// @param str Character string.
    /// @return Array of converted real number.
    /// </summary>
    public override System.Double[] toDoubleList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    double[] d;
	    try{
		d=m_memberTypeDefinitions[i].toDoubleList(str);
		if(m_enumeration!=null && !isInEnumeration(d)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return d;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of decimal number class(BigDecimal class).
    /// @param str Character string.
    /// @return Array of converted decimal number class.
    /// </summary>
    public override System.Decimal[] toDecimalList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    System.Decimal[] b;
	    try{
		b=m_memberTypeDefinitions[i].toDecimalList(str);
		if(m_enumeration!=null && !isInEnumeration(b)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return b;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of long integer
    /// (a white space has a break).
    /// @param str Character string.
    /// @return Array of converted long integer.
    /// </summary>
    public override System.Int64[] toLongList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    long[] l;
	    try{
		l=m_memberTypeDefinitions[i].toLongList(str);
		if(m_enumeration!=null && !isInEnumeration(l)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return l;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of integer
    /// (a white space has a break).
    /// @param str Character string.
    /// @return Array of converted integer.
    /// </summary>
    public override System.Int32[] toIntList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    int[] ival;
	    try{
		ival=m_memberTypeDefinitions[i].toIntList(str);
		if(m_enumeration!=null && !isInEnumeration(ival)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return ival;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of XSDateTime class
    /// (a white space has a break).
    /// @param str Character string.
    /// @return Array of converted XSDateTime class.
    /// </summary>
    public override XSDateTime[] toDateTimeList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    XSDateTime[] d;
	    try{
		d=m_memberTypeDefinitions[i].toDateTimeList(str);
		if(m_enumeration!=null && !isInEnumeration(d)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return d;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of XSDuration class
    /// (a white space has a break).
    /// @param str Character string.
    /// @return Array of converted XSDuration class.
    /// </summary>
    public override XSDuration[] toTimeDurationList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    XSDuration[] d;
	    try{
		d=m_memberTypeDefinitions[i].toTimeDurationList(str);
		if(m_enumeration!=null && !isInEnumeration(d)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return d;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Convert the character string into an array of byte
    /// (a white space has a break).
    /// @param str Character string.
    /// @return Array of converted byte.
    /// </summary>
    public override sbyte[][] toBinaryList(System.String str) {
	if(XSCSimpleTypeDefinition.m_regexSupport) {
	    checkValidationString(str);
	}
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    sbyte[][] b;
	    try{
		b=m_memberTypeDefinitions[i].toBinaryList(str);
		if(m_enumeration!=null && !isInEnumeration(b)) {
                    String[] args={getName(),"enumeration"};
		    if(args[0]==null)
			args[0]=ANONYMOUS_TYPE_NAME;
		    throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		}
		return b;
	    }catch(XMLSchemaException e){
		;
	    }
	}
	String[] typeArgs={getName()};
	if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
	throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }

    /// <summary>
    /// Returns the canonical expression corresponding to the character string.
    /// @Param str Character string
    /// @Param nspm Prefix name for the canonical expression of type QName.
    /// @Return Canonical expression corresponding to a character array.
    /// </summary>
    public override XSQName validateSimpleTypeXMLRepresentation(System.String str,
				NamespacePrefixMap nspm){
	// Validates through each member in turn. A member counts only if its own validation succeeds
	// and the union's conversion for that member's value type also succeeds.
	XSQName n;
	String s;
	for(int i=0; i<m_memberTypeDefinitions.Length; i++){
	    try{
		// The member's canonical text is kept here. It becomes the result only when no pattern
		// facet is set.
		s=m_memberTypeDefinitions[i].
		    validateSimpleTypeXMLRepresentation(str,nspm).QualifiedName;
		int v = m_memberTypeDefinitions[i].getVariety();
		// The calls below are made for their checks only, and their results are discarded. They
		// run this union's pattern and enumeration checks, and any throw moves on to the next
		// member. Type codes not listed add no extra check.
		switch(v){
		case Variety.ATOMIC:
		    int type = m_memberTypeDefinitions[i].getEnumerationType();
		    switch(type){
		    case Type.STRING:
			toString(str);
			break;
		    case Type.FLOAT:
			toFloat(str);
			break;
		    case Type.DOUBLE:
			toDouble(str);
			break;
		    case Type.INT:
			toInt(str);
			break;

		    case Type.DATETIME:
			toDateTime(str);
			break;
		    case Type.BINARY:
			toBinary(str);
			break;

		    case Type.TIMEDURATION:
			toTimeDuration(str);
			break;
		    case Type.DECIMAL:
			toDecimal(str);
			break;
		    case Type.LONG:
			toLong(str);
			break;
		    case Type.BOOLEAN:
			toBoolean(str);
			break;
		    }
		    break;
		case Variety.LIST:
		    // For a list member, the conversion is chosen by the item type, and the whole text is
		    // converted as a list.
		    int itemType = ((XSCListSimpleTypeDefinition)m_memberTypeDefinitions[i]).m_itemTypeDefinition.
			getEnumerationType();
		    switch(itemType){
		    case Type.STRING:
			toStringList(str);
			break;
		    case Type.FLOAT:
			toFloatList(str);
			break;
		    case Type.DOUBLE:
			toDoubleList(str);
			break;
		    case Type.INT:
			toIntList(str);
			break;
		    
		    case Type.DATETIME:
			toDateTimeList(str);
			break;
		    case Type.BINARY:
			toBinaryList(str);
			break;
		    
		    case Type.TIMEDURATION:
			toTimeDurationList(str);
			break;
		    case Type.DECIMAL:
			toDecimalList(str);
			break;
		    case Type.LONG:
			toLongList(str);
			break;
		    case Type.BOOLEAN:
			toBooleanList(str);
			break;
		    }
		break;
		}
		
		// With a pattern facet set, the original text is returned rather than the member's
		// canonical form.
		if(m_pattern!=null){
		    n=XSQName.valueOf(str,nspm);
		}else{
		    n=XSQName.valueOf(s,nspm);
		}
		return n;
	    }catch(XMLSchemaException e){
		// Failures before the last member are swallowed so the next member can be tried. Only the
		// last failure is reported, with the enumeration code whenever an enumeration facet
		// exists, whatever the cause.
		if(i==m_memberTypeDefinitions.Length-1){
		    if(m_enumeration==null){
		        String[] args={getName()};
		        if(args[0]==null)
			    args[0]=ANONYMOUS_TYPE_NAME;
		        throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, args);
		    }else{
		        String[] args={getName(),"enumeration"};
		        if(args[0]==null)
			    args[0]=ANONYMOUS_TYPE_NAME;
		        throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_3, args);
		    }
		}
	    }
	}
        // This is reached only when there are no member types.
        String[] typeArgs={getName()};
        if(typeArgs[0]==null)
	    typeArgs[0]=ANONYMOUS_TYPE_NAME;
        throw new XMLSchemaException(ErrorCode.CVC_DATATYPE_VALID_1_2_1, typeArgs);
    }


    /// <summary>
    /// Return metadata whether rules of Ordered was satisfied.
    /// @param void
    /// @return int Ordered
    /// </summary>
    public override System.Int32 getOrdered() {
	// An empty member array throws at index 0.
	int l=m_memberTypeDefinitions.Length;
	int commonType=m_memberTypeDefinitions[0].getBasePrimitiveType();
	// If every member shares one known base primitive type, the union takes the ordering of the
	// last member. For example, members of the same primitive type give that member's value. Mixed
	// types fall through.
	if(commonType!=Type.UNKNOWN){
	    for(int i=0; i<l; i++){
		if(commonType!=m_memberTypeDefinitions[i].getBasePrimitiveType()){
		    break;
		}
		// This is reached only if no member broke the loop, which means all members share
		// commonType.
		if(i==l-1){
		    return m_memberTypeDefinitions[i].getOrdered();
		}
	    }
	}
	// With mixed types, the result is FALSE only if every member is unordered, and PARTIAL
	// otherwise. For example, members returning FALSE and PARTIAL give PARTIAL.
	for(int i=0; i<l; i++){
	    if(m_memberTypeDefinitions[i].getOrdered()!=Ordered.FALSE){
		break;
	    }
	    if(i==l-1){
		return Ordered.FALSE;
	    }
	}
	return Ordered.PARTIAL;
    }

    /// <summary>
    /// Return metadata whether rules of Bounded were satisfied.
    /// @param void
    /// @return boolean Bounded
    /// </summary>
    public override System.Boolean isBounded() {
	// An empty member array throws at index 0.
	int commonType=m_memberTypeDefinitions[0].getBasePrimitiveType();
	if(!m_memberTypeDefinitions[0].isBounded()){
	    return false;
	}
	int l=m_memberTypeDefinitions.Length;
	// When the first member's base primitive type is UNKNOWN, only the first member is checked,
	// and true is returned once it is bounded.
	if(commonType!=Type.UNKNOWN){
	    // Every other member must be bounded and must share the first member's base primitive
	    // type.
	    for(int i=1; i<l; i++){
		if(!m_memberTypeDefinitions[i].isBounded()||
		   commonType!=m_memberTypeDefinitions[i].
		   getBasePrimitiveType()){
		    return false;
		}
	    }
	}
	return true;
    }

    /// <summary>
    /// Return metadata whether rules of Cardinality were met.
    /// @param void
    /// @return Cardinality
    /// </summary>
    public override System.Int32 getCardinality() {
	int l=m_memberTypeDefinitions.Length;
	// The union is finite only if every member is finite. A single non-finite member makes it
	// countably infinite. An empty member array gives FINITE.
	for(int i=0; i<l; i++){
	    if(m_memberTypeDefinitions[i].getCardinality()!=
	       Cardinality.FINITE){
		return Cardinality.COUNTABLY_INFINITE;
	    }
	}
	return Cardinality.FINITE;
    }

    /// <summary>
    /// Return metadata whether rules of Numeric were met.
    /// @param void
    /// @return boolean Numeric
    /// </summary>
    public override System.Boolean isNumeric() {
	int l=m_memberTypeDefinitions.Length;
	// The union is numeric only if every member is numeric. An empty member array gives true.
	for(int i=0; i<l; i++){
	    if(!m_memberTypeDefinitions[i].isNumeric()){
		return false;
	    }
	}
	return true;
    }

    /// <summary>
    /// It is examined whether the character string is represented by the
    /// enumeration facet.
    /// @Param str Character string
    /// @Return boolean The character string is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.String str) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    // A non-string entry never matches, even if its text would be equal.
	    if(m_enumeration[i] is String && ((System.String)m_enumeration[i]).Equals(str)){
		return true;
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param bvalue Value
    /// @Return boolean the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Boolean b) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is Boolean && ((System.Boolean)m_enumeration[i]).Equals(b)){
		return true;
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param fvalue Value
    /// @Return boolean  the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Single f) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    // This uses float ==, so a NaN value never matches, and 0.0 matches -0.0.
	    if(m_enumeration[i] is Single && (System.Single)m_enumeration[i]==
	       f){
		return true;
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param dvalue Value
    /// @Return boolean  the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Double d) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    // This uses double ==, with the same NaN and signed-zero behaviour as the float overload.
	    if(m_enumeration[i] is Double && (System.Double)m_enumeration[i]==d){
		return true;
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param bvalue Value
    /// @Return boolean the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Decimal d) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is System.Decimal &&
	       decimal.Compare((System.Decimal)m_enumeration[i],d)==0){
		return true;
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param lvalue Value
    /// @Return boolean the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Int64 l) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is Int64 && ((System.Int64)m_enumeration[i])==
	       l){
		return true;
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param ivalue Value
    /// @Return boolean the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Int32 i) {
	for(int j=0; j<m_enumeration.Length; j++) {
	    if(m_enumeration[j] is Int32 && ((System.Int32)m_enumeration[j])==
	       i){
		return true;
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param t Value
    /// @Return boolean  the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(XSDateTime t) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    try{
		// A comparison that throws OrderRelationException, meaning the order is indeterminate,
		// counts as no match for that entry, and the loop goes on.
		if(m_enumeration[i] is XSDateTime &&
		   ((XSDateTime)m_enumeration[i]).compareTo(t)==0){
		    return true;
		}
	    }catch(OrderRelationException e){
		; // nop
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param db Value
    /// @Return boolean  the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(XSDuration d) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is XSDuration &&
	       ((XSDuration)m_enumeration[i]).Equals(d)){
		return true;
	    }
	}
	return false;
    }

    /// <summary>
    /// It is examined whether the value is represented by the
    /// enumeration facet.
    /// @Param bvalue Value
    /// @Return boolean the value is the value of the enumeration
    /// facet or not.
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(sbyte[] b) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is sbyte[]){
		sbyte[] t=(sbyte[])m_enumeration[i];
		// Bytes are compared one by one. Success is returned only on reaching the last byte, so an
		// empty array never matches.
		if(b.Length==t.Length){
		    for(int j=0; j<t.Length; j++) {
		        if(t[j]!=b[j]){
		            break; // not equal
		        }
		        if(j==t.Length-1)
		            return true;
		    }
		}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the string sequence was an enumeration facet.
    /// @Param str String sequence
    /// @Return boolean Whether the string sequence was the enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.String[] str) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is String[]){
		String[] t=(String[])m_enumeration[i];
		int l=t.Length;
		// The lists are compared element by element in order. A zero-length list never matches,
		// because success is returned only inside the loop. The array overloads that follow work
		// the same way.
		if(str.Length==l){
		    for(int j=0; j<l; j++) {
			// A null element in the value throws here.
			if(!str[j].Equals(t[j])){
			    break; // not equal
			}
			if(j==t.Length-1)
			    return true;
		    }
		}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the boolean array was an enumeration facet.
    /// @Param bvalues boolean array
    /// @Return boolean Whether the boolean array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Boolean[] b) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is Boolean[]){
		bool[] t=(bool[])m_enumeration[i];
		int l=t.Length;
		if(b.Length==l){
		    for(int j=0; j<t.Length; j++) {
			if(b[j]!=t[j]){
			    break; // not equal
			}
			if(j==t.Length-1)
			    return true;
		    }
		}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the single array was an enumeration facet
    /// @Param fvalues float array
    /// @Return boolean Whether the float array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Single[] f) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is Single[]){
		float[] t=(float[])m_enumeration[i];
		int l=t.Length;
		if(f.Length==l){
		    for(int j=0; j<t.Length; j++) {
			if(f[j]!=t[j]){
			    break; // not equal
			}
			if(j==t.Length-1)
			    return true;
		    }
		}
	    }
	}
	return false;
    }

   /// <summary>
    /// Return whether the double array was an enumeration facet.
    /// @Param dvalues double array
    /// @Return boolean Whether the double array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Double[] d) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is Double[]){
		double[] t=(double[])m_enumeration[i];
		int l=t.Length;
		if(d.Length==l){
		    for(int j=0; j<t.Length; j++) {
			if(d[j]!=t[j]){
			    break; // not equal
			}
			if(j==t.Length-1)
			    return true;
		    }
		}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the decimal array was an enumeration facet.
    /// @Param dvalues decimal array
    /// @Return boolean Whether the decimal array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Decimal[] d) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is decimal[]){
		decimal[] t=(decimal[])m_enumeration[i];
		int l=t.Length;
		if(d.Length==l){
		    for(int j=0; j<t.Length; j++) {
			if(decimal.Compare(d[j],t[j])!=0){
			    break; // not equal
			}
			if(j==t.Length-1)
			    return true;
		    }}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the long array was an enumeration facet.
    /// @Param lvalues long array
    /// @Return boolean Whether the long array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Int64[] l) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is Int64[]){
		Int64[] t=(long[])m_enumeration[i];
		int ll=t.Length;
		if(l.Length==ll){
		    for(int j=0; j<t.Length; j++) {
			if(l[j]!=t[j]){
			    break; // not equal
			}
			if(j==t.Length-1)
			    return true;
		    }
		}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the int array was an enumeration facet.
    /// @Param ivalues int array
    /// @Return boolean Whether the int array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(System.Int32[] ivalue) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is Int32[]){
		Int32[] t=(int[])m_enumeration[i];
		int l=t.Length;
		if(ivalue.Length==l){
		    for(int j=0; j<t.Length; j++) {
			if(ivalue[j]!=t[j]){
			    break; // not equal
			}
			if(j==t.Length-1)
			    return true;
		    }
		}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the XSDateTime array was an enumeration facet.
    /// @Param tvalues XSDateTime array
    /// @Return boolean Whether the XSDateTime array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(XSDateTime[] t) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is XSDateTime[]){
		XSDateTime[] tv=(XSDateTime[])m_enumeration[i];
		int l=tv.Length;
		if(t.Length==l){
		    for(int j=0; j<l; j++) {
			try{
			    // An element whose comparison throws OrderRelationException is passed over, and
			    // the next element is compared. If that element is the last one, this entry cannot
			    // match.
			    if(t[j].compareTo(tv[j])!=0){
				break; // not equal
			    }
			    if(j==t.Length-1)
				return true;
			}catch(OrderRelationException e){
			    ; // nop
			}
		    }
		}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the XSDuration array was an enumeration facet.
    /// @Param d XSDuration array
    /// @Return boolean Whether the XSDuration array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(XSDuration[] d) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is XSDuration[]){
	        XSDuration[] t=(XSDuration[])m_enumeration[i];
		int l=t.Length;
		if(d.Length==l){
		    for(int j=0; j<l; j++) {
			if(!d[j].Equals(t[j])){
			    break; // not equal
			}
			if(j==l-1)
			    return true;
		    }
		}
	    }
	}
	return false;
    }

    /// <summary>
    /// Return whether the byte type array array was an enumeration facet.
    /// @Param bvalue byte type array array
    /// @Return boolean Whether the byte type array array was an enumeration fact
    /// </summary>
    protected internal virtual System.Boolean isInEnumeration(sbyte[][] b) {
	for(int i=0; i<m_enumeration.Length; i++) {
	    if(m_enumeration[i] is sbyte[][]){
		sbyte[][] t=(sbyte[][])m_enumeration[i];
		int l=t.Length;
		if(b.Length==l){
		    // breakFlag carries an inner byte mismatch out to the outer loop.
		    bool breakFlag=false;
		    for(int j=0; j<l; j++) {
			int ll=b[j].Length;
			int ll2=t[j].Length;
			// A length mismatch in any inner array rejects this entry.
			if(ll!=ll2){
			    break; // not equal
			}
			for(int k=0; k<ll; k++) {
			    if(b[j][k]!=t[j][k]){
			        breakFlag=true;
				break;
			    }
			    // Success is returned only at the last byte of the last inner array. If that inner
			    // array is empty, the entry never matches.
			    if(j==l-1 && k==ll-1)
				return true;
			}
			if(breakFlag){
			    break;
			}
		    }
		}
	    }
	}
	return false;
    }

    public override int getBasePrimitiveType() {
        // A union has no single primitive type. getOrdered and isBounded rely on this value when a
        // union appears as a member.
        return Type.UNKNOWN;
    }

    public override int getBuiltInType() {
	// Only the first member is consulted. If it is not built in, its immediate base type is asked
	// instead. An empty member array throws at index 0.
	XSCSimpleTypeDefinition s=m_memberTypeDefinitions[0];
	if(s.isBuiltIn()){
	    return s.getBuiltInType();
	}else{
	    XSCSimpleTypeDefinition s2=s.getBaseTypeDefinition();
	    return s2.getBuiltInType();
	}
    }

    /// <summary>
    /// All fields are copied by reference, so the arrays and lists are shared with sc.
    /// m_changeFlag, m_facetlist and m_facetset are not copied, so the clone builds its facet list
    /// on first use.
    /// </summary>
    internal virtual void Clone(XSCUnionSimpleTypeDefinition sc){
	m_memberTypeDefinitions=sc.m_memberTypeDefinitions;
	m_pattern=sc.m_pattern;
	m_repPattern=sc.m_repPattern;
	m_patternAnnotation=sc.m_patternAnnotation;
	m_enumeration=sc.m_enumeration;
	m_enumerationAnnotation=sc.m_enumerationAnnotation;
	m_enumeration_type=sc.m_enumeration_type;
	base.Clone(sc);
    }
    internal virtual void Clone(XSCSimpleTypeDefinition sc){
	base.Clone(sc);
    }

    private void checkValidationString(String str) {
	if(!XSCSimpleTypeDefinition.m_regexSupport) {
	    return ;
	}
	// outside - > inside checks Pattern.
	XSCSimpleTypeDefinition bt=getBaseTypeDefinition();
	if(bt is XSCUnionSimpleTypeDefinition){
	    ((XSCUnionSimpleTypeDefinition)bt).checkValidationString(str);
	}
	validationPattern(str, m_repPattern);
    }

    /// <summary>
    /// Converts each enumeration literal through the first member type whose conversion accepts it,
    /// storing the converted value and that member's type code.
    /// </summary>
    private void checktype_setenum(System.Collections.ArrayList facetValue) {
	int size = facetValue.Count;

	// An empty list returns here, so the previous m_enumeration and m_enumeration_type stay in
	// place.
	if(size<=0) {
	    return ;
	}
	object[] obj=new System.Object[size];

	int[] type=new int[size];
	// Each literal is tried against the members in order. The conversions used are this union's
	// own methods, so the pattern facets apply to enumeration literals too.
	for(int i=0; i<size; i++){
	    bool accepted= false;
	    int ssize = m_memberTypeDefinitions.Length;
	    for(int j=0; j<ssize; j++){
		int v = m_memberTypeDefinitions[j].getVariety();
		switch(v){
		case Variety.ATOMIC:
		    int at;
		    // The type code is written before the attempt. A later member overwrites it, so the
		    // value kept belongs to the member that succeeded.
		    type[i]=at = m_memberTypeDefinitions[j].getEnumerationType();
		    switch(at){
		    case Type.STRING:
			try{
			    // The enumeration check inside this call uses the m_enumeration that was current
			    // before this method ran. On the first call it is null, so the check is skipped.
			    System.String ss = toString(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=ss;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.FLOAT:
			try{
			    System.Single f=toFloat(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=f;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.DOUBLE:
			try{
			    System.Double d=toDouble(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=d;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.INT:
			try{
			    System.Int32 inte=toInt(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=inte;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.DATETIME:
			try{
			    XSDateTime date=toDateTime(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=date;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.TIMEDURATION:
			try{
			    XSDuration dur=toTimeDuration(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=dur;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.BINARY:
			try{
			    sbyte[] b=toBinary(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=b;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.DECIMAL:
			try{
			    System.Decimal dec=toDecimal(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=dec;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.LONG:
			try{
			    System.Int64 lo=toLong(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=lo;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.BOOLEAN:
			try{
			    System.Boolean bo=toBoolean(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=bo;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    }
		    break;
		case Variety.LIST:
		    int lt;
		    // For a list member, the item type decides which list conversion is tried.
		    type[i]=lt = ((XSCListSimpleTypeDefinition)m_memberTypeDefinitions[j]).m_itemTypeDefinition.getEnumerationType();
		    switch(lt){
		    case Type.STRING:
			try{
			    System.String[] s=toStringList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=s;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.FLOAT:
			try{
			    System.Single[] f=toFloatList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=f;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.DOUBLE:
			try{
			    System.Double[] d=toDoubleList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=d;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.INT:
			try{
			    int[] inte=toIntList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=inte;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.DATETIME:
			try{
			    XSDateTime[] date=toDateTimeList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=date;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.TIMEDURATION:
			try{
			    XSDuration[] dur=toTimeDurationList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=dur;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.BINARY:
			try{
			    sbyte[][] b=toBinaryList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=b;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.DECIMAL:
			try{
			    System.Decimal[] dec=toDecimalList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=dec;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.LONG:
			try{
			    System.Int64[] lo=toLongList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=lo;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    case Type.BOOLEAN:
			try{
			    System.Boolean[] bo=toBooleanList(((XSQName)facetValue[i]).QualifiedName);
			    obj[i]=bo;
			    accepted=true;
			}catch(XMLSchemaException e){
			    ;
			}
			break;
		    }
		    break;
		}
		// Stops at the first member that accepts the literal, so member order decides the stored
		// value and type.
		if(accepted){
		    break;
		}
	    }
	    // A literal that no member accepts aborts the whole update. Because the fields are
	    // assigned only after the loop, nothing from this call is stored.
	    if(!accepted){
	        String[] args={getName(),"enumeration"};
		if(args[0]==null)
		    args[0]=ANONYMOUS_TYPE_NAME;
	        throw new XMLSchemaException(ErrorCode.SCHEMA_V_CVC_P_1, args);
	    }
	}
	// The types and values are assigned together at the end, so they are never seen partly updated
	// or misaligned.
	m_enumeration_type=type;
	m_enumeration=obj;
    }
}
}
