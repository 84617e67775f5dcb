namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
    using System;
    using System.Collections;


    using XBRLWords = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords;

    using XBRLStringManager = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;
    using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;
    using XMLSchemaUtils = Pelvitia.XML.XBRL.XWand.Helper.XMLSchemaUtils;
    using DocNamespacePrefixMapImpl = Pelvitia.XML.XBRL.XWand.Helper.NamespacePrefixMapImpl;
    using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;
    using TaxonomySet = Pelvitia.XML.XBRL.XWand.Taxonomy.TaxonomySet;
    using ElementDecl = Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl;
    using XMLSchema = Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema;
    using TaxonomySetImpl = Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl;
    using AttrDecl = Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl;
    using SimpleTypeValidationInfo = Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo;
    using NamespacePrefixMap = Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap;

    /// <summary>
    /// The implementation class for UserAttrList.
    /// UserAttrListImpl serializes (for compatibility,
    /// it uses a serialVersionUID), but since there is an Array List,
    /// the performance deteriorates very much.	
    /// 
    /// Also, in "marshall" and "unmarshall", the result is
    /// the same is performed.
    /// 
    /// Validation of the attribute value is implemented by the subclass.
    /// For that reason, the methods to obtain/change the value of the
    /// attribute recognize that it is abstract to some extent.
    /// If the subclass does not perform special processing, validation
    /// by the XML Schema is performed.
    /// </summary>
    [Serializable]
    public abstract class UserAttrListImpl : UserAttrList, XBRLWords
    {
        //----------------------------------------------------
        // instance variables
        //----------------------------------------------------

        /// <summary>
        /// Really, when the sub-class gives UserDefinedAttribute a value,
        /// it has wanted to implement it with special Manager.
        /// ( for example, it is xlink via LinkManager to XLinkElement )
        /// 
        /// but If using special Manager, there is a possibility for the
        /// checking process to be strict and to have done too much.It
        /// does not make demand that it must be special Manager
        /// method of special Manager... or XML Schema... ... so, it
        /// will do "special processing of API arrives, or in the case of
        /// other,can validate it by XML Schema.
        /// ( Limited implementation, have the ArrayList -> faster?
        /// or not, there is a possibility that becomes late also depend
        /// on the usage method.)
        /// </summary>
        private System.Collections.ArrayList atts;

        //----------------------------------------------------
        // public methods
        //----------------------------------------------------

        /// <summary>
        /// Retrieves the namespace URI of the attribute at a given index.
        /// If it is outside of the range of attribute processed by
        /// this object, an ArgumentOutOfRangeException is thrown.
        /// 
        /// It is assumed that there are no duplication in a pair of
        /// namespaces and localNames in the constructor of taking
        /// UserAttrList as the argument. (as it will become a mess
        /// the previous)
        /// </summary>
        public string getNamespaceURI(int index)
        {
            // The attribute list is created only by setAttribute, so any index lookup before the
            // first set behaves as out of range.
            if (atts == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            // An index outside the list throws ArgumentOutOfRangeException from the ArrayList
            // itself.
            UserAttr ua = (UserAttr) atts[index];
            return ua.NamespaceURI;
        }

        /// <summary>
        /// Retrieves the local name of the attribute at a given index.
        /// If it is outside of the range of attribute processed by
        /// this object, an ArgumentOutOfRangeException is thrown.
        /// </summary>
        public string getLocalName(int index)
        {
            if (atts == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            UserAttr ua = (UserAttr) atts[index];
            return ua.LocalName;
        }

        /// <summary>
        /// Retrieves the value of the attribute at a given index.
        /// If it is outside of the range of attribute processed
        /// by this object, an ArgumentOutOfRangeException is thrown.
        /// </summary>
        public string getValue(int index)
        {
            if (atts == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            UserAttr ua = (UserAttr) atts[index];
            return ua.Value;
        }

        /// <summary>
        /// Retrieves the value of the attribute with
        /// given namespaceURI, and localName.
        /// </summary>
        /// <param name="namespaceURI"> The namespace of searching attribute. </param>
        /// <param name="localName"> The localName of searching attribute. </param>
        /// <returns> If the corresponding attribute exists, it returns the value;
        /// if non-existent and others, it returns null. </returns>
        public string getValue(string namespaceURI, string localName)
        {
            // The lookup rules of getIndex apply here, so a null namespace matches an attribute
            // stored with an empty or null namespace.
            int index = this.getIndex(namespaceURI, localName);
            if (index >= 0)
            {
                return this.getValue(index);
            }
            return null;
        }

        /// <summary>
        /// Searches the index of the dependent attribute of the
        /// given namespaceURI and localName.
        /// </summary>
        /// <param name="namespaceURI"> The namespaceURI at which to look for the attribute.
        /// null is also assumed to be valid. </param>
        /// <param name="localName"> Search attribute localName. </param>
        /// <returns> If the corresponding attribute exists,
        /// it returns an index; if non-existent and others,it returns -1. </returns>
        public int getIndex(string namespaceURI, string localName)
        {
            // When no attribute has ever been set, the result is "not found" rather than an
            // exception.
            if (atts == null)
            {
                return -1;
            }
            // Null and empty namespaces are made equal by converting both sides to non-null
            // strings before comparing.
            namespaceURI = Utils.getNonNullString(namespaceURI);
            for (int i = 0, limit = atts.Count; i < limit; i++)
            {
                UserAttr ua = (UserAttr) atts[i];
                string anamespaceURI = Utils.getNonNullString(ua.NamespaceURI);
                // The local name is compared exactly. A null localName passed in never matches,
                // because Equals(null) returns false.
                if (anamespaceURI.Equals(namespaceURI) && ua.LocalName.Equals(localName))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Removes all attributes.
        /// </summary>
        public virtual void clear()
        {
            if (atts == null)
            {
                return;
            }
            // The list object is kept after clearing, so Length becomes 0 but getIndex still scans
            // an empty list.
            atts.Clear();
        }

        /// <summary>
        /// setAttribute() on the idea that the specified local name
        /// is a possible value, is an abstract method.
        /// It is composed along the following lines as default
        /// processing, is a concrete method.
        /// 
        /// Apart from an attribute of xlink, it is determined by this
        /// processing whether namespace or an attribute with
        /// the localName specified is applicable or not. (Naturally, the
        /// characteristic of XML is also considered)
        /// If permitted, perform a return with a value. Otherwise,
        /// an XBRLIllegalArgumentException is notified.
        /// </summary>
        /// <param name="namespaceURI"> The namespace of the attribute which will
        /// have a specified local name as its local name. </param>
        /// <param name="localName"> The local name of the attribute. </param>
        /// <param name="value"> Value of the attribute. </param>
        public virtual void setAttribute(string namespaceURI, string localName, string value)
        {
            // initialization
            if (atts == null)
            {
                // The list is created lazily with a small capacity, because most elements carry
                // few custom attributes.
                atts = new ArrayList(2);
            }
            // When localName is null, a NullReferenceException is thrown.
            if (localName == null)
            {
                // This check runs after the list is created, so a null localName leaves an empty
                // list behind but adds nothing.
                throw new NullReferenceException();
            }

            XBRLValidator val = Validator;
            if (val != null)
            {
                // name space Normalize
                XBRLDataProperties prop = DataProperties;
                // The namespace is validated as anyURI. Its normalized form replaces the input
                // only when normalization is enabled, and it is interned so that repeated
                // namespaces share one string.
                string normamespaceURI = val.validate(namespaceURI, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                if (normamespaceURI != null && prop.NormalizeValueEnabled)
                {
                    // normamespaceURI Because it has already performed checking by validate.
                    namespaceURI = string.Intern(normamespaceURI);
                }

                // NCName Normalize.
                string normLocalName = val.validateNCName(localName);
                // The local name is validated as an NCName and is replaced in the same way only
                // when normalization is on.
                if (normLocalName != null && prop.NormalizeValueEnabled)
                {
                    localName = string.Intern(normLocalName);
                }
            }

            // If taxonomy fragment is changing, validate the attribute
            if (!this.Changing && (!this.isSettableAttribute(namespaceURI, localName) || !this.isValidAttribute(namespaceURI, localName)))
            {
                // The settable and valid checks are skipped while the taxonomy set is changing.
                // Otherwise a rejected name throws, with the attribute and owner names as message
                // arguments.
                throw new XBRLIllegalArgumentException(4151, new string[] {Utils.getNonNullString(namespaceURI), Utils.getNonNullString(localName), this.OwnerNamespaceURI, this.OwnerLocalName});
            }

            // Validate attribute value.
            if (val != null)
            {
                // value Normalize.                              
                XBRLDataProperties prop = DataProperties;
                // Value validation runs after the name checks, so a normalized name is what gets
                // looked up in the validator.
                string normValue = validateValue(namespaceURI, localName, value);
                if (normValue != null && prop.NormalizeValueEnabled)
                {
                    // normValue Because it has already performed checking by validate.
                    value = string.Intern(normValue);
                }
            }

            // Does the source descend along the array, and exist already at the
            // same place? Since it calls getIndex( 1st time) and add( 0 is returned,
            // >0 is returned as set, it has no alternative but to wastefully look
            // it up twice in the array.
            int index = getIndex(namespaceURI, localName);
            // The lookup uses the possibly normalized names, so an attribute first set with
            // unnormalized names might not be found and a second entry could be added.
            UserAttr ua;
            if (index < 0)
            {
                // A new pair is appended to the end, and getIndex positions of earlier attributes
                // stay the same.
                ua = new UserAttr(namespaceURI, localName, value);
                atts.Add(ua);
            }
            else
            {
                // if exists, change it.
                ua = (UserAttr) atts[index];
                // Overwriting in place keeps the attribute's index stable while storing the
                // normalized names.
                ua.NamespaceURI = namespaceURI;
                ua.LocalName = localName;
                ua.Value = value;
            }
        }

        /// <summary>
        /// Sets the value of the attribute at a given index.
        /// If it is outside of the range of attribute processed by this object,
        /// the previous XBRLIllegalArgumentException occurs.
        /// But, a consideration is received this time, and
        /// ArrayIndexOutOfBoundsException occurs.
        /// When an exception occurs, there is a possibility carelessness,
        /// and deviation of the range will continue
        /// occurring inside the program, and a possibility not to throw it
        /// out as a bug noticeable when accessing it by any possibility.
        /// 
        /// If it becomes such a situation, modify data
        /// via setAttribute() rather than this method.
        /// </summary>
        public virtual void setValue(int index, string value)
        {
            // This goes through setAttribute, so a value changed by index gets the same validation
            // and normalization as one set by name.
            if (atts == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            UserAttr ua = (UserAttr) atts[index];
            string namespaceURI = ua.NamespaceURI;
            string localName = ua.LocalName;
            setAttribute(namespaceURI, localName, value);
        }

        /// <summary>
        /// Removes the value of the attribute at a given index.
        /// </summary>
        public virtual void removeAttribute(int index)
        {
            if (atts == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Removing shifts every later attribute down by one index.
            atts.RemoveAt(index);
        }

        /// <summary>
        /// Removes the value of the attribute at a given namespaceURI and
        /// localName.
        /// </summary>
        /// <param name="namespaceURI"> The namespace at which to look for the
        /// attribute. </param>
        /// <param name="localName"> The localName of searching attribute. </param>
        /// <returns> If the corresponding attribute exists, it returns true;
        /// if non-existent and others, it returns false. </returns>
        public bool removeAttribute(string namespaceURI, string localName)
        {
            // A missing attribute returns false instead of throwing.
            int index = getIndex(namespaceURI, localName);
            if (index >= 0)
            {
                removeAttribute(index);
                return true;
            }
            return false;
        }

        //----------------------------------------------------
        // protected methods
        //----------------------------------------------------

        /// <summary>
        /// It is a method that specifies whether specified namespaceURI,
        /// and localName can specify arbitrary attribute by setAttribute.
        /// </summary>
        /// <returns> If correct, true; if incorrect, false. </returns>
        public virtual bool isSettableAttribute(string namespaceURI, string localName)
        {
            // Since it will cause inconsistency in taxonomy, unless xmlns is included.
            if (XBRLStringManager.isXmlnsNsURI(namespaceURI) || XBRLStringManager.isXmlNsURI(namespaceURI) && (localName != null && phLNSet.Contains(localName)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// It is a method which specifies whether namespaceURI, and the localName
        /// may be sufficient. When it is assigned by setAttribute, and
        /// check it only after it.
        /// </summary>
        /// <returns> If correct, true; if incorrect, false. </returns>
        protected internal virtual bool isValidAttribute_int(string namespaceURI, string localName)
        {
            // The internal environment referred to in property-settings in order
            // to redo taxonomy acquisition of information of ElementDecl.
            TaxonomySetImpl tsImpl = (TaxonomySetImpl) TaxonomySet;

            // Without a taxonomy set there is no declaration to check against, so any attribute is
            // accepted.
            if (tsImpl != null)
            {
                string oNamespaceURI = OwnerNamespaceURI;
                string oLocalName = OwnerLocalName;
                // Both owner names are needed to look up the element declaration. If either is
                // null, the check passes.
                if (oNamespaceURI != null && oLocalName != null)
                {
                    ElementDecl elemDecl = tsImpl.getElementDecl(oNamespaceURI, oLocalName);
                    // This calls the overload taking a declaration, which accepts the attribute
                    // when the declaration is null.
                    return isValidAttribute_int(elemDecl, namespaceURI, localName);
                }
            }
            // everything correct case
            return true;
        }

        /// <summary>
        /// It is a method which specifies whether the specified namespaceURI
        /// and localName may specify arbitrary attribute by addAttribute.
        /// </summary>
        /// <returns> If correct, true; if incorrect, false. </returns>
        protected internal virtual bool isValidAttribute_int(ElementDecl elemDecl, string namespaceURI, string localName)
        {
            if (elemDecl != null)
            {
                // The element declaration decides whether it allows this attribute.
                return elemDecl.canSetAttribute(namespaceURI, localName);
            }
            return true;
        }

        //----------------------------------------------------
        // protected abstract methods
        //----------------------------------------------------

        /// <summary>
        /// namespaceURI of the element of an object attribute.
        /// </summary>
        protected internal abstract string OwnerNamespaceURI {get;}

        /// <summary>
        /// localName of the element of an object attribute.
        /// </summary>
        protected internal abstract string OwnerLocalName {get;}

        protected internal abstract XBRLValidator Validator {get;}

        protected internal abstract XBRLDataProperties DataProperties {get;}

        protected internal abstract XBRLDocument OwnerDocument {get;}

        public abstract bool isValidAttribute(string namespaceURI, string localName);

        //----------------------------------------------------
        // protected methods
        //----------------------------------------------------

        /// <summary>
        /// Validation of the attribute value is performed.
        /// </summary>
        public virtual string validateValue(string namespaceURI, string localName, string value)
        {
            XBRLValidator val = Validator;
            AttrDecl attrDecl = getAttrDeclByName(namespaceURI, localName);

            // When the taxonomy fragment is being replaced,
            // it does not perform correspondence as an ancestor.
            if (val != null && !Changing && (attrDecl == null || !XMLSchemaUtils.isModified(attrDecl, null)))
            {
                // Validator calls are serialized on the validator instance, so lists sharing one
                // validator do not interleave index lookups with validation.
                lock (val)
                {
                    int index = -1;
                    // An unqualified attribute is local to its element, so it is looked up through
                    // the owner element's node. A qualified one is looked up globally.
                    if (isEmpty(namespaceURI))
                    {
                        int elemId = ElementNode;
                        // When the owner element is unknown to the validator, no validation
                        // happens and the value passes unchanged.
                        if (elemId != -1)
                        {
                            index = val.getAttrOfElem(elemId, namespaceURI, localName);
                        }
                    }
                    else
                    {
                        index = val.getAttr(namespaceURI, localName);
                    }

                    // When the attribute is undeclared (index -1), the value is returned as given,
                    // without validation.
                    if (index != -1)
                    {
                        // In namespace Norm ,In case of failure, it is not useful.
                        XBRLDocument doc = OwnerDocument;
                        // The document's prefix map lets QName-typed values resolve their
                        // prefixes. Without a document, the map is null.
                        NamespacePrefixMap nsMap = (doc != null) ? new DocNamespacePrefixMapImpl(doc) : null;
                        value = val.validateAttribute(value, index, null, nsMap);
                    }
                }
            }
            // This returns either the validated form or the original value. The caller decides
            // whether to store it, depending on the normalization setting.
            return value;
        }

        private AttrDecl getAttrDeclByName(string namespaceURI, string localName)
        {
            // Unqualified attributes have no schema lookup here, so null makes the caller treat
            // the declaration as unmodified.
            if (namespaceURI == null || localName == null)
            {
                return null;
            }
            AttrDecl aDecl = null;
            TaxonomySet taxonomySet = TaxonomySet;
            if (taxonomySet != null)
            {
                XMLSchema xmlSch = taxonomySet.getXMLSchema(namespaceURI);
                aDecl = (xmlSch != null) ? xmlSch.getAttrDeclByName(localName) : null;
            }
            return aDecl;
        }

        /// <summary>
        /// Since maybe it is lost if there is a tooltech while the
        /// taxonomy is changed, and so on?- It is though about
        /// "The taxonomyFragment is changing",but the subclass side
        /// decides how to use it.
        /// For the time being, it is prepared for only this class.
        /// </summary>
        private bool Changing
        {
            get
            {
                // Only a TaxonomySetImpl carries the Changing flag. A set of another type would
                // fail this cast.
                return (TaxonomySet != null) ? ((TaxonomySetImpl) TaxonomySet).Changing : false;
            }
        }

        /// <summary>
        /// If it becomes null, or empty, true.
        /// </summary>
        protected internal bool isEmpty(string str)
        {
            return str == null || str.Length == 0;
        }

        /// <summary>
        /// Returns Element Node ID which corresponds to this attribute.
        /// </summary>		
        protected internal virtual int ElementNode
        {
            get
            {
                XBRLValidator val = Validator;
                // This returns -1 when no validator exists, which validateValue treats as "no
                // element".
                return val != null ? val.getElem(OwnerNamespaceURI, OwnerLocalName) : -1;
            }
        }

        /// <summary>
        /// Retrieves TaxonomySet which corresponds
        /// to this attribute.
        /// </summary>
        protected internal virtual TaxonomySet TaxonomySet
        {
            get
            {
                XBRLDocument doc = OwnerDocument;
                // The taxonomy set is derived from the owner document each time, so it follows any
                // change of document.
                return doc != null ? Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils.getRelatedTaxonomySet(doc) : null;
            }
        }

        /// <summary>
        /// Local names that {isSettableAttribute} refuses in the xml namespace.
        /// </summary>
        private static readonly Pelvitia.XML.XBRL.Support.HashSetSupport phLNSet;

        static UserAttrListImpl()
        {
            phLNSet = new Pelvitia.XML.XBRL.Support.HashSetSupport();
            // The set holds only W_BASE. Other xml-namespace local names stay settable.
            phLNSet.Add(Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields.W_BASE);
        }

        /// <summary>
        /// Retrieves the value of the attribute at the specified index.
        /// </summary>
        /// <param name="index"> The target attribute index. </param>
        /// <returns> The attribute value. </returns>
        /// <exception cref="ArgumentOutOfRangeException"> If the specified index is out of range. </exception>
        public virtual string getValueByIndex(int index)
        {
            // This is an alias with the same range behaviour as getValue(int).
            return getValue(index);
        }

        /// <summary>
        /// Returns the attribute value of the specified namespaceURI and localName.
        /// </summary>
        /// <param name="namespaceURI"> The namespaceURI of target attribute. </param>
        /// <param name="localName"> The localName of target attribute. </param>
        /// <returns> The corresponding attribute value if null when not applicable. </returns>
        public virtual string getValueByName(string namespaceURI, string localName)
        {
            // This is an alias returning null when the attribute is absent.
            return getValue(namespaceURI, localName);
        }

        /// <summary>
        /// Returns the length of the defined attributes. Attributes can have a
        /// value none (not specified in the XML document, and there is no default).
        /// </summary>
        /// <returns> The length of the array corresponding to the DOM element. </returns>
        public virtual int Length
        {
            get
            {
                // Before the first setAttribute the list does not exist, and the length is
                // reported as 0.
                if (atts == null)
                {
                    return 0;
                }
                return atts.Count;
            }
        }

        /// <summary>
        /// Each userAttr corresponds to one Attribute. It has namespace,
        /// localName and value as the information
        /// for the attribute type
        /// (the future may become attribute user-defined type etc.).
        /// In the constructor which takes UserAttr as the argument,
        /// it is not able to become set in the possibility business
        /// for inconsistency to occur and in which UserAttr is sent
        /// without having been set rightly.
        /// </summary>
        [Serializable]
        private class UserAttr
        {
            /// <summary>
            /// The target attribute Namespace.
            /// </summary>
            private string namespaceURI;

            /// <summary>
            /// Local name of the target attribute.
            /// </summary>
            private string localName;

            /// <summary>
            /// The attribute value.
            /// </summary>
            private string value;

            public virtual string NamespaceURI
            {
                get
                {
                    return namespaceURI;
                }
                set
                {
                    this.namespaceURI = value;
                }
            }

            public virtual string LocalName
            {
                get
                {
                    return localName;
                }
                set
                {
                    this.localName = value;
                }
            }

            public virtual string Value
            {
                get
                {
                    return value;
                }
                set
                {
                    this.value = value;
                }
            }

            /// <summary>
            /// The values are stored as given. Validation and normalization happen in setAttribute
            /// before construction.
            /// </summary>
            public UserAttr(string namespaceURI, string localName, string value)
            {
                this.namespaceURI = namespaceURI;
                this.localName = localName;
                this.value = value;
            }
        }
    }
}
