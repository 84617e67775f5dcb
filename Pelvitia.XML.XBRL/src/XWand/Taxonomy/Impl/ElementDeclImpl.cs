/*
 * Models one XML Schema element declaration inside an XBRL taxonomy set. It holds the
 * declaration's name, id, type, substitution group, XBRL period type and balance, annotations,
 * user attributes and owner links. Setters validate input through the owner's validator when there
 * is one, may replace the input with its normalized form, call setModified only when the stored
 * value really changes, and copy some attributes into the user attribute list. Questions such as
 * whether it is an item, tuple, part or a numeric or QName item are answered from the validator's
 * schema corpus while the taxonomy set is unmodified. Otherwise the code walks substitution groups
 * and type derivations, keeping a visited set, and caches positive answers in short fields that
 * setModified clears.
 */
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl {
	using NamespacePrefixMapImpl = Pelvitia.XML.XBRL.XWand.Helper.NamespacePrefixMapImpl;
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap;
    using System;
    using Pelvitia.XML.XBRL.XWand.Common;
    using Pelvitia.XML.XBRL.XWand.Common.Impl;
    using Pelvitia.XML.XBRL.XWand.Helper;
    using Pelvitia.XML.XBRL.XWand.Taxonomy;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
    using Pelvitia.XML.XBRL.Support;
    using HashSetSupport = Pelvitia.XML.XBRL.Support.HashSetSupport;
    using Pelvitia.XML.XBRL.Xsc;
    using Pelvitia.XML.XBRL.XWand.Util;
    using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;
    using XMLSchemaInt = Pelvitia.XML.XBRL.XWand.Taxonomy.Internal.XMLSchemaInt;
    /// <summary>
    /// An element declaration that is also a particle, so it can sit in model groups beside other
    /// particles; it reports PARTICLE_TYPE_ELEMENT_DECL as its particle type.
    /// </summary>
    [System.Serializable()]
    public sealed class ElementDeclImpl : ParticleImpl, ElementDeclInt {
        /// <summary>
        /// Computed on every read from the owner schema and never stored. A declaration in an
        /// included schema therefore reports the target namespace of the schema that includes it,
        /// and the value follows any change to that schema.
        /// </summary>
        public string Namespace {
            get {
                return OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            }

        }
        /// <summary>
        /// Returns null when the declaration has no namespace; otherwise the owner schema maps the
        /// namespace to a prefix, which may itself be null if no prefix is bound.
        /// </summary>
        public string Prefix {
            get {
                string srcNS = Namespace;
                if (srcNS != null) {
                    return OwnerXMLSchema.getNamespacePrefix(srcNS);
                }
                return null;
            }

        }
        public string Name {
            get { return m_name; }
            set {
                // Validation runs only when a validator exists. The normalized string replaces the
                // input only if the validator returned one and normalization is enabled; a null
                // result keeps the caller's value unchanged.
                XBRLValidator v = Validator;
                XBRLDataProperties props = DataProperties;
                if (v != null) {
                    string str = v.validateNCName(value, false);
                    if (str != null && props.NormalizeValueEnabled) {
                        value = str;
                    }
                }
                // The old name is kept so it can be passed to the namespace changer below after
                // m_name has been overwritten.
                string oldName = m_name;
                bool modified = !XBRLUtils.equals(oldName, value);

                XMLSchema owner = OwnerXMLSchema;
                // A global declaration is indexed by name in its owner schema. The check can throw
                // before anything changes, then the entry under the old name is removed, the field
                // is set, and the entry is added again under the new name. Changing the field
                // before the remove would leave a stale index entry.
                if (owner.ElementDecls.contains(this)) {
                    XMLSchemaInt ownerInt = (XMLSchemaInt)owner;
                    ownerInt.checkElementDeclName(this, value);
                    ownerInt.removeElementDeclName(this);
                    if (modified) {
                        setModified(true);
                    }
                    m_name = value;
                    ownerInt.addElementDeclName(this);
                }
                else {
                    // A declaration not in the owner's global list, such as a local one inside a
                    // model group, has no name index to keep in step, so only the field and the
                    // modified flag change.
                    if (modified) {
                        setModified(true);
                    }
                    m_name = value;
                }

                // With automatic namespace correction enabled, a rename of a global declaration is
                // passed across the whole taxonomy set with the old and new name. The test uses
                // isModified(), which also reflects earlier edits, not only whether this rename
                // changed the name.
                if (props.AutoNSCorrectionEnabled && isModified()
                    && OwnerXMLSchema.ElementDecls.contains(this)) {
                    NSChanger.changeElementNamesOfTaxonomySet(OwnerXMLSchema.OwnerTaxonomySet,
                                                         Namespace, oldName, value);
                }

            }
        }
        public string Id {
            get { return id; }
            set {
                // Same sequence as the Name setter: optional normalization, then for a global
                // declaration check, remove, assign and re-add in the owner's id index so lookups
                // by id stay consistent.
                XBRLValidator v = Validator;
                XBRLDataProperties props = DataProperties;
                if (v != null) {
                    string str = v.validateID(value);
                    if (str != null && props.NormalizeValueEnabled) {
                        value = str;
                    }
                }
                XMLSchema owner = OwnerXMLSchema;
                if (owner.ElementDecls.contains(this)) {
                    XMLSchemaInt ownerInt = (XMLSchemaInt)owner;
                    ownerInt.checkElementDeclId(this, value);
                    ownerInt.removeElementDeclId(this);

                    // The modified flag is set only when the id really changes, so assigning the
                    // same id again leaves the declaration unmodified.
                    if (!XBRLUtils.equals(id, value)) {
                        setModified(true);
                    }
                    id = value;

                    ownerInt.addElementDeclId(this);
                }
                else {
                    if (!XBRLUtils.equals(id, value)) {
                        setModified(true);
                    }
                    id = value;
                }
            }
        }
        /// <summary>
        /// The type is stored as a separate namespace and local name and is changed only through
        /// setType, which applies the consistency checks.
        /// </summary>
        public string TypeLocalName {
            get { return typeLocalName; }
        }
        public string TypeNamespaceURI {
            get { return typeNamespaceURI; }
        }
        /// <summary>
        /// The substitution group head is likewise stored as two strings and changed only through
        /// setSubstitutionGroup.
        /// </summary>
        public string SubstitutionGroupLocalName {
            get { return subGroupLocalName; }
        }
        public string SubstitutionGroupNamespaceURI {
            get { return subGroupNamespaceURI; }
        }
        public bool Abstract {
            get { return abst; }
            // Any assignment, even of the current value, marks the attribute as explicitly
            // specified, so an explicit false can be told apart from the default false. The
            // modified flag is raised only on a real change.
            set {
                if (abst != value) {
                    setModified(true);
                }
                abst = value;
                m_isAbstSpecified = true;
            }
        }
        /// <summary>
        /// Setting this flag alone changes neither the abstract value nor the modified state.
        /// </summary>
        public bool AbstractSpecified {
            get { return m_isAbstSpecified; }
            set { m_isAbstSpecified = value; }
        }
        public bool Nillable {
            get { return nillable; }
            // Same pattern as Abstract: the specified flag is set on every assignment, the
            // modified flag only on a real change.
            set {
                if (nillable != value) {
                    setModified(true);
                }
                nillable = value;
                m_isNillableSpecified = true;
            }
        }
        public bool NillableSpecified {
            get { return m_isNillableSpecified; }
            set { m_isNillableSpecified = value; }
        }
        public string Block {
            get {
                return m_block;
            }
            set {
                // The allowed block values are checked only when a validator exists; null is
                // accepted and clears the value.
                XBRLValidator v = Validator;
                if (v != null) {
                    if (value != null && !XBRLStringManager.isBlockAttr(value)) {
                        throw new XBRLIllegalArgumentException(TaxonomySetErrorMessages.ELEM_04147, value);
                    }
                }
                if (!XBRLUtils.equals(m_block,value)) {
                    setModified(true);
                }
                m_block = value;
                // The value is copied into the user attribute list under the empty namespace, so
                // the attribute list and the property stay in step; see setAttributeIfNeeded for
                // when the list is written.
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY,XBRLWords_Fields.W_BLOCK,value);
            }
        }
        public string Default {
            get {
                return m_def;
            }
            set {
                // Default and Fixed exclude each other. A non-null default is refused while a
                // fixed value is set, before any validation, so switching requires setting Fixed
                // to null first.
                if (value != null && m_fixed != null) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04097);
                }
                XBRLValidator v = Validator;
                XBRLDataProperties props = DataProperties;
                if (v != null) {
                    // A prefix map over the owner schema is built only for QName-valued
                    // declarations, because a QName value can be checked only by resolving its
                    // prefix.
                    NamespacePrefixMap nsPrefixMap = QNameDecl? new NamespacePrefixMapImpl(OwnerXMLSchema) : null;
                    // validate returns null when it cannot check the value, for example with no
                    // element node and no named type, or with a modified named type; in that case
                    // the value is stored as given.
                    string str = validate(value, nsPrefixMap);
                    if (str != null && props.NormalizeValueEnabled) {
                        value = str;
                    }
                }
                if (!XBRLUtils.equals(m_def, value)) {
                    setModified(true);
                }
                m_def = value;
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_DEFAULT, value);
            }
        }
        public string Final {
            get {
                return m_fin;
            }
            set {
                XBRLValidator v = Validator;
                if (v != null) {
                    // As with Block, the allowed values are checked only with a validator present;
                    // null is always accepted.
                    if (value != null && !XBRLStringManager.isFinalAttr(value)) {
                        throw new XBRLIllegalArgumentException(TaxonomySetErrorMessages.ELEM_04148, value);
                    }
                }
                if (!XBRLUtils.equals(m_fin,value)) {
                    setModified(true);
                }
                m_fin = value;
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY,XBRLWords_Fields.W_FINAL,value);
            }
        }
        public string Fixed {
            get {
                return m_fixed;
            }
            set {
                // Mirror of the Default check: a non-null fixed value is refused while a default
                // exists.
                if (value != null && m_def != null) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04099);
                }
                XBRLValidator v = Validator;
                XBRLDataProperties props = DataProperties;
                if (v != null) {
                    NamespacePrefixMap nsPrefixMap = QNameDecl? new NamespacePrefixMapImpl(OwnerXMLSchema) : null;
                    string str = validate(value, nsPrefixMap);
                    if (str != null && props.NormalizeValueEnabled) {
                        value = str;
                    }
                }
                if (!XBRLUtils.equals(m_fixed, value)) {
                    setModified(true);
                }
                m_fixed = value;
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_FIXED, value);
            }
        }
        public string Form {
            get {
                return m_form;
            }
            set {
                // Unlike Block and Final, the form value is checked even when there is no
                // validator.
                if (value != null) {
                    if (!XBRLStringManager.isFormAttr(value)) {
                        throw new XBRLIllegalArgumentException(TaxonomySetErrorMessages.ELEM_04113, value);
                    }
                }
                if (!XBRLUtils.equals(m_form,value)) {
                    setModified(true);
                }
                m_form = value;
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_FORM,value);
            }
        }
        public string BaseURI {
            get {
                return m_baseURI;
            }
            set {
                XBRLValidator v = Validator;
                XBRLDataProperties props = DataProperties;
                if (v != null) {
                    // The value is checked as xs:anyURI; a normalized result is interned so equal
                    // URIs share one string instance.
                    string str = v.validate(value, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                    if (str != null && props.NormalizeValueEnabled) {
                        value = string.Intern(str);
                    }
                }
                if (!XBRLUtils.equals(m_baseURI,value)) {
                    setModified(true);
                }
                m_baseURI = value;
            }
        }
        public string PeriodType {
            get {
                return periodType;
            }
            set {
                // Only the two values in periodTypeSet, the instant and duration constants, are
                // accepted; null clears the value.
                if (value != null && !periodTypeSet.Contains(value)) {
                    throw new XBRLIllegalArgumentException(TaxonomySetErrorMessages.ELEM_04116, value);
                }
                // Tuples may not carry a period type. The test calls TupleDecl, which may walk the
                // substitution group chain if nothing is cached.
                if (value != null && TupleDecl) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04145);
                }
                if (!XBRLUtils.equals(periodType,value)) {
                    setModified(true);
                }
                periodType = value;
            }
        }
        /// <summary>
        /// Lazily created view over the same annotation list, built with double-checked locking on
        /// this instance so concurrent first reads create only one list.
        /// </summary>
        public XSDocumentationList Documentations {
            get {
                if (m_documentationList != null) {
                    return m_documentationList;
                }
                lock (this) {
                    if (m_documentationList == null) {
                        m_documentationList = new XSDocumentationListImpl(this.Annotations);
                    }
                    return m_documentationList;
                }
            }
        }
        /// <summary>
        /// Documentations and the annotation methods below all share this one holder.
        /// </summary>
        public AnnotationList Annotations {
            get {
                return m_annHolder.Annotations;
            }
        }
        public string Balance {
            get {
                return balance;
            }
            set {
                // Balance accepts only the debit and credit constants in balanceSet, and not on
                // tuples; null is always allowed.
                if (value != null && !balanceSet.Contains(value)) {
                    throw new XBRLIllegalArgumentException(TaxonomySetErrorMessages.ELEM_04117, value);
                }
                if (value != null && TupleDecl) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04146);
                }
                XBRLValidator v = Validator;
                // A non-null balance also requires a monetary item type once a named type is set.
                // The check is skipped only when there is no validator and the taxonomy set is
                // loading; with a validator, or outside loading, it applies.
                if (value != null && typeNamespaceURI != null && typeLocalName != null
                    && !MonetaryItemDecl && (v != null || !((TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet).isLoading()) ) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04147);
                }
                if (!XBRLUtils.equals(balance,value)) {
                    setModified(true);
                }
                balance = value;
            }
        }

        public ContentType ContentType {
            get { return m_contentType; }
            set {
                if (value != null) {
                    // The content type must belong to the same owner schema, compared by
                    // reference.
                    if (!(value.OwnerXMLSchema == this.OwnerXMLSchema)) {
                        throw new XBRLDataException(TaxonomySetErrorMessages.ELEM_04138, null, null);
                    }
                    // A declaration has at most one type source: a named type, an anonymous simple
                    // type or an anonymous content type. A named type counts as set when its
                    // namespace is non-empty or its local name is non-null.
                    if ((typeNamespaceURI != null && typeNamespaceURI.Length > 0)
                        || typeLocalName != null) {
                        throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04148);
                    }
                    if (m_simpleType != null) {
                        throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04151);
                    }
                    // Simple content is refused on tuples. Complex content is refused on items
                    // unless its base derives from the fraction item type, the only item type
                    // allowed complex content here.
                    if (value.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE
                        && TupleDecl) {
                        throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04119, Namespace, Name);
                    }
                    if (value.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX
                        && ItemDecl && !isFractionItemType(value)) {
                        throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04120, Namespace, Name);
                    }
                    XBRLValidator v = Validator;
                    // With a validator, the base type of the anonymous content type goes through
                    // the same checks as a named type; a null base namespace becomes an empty
                    // string first.
                    if (v != null) {
                        string nsURI = Utils.getNonNullString(value.BaseNamespaceURI);
                        string localName = value.BaseLocalName;
                        checTypeConsistency(nsURI, localName);
                    }
                }
                // Change is detected by reference, so assigning the same content type object again
                // does not mark the declaration modified. Setting null skips every check above.
                if (m_contentType != value) {
                    setModified(true);
                }
                m_contentType = value;
            }
        }
        public SimpleType SimpleType {
            get { return m_simpleType; }
            set {
                if (value != null) {
                    // Same owner and single-type-source rules as ContentType. An anonymous simple
                    // type is refused for tuples and for items alike.
                    if (value.OwnerXMLSchema != this.OwnerXMLSchema) {
                        throw new XBRLDataException(TaxonomySetErrorMessages.ELEM_04138, null, null);
                    }
                    if ((typeNamespaceURI != null && typeNamespaceURI.Length > 0)
                        || typeLocalName != null) {
                        throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04115);
                    }
                    if (m_contentType != null) {
                        throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04152);
                    }
                    if (TupleDecl) {
                        throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04119, Namespace, Name);
                    }
                    if (ItemDecl) {
                        throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04120, Namespace, Name);
                    }
                }
                if (m_simpleType != value) {
                    setModified(true);
                }
                m_simpleType = value;
            }
        }
        public bool NumericItemDecl
        {
            get
            {
                // m_item is trusted only while the declaration is unmodified. ITEM_NONE means
                // unknown, and a false result is never cached, so a non-numeric declaration is
                // recomputed on each read.
                bool modified = isModified();
                if (!modified && this.m_item != ITEM_NONE)
                {
                    return (m_item == ITEM_NUMERIC);
                }

                // The declaration must first be an item. The named type is then tested, and then
                // the base of an anonymous content type; either one matching makes it numeric.
                bool isMatch = ItemDecl && (isNumericItemType(typeNamespaceURI, typeLocalName)
                                               || isNumericItemType(m_contentType));
                if (!modified && isMatch)
                {
                    m_item = ITEM_NUMERIC;
                }
                return isMatch;
            }

        }
        public bool MonetaryItemDecl
        {
            get
            {
                // m_numeric is shared by the monetary, shares, pure, fraction and QName getters.
                // Once an unmodified declaration caches NUMERIC_MONETARY, SharesItemDecl answers
                // false at once without checking types.
                bool modified = isModified();
                if (!modified && this.m_numeric != NUMERIC_NONE)
                {
                    return (m_numeric == NUMERIC_MONETARY);
                }

                bool isMatch = ItemDecl && (isMonetaryItemType(typeNamespaceURI, typeLocalName)
                                               || isMonetaryItemType(m_contentType));
                if (!modified && isMatch)
                {
                    m_numeric = NUMERIC_MONETARY;
                }
                return isMatch;
            }
        }
        public bool SharesItemDecl {
            get {
                // Same cached lookup as MonetaryItemDecl, storing NUMERIC_SHARES when the
                // declaration is an item whose type derives from the shares item type.
                bool modified = isModified();
                if (!modified && this.m_numeric != NUMERIC_NONE)
                {
                    return (m_numeric == NUMERIC_SHARES);
                }

                bool isMatch = ItemDecl && (isSharesItemType(typeNamespaceURI, typeLocalName)
                                               || isSharesItemType(m_contentType));
                if (!modified && isMatch)
                {
                    m_numeric = NUMERIC_SHARES;
                }
                return isMatch;
            }
        }
        public bool PureItemDecl {
            get {
                // Same cached lookup, storing NUMERIC_PURE for items whose named or anonymous
                // content type derives from the pure item type.
                bool modified = isModified();
                if (!modified && this.m_numeric != NUMERIC_NONE)
                {
                    return (m_numeric == NUMERIC_PURE);
                }

                bool isMatch = ItemDecl && (isPureItemType(typeNamespaceURI, typeLocalName)
                                               || isPureItemType(m_contentType));
                if (!modified && isMatch)
                {
                    m_numeric = NUMERIC_PURE;
                }
                return isMatch;
            }
        }
        public bool FractionItemDecl {
            get {
                // Same cached lookup, storing NUMERIC_FRACTION; ContentType also uses the fraction
                // test to allow complex content on items.
                bool modified = isModified();
                if (!modified && this.m_numeric != NUMERIC_NONE)
                {
                    return (m_numeric == NUMERIC_FRACTION);
                }

                bool isMatch = ItemDecl && (isFractionItemType(typeNamespaceURI, typeLocalName)
                                               || isFractionItemType(m_contentType));
                if (!modified && isMatch)
                {
                    m_numeric = NUMERIC_FRACTION;
                }
                return isMatch;
            }
        }
        public bool QNameDecl
        {
            get
            {
                // A QName item counts first. Otherwise any cached classification as item, tuple,
                // numeric or other numeric kind rules it out without a type search.
                if (QNameItemDecl)
                {
                    return true;
                }
                if (this.m_elem == ELEM_ITEM || this.m_elem == ELEM_TUPLE
                    || this.m_item != ITEM_NONE || this.m_numeric != NUMERIC_NONE)
                {
                    return false;
                }
                // Only one type source is followed, tried in this order: named type, anonymous
                // simple type, anonymous content type. Each search starts with a fresh visited
                // set.
                if (typeLocalName != null)
                {
                    return isQNameType(typeNamespaceURI, typeLocalName, new HashSetSupport());
                }
                if (m_simpleType != null)
                {
                    return isQNameType(m_simpleType.BaseNamespaceURI, m_simpleType.BaseLocalName, new HashSetSupport());
                }
                if (m_contentType != null)
                {
                    return isQNameType(m_contentType.BaseNamespaceURI, m_contentType.BaseLocalName, new HashSetSupport());
                }
                return false;
            }
        }
        public bool QNameItemDecl
        {
            get
            {
                // Cached in m_numeric like the numeric kinds, so a cached monetary or similar
                // value makes this return false without checking types.
                bool modified = isModified();
                if (!modified && this.m_numeric != NUMERIC_NONE)
                {
                    return (m_numeric == NUMERIC_QNAME);
                }

                bool isMatch = ItemDecl && (isQNameItemType(typeNamespaceURI, typeLocalName)
                                               || isQNameItemType(m_contentType));
                if (!modified && isMatch)
                {
                    m_numeric = NUMERIC_QNAME;
                }
                return isMatch;
            }
        }

        /// <summary>
        /// While the taxonomy set reports Changing, the consistency checks in checTypeConsistency
        /// and setSubstitutionGroup are skipped, so related declarations can be edited through
        /// states that are briefly inconsistent.
        /// </summary>
        private bool Changing
        {
            get
            {
                return ((TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet).Changing;
            }
        }

        public UserAttrList UserAttrs {
            get {
                // Created lazily under lock(this) on first use. Setters that call
                // setAttributeIfNeeded create the list even when they end up writing nothing.
                if (m_atts != null) {
                    return m_atts;
                }
                lock (this) {
                    if (m_atts == null) {
                        m_atts = new ElementDeclAttrListImpl(this);
                    }
                    return m_atts;
                }
            }
        }
        /// <summary>
        /// Checks the field directly so that asking does not create an empty list.
        /// </summary>
        public bool hasUserAttrs() {
            return (m_atts != null && m_atts.Length > 0);
        }
        public AnchorType AnchorType {
            get {
                return Common.AnchorType.ANCHOR_TYPE_ELEMENT_DECL;
            }
        }
        public override ParticleEnumType ParticleType {
            get {
                return ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL;
            }
        }
        public SchemaCorpus SchemaCorpus {
            get {
                // The element node is refreshed first so callers get a corpus that matches this
                // declaration's node; null when there is no validator.
                updateSchemaCorpusIfNeeded();
                XBRLValidator v = Validator;
                return v != null ? v.UsrSchemaCorpus : null;
            }
        }
        public int ElementNode {
            get {
                updateSchemaCorpusIfNeeded();
                // The value -1 means the declaration was not found in the corpus, or there is no
                // validator.
                return m_elementNode;
            }
        }
        private int LocalElementNode {
            get {
                // Used only for declarations that are not global. The parent declaration's node is
                // resolved first, which may itself recurse through ParentElementDecl for nested
                // local declarations, and the validator then looks up the child element by this
                // declaration's namespace and name.
                ElementDecl parentDecl = ParentElementDecl;
                if (parentDecl != null) {
                    int parentElementNode = ((ElementDeclInt)parentDecl).ElementNode;
                    if (parentElementNode != -1) {
                        var v = Validator;
                        return v.getElemOfElem(parentElementNode, Namespace, Name);
                    }
                }
                return -1;
            }
        }
        public bool Finalized {
            get {
                // True only when a schema corpus exists and nothing affecting this declaration is
                // modified; validate uses it to choose checking against the element node.
                return SchemaCorpus != null && !isModified();
            }
        }
        public ElementDeclImpl(XMLSchema schema) : base(schema) {
            // default値を設定
            this.abst = false;
            this.nillable = false;
            this.m_corpusCount = 0;
            this.m_elementNode = -1;
            this.m_elem = ELEM_NONE;
            this.m_item = ITEM_NONE;
            this.m_numeric = NUMERIC_NONE;
            m_annHolder = new AnnotationHolderImpl();
        }
        public void setType(string namespaceURI, string localName) {
            // Namespaces for which isPhNsURI is true are refused outright, before any state check
            // or validation.
            if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI)) {
                throw new XBRLIllegalArgumentException(TaxonomySetErrorMessages.ELEM_04118, namespaceURI);
            }
            // A named type may not be added while an anonymous content or simple type exists. A
            // null local name is still allowed, so setType with a null name can clear the named
            // type in any state.
            if (m_contentType != null && localName != null) {
                throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04117);
            }
            if (m_simpleType != null && localName != null) {
                throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04112);
            }

            XBRLValidator v = Validator;
            XBRLDataProperties props = DataProperties;
            if (v != null) {
                // Both parts are normalized and interned when allowed. The consistency check then
                // runs on the normalized values, with a null namespace turned into the empty
                // string.
                string str = v.validate(namespaceURI, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                if (str != null && props.NormalizeValueEnabled) {
                    namespaceURI = string.Intern(str);
                }
                str = v.validateNCName(localName);
                if (str != null && props.NormalizeValueEnabled) {
                    localName = string.Intern(str);
                }
                string nsURI = Utils.getNonNullString(namespaceURI);
                checTypeConsistency(nsURI, localName);
            }
            // Either part differing counts as a change; both fields are then overwritten together,
            // so the type is never half updated after the checks pass.
            if (!XBRLUtils.equals(typeNamespaceURI, namespaceURI)
                || !XBRLUtils.equals(typeLocalName, localName)) {
                setModified(true);
            }
            typeNamespaceURI = namespaceURI;
            typeLocalName = localName;
        }
        private void checTypeConsistency(string nsURI, string localName) {
            // Every check is skipped for a null local name, which clears the type, and while the
            // taxonomy set is Changing. The first check requires the type to exist in the
            // validator's corpus or in a reachable schema.
            if (localName != null && !Changing && !isDefinedAsType(nsURI, localName)) {
                throw new XBRLDataException(TaxonomySetErrorMessages.ELEM_04180, new string[] { nsURI, localName }, null);
            }

            // A type from a namespace outside the owner schema's scope is refused with the same
            // error, except for the standard XBRL namespaces.
            if (localName != null && !Changing
                && !XBRLStringManager.isXbrlStdNsURI(nsURI)
                && XMLSchemaUtils.isOutOfScope(OwnerXMLSchema, nsURI)) {
                throw new XBRLDataException(TaxonomySetErrorMessages.ELEM_04180, new string[] { nsURI, localName }, null);
            }

            // An existing balance forces a monetary item type. For example, with balance debit,
            // setting a type derived from the shares item type throws here.
            if (balance != null && localName != null
                && !Changing && !isMonetaryItemType(nsURI, localName)) {
                throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04118);
            }

            // An item must have an item type, unless the declaration itself lives in the XBRL
            // instance namespace.
            if (localName != null && !Changing && !XBRLStringManager.isXbrlInsNsURI(Namespace)
                && ItemDecl && !isItemType(nsURI, localName)) {
                throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04120, Namespace, Name);
            }
        }
        private bool isDefinedAsType(string namespaceURI, string name) {
            // Either part null means no type can be found, so the answer is false without any
            // lookup.
            if (namespaceURI == null || name == null) {
                return false;
            }
            XBRLValidator v = Validator;
            if (v != null) {
                // The corpus answer is used only when it is positive; a miss falls through to
                // searching the schemas in the taxonomy set.
                if (v.isDefinedAsType(namespaceURI, name)) {
                    return true;
                }
            }
            XMLSchema owner = OwnerXMLSchema;
            TaxonomySet otaxoSet = owner.OwnerTaxonomySet;
            XMLSchema targetSchema = otaxoSet.getXMLSchema(namespaceURI);
            // If the owner schema is not yet part of the taxonomy set and the set has no schema
            // for the namespace, the owner's own descendant schemas are searched instead.
            if (targetSchema == null && !otaxoSet.AllSchemas.contains(owner)) {
                targetSchema = owner.getDescendantOrSelfSchema(namespaceURI);
            }
            if (targetSchema != null) {
                // Merged lookups are used, so types defined across the schema's includes are found
                // as well.
                SimpleType st = XMLSchemaUtils.getMergedSimpleTypeByName(targetSchema, name);
                if (st != null) {
                    return true;
                }
                ContentType ct = XMLSchemaUtils.getMergedContentTypeByName(targetSchema, name);
                if (ct != null) {
                    return true;
                }
            }
            return false;
        }
        public void setSubstitutionGroup(string namespaceURI, string localName) {
            if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI)) {
                throw new XBRLIllegalArgumentException(TaxonomySetErrorMessages.ELEM_04118, namespaceURI);
            }
            // The target's item and tuple classification is computed from the raw arguments,
            // before normalization, and drives the checks that follow.
            bool subGroupIsItem = isItemDecl(namespaceURI, localName);
            bool subGroupIsTuple = isTupleDecl(namespaceURI, localName);

            // An anonymous simple-content type conflicts with a tuple head, and complex content
            // with an item head. These checks are skipped while the taxonomy set is Changing.
            if (m_contentType != null && !Changing) {
                if (m_contentType.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE
                    && subGroupIsTuple) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04121, Namespace, Name);
                }
                if (m_contentType.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX
                    && subGroupIsItem) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04122, Namespace, Name);
                }
            }
            if (m_simpleType != null && !Changing) {
                if (subGroupIsTuple) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04121, Namespace, Name);
                }
                if (subGroupIsItem) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04122, Namespace, Name);
                }
            }
            // Balance and period type are item-only attributes, so they block moving the
            // declaration under a tuple head.
            if ((balance != null || periodType != null)
                && !Changing && subGroupIsTuple) {
                throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04128);
            }

            XBRLValidator v = Validator;
            XBRLDataProperties props = DataProperties;
            if (v != null) {
                string str = v.validate(namespaceURI, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                if (str != null && props.NormalizeValueEnabled) {
                    namespaceURI = string.Intern(str);
                }
                str = v.validateNCName(localName);
                if (str != null && props.NormalizeValueEnabled) {
                    localName = string.Intern(str);
                }
                string nsURI = Utils.getNonNullString(namespaceURI);
                // The head must be a global element known either to the validator's corpus or to a
                // taxonomy set schema for that namespace; the second check covers declarations not
                // yet in the corpus.
                if (localName != null && !Changing
                    && !v.isDefinedAsGlobalElem(nsURI, localName) && !isDefinedAsGlobalElem(nsURI, localName)) {
                    throw new XBRLDataException(TaxonomySetErrorMessages.ELEM_04183, new string[] { namespaceURI, localName }, null);
                }
                if (localName != null && !Changing
                    && !XBRLStringManager.isXbrlStdNsURI(nsURI)
                    && XMLSchemaUtils.isOutOfScope(OwnerXMLSchema, nsURI)) {
                    throw new XBRLDataException(TaxonomySetErrorMessages.ELEM_04183, new string[] { namespaceURI, localName }, null);
                }
                // Moving under an item head requires the existing named type to be an item type,
                // unless this declaration is in the XBRL instance namespace.
                if (TypeNamespaceURI != null && TypeLocalName != null
                    && !Changing && subGroupIsItem == true && !XBRLStringManager.isXbrlInsNsURI(Namespace)
                    && !isItemType(TypeNamespaceURI, TypeLocalName)) {
                    throw new XBRLIllegalStateException(TaxonomySetErrorMessages.ELEM_04122, Namespace, Name);
                }
            }
            // As in setType, a change in either part marks the declaration modified, and both
            // fields are replaced together.
            if (!XBRLUtils.equals(subGroupNamespaceURI, namespaceURI)
                || !XBRLUtils.equals(subGroupLocalName, localName)) {
                setModified(true);
            }
            subGroupNamespaceURI = namespaceURI;
            subGroupLocalName = localName;
        }
        private bool isDefinedAsGlobalElem(string nsURI, string localName) {
            TaxonomySet otaxoSet = OwnerXMLSchema.OwnerTaxonomySet;
            // Only the schema registered in the taxonomy set for the namespace is searched; a null
            // namespace or an unknown schema gives false.
            XMLSchema targetSchema = nsURI != null ? otaxoSet.getXMLSchema(nsURI) : null;
            if (targetSchema != null) {
                return localName != null && targetSchema.getElementDeclByName(localName) != null;
            }
            return false;
        }
        public override int MaxOccurs {
            get {
                return base.MaxOccurs;
            }
            set {
                int mxOcc = value;
                // The base setter runs first so any range check there can throw before the
                // attribute list is touched. Unbounded is written with the unbounded word and
                // other values as decimal text, for example 3 as "3".
                base.MaxOccurs = mxOcc;
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_MAX_OCCURS,
                    mxOcc == Particle_Fields.MAX_OCCURS_UNBOUNDED ? XBRLWords_Fields.W_UNBOUNDED : mxOcc.ToString());
            }
        }
        public override int MinOccurs {
            get {
                return base.MinOccurs;
            }
            set {
                int minOcc = value;
                // Same order as MaxOccurs: the base setter first, then the decimal text is
                // mirrored into the attribute list.
                base.MinOccurs = minOcc;
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_MIN_OCCURS, minOcc.ToString());
            }
        }
        private void setAttributeIfNeeded(string namespaceURI, string localName, string value) {
            UserAttrList atts = UserAttrs;
            int index = atts.getIndex(namespaceURI, localName);
            string oldVal = index >= 0 ? atts.getValue(index) : null;
            // The list is written only if the attribute already exists or the new value is
            // non-null, and only when the value differs. Setting null on an absent attribute does
            // nothing; setting null where "2" exists passes null to setAttribute.
            if ((index >= 0 || value != null) && !XBRLUtils.equals(value, oldVal)) {
                atts.setAttribute(namespaceURI, localName, value);
            }
        }
        public void addDocumentation(XSDocumentation documentation) {
            // Documentation entries are annotations, so these three methods just forward to the
            // annotation methods that follow.
            addAnnotation(documentation);
        }
        public void insertDocumentation(XSDocumentation documentation, XSDocumentation refDocumentation) {
            insertAnnotation(documentation, refDocumentation);
        }
        public bool removeDocumentation(XSDocumentation documentation) {
            return removeAnnotation(documentation);
        }

        public void addAnnotation(Annotation annotation) {
            // All annotation edits go to m_annHolder, the one store behind both Annotations and
            // Documentations.
            m_annHolder.addAnnotation(annotation);
        }

        public void insertAnnotation(Annotation annotation, Annotation refAnnotation) {
            m_annHolder.insertAnnotation(annotation, refAnnotation);
        }

        /// <inheritdoc/>
        public bool removeAnnotation(Annotation annotation) {
            return m_annHolder.removeAnnotation(annotation);
        }

        public bool ItemDecl
        {
            get
            {
                // m_elem is shared with TupleDecl and PartDecl. Once an unmodified declaration has
                // cached ELEM_TUPLE, this getter answers false without any lookup.
                bool modified = isModified();
                if (!modified && this.m_elem != ELEM_NONE)
                {
                    return (m_elem == ELEM_ITEM);
                }
                if (XBRLStringManager.isXbrlInsNsURI(this.subGroupNamespaceURI))
                {
                    // substitutionGroupの名前空間が"http://www.xbrl.org/2003/instance"の場合
                    bool coreMatch = itemSet.Contains(subGroupLocalName);
                    if (!modified && coreMatch)
                    {
                        m_elem = ELEM_ITEM;
                    }
                    return coreMatch;
                }
                // When the head is not in the instance namespace and the taxonomy set is
                // unmodified, the corpus answers by element node. Calls into the validator are
                // serialized by locking on it.
                TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified())
                {
                    lock (v)
                    {
                        int i = ElementNode;
                        if (i != -1)
                        {
                            bool ItemDeclOfElem = v.isDefinedAsItemSubstitutable(i);
                            if (!modified && ItemDeclOfElem)
                            {
                                m_elem = ELEM_ITEM;
                            }
                            return ItemDeclOfElem;
                        }
                    }
                }
                // Falls back to walking the substitution group chain with a fresh visited set;
                // reached with no validator, with a modified set, or with no element node.
                bool ItemDecl = this.isItemDecl(new HashSetSupport());
                if (!modified && ItemDecl)
                {
                    m_elem = ELEM_ITEM;
                }
                return ItemDecl;
            }

        }
        public bool isItemDecl(HashSetSupport path) {
            if (path.Contains(this)) {
                // substitutionGroup属性が循環している場合
                return false;
            }

            // The path holds the declarations visited so far; it is shared through the whole
            // recursive walk.
            path.Add(this);

            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                lock (v) {
                    int i = ElementNode;
                    if (i != -1) {
                        return v.isDefinedAsItemSubstitutable(i);
                    }
                }
            }

            // A declaration with a head defers to that head. A declaration without one is an item
            // only when it is itself the item element in the instance namespace.
            if (subGroupNamespaceURI != null && subGroupLocalName != null) {
                return this.isItemDecl(subGroupNamespaceURI, subGroupLocalName, path);
            }
            string itemDeclNS = OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            string itemDeclName = Name;
            return itemDeclNS != null && itemDeclName != null
                && itemSet.Contains(itemDeclName) && XBRLStringManager.isXbrlInsNsURI(itemDeclNS);
        }
        private bool isItemDecl(string subGroupNamespaceURI, string subGroupLocalName) {
            return this.isItemDecl(subGroupNamespaceURI, subGroupLocalName, new HashSetSupport());
        }
        private bool isItemDecl(string subGroupNamespaceURI, string subGroupLocalName, HashSetSupport path) {
            if (subGroupNamespaceURI != null && subGroupLocalName != null) {
                // The instance namespace is answered from itemSet. A head in any other namespace
                // is resolved to its declaration, which is then asked recursively with the same
                // path, so a chain such as A to B to A ends with false.
                if (XBRLStringManager.isXbrlInsNsURI(subGroupNamespaceURI)) {
                    return itemSet.Contains(subGroupLocalName);
                }
                TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isDefinedAsItemSubstitutable(subGroupNamespaceURI, subGroupLocalName);
                }
                XMLSchema owner = OwnerXMLSchema;
                ElementDecl parentDecl = XMLSchemaUtils.getElementDecl(owner, subGroupNamespaceURI, subGroupLocalName);
                if (parentDecl != null) {
                    return ((ElementDeclInt)parentDecl).isItemDecl(path);
                }
            }
            return false;
        }
        public bool TupleDecl
        {
            get
            {
                // Same three-step order as ItemDecl: the cache, a head in the instance namespace,
                // the corpus, then the recursive walk. Only positive results are cached.
                var isModified = this.isModified();
                if (!isModified && (this.m_elem != ELEM_NONE))
                {
                    return (m_elem == ELEM_TUPLE);
                }
                else
                {
                    bool isDefinedAsTupleSubstitutable;
                    if (XBRLStringManager.isXbrlInsNsURI(this.subGroupNamespaceURI))
                    {
                        isDefinedAsTupleSubstitutable = tupleSet.Contains(this.subGroupLocalName);
                        if (!isModified && isDefinedAsTupleSubstitutable)
                        {
                            this.m_elem = ELEM_TUPLE;
                        }
                        return isDefinedAsTupleSubstitutable;
                    }
                    else
                    {
                        var tso = (TaxonomySetImpl)this.OwnerXMLSchema.OwnerTaxonomySet;
                        var v = this.Validator;
                        if (v != null && !tso.isModified())
                        {
                            lock (v)
                            {
                                var elementNode = this.ElementNode;
                                if (elementNode != -1)
                                {
                                    isDefinedAsTupleSubstitutable = v.isDefinedAsTupleSubstitutable(elementNode);
                                    if (!isModified && isDefinedAsTupleSubstitutable)
                                    {
                                        this.m_elem = ELEM_TUPLE;
                                    }
                                    return isDefinedAsTupleSubstitutable;
                                }
                            }
                        }
                        var elementDeclOfTuple = this.isTupleDecl(new HashSetSupport());
                        if (!isModified && elementDeclOfTuple)
                        {
                            this.m_elem = ELEM_TUPLE;
                        }
                        return elementDeclOfTuple;
                    }
                }
            }
        }
        public bool isTupleDecl(HashSetSupport path) {
            if (path.Contains(this)) {
                // substitutionGroup属性が循環している場合
                return false;
            }

            // Same walk as isItemDecl, with tupleSet in place of itemSet. A declaration without a
            // head is a tuple only when it is the tuple element of the instance namespace.
            path.Add(this);

            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                lock (v) {
                    int i = ElementNode;
                    if (i != -1) {
                        return v.isDefinedAsTupleSubstitutable(i);
                    }
                }
            }

            if (subGroupNamespaceURI != null && subGroupLocalName != null) {
                return this.isTupleDecl(subGroupNamespaceURI, subGroupLocalName, path);
            }
            string tupleDeclNS = OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            string tupleDeclName = Name;
            return tupleDeclNS != null && tupleDeclName != null
                && tupleSet.Contains(tupleDeclName) && XBRLStringManager.isXbrlInsNsURI(tupleDeclNS);
        }
        private bool isTupleDecl(string subGroupNamespaceURI, string subGroupLocalName) {
            return this.isTupleDecl(subGroupNamespaceURI, subGroupLocalName, new HashSetSupport());
        }
        /// <summary>
        /// Resolves the head the same way as the item walk, recursing through the head's
        /// declaration with the shared path.
        /// </summary>
        private bool isTupleDecl(string subGroupNamespaceURI, string subGroupLocalName, HashSetSupport path) {
            if (subGroupNamespaceURI != null && subGroupLocalName != null) {
                if (XBRLStringManager.isXbrlInsNsURI(subGroupNamespaceURI)) {
                    return tupleSet.Contains(subGroupLocalName);
                }
                TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isDefinedAsTupleSubstitutable(subGroupNamespaceURI, subGroupLocalName);
                }
                XMLSchema owner = OwnerXMLSchema;
                ElementDecl parentDecl = XMLSchemaUtils.getElementDecl(owner, subGroupNamespaceURI, subGroupLocalName);
                if (parentDecl != null) {
                    return ((ElementDeclInt)parentDecl).isTupleDecl(path);
                }
            }
            return false;
        }
        public bool PartDecl
        {
            get
            {
                // Part classification differs from item and tuple in that the heads it recognises
                // directly are in the XBRL linkbase namespace, not the instance namespace.
                bool isModified = this.isModified();
                if (!isModified && (this.m_elem != ELEM_NONE))
                {
                    return (m_elem == ELEM_PART);
                }
                if (XBRLStringManager.isXbrlLinkbaseNsURI(this.subGroupNamespaceURI))
                {
                    // substitutionGroupの名前空間が"http://www.xbrl.org/2003/linkbase"の場合
                    bool isSubstitutablePart = partSet.Contains(this.subGroupLocalName);
                    if (!isModified && isSubstitutablePart)
                    {
                        this.m_elem = ELEM_PART;
                    }
                    return isSubstitutablePart;
                }
                TaxonomySetImpl tso = (TaxonomySetImpl)this.OwnerXMLSchema.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified())
                {
                    lock (v)
                    {
                        int i = ElementNode;
                        if (i != -1)
                        {
                            bool isSubstitutablePart = v.isDefinedAsPartSubstitutable(i);
                            if (!isModified && isSubstitutablePart)
                            {
                                m_elem = ELEM_PART;
                            }
                            return isSubstitutablePart;
                        }
                    }
                }
                bool result2 = this.isPartDecl(new HashSetSupport());
                if (!isModified && result2)
                {
                    m_elem = ELEM_PART;
                }
                return result2;
            }

        }
        /// <summary>
        /// Same visited-set walk, ending at the part element of the linkbase namespace when no head
        /// is set.
        /// </summary>
        public bool isPartDecl(HashSetSupport path) {
            if (path.Contains(this)) {
                // substitutionGroup属性が循環している場合
                return false;
            }

            path.Add(this);

            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                lock (v) {
                    int i = ElementNode;
                    if (i != -1) {
                        return v.isDefinedAsPartSubstitutable(i);
                    }
                }
            }

            if (subGroupNamespaceURI != null && subGroupLocalName != null) {
                return this.isPartDecl(subGroupNamespaceURI, subGroupLocalName, path);
            }
            string partDeclNS = OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
            string partDeclName = Name;
            return partDeclNS != null && partDeclName != null
                && partSet.Contains(partDeclName) && XBRLStringManager.isXbrlLinkbaseNsURI(partDeclNS);
        }
        /// <summary>
        /// A linkbase-namespace head is checked against partSet; other heads resolve to
        /// declarations and recurse.
        /// </summary>
        private bool isPartDecl(string subGroupNamespaceURI, string subGroupLocalName, HashSetSupport path) {
            if (subGroupNamespaceURI != null && subGroupLocalName != null) {
                if (XBRLStringManager.isXbrlLinkbaseNsURI(subGroupNamespaceURI)) {
                    return partSet.Contains(subGroupLocalName);
                }
                TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isDefinedAsPartSubstitutable(subGroupNamespaceURI, subGroupLocalName);
                }
                XMLSchema owner = OwnerXMLSchema;
                ElementDecl parentDecl = XMLSchemaUtils.getElementDecl(owner, subGroupNamespaceURI, subGroupLocalName);
                if (parentDecl != null) {
                    return ((ElementDeclInt)parentDecl).isPartDecl(path);
                }
            }
            return false;
        }
        public bool canSubstituteElement(string namespaceURI, string name) {
            // A null name is refused explicitly; a null namespace is allowed and compared as is.
            if (name == null) {
                throw new NullReferenceException();
            }
            return this.canSubstituteElement(namespaceURI, name, new HashSetSupport());
        }
        public bool canSubstituteElement(string namespaceURI, string name, HashSetSupport path) {
            if (path.Contains(this)) {
                // substitutionGroup属性が循環している場合
                return false;
            }

            path.Add(this);

            // Matching is done in this order: itself, then its direct head, then the corpus or the
            // head's own chain. For example, if C has head B and B has head A, asking C about A
            // fails both direct tests and then recurses to B, whose direct head matches.
            if (XBRLUtils.equals(name, Name) && XBRLUtils.equals(namespaceURI, Namespace)) {
                return true;
            }
            if (subGroupNamespaceURI == null || subGroupLocalName == null) {
                return false;
            }
            if (XBRLUtils.equals(name, subGroupLocalName) && XBRLUtils.equals(namespaceURI, subGroupNamespaceURI)) {
                return true;
            }
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                lock (v) {
                    int i = ElementNode;
                    // Without an element node, the validator is asked through the head's name
                    // instead.
                    if (i != -1) {
                        return v.isDefinedAsSubstitutable(i, namespaceURI, name);
                    }
                    return v.isDefinedAsSubstitutable(subGroupNamespaceURI, subGroupLocalName, namespaceURI, name);
                }
            } else {
                // Without a usable validator, the head is looked up across the taxonomy set and
                // asked recursively with the same path; an unknown head gives false.
                ElementDeclInt decl = (ElementDeclInt)tso.getElementDecl(subGroupNamespaceURI, subGroupLocalName);
                return decl != null ? decl.canSubstituteElement(namespaceURI, name, path) : false;
            }
        }
        public bool canSetAttribute(string namespaceURI, string name) {
            if (name == null) {
                throw new NullReferenceException();
            }
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            // The corpus answers by element node when possible; otherwise the attribute definition
            // type is read from the schema model, and only a type of 1 refuses.
            if (v != null && !tso.isModified()) {
                lock (v) {
                    int i = ElementNode;
                    if (i != -1) {
                        return v.isDefinedAsSettable(i, namespaceURI, name);
                    }
                }
            }
            short attrDefType = XMLSchemaUtils.getAttrDefType(this, namespaceURI, name);
            return attrDefType != 1;
        }
        public bool hasDescendantOrSelfTypeOf(string namespaceURI, string name) {
            if (name == null) {
                throw new NullReferenceException();
            }
            // A merged type object, when one is found for this declaration, answers the question
            // itself. Otherwise only the named type is compared directly or through the corpus,
            // and anything else gives false.
            DerivedType mergedType = XMLSchemaUtils.getType(this);
            if (mergedType != null) {
                return mergedType.isDescendantOrSelfTypeOf(namespaceURI, name);
            }
            if (typeNamespaceURI != null && typeLocalName != null) {
                if (XBRLUtils.equals(name, typeLocalName) && XBRLUtils.equals(namespaceURI, typeNamespaceURI)) {
                    return true;
                }
                TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    lock (v) {
                        return v.isDefinedAsDescendantOrSelfType(typeNamespaceURI, typeLocalName, namespaceURI, name);
                    }
                }
            }
            return false;
        }
        private bool isNumericItemType(string typeNamespaceURI, string typeLocalName) {
            // Every type test follows this shape: use the corpus while the taxonomy set is
            // unmodified, otherwise walk base types in the model with a fresh visited set.
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                return v.isNumericItemType(typeNamespaceURI, typeLocalName);
            }
            return isNumericItemType(typeNamespaceURI, typeLocalName, new HashSetSupport());
        }
        private bool isNumericItemType(string typeNamespaceURI, string typeLocalName, HashSetSupport path) {
            if (typeNamespaceURI != null && typeLocalName != null) {
                XMLSchema owner = OwnerXMLSchema;
                TaxonomySetImpl tso = (TaxonomySetImpl)owner.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isNumericItemType(typeNamespaceURI, typeLocalName);
                }
                // Types in the instance namespace end the walk. Any other type is resolved to a
                // content type, from the taxonomy set or from the owner schema if the owner is not
                // yet in the set, and its base type is tested in turn.
                if (XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)) {
                    return XBRLStringManager.isNumericType(typeLocalName);
                }
                ContentType ct = XMLSchemaUtils.getContentType(tso, typeNamespaceURI, typeLocalName);
                if (ct == null && !tso.AllSchemas.contains(owner)) {
                    ct = XMLSchemaUtils.getContentType(owner, typeNamespaceURI, typeLocalName);
                }
                if (ct != null) {
                    // The visited set holds content types, so a base type chain that loops back
                    // returns false instead of recursing forever.
                    if (path.Contains(ct)) {
                        return false;
                    }
                    path.Add(ct);
                    return isNumericItemType(ct.BaseNamespaceURI, ct.BaseLocalName, path);
                }
            }
            return false;
        }
        private bool isNumericItemType(ContentType contentType) {
            // An absent anonymous content type is not numeric; otherwise its base type is tested.
            if (contentType != null) {
                return isNumericItemType(contentType.BaseNamespaceURI, contentType.BaseLocalName);
            }
            return false;
        }

        /// <summary>
        /// Same shape as the numeric test, but a type in the instance namespace qualifies when it
        /// is either numeric or non-numeric, that is, any standard item type.
        /// </summary>
        private bool isItemType(string typeNamespaceURI, string typeLocalName) {
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                return v.isItemType(typeNamespaceURI, typeLocalName);
            }
            return isItemType(typeNamespaceURI, typeLocalName, new HashSetSupport());
        }
        private bool isItemType(string typeNamespaceURI, string typeLocalName, HashSetSupport path) {
            if (typeNamespaceURI != null && typeLocalName != null) {
                XMLSchema owner = OwnerXMLSchema;
                TaxonomySetImpl tso = (TaxonomySetImpl)owner.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isItemType(typeNamespaceURI, typeLocalName);
                }
                if (XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)) {
                    return XBRLStringManager.isNumericType(typeLocalName) || XBRLStringManager.isNonNumericType(typeLocalName);
                }
                ContentType ct = XMLSchemaUtils.getContentType(tso, typeNamespaceURI, typeLocalName);
                if (ct == null && !tso.AllSchemas.contains(owner)) {
                    ct = XMLSchemaUtils.getContentType(owner, typeNamespaceURI, typeLocalName);
                }
                if (ct != null) {
                    if (path.Contains(ct)) {
                        return false;
                    }
                    path.Add(ct);
                    return isItemType(ct.BaseNamespaceURI, ct.BaseLocalName, path);
                }
            }
            return false;
        }

        private bool isMonetaryItemType(string typeNamespaceURI, string typeLocalName) {
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                return v.isMonetaryItemType(typeNamespaceURI, typeLocalName);
            }
            return isMonetaryItemType(typeNamespaceURI, typeLocalName, new HashSetSupport());
        }
        /// <summary>
        /// The same walk, ending at monetaryItemTypeSet. For example, a type ext:Amount whose
        /// content type has a base in the instance namespace named by TYPE_MONETARY_ITEM resolves
        /// in two steps to true.
        /// </summary>
        private bool isMonetaryItemType(string typeNamespaceURI, string typeLocalName, HashSetSupport path) {
            if (typeNamespaceURI != null && typeLocalName != null) {
                XMLSchema owner = OwnerXMLSchema;
                TaxonomySetImpl tso = (TaxonomySetImpl)owner.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isMonetaryItemType(typeNamespaceURI, typeLocalName);
                }
                if (XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)) {
                    return monetaryItemTypeSet.Contains(typeLocalName);
                }
                ContentType ct = XMLSchemaUtils.getContentType(tso, typeNamespaceURI, typeLocalName);
                if (ct == null && !tso.AllSchemas.contains(owner)) {
                    ct = XMLSchemaUtils.getContentType(owner, typeNamespaceURI, typeLocalName);
                }
                if (ct != null) {
                    if (path.Contains(ct)) {
                        return false;
                    }
                    path.Add(ct);
                    return isMonetaryItemType(ct.BaseNamespaceURI, ct.BaseLocalName, path);
                }
            }
            return false;
        }
        private bool isMonetaryItemType(ContentType contentType) {
            if (contentType != null) {
                return isMonetaryItemType(contentType.BaseNamespaceURI, contentType.BaseLocalName);
            }
            return false;
        }

        private bool isSharesItemType(string typeNamespaceURI, string typeLocalName) {
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                return v.isSharesItemType(typeNamespaceURI, typeLocalName);
            }
            return isSharesItemType(typeNamespaceURI, typeLocalName, new HashSetSupport());
        }
        /// <summary>
        /// The same walk, ending at sharesItemTypeSet for types in the instance namespace.
        /// </summary>
        private bool isSharesItemType(string typeNamespaceURI, string typeLocalName, HashSetSupport path) {
            if (typeNamespaceURI != null && typeLocalName != null) {
                XMLSchema owner = OwnerXMLSchema;
                TaxonomySetImpl tso = (TaxonomySetImpl)owner.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isSharesItemType(typeNamespaceURI, typeLocalName);
                }
                if (XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)) {
                    return sharesItemTypeSet.Contains(typeLocalName);
                }
                ContentType ct = XMLSchemaUtils.getContentType(tso, typeNamespaceURI, typeLocalName);
                if (ct == null && !tso.AllSchemas.contains(owner)) {
                    ct = XMLSchemaUtils.getContentType(owner, typeNamespaceURI, typeLocalName);
                }
                if (ct != null) {
                    if (path.Contains(ct)) {
                        return false;
                    }
                    path.Add(ct);
                    return isSharesItemType(ct.BaseNamespaceURI, ct.BaseLocalName, path);
                }
            }
            return false;
        }
        private bool isSharesItemType(ContentType contentType) {
            if (contentType != null) {
                return isSharesItemType(contentType.BaseNamespaceURI, contentType.BaseLocalName);
            }
            return false;
        }

        private bool isPureItemType(string typeNamespaceURI, string typeLocalName) {
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                return v.isPureItemType(typeNamespaceURI, typeLocalName);
            }
            return isPureItemType(typeNamespaceURI, typeLocalName, new HashSetSupport());
        }
        /// <summary>
        /// The same walk, ending at pureItemTypeSet for types in the instance namespace.
        /// </summary>
        private bool isPureItemType(string typeNamespaceURI, string typeLocalName, HashSetSupport path) {
            if (typeNamespaceURI != null && typeLocalName != null) {
                XMLSchema owner = OwnerXMLSchema;
                TaxonomySetImpl tso = (TaxonomySetImpl)owner.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isPureItemType(typeNamespaceURI, typeLocalName);
                }
                if (XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)) {
                    return pureItemTypeSet.Contains(typeLocalName);
                }
                ContentType ct = XMLSchemaUtils.getContentType(tso, typeNamespaceURI, typeLocalName);
                if (ct == null && !tso.AllSchemas.contains(owner)) {
                    ct = XMLSchemaUtils.getContentType(owner, typeNamespaceURI, typeLocalName);
                }
                if (ct != null) {
                    if (path.Contains(ct)) {
                        return false;
                    }
                    path.Add(ct);
                    return isPureItemType(ct.BaseNamespaceURI, ct.BaseLocalName, path);
                }
            }
            return false;
        }
        private bool isPureItemType(ContentType contentType) {
            if (contentType != null) {
                return isPureItemType(contentType.BaseNamespaceURI, contentType.BaseLocalName);
            }
            return false;
        }

        private bool isFractionItemType(string typeNamespaceURI, string typeLocalName) {
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                return v.isFractionItemType(typeNamespaceURI, typeLocalName);
            }
            return isFractionItemType(typeNamespaceURI, typeLocalName, new HashSetSupport());
        }
        /// <summary>
        /// The same walk, ending at fractionItemTypeSet; the ContentType setter depends on this to
        /// allow complex content on items.
        /// </summary>
        private bool isFractionItemType(string typeNamespaceURI, string typeLocalName, HashSetSupport path) {
            if (typeNamespaceURI != null && typeLocalName != null) {
                XMLSchema owner = OwnerXMLSchema;
                TaxonomySetImpl tso = (TaxonomySetImpl)owner.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isFractionItemType(typeNamespaceURI, typeLocalName);
                }
                if (XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)) {
                    return fractionItemTypeSet.Contains(typeLocalName);
                }
                ContentType ct = XMLSchemaUtils.getContentType(tso, typeNamespaceURI, typeLocalName);
                if (ct == null && !tso.AllSchemas.contains(owner)) {
                    ct = XMLSchemaUtils.getContentType(owner, typeNamespaceURI, typeLocalName);
                }
                if (ct != null) {
                    if (path.Contains(ct)) {
                        return false;
                    }
                    path.Add(ct);
                    return isFractionItemType(ct.BaseNamespaceURI, ct.BaseLocalName, path);
                }
            }
            return false;
        }
        private bool isFractionItemType(ContentType contentType) {
            if (contentType != null) {
                return isFractionItemType(contentType.BaseNamespaceURI, contentType.BaseLocalName);
            }
            return false;
        }

        private bool isQNameType(string typeNsURI, string typeLName, SetSupport path) {
            // Unlike the item type walks, the visited set holds local names, and a null name ends
            // the search. The chain is followed through both simple and content types until
            // xs:QName in the XML Schema namespace is reached.
            if (typeLName == null || path.Contains(typeLName)) {
                return false;
            }
            path.Add(typeLName);
            if ("QName".Equals(typeLName) && XBRLStringManager.isXmlSchemaNsURI(typeNsURI)) {
                return true;
            }
            TaxonomySet otaxoSet = OwnerXMLSchema.OwnerTaxonomySet;
            SimpleType mergedSimpleType = XMLSchemaUtils.getSimpleType(otaxoSet, typeNsURI, typeLName);
            if (mergedSimpleType != null) {
                return isQNameType(mergedSimpleType.BaseNamespaceURI, mergedSimpleType.BaseLocalName, path);
            }
            ContentType mergedContentType = XMLSchemaUtils.getContentType(otaxoSet, typeNsURI, typeLName);
            if (mergedContentType != null) {
                return isQNameType(mergedContentType.BaseNamespaceURI, mergedContentType.BaseLocalName, path);
            }
            return false;
        }
        private bool isQNameItemType(string typeNamespaceURI, string typeLocalName) {
            TaxonomySetImpl tso = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
            XBRLValidator v = Validator;
            if (v != null && !tso.isModified()) {
                return v.isQNameItemType(typeNamespaceURI, typeLocalName);
            }
            return isQNameItemType(typeNamespaceURI, typeLocalName, new HashSetSupport());
        }
        /// <summary>
        /// The same walk as the other item types, ending at qNameItemTypeSet for types in the
        /// instance namespace.
        /// </summary>
        private bool isQNameItemType(string typeNamespaceURI, string typeLocalName, HashSetSupport path) {
            if (typeNamespaceURI != null && typeLocalName != null) {
                XMLSchema owner = OwnerXMLSchema;
                TaxonomySetImpl tso = (TaxonomySetImpl)owner.OwnerTaxonomySet;
                XBRLValidator v = Validator;
                if (v != null && !tso.isModified()) {
                    return v.isQNameItemType(typeNamespaceURI, typeLocalName);
                }
                if (XBRLStringManager.isXbrlInsNsURI(typeNamespaceURI)) {
                    return qNameItemTypeSet.Contains(typeLocalName);
                }
                ContentType ct = XMLSchemaUtils.getContentType(tso, typeNamespaceURI, typeLocalName);
                if (ct == null && !tso.AllSchemas.contains(owner)) {
                    ct = XMLSchemaUtils.getContentType(owner, typeNamespaceURI, typeLocalName);
                }
                if (ct != null) {
                    if (path.Contains(ct)) {
                        return false;
                    }
                    path.Add(ct);
                    return isQNameItemType(ct.BaseNamespaceURI, ct.BaseLocalName, path);
                }
            }
            return false;
        }
        private bool isQNameItemType(ContentType contentType) {
            if (contentType != null) {
                return isQNameItemType(contentType.BaseNamespaceURI, contentType.BaseLocalName);
            }
            return false;
        }

        /// <summary>
        /// Resets all three caches to unknown, so the next classification getter recomputes from
        /// the current substitution group and type.
        /// </summary>
        private void clearElemInfoCache() {
            this.m_elem = ELEM_NONE;
            this.m_item = ITEM_NONE;
            this.m_numeric = NUMERIC_NONE;
        }
        /// <summary>
        /// The link and label methods below all delegate to LinkbaseUtils with this declaration as
        /// the anchor.
        /// </summary>
        public Link getLink(LinkType linkType) {
            return LinkbaseUtils.getLink(this, linkType);
        }
        public LinkModelList getChildRelationLinkModels(LinkType linkType, RelationLinkFilter filter,
                                                     string role, string arcrole) {
            return LinkbaseUtils.getChildRelationLinkModels(this, linkType, filter, role, arcrole);
        }
        public LinkModelList getParentRelationLinkModels(LinkType linkType, RelationLinkFilter filter,
                                                      string role, string arcrole) {
            return LinkbaseUtils.getParentRelationLinkModels(this, linkType, filter, role, arcrole);
        }
        public LinkModelList getResourceLinkModels(LinkType linkType, ResourceLinkFilter filter,
                                                string role, string arcrole) {
            return LinkbaseUtils.getResourceLinkModels(this, linkType, filter, role, arcrole);
        }
        public LinkModelList getResourceLinkModels(LinkType linkType, ResourceLinkFilter filter,
                                  string role, string arcrole, string resRole, string lang) {
            return LinkbaseUtils.getResourceLinkModels(this, linkType, filter,
                role, arcrole, resRole, lang);
        }
        public Label getStandardLabel(string lang) {
            return LinkbaseUtils.getStandardLabel(this, lang);
        }
        public Label getLabel(string resRole, string lang) {
            return LinkbaseUtils.getLabel(this, resRole, lang);
        }
        public Label getLabel(string role, string arcrole, string resRole, string lang) {
            return LinkbaseUtils.getLabel(this, role, arcrole, resRole, lang);
        }
        public RelationLinkModel addChild(LinkType linkType, Anchor childAnchor,
                                                XLinkDecl xlDecl, string arcrole) {
            return LinkbaseUtils.addChild(this, linkType, childAnchor, xlDecl, arcrole);
        }
        public RelationLinkModel insertChild(LinkType linkType, Anchor childAnchor, Anchor refAnchor,
                                                XLinkDecl xlDecl, string arcrole) {
            return LinkbaseUtils.insertChild(this, linkType, childAnchor, refAnchor, xlDecl, arcrole);
        }
        public ResourceLinkModel addResource(LinkType linkType, Resource resource,
                                                 XLinkDecl xlDecl, string arcrole, string destResRole) {
            return LinkbaseUtils.addResource(this, linkType, resource, xlDecl, arcrole, destResRole);
        }
        public ResourceLinkModel addLabel(string labelValue, string lang,
                                                 XLinkDecl xlDecl, string destResRole) {
            return LinkbaseUtils.addLabel(this, labelValue, lang, xlDecl, destResRole);
        }
        public void updateSchemaCorpusIfNeeded() {
            XBRLValidator v = Validator;
            if (v != null) {
                lock (v) {
                    // The validator's CorpusCount acts as a version. The node is looked up again
                    // only when it differs from the count seen last, all under the validator's
                    // lock.
                    if (m_corpusCount != v.CorpusCount) {
                        string name = Name;
                        SchemaCorpus schemaCorpus = v.UsrSchemaCorpus;
                        int namespaceNode = ((XMLSchemaInt)OwnerXMLSchema).NamespaceNode;
                        // Global lookup by the owner schema's namespace node and the interned
                        // name; a missing namespace node or name gives -1.
                        m_elementNode = (namespaceNode != -1 && name != null)
                                        ? schemaCorpus.getElemOfNamespace(namespaceNode, string.Intern(name))
                                        : -1;
                        bool loading = ((TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet).isLoading();
                        // The local-declaration fallback is not tried during loading. The count is
                        // recorded only when a node was found or loading is over, so a miss during
                        // loading is tried again on the next call.
                        if (m_elementNode == -1 && !loading) {
                            m_elementNode = LocalElementNode;
                        }
                        if (m_elementNode != -1 || !loading) {
                            m_corpusCount = v.CorpusCount;
                        }
                    }
                }
            } else {
                // Without a validator there is no corpus, so the node is reset to -1.
                m_elementNode = -1;
            }
        }
        private ElementDecl ParentElementDecl {
            get {
                XMLSchema owner = OwnerXMLSchema;
                // A global declaration has no parent. For a local one, the complex content model
                // groups of every global declaration in the owner schema are searched, sharing one
                // set of model groups already searched.
                if (!owner.ElementDecls.contains(this)) {
                    SetSupport procSet = new HashSetSupport();
                    ElementDeclList decls = owner.ElementDecls;
                    for (int i = 0, isize = decls.size(); i < isize; i++) {
                        ElementDecl decl = decls.get(i);
                        ContentType ct = XMLSchemaUtils.getContentType(decl);
                        if (ct != null && ct.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX) {
                            ModelGroup modelGroup = ((ComplexContent)ct).ModelGroup;
                            if (modelGroup != null) {
                                ElementDecl parentDecl = getParentElementDecl(decl, modelGroup, procSet);
                                if (parentDecl != null) {
                                    return parentDecl;
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// procSet keeps each model group from being searched twice. Nested model groups
        /// are searched depth-first, and the first match wins.
        /// </summary>
        private ElementDecl getParentElementDecl(ElementDecl curElemDecl, ModelGroup modelGroup, SetSupport procSet) {
            // Comparing curElemDecl with this ensures a declaration is never reported as its own
            // parent.
            if (procSet.Contains(modelGroup) || curElemDecl == this) {
                return null;
            }
            procSet.Add(modelGroup);
            ParticleList plist = modelGroup.ParticlesEx;
            for (int i = 0, isize = plist.size(); i < isize; i++) {
                Particle particle = plist.get(i);
                if (particle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL) {
                    // Matching is by reference, so only this exact declaration object inside a
                    // group counts as a hit.
                    if (particle == this) {
                        return curElemDecl;
                    }
                }
                else if (particle is ModelGroup) {
                    ElementDecl parentDecl = getParentElementDecl(curElemDecl, (ModelGroup)particle, procSet);
                    if (parentDecl != null) {
                        return parentDecl;
                    }
                }
            }
            return null;
        }
        public string validate(string str, NamespacePrefixMap nsPrefixMap) {
            string normalizedStr = null;
            XBRLValidator v = Validator;
            if (v != null) {
                string typeNsURI = TypeNamespaceURI;
                string typeName = TypeLocalName;
                // Finalized is read before the lock, and the element node inside it. Checking
                // against the element node needs both a node and a finalized state.
                bool finalized = Finalized;
                lock (v) {
                    int i = ElementNode;
                    if (i != -1 && finalized) {
                        normalizedStr = v.validateElement(str, i, null, nsPrefixMap);
                    } else if (typeNsURI != null && typeName != null) {
                        if (!XMLSchemaUtils.isTypeModified(OwnerXMLSchema.OwnerTaxonomySet, typeNsURI, typeName)) {
                            normalizedStr = v.validate(str, typeNsURI, typeName, null, nsPrefixMap);
                        }
                    }
                }
            }
            return normalizedStr;
        }
        public override bool isModified() {
            return isModified(null);
        }
        public override bool isModified(SetSupport procSet) {
            XMLSchema owner = OwnerXMLSchema;

            TaxonomySetImpl otaxoSet = (TaxonomySetImpl)owner.OwnerTaxonomySet;
            // If the whole taxonomy set is unmodified, nothing in it can be, so the answer is
            // false without further checks.
            if (!otaxoSet.isModified(procSet)) {
                return false;
            }

            if (base.isModified(procSet)) {
                return true;
            }
            if (procSet == null) {
                procSet = new HashSetSupport();
            }
            // The set guards against cycles, for example two declarations that are each other's
            // substitution group head.
            if (procSet.Contains(this)) {
                return false;
            } else {
                procSet.Add(this);
            }
            // Modification of the simple type, the content type or the head declaration is copied
            // into this declaration's own flag, so later reads stop at the base check.
            SimpleType simpleType = SimpleType;
            if (XMLSchemaUtils.isModified(simpleType, procSet)) {
                setModified(true);
                return true;
            }
            ContentType contentType = ContentType;
            if (XMLSchemaUtils.isModified(contentType, procSet)) {
                setModified(true);
                return true;
            }

            if (this.subGroupLocalName != null) {
                ElementDecl decl = otaxoSet.getElementDecl(this.subGroupNamespaceURI, this.subGroupLocalName);
                if (decl != null) {
                    if (XMLSchemaUtils.isModified(decl, procSet)) {
                        setModified(true);
                        return true;
                    }
                }
            }
            return false;
        }

        public override void setModified(bool modified) {
            setModified(modified, null);
        }
        public override void setModified(bool modified, SetSupport procSet) {
            // Setting true when already true returns at once, which also stops propagation loops.
            // Nothing is recorded while the taxonomy set is loading, and the caches are not
            // cleared then either.
            if (modified && modified == this.m_modified) {
                return;
            }
            XMLSchema owner = OwnerXMLSchema;
            TaxonomySetImpl tso = (TaxonomySetImpl)owner.OwnerTaxonomySet;
            if (tso.isLoading()) {
                return;
            }
            base.setModified(modified, procSet);
            // Setting true marks the owner schema as modified. Setting false clears the flags on
            // this declaration's anonymous simple and content types.
            if (modified) {
                XMLSchemaUtils.setModified(owner, true, procSet);
            } else {
                SimpleType simpleType = SimpleType;
                XMLSchemaUtils.setModified(simpleType, false, procSet);

                ContentType contentType = ContentType;
                XMLSchemaUtils.setModified(contentType, false, procSet);
            }
            // Any recorded change of state invalidates the cached item, tuple, part and numeric
            // kinds.
            clearElemInfoCache();
        }
        public LinkList OwnerRelationLinks {
            get {
                // Returns the shared empty list until the first link is added, so callers must not
                // add to the returned list directly.
                lock (this) {
                    if (m_relLinkList == null) {
                        return EMPTY_LINK_LIST;
                    } else {
                        return m_relLinkList;
                    }
                }
            }
        }
        public void addOwnerRelationLink(RelationLink relLink) {
            lock (this) {
                // The list is created on the first add under lock(this), the same lock used by the
                // read and remove methods.
                if (m_relLinkList == null) {
                    m_relLinkList = new Common.Impl.LinkListImpl();
                }
                m_relLinkList.add(relLink);
            }
        }
        public bool removeOwnerRelationLink(RelationLink relLink) {
            lock (this) {
                if (m_relLinkList == null) {
                    return false;
                }
                return m_relLinkList.remove(relLink);
            }
        }
        public override string ToString() {
            // Gives "{namespace}name". For example, an empty namespace and the name Sales give
            // "{}Sales"; an empty or null name falls back to the base string.
            string nsURI = Utils.getNonNullString(Namespace);
            string name = Utils.getNonNullString(Name);
            if (name.Length > 0) {
                return "{" + nsURI + "}" + name;
            }
            return base.ToString();
        }
        private static readonly LinkList EMPTY_LINK_LIST = new EmptyLinkListImpl();
        /// <summary>
        /// The corpus version seen by the last successful node lookup; it is compared with the
        /// validator's CorpusCount.
        /// </summary>
        private long m_corpusCount;
        /// <summary>
        /// This declaration's node in the validator's corpus, or -1 when not yet found or when
        /// there is no validator.
        /// </summary>
        private int m_elementNode;
        private string m_name = null;
        private string id = null;
        private string typeNamespaceURI = null;
        private string typeLocalName = null;
        private string subGroupNamespaceURI = null;
        private string subGroupLocalName = null;
        private bool abst = false;
        private bool m_isAbstSpecified = false;
        private bool nillable = false;
        private bool m_isNillableSpecified = false;
        private string m_block = null;
        private string m_def = null;
        private string m_fin = null;
        private string m_fixed = null;
        private string m_form = null;
        private string m_baseURI = null;
        private string periodType = null;
        private string balance = null;
        private XSDocumentationListImpl m_documentationList = null;
        private AnnotationHolder m_annHolder = null;
        private ContentType m_contentType = null;
        private SimpleType m_simpleType = null;
        private UserAttrList m_atts = null;
        private Common.Impl.LinkListImpl m_relLinkList;
        private const short ELEM_NONE = 0;
        private const short ELEM_ITEM = 1;
        private const short ELEM_TUPLE = 2;
        private const short ELEM_PART = 3;
        /// <summary>
        /// Cache for item, tuple or part. It is trusted only while the declaration is unmodified,
        /// and cleared by setModified.
        /// </summary>
        private short m_elem = ELEM_NONE;
        private const short ITEM_NONE = 0;
        private const short ITEM_NUMERIC = 1;
        /// <summary>
        /// Cache for numeric items, written only by NumericItemDecl when the result is positive.
        /// </summary>
        private short m_item = ITEM_NONE;
        private const short NUMERIC_NONE = 0;
        private const short NUMERIC_MONETARY = 1;
        private const short NUMERIC_SHARES = 2;
        private const short NUMERIC_PURE = 3;
        private const short NUMERIC_FRACTION = 4;
        private const short NUMERIC_QNAME = 5;
        /// <summary>
        /// One shared cache for the numeric kind and QName item. Only one kind can be stored at a
        /// time, and each getter treats any other stored kind as false.
        /// </summary>
        private short m_numeric = NUMERIC_NONE;
        private static readonly HashSetSupport periodTypeSet = new HashSetSupport();
        private static readonly HashSetSupport balanceSet = new HashSetSupport();
        private static readonly HashSetSupport itemSet = new HashSetSupport();
        private static readonly HashSetSupport tupleSet = new HashSetSupport();
        private static readonly HashSetSupport partSet = new HashSetSupport();
        private static readonly HashSetSupport monetaryItemTypeSet = new HashSetSupport();
        private static readonly HashSetSupport sharesItemTypeSet = new HashSetSupport();
        private static readonly HashSetSupport pureItemTypeSet = new HashSetSupport();
        private static readonly HashSetSupport fractionItemTypeSet = new HashSetSupport();
        private static readonly HashSetSupport qNameItemTypeSet = new HashSetSupport();
        /// <summary>
        /// Fills the lookup sets once per type. Each set holds one or two constant names, used to
        /// recognise standard period types, balances, heads and item types.
        /// </summary>
        static ElementDeclImpl() {
            periodTypeSet.Add(ElementDecl_Fields.PERIOD_TYPE_INSTANT);
            periodTypeSet.Add(ElementDecl_Fields.PERIOD_TYPE_DURATION);
            balanceSet.Add(ElementDecl_Fields.BALANCE_DEBIT);
            balanceSet.Add(ElementDecl_Fields.BALANCE_CREDIT);
            itemSet.Add(XBRLWords_Fields.W_ITEM);
            tupleSet.Add(XBRLWords_Fields.W_TUPLE);
            partSet.Add(XBRLWords_Fields.W_PART);
            monetaryItemTypeSet.Add(ElementDecl_Fields.TYPE_MONETARY_ITEM);
            sharesItemTypeSet.Add(ElementDecl_Fields.TYPE_SHARES_ITEM);
            pureItemTypeSet.Add(ElementDecl_Fields.TYPE_PURE_ITEM);
            fractionItemTypeSet.Add(ElementDecl_Fields.TYPE_FRACTION_ITEM);
            qNameItemTypeSet.Add(PrimitiveItemTypes_Fields.TYPE_QName_ITEM);
        }
    }
}
