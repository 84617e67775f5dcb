using System;
using System.Collections;
using System.Xml.XPath;

using com.pelvitia.xml.xbrl.datamodel;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.impl.common;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.impl.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.taxonomy;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.datamodel.impl.core{
	[Serializable()]
	public sealed class XBRLDocumentImpl : XBRLDocument
	{
        internal static ResourceBundle res = ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.impl.mes.Res");
        //Root presentation Link data list
        private ArrayList presLinkDataList = new ArrayList();
        //Roor calculation Link data list
        private ArrayList calLinkDataList = new ArrayList();
        //Roor definition Link data list
        private ArrayList defLinkDataList = new ArrayList();

        //Label Label data
        private LabelLinkData labelLinkData;
        //Reference Label data
        private ReferenceLinkData refLinkData;
        //Footnote Label data
        private FootnoteLinkData footnoteLinkData;

        //Element List
        private ArrayList elemList = new ArrayList();
        //Element set
        private Hashtable elemSet = new Hashtable();
        //Element having name as a key
        private Hashtable	elemNameSet = new Hashtable();
        //Element having id as a key
        private Hashtable	elemIdSet = new Hashtable();

        //Context List
        private ArrayList conList = new ArrayList();
        //Context having id as a key
        private Hashtable conIdSet = new Hashtable();

        //TaxonomyInformation List
        private ArrayList taxInfoList = new ArrayList();

        //InstanceInformation
                private InstanceInformation insInfo;

        //コンストラクタ
		public XBRLDocumentImpl () {
            // The label, reference and footnote link data always start as empty objects bound to
            // this document. Other code can test them for content without first checking for null.
            labelLinkData = (LabelLinkData)createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_LABEL);
            refLinkData = (ReferenceLinkData)createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_REFERENCE);
            footnoteLinkData = (FootnoteLinkData)createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_FOOTNOTE);

            // There is no instance information until one is set, so insertContext refuses every
            // context before then.
            insInfo = null;
		}

        #region Root Link (PresentationLinkData properties)

        /// <summary>
        /// Returns the number of top-level PresentationLinkData root elements.
        /// </summary>
        /// <returns>The number of root PresentationLinkData objects</returns>
        public int RootPresentationLinkDataCount {
                get { return presLinkDataList.Count;  }
        }

        #endregion

        #region Root Link (CalculationLinkData properties)

        /// <summary>
        /// Returns the number of top-level CalculationLinkData root elements.
        /// </summary>
        /// <returns>The number of root CalculationLinkData objects</returns>
        public int RootCalculationLinkDataCount {
                get { return calLinkDataList.Count; }
        }

        #endregion

        #region Root Link (DefinitionLinkData properties)

        /// <summary>
        /// Returns the number of top-level DefinitionLinkData root elements.
        /// </summary>
        /// <returns>The number of root DefinitionLinkData objects</returns>
        public int RootDefinitionLinkDataCount {
                get { return defLinkDataList.Count; }
        }

        #endregion

        #region LabelLink (LabelLinkData properties)

        /// <summary>
        /// Gets and sets and on the label link data in this document, from among <see cref="XBRLDocument"/> objects.
        /// </summary>
        /// <remarks>
        /// When a new LabelLinkData is inputted and 
        /// one of the following conditions is satisfied, <see cref="com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException"/> will be thrown.
        /// <list type="bullet">
        /// <item>A new LabelLinkData is NULL.</item>
        /// <item>OwnerDocument for an input label link data ("locToLabelArc.OwnerDocument" below) doesn't equal to this.</item>
        /// </list>
        /// <code>
        /// BNF:
        ///		labelLinkData ::= (presentationLinkData)*
        /// </code>
        /// </remarks>
        public LabelLinkData LabelLinkData {
            get {
                    return labelLinkData;
            }
            set {
                    // Setting null does not clear the property to null. It replaces the link data
                    // with a fresh empty one, so the getter never returns null.
                    if (value == null) {
                            labelLinkData = (LabelLinkData)createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_LABEL);

                    } else {
                        // Only link data owned by this document is accepted, as created by this
                        // document's createLinkData.
                        if (value.OwnerDocument !=this) {
                            throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
                        }
                        labelLinkData = value;
                    }
            }
        }

        #endregion
        #region ReferenceLink (ReferenceLinkData properties)

        /// <summary>
        /// Gets and sets and on the reference link data in this document, from among <see cref="XBRLDocument"/> objects.
        /// </summary>
        /// <remarks>
        /// When a new ReferenceLinkData is inputted and 
        /// one of the following conditions is satisfied, <see cref="com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException"/> will be thrown.
        /// <list type="bullet">
        /// <item>A new ReferenceLinkData is NULL.</item>
        /// <item>OwnerDocument for an input reference link data ("locToReferenceArc.OwnerDocument" below) doesn't equal to this.</item>
        /// </list>		
        /// <code>
        /// BNF:
        ///		referenceLinkData ::= (presentationLinkData)*
        /// </code>
        /// </remarks>
        public ReferenceLinkData ReferenceLinkData {
            get {
                    return refLinkData;
            }
            set {
                    // Setting null installs a fresh empty reference link data, so the getter never
                    // returns null.
                    if (value == null) {
                            refLinkData = (ReferenceLinkData)createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_REFERENCE);

                    } else {
                        // Only link data owned by this document is accepted.
                        if (value.OwnerDocument !=this) {
                            throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
                        }
                        refLinkData = value;
                    }
            }
        }

        #endregion
        #region FootnoteLink (FootnoteLinkData properties)

        /// <summary>
        /// Gets and sets and on the footnote link data in this document, from among <see cref="XBRLDocument"/> objects.
        /// </summary>
        /// <remarks>
        /// When a new FootnoteLinkData is inputted and 
        /// one of the following conditions is satisfied, <see cref="com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException"/>will be thrown.
        /// <list type="bullet">
        /// <item>A new FootnoteLinkData is NULL.</item>
        /// <item>OwnerDocument for an input footnote link data ("locToReferenceArc.OwnerDocument" below) doesn't equal to this.</item>
        /// </list>
        /// <code>
        /// BNF:
        ///		footnoteLinkData ::= (footnoteLinkDataElement)*
        /// </code>
        /// </remarks>
        public FootnoteLinkData FootnoteLinkData {
            get {
                    return footnoteLinkData;
            }
            set {
                    // Setting null installs a fresh empty footnote link data, so the getter never
                    // returns null.
                    if (value == null) {
                            footnoteLinkData = (FootnoteLinkData)createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_FOOTNOTE);

                    } else {
                        // Only link data owned by this document is accepted.
                        if (value.OwnerDocument !=this) {
                            throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
                        }
                        footnoteLinkData = value;
                    }
            }
        }

        #endregion
        #region Element (XBRLElement properties)

        /// <summary>
        /// Returns the number of XBRLElement objects under this document.
        /// XBRLElement object is one of <see cref="Item"/>, <see cref="Tuple"/> or <see cref="OtherElement"/>.
        /// </summary>
        /// <returns>The number of XBRLElement objects under this document</returns>
        public int ElementCount {
                get { return elemList.Count; }
        }
        #endregion
        #region Context (Context Properties)

        /// <summary>
        /// Returns the number of <see cref="Context"/> objects under this document.
        /// </summary>
        /// <returns>The number of <see cref="Context"/> objects under this document.</returns>
        public int ContextCount {
                get { return conList.Count; }
        }
        #endregion
        #region TaxonomyInformation (TaxonomyInformation Properties)

        /// <summary>
        /// Returns the number of <see cref="TaxonomyInformation"/> objects under this document.
        /// </summary>
        /// <returns>The number of <see cref="TaxonomyInformation"/> objects under this document.</returns>
        public int TaxonomyInformationCount {
                get { return taxInfoList.Count; }
        }

        #endregion
        #region InstanceInformation (InstanceInformations properties)

        /// <summary>
        /// Gets and sets on the <see cref="InstanceInformation"/> in this document.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Throws <see cref="com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException"/> when a new <see cref="InstanceInformation"/> is inputted and
		/// one of the following conditions is satisfied.
		/// </para>
        /// <list type="bullet">
        /// <item>
        /// A new <see cref="InstanceInformation"/> has already contained in another<see cref="XBRLDocument"/> rather than this.
        /// </item>
        /// <item>
        /// Another <see cref="InstanceInformation"/> has already contained in this <see cref="XBRLDocument"/>.
        /// Note that this rule is same regardless to inputted value is NULL and set before it is.
        /// </item>
        /// </list>
        /// <code>
        /// BNF:
        ///		instanceInformation ::= (schemaRef|linkbaseRef|roleType|arcroleType|context|unit)*
        /// </code>
        /// </remarks>
                public InstanceInformation InstanceInformation {
                        get {
                                return insInfo;
                        }
                        set {
                                // A null value passes this check, so the document can be detached
                                // from its instance information. Any non-null value must be owned
                                // by this document.
                                if (value != null && value.OwnerDocument != this) {
                                        throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
                                }
                                // Setting the same instance information again is a no-op and skips
                                // the context check below.
                                if (value == insInfo) {
                                        return;
                                }
                                // Contexts still owned by the current instance information
                                for (int i = 0; i < conList.Count; i++) {
                                        Context con = (Context)conList[i];
                                        if (con.OwnerInstanceInformation == insInfo) {
                                                // The Context is already contained.
                                                String[] arg = { insInfo.SystemId, con.Id };
                                                Object[] params_Renamed = { con, insInfo };
                                                throw new XBRLDataException(20488, arg, params_Renamed);
                                        }
                                }
                                insInfo = value;
                        }
                }
                #endregion


            #region RootLink(PresentationLinkData operation (getRootPresentationLinkData)

        /// <summary>
        /// PresentationLinkData is returned corresponsing to a specified index from among top-level PresentationLinkData.
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>a PresentationLinkData corresponding to a specified index</returns>
        public PresentationLinkData getRootPresentationLinkData(int index) {
            return (PresentationLinkData)presLinkDataList[index];
        }
        #endregion

        #region RootLink(PresentationLinkData operation (addRootPresentationLinkData)

        /// <summary>
        /// Adds a new <see cref="PresentationLinkData"/> element to the discripted order of the end of this <see cref="XBRLDocument"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operation sets up the root elements in this <see cref="XBRLDocument"/>.
        /// </para>
        /// <para>
        /// <see cref="com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException"/> is thrown When <see cref="PresentationLinkData"/> is inputted 
        /// and one of the following conditions is satisfied.
        /// </para>
        /// <list type="bullet">
        /// <item><see cref="PresentationLinkData"/> of setting up is NULL.</item>
        /// <item>
        /// <see cref="XBRLDocument"/> for which owns <see cref="PresentationLinkData"/> of setting up 
        /// ("presLinkData.OwnerDocument" below) is different from this.
        /// </item>
        /// </list>
        /// <code>
        /// BNF:
        ///		rootPresentationLinkData ::= (presentationLinkData)*
        /// </code>
        /// </remarks>
        /// <param name="presLinkData">a new PresentationLinkData to be setup</param>
        public void addRootPresentationLinkData(PresentationLinkData presLinkData) {
            insertRootPresentationLinkData(presLinkData, null);
        }

        #endregion

        #region RootLink(PresentationLinkData operation (insertRootPresentationLinkData)

        /// <summary>
        /// Inserts a new <c>PresentationLinkData</c> element into this <c>XBRLDocument</c>
        /// before a specified <c>PresentationLinkData</c> element.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This operation sets up the root elements in this <see cref="XBRLDocument"/>.
        /// </para>
        /// <para>
        /// Throws <see cref="com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException"/> when <see cref="PresentationLinkData"/> 
        /// of setting up is inputted and following conditions are met.
        /// </para>
        /// <list type="bullet">
        /// <item><see cref="PresentationLinkData"/> of setting up is NULL.</item>
        /// <item>
        /// <see cref="XBRLDocument"/>  which owns <see cref="PresentationLinkData"/> of setting up
        /// ("presLinkData.OwnerDocument" below) is different from this.
        /// </item>
        /// </list>
        /// <para>
        /// Throws <c>XBRLDataException</c> when <c>PresentationLinkData</c> of reference is inputted and
        /// one of the following conditions is satisfied.
        /// </para>
        /// <list type="bullet">
        /// <item>
        /// <c>PresentationLinkData</c> that is a predecessor of setting up is not included in
        /// the descending order in this <c>XBRLDocument</c>.
        /// </item>
        /// </list>
        /// <code>
        /// BNF:
        ///		rootPresentationLinkData ::= (presentationLinkData)*
        /// </code>
        /// </remarks>
        /// <param name="presLinkData">a new <c>PresentationLinkData</c> to be setup</param>
        /// <param name="presLinkDataRef">a <c>PresentationLinkData</c> it is preceded by the setting up new<c>PresentationLinkData</c></param>
        public void insertRootPresentationLinkData(PresentationLinkData presLinkData, PresentationLinkData presLinkDataRef) {
            // The ownership check comes first, so a link data made by another document is turned
            // away before the list is touched. A null argument fails here when OwnerDocument is
            // read, not with the documented XBRLDataException.
            if (presLinkData.OwnerDocument != this) {
                throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
            }
            // Inserting an entry that is already in the list moves it. It is taken out first, so
            // the list never holds the same object twice.
            if (presLinkDataList.Contains(presLinkData) && (presLinkDataRef == null || presLinkDataList.Contains(presLinkDataRef))) {
                // Asking to place an entry before itself leaves the order as it is. Without this
                // return, the entry would be removed and the reference lookup below would then
                // fail.
                if (presLinkData == presLinkDataRef) {
                    return; //Nothing to do
                }
                presLinkDataList.Remove(presLinkData);
            }
            // A null reference means append. Otherwise the new entry takes the reference's index
            // and pushes the reference back by one. For example, with [A, B, C], inserting D
            // before B gives [A, D, B, C].
            int pos = presLinkDataRef == null ? presLinkDataList.Count : presLinkDataList.IndexOf(presLinkDataRef);
            // The position is computed after the moved entry has been taken out, so the index
            // already reflects the shortened list.
            if (pos < 0) {
                Object[] dummyParams = null;
                throw new XBRLDataException(16385, null, dummyParams);
            }
            presLinkDataList.Insert(pos, presLinkData);
        }
        #endregion

        #region RootLink(PresentationLinkData operation (removeRootPresentationLinkData)

        /// <summary>
        /// Removes a presentation link data from the specified XBRL Document.
        /// </summary>
        /// <remarks>
        /// Returns a Boolean of Value, true when a specified item is deleted by <c>PresentationLinkData</c>, false when the specified
        /// item is not found.
        /// </remarks>
        /// <param name="presLinkData">top-level <c>PresentationLinkData</c> Object</param>
        /// <returns>Returns as true when the deletion is successful.  Returns as false if there is no information to be deleted.</returns>
        public bool removeRootPresentationLinkData(PresentationLinkData presLinkData) {
            // The removal reports false rather than throwing when the entry is not present,
            // including when null is passed.
            if (presLinkDataList.IndexOf(presLinkData) < 0) {
                return false;
            }
            presLinkDataList.Remove(presLinkData);

            return true;
        }
        #endregion

        #region RootLink(PresentationLinkData operation (containsRootPresentationLinkData)

        /// <summary>
        /// Checks if the specified top-level PresentationLinkData is included.
        /// Returns as a boolean value
        /// </summary>
        /// <param name="presLinkData">PresentationLinkData to be examined if Element is included</param>
        /// <returns>boolean value indicating if the Element is contained or not</returns>
        public bool containsRootPresentationLinkData(PresentationLinkData presLinkData)
        {
            return presLinkDataList.Contains(presLinkData);
        }

        #endregion

        #region RootLink(CalculationLinkData operation (getRootCalculationLinkData)

        /// <summary>
        /// Returns a CalculationLinkData object at the specified numerical position
        /// </summary>
        /// <param name="index">index of CalculationLinkData to be returned</param>
        /// <returns>CalculationLinkData object at the specified numerical position</returns>
        public CalculationLinkData getRootCalculationLinkData(int index) {
            return (CalculationLinkData)calLinkDataList[index];
        }

        #endregion

        #region RootLink(CalculationLinkData operation (addRootCalculationLinkData)

        /// <summary>
        /// Adds the CalculationLinkData object in the order described to the end of this XBRLDocument.
        /// The operation adds the top level element in the XBRLDocument
        /// </summary>
        /// <param name="calLinkData">CalculationLinkData object to be added</param>
        public void addRootCalculationLinkData(CalculationLinkData calLinkData) {
            insertRootCalculationLinkData(calLinkData, null);
        }

        #endregion


        #region RootLink(CalculationLinkData operation (insertRootCalculationLinkData)

        /// <summary>
        /// Inserts the specified top-level CalculationLinkData object in a specified order.
        /// The operation sets up the top level element in the XBRLDocument.
        /// </summary>
        /// <param name="calLinkData">CalculationLinkData object to be inserted</param>
        /// <param name="calLinkDataRef">A reference object. The object is inserted in front of this object</param>
        public void insertRootCalculationLinkData(CalculationLinkData calLinkData, CalculationLinkData calLinkDataRef) {
            // This follows the same rules as insertRootPresentationLinkData: the owner is checked,
            // an entry already present is moved, a self-reference is a no-op, and a null reference
            // appends.
            if (calLinkData.OwnerDocument != this) {
                throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
            }
            if (calLinkDataList.Contains(calLinkData) && (calLinkDataRef == null || calLinkDataList.Contains(calLinkDataRef))) {
                if (calLinkData == calLinkDataRef) {
                    return; //Nothing to do
                }
                calLinkDataList.Remove(calLinkData);
            }
            // A null reference appends. An unknown reference gives -1 and is rejected below.
            int pos = calLinkDataRef == null ? calLinkDataList.Count : calLinkDataList.IndexOf(calLinkDataRef);
            if (pos < 0) {
                Object[] dummyParams = null;
                throw new XBRLDataException(16385, null, dummyParams);
            }
            calLinkDataList.Insert(pos, calLinkData);
        }
        #endregion

        #region RootLink(CalculationLinkData operation (removeRootCalculationLinkData)

        /// <summary>
        /// Removes the specified <code>CalculationLinkData</code> element from
        /// the XBRLDocument.
        /// </summary>
        /// <param name="calLinkData">CalculationLinkData object to be removed</param>
        /// <returns>Returns true when a specified item is deleted.  Returns False if there is no information to be deleted</returns>
        public bool removeRootCalculationLinkData(CalculationLinkData calLinkData) {
            // Returns false, without throwing, when the entry is not in the list.
            if (calLinkDataList.IndexOf(calLinkData) < 0) {
                return false;
            }
            calLinkDataList.Remove(calLinkData);

            return true;
        }
        #endregion

        #region RootLink(CalculationLinkData operation (containsRootCalculationLinkData)

        /// <summary>
        /// Determines whether or not a specified CalculationLinkData isincluded.
        /// </summary>
        /// <param name="calLinkData">CalculationLinkData to be determined if Element is included</param>
        /// <returns>boolean value whether Element is contained or not</returns>        
        public bool containsRootCalculationLinkData(CalculationLinkData calLinkData)
        {
            return calLinkDataList.Contains(calLinkData);
        }

        #endregion

        #region RootLink(DefinitionLinkData operation (getRootDefinitionLinkData)

        /// <summary>
        /// Returns DefinitionLinkData in the specified index.
        /// </summary>
        /// <param name="index">index of DefinitionLinkData to be returns</param>
        /// <returns>DefinitionLinkData object in the specified position</returns>
        public DefinitionLinkData getRootDefinitionLinkData(int index) {
            return (DefinitionLinkData)defLinkDataList[index];
        }
        #endregion

        #region RootLink(DefinitionLinkData operation (addRootDefinitionLinkData)

        /// <summary>
        /// Adds a new DefinitionLinkData element to the discripted order of the end of this XBRLDocument.
        /// </summary>
        /// <param name="defLinkData">DefinitionLinkData object to be added</param>
        public void addRootDefinitionLinkData(DefinitionLinkData defLinkData)
        {
            insertRootDefinitionLinkData(defLinkData, null);
        }

        #endregion

        #region RootLink(DefinitionLinkData operation (insertRootDefinitionLinkData)

        /// <summary>
        /// Inserts a new DefinitionLinkData into the XBRLDocument 
        /// before a specified RootLink(<c>DefinitionLinkData</c>) object.
        /// </summary>
        /// <param name="defLinkData">DefinitionLinkData object to be inserted</param>
        /// <param name="defLinkDataRef">A reference object. The object is inserted in front of this object</param>
        public void insertRootDefinitionLinkData(DefinitionLinkData defLinkData, DefinitionLinkData defLinkDataRef) {
            // This follows the same rules as the presentation and calculation inserts: the owner
            // is checked, an entry already present is moved, a self-reference is a no-op, and a
            // null reference appends.
            if (defLinkData.OwnerDocument != this) {
                throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
            }
            if (defLinkDataList.Contains(defLinkData) && (defLinkDataRef == null || defLinkDataList.Contains(defLinkDataRef))) {
                if (defLinkData == defLinkDataRef) {
                    return; //Nothing to do
                }
                defLinkDataList.Remove(defLinkData);
            }

            int pos = defLinkDataRef == null ? defLinkDataList.Count : defLinkDataList.IndexOf(defLinkDataRef);
            if (pos < 0) {
                Object[] dummyParams = null;
                throw new XBRLDataException(16385, null, dummyParams);
            }
            defLinkDataList.Insert(pos, defLinkData);
        }
        #endregion

        #region RootLink(DefinitionLinkData operation (containsRootDefinitionLinkData)

        /// <summary>
        /// Determines whether or not a specified DefinitionLinkData isincluded.
        /// </summary>
        /// <param name="defLinkData">DefinitionLinkData to be determined if Element is included</param>
        /// <returns>boolean value whether Element is contained or not</returns>
        public bool containsRootDefinitionLinkData(DefinitionLinkData defLinkData)
        {
            return defLinkDataList.Contains(defLinkData);
        }
        #endregion

        #region RootLink(DefinitionLinkData operation (removeRootDefinitionLinkData)

        /// <summary>
        /// Removes specified DefinitionLinkData.
        /// </summary>
        /// <param name="defLinkData">DefinitionLinkData object to be removed</param>
        /// <returns>Returns True when DefinitionLinkData is deleted.  Returns false if applicable information is not found</returns>
        public bool removeRootDefinitionLinkData(DefinitionLinkData defLinkData) {
            // Is defLinkData contained in this XBRLDocument?
            if (defLinkDataList.IndexOf(defLinkData) < 0) {
                return false;
            }
            defLinkDataList.Remove(defLinkData);

            return true;
        }
        #endregion

        #region Element(XBRLElement operation (getElement)

        /// <summary>
        /// Returns an XBRLElement object at the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>Returns an XBRLElement object in the corresponding position</returns>
        public XBRLElement getElement(int index) {
            return (XBRLElement)elemList[index];
        }
        #endregion

        #region Element(XBRLElement operation (getElementByName)

        /// <summary>
        /// Searches for an XBRLElement object by using the XBRLTaxonomyInformation name for a key.
        /// If an object does not exist, it returns NULL.
        /// </summary>
        /// <param name="taxInfo">taxonomy information to be searched</param>
        /// <param name="name">XBRLElement object to be searched</param>
        /// <returns>Returns an XBRLElement object returned due to a named search</returns>
        public XBRLElement getElementByName(TaxonomyInformation taxInfo, String name) {
            // Both keys are required. A null is rejected explicitly with NullReferenceException
            // rather than being passed to the Hashtable.
            if (taxInfo == null || name == null) {
                throw new NullReferenceException();
            }
            // A taxonomy with no named elements yet has no inner table, so null is returned.
            Hashtable nameSet = (Hashtable)elemNameSet[taxInfo];
            if (nameSet != null) {
                return (XBRLElement)nameSet[name];
            }

            return null;
        }
        #endregion

        #region Element(XBRLElement operation (getElementById)

        /// <summary>
        /// Searches for an XBRLElement object by using the XBRLTaxonomyInformation as a key.  ID is used for the keyword.
        /// If an element does not exist, it returns NULL.
        /// </summary>
        /// <param name="taxInfo">taxonomy information to be searched</param>
        /// <param name="id">Id of the XBRLElement to be searched</param>
        /// <returns>Returns an XBRLElement object returned due to a named search</returns>
        public XBRLElement getElementById(TaxonomyInformation taxInfo, String id) {
            // Both keys are required. A null is rejected explicitly with NullReferenceException.
            if (taxInfo == null || id == null) {
                throw new NullReferenceException();
            }
            // A taxonomy with no elements that have ids yet has no inner table, so null is
            // returned.
            Hashtable idSet = (Hashtable)elemIdSet[taxInfo];
            if (idSet != null) {
                return (XBRLElement)idSet[id];
            }

            return null;
        }
        #endregion

        #region Element(XBRLElement operation (addElement)

        /// <summary>
        /// XBRLElement will be added to the end of this XBRLDocument.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the Item Id of the XBRLElement to be set up has already been used in this
        /// XBRLDocument, (ex. when sing getElementById(TaxonomyInformation taxInfo, String id)
        /// getElement(null) produces an object other than NULL), the operation will 
        /// calls out the exception.
        /// </para>
        /// <para>
        /// When the name of the XBRLElement to be set up (ex. when using 
        /// elem.getElementByName(TaxonomyInformation taxInfo, String name) getElementByName(null)
        /// gets an object other than null), the operation calls out XBRLDataException.
        /// </para>
        /// </remarks>
        /// <param name="elem">XBRLElement to be added</param>
        public void addElement(XBRLElement elem) {
            insertElement(elem, null);
        }
        #endregion

        #region Element(XBRLElement operation (insertElement)

        /// <summary>
        /// XBRLElement will be inserted to the specified poistion.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the name of the XBRLElement already exists in this XBRLDocument
        /// (for ex, when using getElementByName(TaxonomyInformation taxInfo, String name)
        /// getElement(null) returns an object other than null), this operation calls out 
        /// XBRLDataException.
        /// </para>
        /// <para>
        /// When the name of the XBRLElement already exists in this XBRLDocument
        /// (for ex, when using getElementById(TaxonomyInformation taxInfo, String name)
        /// getElementById(null) returns an object other than null), this operation calls out
        /// XBRLDataException.
        /// </para>
        /// </remarks>
        /// <param name="elem">XBRLElement</param>
        /// <param name="elemRef">A reference Element. setting up After the element</param>
        public void insertElement(XBRLElement elem, XBRLElement elemRef)
        {
            int pos;
            // The element must belong to a taxonomy owned by this document. That taxonomy must
            // also already be registered here through insertTaxonomyInformation, or the element is
            // rejected.
            if (elem.OwnerTaxonomyInformation.OwnerDocument != this) {
                throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
            }
            // This keeps the rule that every element in elemList has its OwnerTaxonomyInformation
            // in taxInfoList. removeTaxonomyInformation relies on that rule.
            if (!taxInfoList.Contains(elem.OwnerTaxonomyInformation))
            {
                String[] args = { elem.Name };
                Object[] dummyParams = null;
                throw new XBRLDataException(8195, args, dummyParams);
            }
            // elemSet is used as the membership test because it is a hashed lookup rather than a
            // linear scan of elemList. Re-inserting an element already present moves it within
            // elemList.
            if (elemSet.ContainsKey(elem) && (elemRef == null || elemList.IndexOf(elemRef) >= 0)) {
                if (elem == elemRef) {
                    return; //Nothing to do
                }
                elemList.Remove(elem);
            }
            // A null reference appends. Otherwise the element goes in front of elemRef.
            pos = elemRef == null ? elemList.Count : elemList.IndexOf(elemRef);
            if (pos < 0) {
                String[] args = { elemRef.Name };
                Object[] dummyParams = null;
                throw new XBRLDataException(16386, args, dummyParams);
            }

            // The name and id indexes are updated before the list insert. If either key clashes
            // with another element in the same taxonomy, the exception is thrown before elemList
            // and elemSet change.
            addElemName(elem);
            addElemId(elem);
            elemList.Insert(pos, elem);
            // elemSet maps the element to itself and is the set behind containsElement and the
            // membership test above.
            elemSet[elem] = elem;
        }
        #endregion

        #region Element(XBRLElement operation (addElemName)

        /// <summary>
        /// Defines parameters for newly added elements in XBRLElement (the report item itself) and for a specified XBRLElement.
        /// </summary>
        /// <remarks>
        /// When a specified XBRLElement name has already been used in the document and when it is an exception other than a newly added value for a specified XBRLElement,
        /// com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException will be thrown.
        /// </remarks>
        /// <param name="elem">XBRLElement to be added</param>
        public void addElemName(XBRLElement elem) {
            // Names are unique per taxonomy, not per document. Two taxonomies may each hold an
            // element with the same name, because each taxonomy has its own inner table in
            // elemNameSet.
            String key = elem.Name;
            // An element with a null name is simply left out of the name index, so
            // getElementByName can never find it.
            if (key != null) {
                Hashtable nameSet = (Hashtable)elemNameSet[elem.OwnerTaxonomyInformation];
                if (nameSet == null) {
                    nameSet = new Hashtable();
                    elemNameSet[elem.OwnerTaxonomyInformation] = nameSet;
                }
                // Registering the same element again under its own name is allowed. This lets a
                // moved or re-inserted element pass through unchanged.
                if (nameSet.ContainsKey(key) && nameSet[key] != elem) {
                    String[] args = new String[2];
                    args[0] = key;
                    args[1] = elem.OwnerTaxonomyInformation.SystemId;
                    Object[] param = new Object[2];
                    param[0] = elem;
                    param[1] = key;
                    throw new XBRLDataException(20481, args, param);
                }
                nameSet[key] = elem;
            }
        }
        #endregion

        #region Element(XBRLElement operation (addElemId)

        /// <summary>
        /// Sets up required data for a newly added Element (XBRLElement itself) and for the specified XBRLElement.
        /// </summary>
        /// <remarks>
        /// When an ID of the specified XBRLElement has already been used in this XBRLDocument and it is exception for newly added values to the specified XBRLElement,
        /// it calls out com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException.
        /// </remarks>
        /// <param name="elem">XBRLElement to be added</param>
        public void addElemId(XBRLElement elem) {
            // Ids are unique per taxonomy, kept in their own inner table in elemIdSet. A null id
            // is not indexed at all.
            String key = elem.Id;
            if (key != null) {
                Hashtable idSet = (Hashtable)elemIdSet[elem.OwnerTaxonomyInformation];
                if (idSet == null) {
                    idSet = new Hashtable();
                    elemIdSet[elem.OwnerTaxonomyInformation] = idSet;
                }
                // The same element may re-register its own id. Only a different element holding
                // that id is a clash.
                if (idSet.ContainsKey(key) && idSet[key] != elem) {
                    String[] args = new String[2];
                    args[0] = key;
                    args[1] = elem.OwnerTaxonomyInformation.SystemId;
                    Object[] param = new Object[2];
                    param[0] = elem;
                    param[1] = key;
                    throw new XBRLDataException(20482, args, param);
                }
                idSet[key] = elem;
            }
        }
        #endregion

        #region Element(XBRLElement operation (removeElement)

        /// <summary>
        /// Removes the specified XBRLElement.
        /// </summary>
        /// <param name="elem">XBRLElement</param>
        /// <returns></returns>
        public bool removeElement(XBRLElement elem) {
            // A null element is reported as not removed, rather than throwing.
            if (elem == null) {
                return false;
            }

            // Presentation Linkbase
            for (int i = 0; i < presLinkDataList.Count; i++) {
                PresentationLinkData presLinkData = (PresentationLinkData)presLinkDataList[i];
                RelationLinkData relLinkData = presLinkData.getRelationLinkDataByElement(elem);
                if (relLinkData != null) { // The element is refered by Presentation Linkbase.
                    String[] args = new String[2];
                    args[0] = elem.Name;
                    args[1] = res.getString("presentation");
                    Object[] param = new Object[2];
                    param[0] = relLinkData;
                    param[1] = elem;
                    throw new XBRLDataException(20484, args, param);
                }
            }
            // Calculation Linkbase
            for (int i = 0; i < calLinkDataList.Count; i++) {
                CalculationLinkData calLinkData = (CalculationLinkData)calLinkDataList[i];
                RelationLinkData relLinkData = calLinkData.getRelationLinkDataByElement(elem);
                if (relLinkData != null) { // The element is refered by Calculation Linkbase.
                    String[] args = new String[2];
                    args[0] = elem.Name;
                    args[1] = res.getString("calculation");
                    Object[] param = new Object[2];
                    param[0] = relLinkData;
                    param[1] = elem;
                    throw new XBRLDataException(20484, args, param);
                }
            }
            // Definition Linkbase
            for (int i = 0; i < defLinkDataList.Count; i++) {
                DefinitionLinkData defLinkData = (DefinitionLinkData)defLinkDataList[i];
                RelationLinkData relLinkData = defLinkData.getRelationLinkDataByElement(elem);
                if (relLinkData != null) { // The element is refered by Definition Linkbase.
                    String[] args = new String[2];
                    args[0] = elem.Name;
                    args[1] = res.getString("definition");
                    Object[] param = new Object[2];
                    param[0] = relLinkData;
                    param[1] = elem;
                    throw new XBRLDataException(20484, args, param);
                }
            }
            // Label Linkbase
            if (labelLinkData != null && labelLinkData.getLabels(elem).MoveNext()) {
                String[] args = new String[2];
                args[0] = elem.Name;
                args[1] = res.getString("label");
                Object[] param = new Object[2];
                param[0] = labelLinkData;
                param[1] = elem;
                throw new XBRLDataException(20484, args, param);
            }
            // Reference Linkbase
            if (refLinkData != null && refLinkData.getReferences(elem).MoveNext()) {
                String[] args = new String[2];
                args[0] = elem.Name;
                args[1] = res.getString("reference");
                Object[] param = new Object[2];
                param[0] = refLinkData;
                param[1] = elem;
                throw new XBRLDataException(20484, args, param);
            }
            // Instance
            if (elem.ElementType == XBRLElementType.ELEMENT_TYPE_ITEM) {
                checkValueRefered((Item)elem);
            }

            // The name and id entries are dropped under the element's current Name and Id. If
            // those were changed after insertion, the stale keys stay in the indexes.
            removeElemName(elem);
            removeElemId(elem);
            elemSet.Remove(elem);
            // Index entries are dropped only where they hold this element, so an element that
            // is not in elemList leaves them alone, and false is returned.
            if (elemList.IndexOf(elem) < 0) {
                return false;
            }
            elemList.Remove(elem);
            return true;
        }
        #endregion

        #region Element(XBRLElement operation (removeElemName)

        /// <summary>
        /// Removes required data for the specified XBRLElement.
        /// </summary>
        /// <param name="elem">XBRLElement object</param>
        public void removeElemName(XBRLElement elem) {
            String key = elem.Name;
            if (key != null) {
                Hashtable nameSet = (Hashtable)elemNameSet[elem.OwnerTaxonomyInformation];
                if (nameSet != null && nameSet[key] == (Object)elem) {
                    nameSet.Remove(key);
                }
            }
        }
        #endregion

        #region Element(XBRLElement operation (removeElemId)

        /// <summary>
        /// Removes required data for the specified XBRLElement.
        /// </summary>
        /// <param name="elem"> XBRLElement object</param>
        public void removeElemId(XBRLElement elem) {
            String key = elem.Id;
            if (key != null) {
                Hashtable idSet = (Hashtable)elemIdSet[elem.OwnerTaxonomyInformation];
                if (idSet != null && idSet[key] == (Object)elem) {
                    idSet.Remove(key);
                }
            }
        }
        #endregion

        #region Element(XBRLElement operation (containsElement)

        /// <summary>
        /// Determines whether or not the specified XBRLElement is included.
        /// </summary>
        /// <param name="elem">XBRLElement object to be verified</param>
        /// <returns>boolean that verifies whether XBRLElement is included or not</returns>
        public bool containsElement(XBRLElement elem)
        {
            // The explicit null test keeps a null argument returning false, because a Hashtable
            // key lookup with null throws.
            return elem != null && elemSet.ContainsKey(elem);
        }
        #endregion

        #region Context(XBRLInfo operation (getContext)

        /// <summary>
        /// Returns XBRLInfo in the specified number position.
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>XBRLInfo in the specified numberical position</returns>
        public Context getContext(int index) {
            return (Context)conList[index];
        }
        #endregion

        #region Context(XBRLInfo operation (addContext)

        /// <summary>
        /// XBRLInfo will be added to the end of this XBRLDocument.
        /// </summary>
        /// <remarks>
        /// A contextRef is defined as unnecessary in the XBRL specification.
        /// (In principle and in general, it is set to NULL in an element to apply when there is no applicable element even when binding with item.) 
        /// Therefore, when getContext(null) gets an object other than null,
        /// the setup will fail and an exception will be thrown.
        /// </remarks>
        /// <param name="context">XBRLInfo object to be added</param>
        public void addContext(Context context) {
            insertContext(context, null);
        }
        #endregion

        #region Context(XBRLInfo operation (insertContext)

        /// <summary>
        /// Inserts XBRLInfo data into the specified location.
        /// </summary>
        /// <remarks>
        /// contextRef is defined as unnecessary in the XBRL specification.
        /// (In principle and in general, it is set to NULL in an element to apply when there is no applicable element even when binding with item.)
        /// Therefore, when getContext(null) gets an object other than null,
        /// the setup will fail and an exception will be thrown.
        /// </remarks>
        /// <param name="context">XBRLInfo to be inserted</param>
        /// <param name="contextRef">A reference object. setting up After XBRLInfo</param>
        public void insertContext(Context context, Context contextRef) {
            // A context must come from an instance information owned by this document. It must
            // also come from the very instance information currently set on this document.
            // Contexts from a detached instance information are refused.
            if (context.OwnerInstanceInformation.OwnerDocument != this) {
                throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
            }
            if (insInfo != context.OwnerInstanceInformation) {
                String[] args = { context.Id };
                Object[] dummyParams = null;
                throw new XBRLDataException(8196, args, dummyParams);
            }
            // Re-inserting a context already in the list moves it. Placing it before itself is a
            // no-op.
            if (conList.Contains(context) && (contextRef == null || conList.Contains(contextRef))) {
                if (context == contextRef) {
                    return; //Nothing to do
                }
                conList.Remove(context);
            }

            // A null reference appends. Otherwise the context goes in front of contextRef.
            int pos = contextRef == null ? conList.Count : conList.IndexOf(contextRef);
            if (pos < 0) {
                String[] args = { contextRef.Id };
                Object[] dummyParams = null;
                throw new XBRLDataException(16387, args, dummyParams);
            }
            // The id is registered before the list insert, so an id clash aborts without changing
            // conList.
            addConId(context);
            conList.Insert(pos, context);
        }
        #endregion

        #region Context(XBRLInfo operation (addConId)

        /// <summary>
        /// ID is defined for the XBRLInfo to be added.
        /// </summary>
        /// <param name="context">XBRLInfo each in which ID is registered</param>
        public void addConId(Context context) {
            // Context ids are unique across the whole document, not per instance information,
            // because there is one flat conIdSet. A null id is not indexed.
            String key = context.Id;
            if (key != null) {
                // The same context may re-register its own id. Only a different context with that
                // id is a clash.
                if (conIdSet.ContainsKey(key) && conIdSet[key] != context) {
                    String[] args = new String[2];
                    args[0] = key;
                    args[1] = context.OwnerInstanceInformation.SystemId;
                    Object[] param = new Object[2];
                    param[0] = context;
                    param[1] = key;
                    throw new XBRLDataException(20483, args, param);
                }
                conIdSet[key] = context;
            }
        }
        #endregion

        #region Context(XBRLInfo operation (removeXBRLInfo)

        /// <summary>
        /// Removes the specified XBRLInfo information.
        /// </summary>
        /// <param name="context">XBRLInfo object to be removed</param>
        /// <returns>Returns when XBRLInfo is removed. Returns false when applicable information was not found</returns>
        public bool removeContext(Context context) {
            // A null context is reported as not removed, rather than throwing.
            if (context == null) {
                return false;
            }

            // Instance
            for (int i = 0; i < elemList.Count; i++) {
                XBRLElement xbrlElem = (XBRLElement)elemList[i];
                if (xbrlElem.ElementType == XBRLElementType.ELEMENT_TYPE_ITEM) {
                    Item item = (Item)xbrlElem;
                    IEnumerator refCons = item.Contexts;
                    while (refCons.MoveNext()) {
                        // Contexts are matched by reference identity, not by id or content.
                        if (refCons.Current == (Object)context) {// Context is already applied to Item.
                            String[] args = new String[2];
                            args[0] = context.Id;
                            args[1] = xbrlElem.Name;
                            Object[] param = new Object[2];
                            param[0] = item;
                            param[1] = context;
                            throw new XBRLDataException(20485, args, param);
                        }
                    }
                }
            }

            // The id entry is dropped only where it holds this context, so a context that is not
            // in conList leaves it alone, and false is returned.
            removeConId(context);
            int pos = conList.IndexOf(context);
            if (pos < 0) {
                return false;
            }
            // The context is removed by the index already found, which avoids a second scan of the
            // list.
            conList.RemoveAt(pos);

            return true;
        }
        #endregion

        #region Context(XBRLInfo operation (removeConId)

        /// <summary>
        /// ID on the specified XBRLInfo object is deleted
        /// </summary>
        /// <param name="context">XBRLInfo object</param>
        public void removeConId(Context context) {
            String key = context.Id;
            if (key != null && conIdSet[key] == (Object)context) {
                conIdSet.Remove(key);
            }
        }
        #endregion

        #region Context(XBRLInfo operation (containsXBRLInfo)

        /// <summary>
        /// Determines whether or not specified XBRLInfo is included.
        /// </summary>
        /// <param name="context">XBRLInfo object to be checked</param>
        /// <returns>bollean value that indicates whether XBRLInfo is included or not</returns>        
        public bool containsContext(Context context)
        {
            // Membership is a linear scan of conList, unlike elements, which use a hashed set.
            return conList.Contains(context);
        }
        #endregion

        #region TaxonomyInformation(TaxonomyInformation operation (getTaxonomyInformation)

        /// <summary>
        /// Returns TaxonomyInformation in the specified numberical position.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TaxonomyInformation getTaxonomyInformation(int index) {
            return (TaxonomyInformation)taxInfoList[index];
        }
        #endregion

        #region TaxonomyInformation(TaxonomyInformation operation (addTaxonomyInformation)

        /// <summary>
        /// TaxonomyInformation will be added to the end of this XBRLDocument.
        /// </summary>
        /// <param name="taxInfo">TaxonomyInformation object to be added</param>
        public void addTaxonomyInformation(TaxonomyInformation taxInfo) {
            insertTaxonomyInformation(taxInfo, null);
        }
        #endregion

        #region TaxonomyInformation(TaxonomyInformation operation (insertTaxonomyInformation)

        /// <summary>
        /// Inserts the specified XBRLInfo object to the specified position.
        /// </summary>
        /// <remarks>
        /// It is not possible to insert the TaxonomyInformation described below.
        /// 1. Owner information object is other XBRLDocument object.
        /// 2. Correlated included document.
        /// 3. One of the relations of an element with other document exists.
        /// </remarks>
        /// <param name="taxInfo">TaxonomyInformation object to be inserted</param>
        /// <param name="taxInfoRef">XBRLInfo object after insert it</param>
        public void insertTaxonomyInformation(TaxonomyInformation taxInfo, TaxonomyInformation taxInfoRef) {
            if (taxInfo.OwnerDocument != this) {
                throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
            }
            // Re-inserting a taxonomy information already present moves it. Placing it before
            // itself is a no-op.
            if (taxInfoList.Contains(taxInfo) && (taxInfoRef == null || taxInfoList.Contains(taxInfoRef))) {
                if (taxInfo == taxInfoRef) {
                    return; //Nothing to do
                }
                taxInfoList.Remove(taxInfo);
            }
            // A null reference appends. Otherwise the new entry goes in front of taxInfoRef.
            int pos = taxInfoRef == null ? taxInfoList.Count : taxInfoList.IndexOf(taxInfoRef);
            if (pos < 0) {
                String[] arg = { taxInfoRef.SystemId };
                Object[] dummyParams = null;
                throw new XBRLDataException(16388, arg, dummyParams);
            }
            taxInfoList.Insert(pos, taxInfo);
        }
        #endregion
        #region TaxonomyInformation(TaxonomyInformation operation (removeTaxonomyInformation)

        /// <summary>
        /// Removes the specified TaxonomyInformation object.
        /// </summary>
        /// <remarks>Removes the specified TaxonomyInformation object.</remarks>
        /// <returns>Returns true when TaxonomyInformation object is removed. If the applicable information was not found, it will return false</returns>
        public bool removeTaxonomyInformation(TaxonomyInformation taxInfo) {
            // A taxonomy information cannot be removed while any element in this document still
            // belongs to it. This keeps every element's taxonomy present in taxInfoList.
            for (int i = 0; i < elemList.Count; i++) {
                XBRLElement elem = (XBRLElement)elemList[i];
                // Ownership is matched by reference identity.
                if (elem.OwnerTaxonomyInformation == taxInfo) {
                    String[] args = new String[2];
                    args[0] = taxInfo.SystemId;
                    args[1] = elem.Name;
                    Object[] param = new Object[2];
                    param[0] = elem;
                    param[1] = taxInfo;
                    throw new XBRLDataException(20487, args, param);
                }
            }

            // If no element blocks the removal, the entry is removed by index. False is returned
            // when it was never registered.
            int pos = taxInfoList.IndexOf(taxInfo);
            if (pos < 0) {
                return false;
            }

            taxInfoList.RemoveAt(pos);

            return true;
        }
        #endregion

        #region TaxonomyInformation(TaxonomyInformation operation (containsTaxonomyInformation)

        /// <summary>
        /// Determines whether or not specified TaxonomyInformation is included.
        /// </summary>
        /// <param name="taxInfo">TaxonomyInformation object to be verified</param>
        /// <returns>bollean value whther TaxonomyInformation is included or not</returns>        
        public bool containsTaxonomyInformation(TaxonomyInformation taxInfo)
        {
            return taxInfoList.Contains(taxInfo);
        }
        #endregion

        #region Operation to generate each element, Link, and Information (createLinkData)

		/// <summary>
        /// Creates LinkData corresponding to type input.
        /// These objects are newly created.
        /// </summary>
        /// <remarks>
        /// When type is a value other than a value defined in the <see cref="XBRLLinkDataType"/>,
        /// an exception is thrown. <see cref="com.pelvitia.xml.xbrl.datamodel.common.XBRLDataException"/>
        /// </remarks>
        /// <param name="type"></param>
        /// <returns></returns>
        public LinkData createLinkData(XBRLLinkDataType type)
        {
            // Each link data is created bound to this document. That is why it passes the
            // OwnerDocument check in the setters and insert methods.
            LinkDataImpl linkData;
            switch (type)
            {
                case XBRLLinkDataType.LINK_DATA_TYPE_PRESENTATION:
                    linkData = new PresentationLinkDataImpl(this);
                    break;
                case XBRLLinkDataType.LINK_DATA_TYPE_CALCULATION:
                    linkData = new CalculationLinkDataImpl(this);
                    break;
                case XBRLLinkDataType.LINK_DATA_TYPE_DEFINITION:
                    linkData = new DefinitionLinkDataImpl(this);
                    break;
                case XBRLLinkDataType.LINK_DATA_TYPE_LABEL:
                    linkData = new LabelLinkDataImpl(this);
                    break;
                case XBRLLinkDataType.LINK_DATA_TYPE_REFERENCE:
                    linkData = new ReferenceLinkDataImpl(this);
                    break;
                case XBRLLinkDataType.LINK_DATA_TYPE_FOOTNOTE:
                    linkData = new FootnoteLinkDataImpl(this);
                    break;
                default:
                    linkData = null;
                    break;
            }
            // Any enum value outside the six handled cases, such as a value cast from an integer,
            // ends up here and is rejected.
            if (linkData == null)
            {
                String[] args = { type.ToString() };
                throw new XBRLDataException(16642, args, null);
            }
            return linkData;
        }
        #endregion

        #region Operation to generate each element, Link, and Information (createTaxonomyInformation)

		/// <summary>
        /// Creates a TaxonomyInformation object.
        /// </summary>
        /// <returns>Created new TaxonomyInformation object</returns>
        public TaxonomyInformation createTaxonomyInformation() {
            return new TaxonomyInformationImpl(this);
        }
        #endregion

        #region Operation to generate each element, Link, and Information (createInstanceInformation)

		/// <summary>
        /// Creates an InstanceInformation object.
        /// </summary>
        /// <returns>Created new InstanceInformation object</returns>
        public InstanceInformation createInstanceInformation() {
            return new InstanceInformationImpl(this);
        }
        #endregion

        #region Operation to generate each element, Link, and Information (createContext)

		/// <summary>
        /// Creates a Context object.
        /// </summary>
        /// <returns>Created new Context object</returns>
        public Context createContext(InstanceInformation insInfo, XBRLContextType type) {
            ContextImpl context;
            // Contexts may only be created from an instance information owned by this document.
            // Creating a context does not add it; insertContext must still be called.
            if (insInfo.OwnerDocument != this) {
                throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
            }
            // Only the numeric and non-numeric kinds are built. Any other value is rejected below.
            switch (type) {
                case XBRLContextType.CONTEXT_TYPE_NON_NUMERIC:
                    context = new NonNumericContextImpl(insInfo);
                    break;
                case XBRLContextType.CONTEXT_TYPE_NUMERIC:
                    context = new NumericContextImpl(insInfo);
                    break;
                default:
                    context = null;
                    break;
            }
            // This catches enum values outside the two handled kinds.
            if (context == null) {
                String[] args = { type.ToString() };
                throw new XBRLDataException(16643, args, null);
            }
            return context;
        }
        #endregion

        #region Operation to generate each element, Link, and Information (createElement)

		/// <summary>
        /// Creates a XBRLElement object.
        /// </summary>
        /// <returns>Created new XBRLElement object</returns>
        public XBRLElement createElement(TaxonomyInformation taxInfo, XBRLElementType type) {
            XBRLElementImpl elem;
            // Elements may only be created from a taxonomy information owned by this document.
            // Creating an element does not register it; insertElement must still be called.
            if (taxInfo.OwnerDocument != this) {
                throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
            }
            switch (type) {
                case XBRLElementType.ELEMENT_TYPE_ITEM:
                    elem = new ItemImpl(taxInfo);
                    break;
                case XBRLElementType.ELEMENT_TYPE_TUPLE:
                    elem = new TupleImpl(taxInfo);
                    break;
                case XBRLElementType.ELEMENT_TYPE_OTHER:
                    elem = new OtherElementImpl(taxInfo);
                    break;
                default:
                    elem = null;
                    break;
            }
            // This catches enum values outside item, tuple and other.
            if (elem == null) {
                String[] args = { type.ToString() };
                throw new XBRLDataException(16644, args, null);
            }
            return elem;
        }
        #endregion

        #region Operation to generate each element, Link, and Information (clearInstance())

        /// <summary>
        /// Deletes all data for data instance system included in this XBRLDocument.
        /// </summary>
        public void clearInstance() {
            // The contexts and their id index are cleared together so that conIdSet never points
            // at a context no longer in conList.
            conList.Clear();
            conIdSet.Clear();
            // Footnotes belong to the instance side, so a fresh empty footnote link data replaces
            // the old one. Label and reference data are taxonomy side and are kept.
            footnoteLinkData = (FootnoteLinkData)createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_FOOTNOTE);

            // insInfo is reset directly rather than through the InstanceInformation setter. That
            // setter would refuse the change while contexts exist, but they were cleared just
            // above.
            insInfo = null;

            // Elements themselves stay, because they belong to the taxonomy. Only the instance
            // values held by each item are cleared.
            for (int i = 0; i < ElementCount; i++) {
                XBRLElement elem = getElement(i);
                // Only items carry instance values, so tuples and other elements are left as they
                // are.
                if (elem.ElementType == XBRLElementType.ELEMENT_TYPE_ITEM) {
                    ((Item)elem).clearInstance();
                }
            }
        }
        #endregion
        #region Corresponding elements to other data

        /// <summary>
        /// Verifies that footnoteLinkData is not applied with defined Item (FootnoteLink) and its Value from this XBRLDocument.
        /// When a footnoteLinkData is verified to be applied for item and its value,
        /// it will output XBRLDataException.
        /// </summary>
        /// <param name="item">Item object to be verified</param>
        private void checkValueRefered(Item item)
        {
            // With no footnote link data there is nothing that can refer to a value.
            if (footnoteLinkData == null)
            {
                return;
            }
            // Every value of the item is visited: for each context, each XPath, and each value
            // under that pair. The first value that any footnote points at stops the removal.
            IEnumerator contexts = item.Contexts;
            while (contexts.MoveNext())
            {
                Context context = (Context)contexts.Current;
                IEnumerator xpaths = item.getXPaths(context);
                while (xpaths.MoveNext())
                {
                    String xpath = (String)xpaths.Current;
                    IEnumerator values = item.getValues(context, xpath);
                    while (values.MoveNext())
                    {
                        Value value = (Value)values.Current;
                        // Only the first enumerated footnote is needed. A single reference is
                        // enough to refuse the removal.
                        if (footnoteLinkData.getFootnotes(value).MoveNext())
                        {
                            // Yes, it is referred
                            Object[] param = { footnoteLinkData, value };
                            throw new XBRLDataException(20486, null, param);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
