using System;
using System.Collections;
using System.Xml;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.common;
using com.pelvitia.xml.xbrl.util;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
    /// <summary>
    /// Loads taxonomy and linkbase DOMs into one XLink data set, maps documents to their
    /// information objects, and hands the relationship building to processLinks.
    /// </summary>
    public abstract class LinkbaseProcessorBase : LinkbaseProcessor, XLinkMessageReporter
    {
        virtual public XBRLErrorHandler ErrorHandler
        {
            set
            {
                this.errHandler = value;
                xbrlHelper.ErrorHandler = errHandler;
            }
        }
        virtual public bool LooseMode
        {
            set
            {
                this.looseMode = value;
            }
        }
        /// <summary>
        /// Lets calculation processing make up missing counter arcs, with a warning, instead of
        /// leaving them null.
        /// </summary>
        virtual public bool CompCArc
        {
            set
            {
                this.compCArc = value;
            }
        }
        virtual public DocumentBuilder Parser
        {
            set
            {
                this.parser = value;
            }
        }
        abstract public System.String Name
        {
            get;

        }
        protected internal XBRLErrorHandler errHandler;
        protected internal bool compCArc;
        protected internal XBRLHelper xbrlHelper = new XBRLHelper();
    
        /// <summary>
        /// XLink processor.
        /// </summary>
        private XLinkProcessor xlProc;
        private DocumentBuilder parser;
        /// <summary>
        /// List for DOMResource Holds the DOM objects
        /// </summary>
        private ArrayList lbDomResList = new ArrayList();
        /// <summary>
        /// Flag for loose mode or strict mode.
        /// </summary>
        private bool looseMode;
        /// <summary>
        /// Set which has a relationship between the instance document and TaxonomyInformation.
        /// Relates the DOM of the taxonomy and TaxonomyInformation.
        /// &lt;Document, TaxonomyInformation&gt;
        /// </summary>
        private Hashtable relTaxInfoSet;
        /// <summary>
        /// Set of XBRLElement cached by target namespace and element name.
        /// </summary>
        private Hashtable elementSet;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public LinkbaseProcessorBase()
        {
            // do nothing
        }

        public abstract bool canProcess(System.String role, System.String href, System.String mode);
    
        /// <summary>
        /// Analyzes the linkbase, and instance the result to XBRLDocument
        /// </summary>
        /// <param name="xbrlDoc"> XBRLDocument </param>
        /// <param name="taxDomRess"> DOMResource </param>
        public virtual void process(XBRLDocument xbrlDoc, DOMResource[] taxDomRess)
        {
            // The finally block drops the processor and lookup tables so they hold no references
            // between runs. lbDomResList stays until clear() is called.
            try
            {
                xlProc = new XLinkProcessor();
                // The id mode is chosen by the LooseMode setting: "loose" when it is true,
                // otherwise "strict".
                if (looseMode)
                {
                    xlProc.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "loose");
                }
                else
                {
                    xlProc.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "strict");
                }
                xlProc.setProperty("http://www.pelvitia.com/xml/xlink/parser", parser);
                xlProc.MessageReporter = this;

                // Set of error message
                for (int i = 0; i < taxDomRess.Length; i++)
                {
                    DOMResource domR = taxDomRess[i];
                    // Every taxonomy needs a non-empty system id, because documents are later
                    // matched to their information objects by absolute URL.
                    if (domR.SystemId == null || domR.SystemId.Length == 0)
                    {
                        // unexpected error
                        xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY, null, null);
                    }
                    System.String[] args = new System.String[]{domR.SystemId};
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.MESSAGE_ANALYZE_LINKS_OF_TAXONOMY, args, null));
                    appendToXLinkDataSet(domR);
                }
                Hashtable domHash = new Hashtable();
                for (int i = 0; i < lbDomResList.Count; i++)
                {
                    DOMResource lbDomR = (DOMResource) lbDomResList[i];
                    System.Xml.XmlDocument doc = lbDomR.Document;
                    System.Xml.XmlElement docElem = doc.DocumentElement;
                    // get schemaLocation attribute. (for instance document only!)
                    System.String schemaLocation = DOMUtils.normalizeSpace(docElem.GetAttribute("schemaLocation", "http://www.w3.org/2001/XMLSchema-instance"));
                    if (lbDomR.SystemId == null || lbDomR.SystemId.Length == 0)
                    {
                        // unexpected error
                        xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE, null, null);
                    }
                    System.String[] args = new System.String[]{lbDomR.SystemId};
                    // The root element must be linkbase in the 2001 xbrllinkbase namespace.
                    // Anything else is fatal.
                    if (docElem.NamespaceURI == null || docElem.LocalName == null || !docElem.NamespaceURI.Equals("http://www.xbrl.org/2001/XLink/xbrllinkbase") || !docElem.LocalName.Equals("linkbase"))
                    {
                        // not linkbase
                        System.Object[] args2 = new System.Object[]{doc};
                        xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_DOCUMENT_IS_NOT_LINKBASE, args, args2);
                    }
                    // if no schemaLocation attribute is found, do nothing
                    if (schemaLocation.Length > 0)
                    {
                        // Add throws if the same Document is registered twice with a
                        // schemaLocation.
                        domHash.Add(lbDomR.Document, schemaLocation);
                    }
                    // create error message
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.MESSAGE_ANALYZE_LINKS_OF_LINKBASE, args, null));
                    appendToXLinkDataSet(lbDomR);
                }

                // These three tables must exist before processLinks runs, because getElement
                // depends on relTaxInfoSet and elementSet.
                relTaxInfoSet = createRelTaxInfoSet(xbrlDoc, taxDomRess);
                Hashtable relLBInfoSet = createRelLBInfoSet(xbrlDoc);
                elementSet = createElementSet(xbrlDoc);
                // perform process 2
                processLinks(xbrlDoc, xlProc, relLBInfoSet);
                // Sets the SchemaLocation attribute
                System.Collections.IEnumerator keys = relLBInfoSet.Keys.GetEnumerator();
                while (keys.MoveNext())
                {
                    System.Object key = keys.Current;
                    LinkbaseInformation lbInfo = (LinkbaseInformation) relLBInfoSet[key];
                    // Linkbases without a schemaLocation get null here, because indexing a
                    // Hashtable with a missing key returns null.
                    System.String schemaLocation = (System.String) domHash[key];
                    lbInfo.SchemaLocation = schemaLocation;
                }
            }
            finally
            {
                xlProc = null;
                relTaxInfoSet = null;
                elementSet = null;
            }
        }

        protected internal abstract void processLinks(XBRLDocument xbrlDoc, XLinkProcessor xlProc, Hashtable relLBInfoSet);

        public virtual void clear()
        {
            this.lbDomResList.Clear();
        }
        
        /// <summary>
        /// Instance the DOM as XLinkDataSet.
        /// </summary>
        /// <param name="domRes"> DOM </param>
        private void  appendToXLinkDataSet(DOMResource domRes)
        {
            System.Xml.XmlDocument doc = domRes.Document;
            // The system id is made absolute and then escaped, so the data set's keys are in the
            // same form that later remote lookups use.
            System.String uri = Utils.toAbsoluteURLString(Utils.toURL(domRes.SystemId));
            try
            {
                xlProc.appendToXLinkDataSet(doc, Utils.toEscapedURI(uri));
            }
            catch (XBRLRuntimeException e)
            {
                XBRLProcessorException pe = e.Exception;
                XBRLErrorHandlerUtil.fatalError(errHandler, pe);
                // The wrapped processor exception goes to the error handler first and is then
                // rethrown unwrapped.
                throw pe;
            }
        }
        
        /// <summary>
        /// Creates the information between the instance document and TaxonomyInformation.
        /// </summary>
        /// <param name="xbrlDoc"> XBRLDocument </param>
        /// <param name="taxDomRess"> DOMResource </param>
        /// <returns> Set which has a relationship between the instance document and TaxonomyInformation.
        /// Relates the DOM of the taxonomy and TaxonomyInformation.
        /// &lt;Document, TaxonomyInformation&gt; </returns>
        private Hashtable createRelTaxInfoSet(XBRLDocument xbrlDoc, DOMResource[] taxDomRess)
        {
            Hashtable sysToDomRelHash = new Hashtable();
            Hashtable docToTaxaRelHash = new Hashtable();
            // sets sysToDomRelHash
            for (int i = 0; i < xbrlDoc.TaxonomyInformationCount; i++)
            {
                TaxonomyInformation taxInfo = xbrlDoc.getTaxonomyInformation(i);
                // Keyed by absolute URL, so relative and absolute forms of the same system id both
                // match. If two taxonomies resolve to the same URL, the later one wins.
                sysToDomRelHash[Utils.toAbsoluteURLString(Utils.toURL(taxInfo.SystemId))] = taxInfo;
            }
            // sets docToTaxaRelHash
            for (int i = 0; i < taxDomRess.Length; i++)
            {
                DOMResource domR = taxDomRess[i];
                XmlDocument doc = domR.Document;
                System.String systemID = Utils.toAbsoluteURLString(Utils.toURL(domR.SystemId));
                // Every taxonomy DOM passed in must match a TaxonomyInformation already held by
                // xbrlDoc. If one doesn't, processing stops with a fatal error.
                if (!sysToDomRelHash.ContainsKey(systemID))
                {
                    // unexpected problem!
                    System.String[] args = new System.String[]{systemID};
                    xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_TAXONOMY_INFORMATION_NOT_FOUND, args, null);
                }
                docToTaxaRelHash[doc] = sysToDomRelHash[systemID];
            }
            return docToTaxaRelHash;
        }
        
        /// <summary>
        /// Creates the information between the instance document and linkbaseInformation.
        /// </summary>
        /// <param name="xbrlDoc"> XBRLDocument </param>
        /// <returns> Set which has a relationship between the instance document and LinkbaseInformation.
        /// Relates the DOM of the linkbase and linkbaseInformation.
        /// &lt;Document, LinkbaseInformation&gt; </returns>
        private Hashtable createRelLBInfoSet(XBRLDocument xbrlDoc)
        {
            Hashtable sysToLBIRelHash = new Hashtable();
            Hashtable docToLBIRelHash = new Hashtable();
            // sets sysToLBIRelHash
            for (int i = 0; i < xbrlDoc.TaxonomyInformationCount; i++)
            {
                TaxonomyInformation taxInfo = xbrlDoc.getTaxonomyInformation(i);
                embedLinkbaseInformation(sysToLBIRelHash, taxInfo);
            }
            if (xbrlDoc.InstanceInformation != null)
            {
                InstanceInformation instInfo = xbrlDoc.InstanceInformation;
                embedLinkbaseInformation(sysToLBIRelHash, instInfo);
            }
            // sets docToLBIRelHash
            for (int i = 0; i < lbDomResList.Count; i++)
            {
                DOMResource domR = (DOMResource) lbDomResList[i];
                XmlDocument doc = domR.Document;
                System.String systemID = Utils.toAbsoluteURLString(Utils.toURL(domR.SystemId));
                // Every added linkbase must already be known to the document's information tree
                // under its absolute URL. If it isn't, processing stops with a fatal error.
                if (!sysToLBIRelHash.ContainsKey(systemID))
                {
                    // unexpected problem!
                    System.String[] args = new System.String[]{systemID};
                    xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_LINKBASE_INFORMATION_NOT_FOUND, args, null);
                }
                docToLBIRelHash[doc] = sysToLBIRelHash[systemID];
            }
            return docToLBIRelHash;
        }
        
        /// <param name="lbInfoSet"> embeded LinkbaseInformation </param>
        /// <param name="docInfo"> DocumentInformation </param>
        private void  embedLinkbaseInformation(Hashtable lbInfoSet, DocumentInformation docInfo)
        {
            for (int i = 0; i < docInfo.PresentationLinkbaseInformationCount; i++)
            {
                LinkbaseInformation info = docInfo.getPresentationLinkbaseInformation(i);
                lbInfoSet[Utils.toAbsoluteURLString(Utils.toURL(info.SystemId))] = info;
                embedLinkbaseInformation(lbInfoSet, info);
            }
            for (int i = 0; i < docInfo.CalculationLinkbaseInformationCount; i++)
            {
                LinkbaseInformation info = docInfo.getCalculationLinkbaseInformation(i);
                lbInfoSet[Utils.toAbsoluteURLString(Utils.toURL(info.SystemId))] = info;
                embedLinkbaseInformation(lbInfoSet, info);
            }
            for (int i = 0; i < docInfo.DefinitionLinkbaseInformationCount; i++)
            {
                LinkbaseInformation info = docInfo.getDefinitionLinkbaseInformation(i);
                lbInfoSet[Utils.toAbsoluteURLString(Utils.toURL(info.SystemId))] = info;
                embedLinkbaseInformation(lbInfoSet, info);
            }
            for (int i = 0; i < docInfo.LabelLinkbaseInformationCount; i++)
            {
                LinkbaseInformation info = docInfo.getLabelLinkbaseInformation(i);
                lbInfoSet[Utils.toAbsoluteURLString(Utils.toURL(info.SystemId))] = info;
                embedLinkbaseInformation(lbInfoSet, info);
            }
            for (int i = 0; i < docInfo.ReferenceLinkbaseInformationCount; i++)
            {
                LinkbaseInformation info = docInfo.getReferenceLinkbaseInformation(i);
                lbInfoSet[Utils.toAbsoluteURLString(Utils.toURL(info.SystemId))] = info;
                embedLinkbaseInformation(lbInfoSet, info);
            }
        }
        
        /// <summary>
        /// Creates information of all elements in the instance document for use in the search elements.
        /// </summary>
        /// <param name="xbrlDoc"> XBRLDocument </param>
        /// <returns> Set of XBRLElement which is cached using the target namespace and a name of the element </returns>
        private Hashtable createElementSet(XBRLDocument xbrlDoc)
        {
            Hashtable set_Renamed = new Hashtable();
            for (int i = 0; i < xbrlDoc.ElementCount; i++)
            {
                XBRLElement element = xbrlDoc.getElement(i);
                // The key is namespace + "^" + name. For example, the namespace "urn:a" and the
                // name "Cash" give "urn:a^Cash". Elements without a name are left out.
                System.String targetNamespace = element.OwnerTaxonomyInformation.TargetNamespace;
                System.String name = element.Name;
                if (name != null)
                {
                    set_Renamed[targetNamespace + "^" + name] = element;
                }
            }
            return set_Renamed;
        }

        /// <summary>
        /// Gets the element which has been declared in the instance document.
        /// Returns the element declared in taxonomy based on the xsd:element element.
        /// </summary>
        /// <param name="node"> xsd:element element </param>
        /// <returns> element declared in taxonomy </returns>
        protected internal virtual XBRLElement getElement(System.Xml.XmlNode node)
        {
            // Anything that is not an element, belongs to an unregistered document, or has a blank
            // name attribute gives null.
            if (node.NodeType == System.Xml.XmlNodeType.Element)
            {
                XmlElement elem = (XmlElement) node;
                TaxonomyInformation taxInfo = (TaxonomyInformation) relTaxInfoSet[elem.OwnerDocument];
                System.String name = DOMUtils.normalizeSpace(elem.GetAttribute("name"));
                if (taxInfo != null && name.Length > 0)
                {
                    // element name is not QName
                    System.String targetNamespace = taxInfo.TargetNamespace;
                    // The name attribute is used as a plain local name, combined with the owning
                    // taxonomy's target namespace to make the same key as in createElementSet.
                    return (XBRLElement) elementSet[targetNamespace + "^" + name];
                }
            }
            return null;
        }
    
        /// <summary>
        /// Adds the Linkbase of DOMResource. Must confirm that the Linkbase. 
        /// </summary>
        /// <param name="lbDomRes"> DOMResource </param>
        /// <seealso cref="Pelvitia.XML.XBRL.Jaxp.Parsers.DOMResource"/>
        public virtual void addLinkbase(DOMResource lbDomRes)
        {
            // A null linkbase is refused here, so it does not fail later inside process().
            if (lbDomRes == null)
            {
                throw new System.NullReferenceException();
            }
            lbDomResList.Add(lbDomRes);
        }

        /// <summary>
        /// Called pushMessage to notify of the pushMessage of the LinkbaseProcessorBase.
        /// </summary>
        /// <param name="parm1"> Message of pushMessage(). </param>
        /// <param name="parm2"> Node that caused pushMessage(). In this case, xlink:xxx element. </param>
        public virtual void pushMessage(System.String parm1, System.Xml.XmlNode parm2)
        {
            // News of "code, lineNumber, columnNumber, contextProps" type.
            try
            {
                System.Object[] args = new System.Object[]{parm2};
                // When the node is an element with an xlink:href, the href is added to the
                // message. Otherwise only the text is reported.
                if (parm2 != null && parm2.NodeType == System.Xml.XmlNodeType.Element)
                {
                    System.Xml.XmlElement elem = (System.Xml.XmlElement) parm2;
                    System.String href = DOMUtils.normalizeSpace(elem.GetAttribute("href", "http://www.w3.org/1999/xlink"));
                    if (href.Length > 0)
                    {
                        // has href attribute
                        System.String[] args2 = new System.String[]{parm1 + " (xlink:href=\"" + href + "\")"};
                        XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_XLINK_ERROR, args2 , args));
                    }
                    else
                    {
                        // has no href attribute (no href is illegal.)
                        System.String[] args2 = new System.String[]{parm1};
                        XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_XLINK_ERROR, args2, args));
                    }
                }
                else
                {
                    // not element
                    System.String[] args2 = new System.String[]{parm1};
                    XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_XLINK_ERROR, args2, args));
                }
            }
            catch (XBRLProcessorException e)
            {
                // The interface method cannot throw the checked processor exception, so it is
                // wrapped. appendToXLinkDataSet unwraps it.
                throw new XBRLRuntimeException(e);
            }
        }
    }
}
