/*
 * Supports XBRL link processing in four ways. It loads a source into a DOM resource through a
 * configurable parser. It classifies XLink arcs by their normalized arcrole and the linkbase
 * element that defines them. It finds or builds the reverse ("counter") arc of a forward arc, and
 * it checks relation graphs for root markers and cycles. Static tables built once in the type
 * initializer pair each forward arcrole with its counter arcrole and group arcroles by link
 * family; getLinkType, getCounterArc and isCounterArcRole read them. Fatal problems are reported
 * to the error handler and then thrown as XBRLProcessorException.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;

using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;

using Pelvitia.XML.XLink.Dataset;
using Locator = Pelvitia.XML.XLink.Dataset.Locator;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.common {

    /// <summary>
    /// Instances hold the per-run collaborators (parser, transformer, error handler), which are set
    /// through write-only properties; the arcrole tables are static and shared by all instances.
    /// </summary>
    public sealed class XBRLHelper {

        // helper class object
        // - create xlinkdataset object
        // - create instance data object
        // - create taxonomy data object

        public const short LINK_TYPE_UNKNOWN = 0;
        /// <summary>
        /// Forward link types. Each counter type below is its forward value plus 50: presentation 1
        /// becomes 51, and footnote 100 becomes 150.
        /// </summary>
        public const short LINK_TYPE_PRESENTATION = 1;
        public const short LINK_TYPE_CALCULATION = 2;
        public const short LINK_TYPE_DEFINITION = 3;
        public const short LINK_TYPE_LABEL = 4;
        public const short LINK_TYPE_REFERENCE = 5;

        public const short LINK_TYPE_FOOTNOTE = 100;

        public const short LINK_TYPE_COUNTER_PRESENTATION = 51;
        public const short LINK_TYPE_COUNTER_CALCULATION = 52;
        public const short LINK_TYPE_COUNTER_DEFINITION = 53;
        public const short LINK_TYPE_COUNTER_LABEL = 54;
        public const short LINK_TYPE_COUNTER_REFERENCE = 55;

        public const short LINK_TYPE_COUNTER_FOOTNOTE = 150;

        /// <summary>
        /// Returned by getLinkType when the arc is defined by one of the known linkbase arc
        /// elements but its arcrole does not fit that element. This differs from LINK_TYPE_UNKNOWN,
        /// which means the element is not one of those arcs at all.
        /// </summary>
        public static short LINK_TYPE_INVALID = (short) -1;
    
        /// <summary>
        /// Maps each forward arcrole to its counter arcrole. Only forward roles are keys, so
        /// isCounterArcRole can match in one direction only.
        /// </summary>
        private static Hashtable counterArcRoleMap = new Hashtable();

        /// <summary>
        /// Each set below stores every arcrole as both key and value and is queried only with
        /// ContainsKey. The c-prefixed sets hold the counter roles of the matching forward set.
        /// </summary>
        private static Hashtable relArcroleSet;
        private static Hashtable labelArcroleSet;
        private static Hashtable refArcroleSet;
        private static Hashtable footnoteArcroleSet;

        private static Hashtable cRelArcroleSet;
        private static Hashtable cLabelArcroleSet;
        private static Hashtable cRefArcroleSet;
        private static Hashtable cFootnoteArcroleSet;

        static XBRLHelper() {
            // Each counter arcrole is its forward role with the two named ends swapped, such as
            // parent-child to child-parent.
            counterArcRoleMap["http://www.xbrl.org/linkprops/arc/parent-child"] =
                "http://www.xbrl.org/linkprops/arc/child-parent";
            counterArcRoleMap["http://www.xbrl.org/linkprops/arc/element-dimension"] =
                "http://www.xbrl.org/linkprops/arc/dimension-element";
            counterArcRoleMap["http://www.xbrl.org/linkprops/arc/flow-stock"] =
                "http://www.xbrl.org/linkprops/arc/stock-flow";
            counterArcRoleMap["http://www.xbrl.org/linkprops/arc/element-label"] =
                "http://www.xbrl.org/linkprops/arc/label-element";
            counterArcRoleMap["http://www.xbrl.org/linkprops/arc/element-reference"] =
                "http://www.xbrl.org/linkprops/arc/reference-element";
            counterArcRoleMap["http://www.xbrl.org/linkprops/arc/element-actual"] =
                "http://www.xbrl.org/linkprops/arc/actual-element";
            counterArcRoleMap["http://www.xbrl.org/linkprops/arc/fact-footnote"] =
                "http://www.xbrl.org/linkprops/arc/footnote-fact";

            // Relation arcroles are shared by calculation, presentation and definition arcs, so
            // getLinkType takes the link type from the defining element rather than from the role.
            relArcroleSet = new Hashtable();
            relArcroleSet["http://www.xbrl.org/linkprops/arc/parent-child"] =
                "http://www.xbrl.org/linkprops/arc/parent-child";
            relArcroleSet["http://www.xbrl.org/linkprops/arc/element-dimension"] =
                "http://www.xbrl.org/linkprops/arc/element-dimension";
            relArcroleSet["http://www.xbrl.org/linkprops/arc/flow-stock"]
                = "http://www.xbrl.org/linkprops/arc/flow-stock";

            cRelArcroleSet = new Hashtable();
            cRelArcroleSet["http://www.xbrl.org/linkprops/arc/child-parent"] =
                "http://www.xbrl.org/linkprops/arc/child-parent";
            cRelArcroleSet["http://www.xbrl.org/linkprops/arc/dimension-element"]
                = "http://www.xbrl.org/linkprops/arc/dimension-element";
            cRelArcroleSet["http://www.xbrl.org/linkprops/arc/stock-flow"]
                = "http://www.xbrl.org/linkprops/arc/stock-flow";

            // Label, reference and footnote roles each get their own pair of sets, so getLinkType
            // can require the one arc element that matches the family.
            labelArcroleSet = new Hashtable();
            labelArcroleSet["http://www.xbrl.org/linkprops/arc/element-label"] =
                "http://www.xbrl.org/linkprops/arc/element-label";
            cLabelArcroleSet = new Hashtable();
            cLabelArcroleSet["http://www.xbrl.org/linkprops/arc/label-element"] =
                "http://www.xbrl.org/linkprops/arc/label-element";

            refArcroleSet = new Hashtable();
            refArcroleSet["http://www.xbrl.org/linkprops/arc/element-reference"] =
                "http://www.xbrl.org/linkprops/arc/element-reference";
            refArcroleSet["http://www.xbrl.org/linkprops/arc/element-actual"] =
                "http://www.xbrl.org/linkprops/arc/element-actual";
            cRefArcroleSet = new Hashtable();
            cRefArcroleSet["http://www.xbrl.org/linkprops/arc/reference-element"] =
                "http://www.xbrl.org/linkprops/arc/reference-element";
            cRefArcroleSet["http://www.xbrl.org/linkprops/arc/actual-element"] =
                "http://www.xbrl.org/linkprops/arc/actual-element";

            footnoteArcroleSet = new Hashtable();
            footnoteArcroleSet["http://www.xbrl.org/linkprops/arc/fact-footnote"] =
                "http://www.xbrl.org/linkprops/arc/fact-footnote";
            cFootnoteArcroleSet = new Hashtable();
            cFootnoteArcroleSet["http://www.xbrl.org/linkprops/arc/footnote-fact"] =
                "http://www.xbrl.org/linkprops/arc/footnote-fact";
        }

        /// <summary>
        /// Receives load messages, warnings and fatal errors; every throwFatalError call reports
        /// through it before throwing.
        /// </summary>
        private XBRLErrorHandler errHandler;
        public XBRLErrorHandler ErrorHandler {
            set { errHandler = value; }
        }

        /// <summary>
        /// Used only by getDOMResource, so it has to be assigned before any document is loaded.
        /// </summary>
        private DocumentBuilder parser;
        public DocumentBuilder Parser {
            set { parser = value; }
        }

        /// <summary>
        /// Used only by outputXML.
        /// </summary>
        private Transformer transformer;
        public Transformer Transformer {
            set { transformer = value; }
        }

        public XBRLHelper() {
        }

        /// <summary>
        /// Loads the document named by the source's system id and wraps it together with its public
        /// id and absolute system id. A null or empty system id is a fatal error and throws,
        /// because the absolute URL built from it becomes the resource's system id.
        /// </summary>
        public DOMResource getDOMResource(Source source) {

            DOMResource domResource = new DOMResource();

            /* -- checking inpusource is null or not -- */
            if (source.SystemId == null || source.SystemId.Length == 0) {
                Object[] subStr = { source };
                throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_SYSTEM_ID_OF_SOURCE, (String[])null, subStr);
            } // if

            /* -- get absolute URL-String from source -- */
            String absoluteURLStr
                = Utils.toAbsoluteURLString(Utils.toURL(source.SystemId));

            // The load message naming the absolute URL is reported before parsing starts, so it is
            // emitted even if parsing then fails.
            String[] repStr = { absoluteURLStr };
            XBRLErrorHandlerUtil.message(errHandler,
                       new XBRLProcessorException(XBRLProcessorException.MESSAGE_LOAD_DOCUMENT, repStr, null));

            /* -- making InputSource -- */
            InputSource is_Renamed = new InputSource();
            // For stream sources, the public id and byte stream are carried over to the input
            // source. Any other Source kind reaches the parser with only the system id set. The
            // stream is passed along and not closed here.
            if (source is StreamSource) {
                is_Renamed.setPublicId(
                ((StreamSource)source).PublicId
                );
                is_Renamed.setByteStream(
                ((StreamSource)source).InputStream
                );
            }
            // The absolute form, not the raw string from the source, is set in every case, so the
            // stored resource and the parser agree on the system id.
            is_Renamed.setSystemId(absoluteURLStr);

            XmlDocument doc = parser.parse(is_Renamed);

            /* -- make resource info. object from InputSource -- */
            domResource.Document = doc;
            // The public id is read back from the input source, so it reflects what a stream
            // source supplied and otherwise the input source's default.
            domResource.PublicId = is_Renamed.getPublicId();
            domResource.SystemId = absoluteURLStr;

            return domResource;

        }

        /// <summary>
        /// Classifies an arc in two steps. The whitespace-normalized arcrole first selects a family
        /// (relation, label, reference or footnote, each forward or counter). The defining
        /// element's local name must then match that family. Example: a calculationArc with the
        /// child-parent role hits cRelArcroleSet and returns 52. A labelArc with the parent-child
        /// role hits the relation set but none of its three elements, so it falls through and
        /// returns LINK_TYPE_INVALID.
        /// </summary>
        public short getLinkType(Arc arc) {
            String arcrole = DOMUtils.normalizeSpace(arc.Arcrole);

            if (relArcroleSet.ContainsKey(arcrole)) {
                // Within the relation family, the element name alone decides among calculation,
                // presentation and definition; any other element falls past this chain.
                if (isXBRLLink(arc, "calculationArc"))
                    return LINK_TYPE_CALCULATION;
                if (isXBRLLink(arc, "presentationArc"))
                    return LINK_TYPE_PRESENTATION;
                if (isXBRLLink(arc, "definitionArc"))
                    return LINK_TYPE_DEFINITION;
            } else if (cRelArcroleSet.ContainsKey(arcrole)) {
                if (isXBRLLink(arc, "calculationArc"))
                    return LINK_TYPE_COUNTER_CALCULATION;
                if (isXBRLLink(arc, "presentationArc"))
                    return LINK_TYPE_COUNTER_PRESENTATION;
                if (isXBRLLink(arc, "definitionArc"))
                    return LINK_TYPE_COUNTER_DEFINITION;
            } else if (labelArcroleSet.ContainsKey(arcrole)) {
                if (isXBRLLink(arc, "labelArc"))
                    return LINK_TYPE_LABEL;
            } else if (cLabelArcroleSet.ContainsKey(arcrole)) {
                if (isXBRLLink(arc, "labelArc"))
                    return LINK_TYPE_COUNTER_LABEL;
            } else if (refArcroleSet.ContainsKey(arcrole)) {
                if (isXBRLLink(arc, "referenceArc"))
                    return LINK_TYPE_REFERENCE;
            } else if (cRefArcroleSet.ContainsKey(arcrole)) {
                if (isXBRLLink(arc, "referenceArc"))
                    return LINK_TYPE_COUNTER_REFERENCE;
            } else if (footnoteArcroleSet.ContainsKey(arcrole)) {
                if (isXBRLLink(arc, "footnoteArc"))
                    return LINK_TYPE_FOOTNOTE;
            } else if (cFootnoteArcroleSet.ContainsKey(arcrole)) {
                if (isXBRLLink(arc, "footnoteArc"))
                    return LINK_TYPE_COUNTER_FOOTNOTE;
            }
            // Reached when no family matched the element. A known linkbase arc element here means
            // its arcrole is wrong for it; any other element yields LINK_TYPE_UNKNOWN.
            if (isXBRLLink(arc, "calculationArc")
                || isXBRLLink(arc, "presentationArc")
                || isXBRLLink(arc, "definitionArc")
                || isXBRLLink(arc, "labelArc")
                || isXBRLLink(arc, "referenceArc")
                || isXBRLLink(arc, "footnoteArc")) {
                return LINK_TYPE_INVALID;
            }

            return LINK_TYPE_UNKNOWN;
        }

        /// <summary>
        /// True only when the arc's defining node lies in a namespace that XBRLStringManager
        /// accepts as XBRL linkbase and its local name equals the given name exactly; the
        /// comparison is case-sensitive.
        /// </summary>
        public bool isXBRLLink(Arc arc, String linkElemName) {
            XmlNode defNode = arc.Definition;
            if (defNode.NamespaceURI != null
                && XBRLStringManager.isXbrlLinkbaseNsURI(defNode.NamespaceURI)
                && defNode.LocalName != null
                && defNode.LocalName.Equals(linkElemName))
                return true;
            return false;
        }
        
        /// <summary>
        /// Reports the exception to the handler and then throws it, so this method never returns
        /// normally.
        /// </summary>
        public void throwFatalError(String msg) {
            XBRLProcessorException pe
                = new XBRLProcessorException(msg);
            XBRLErrorHandlerUtil.fatalError(errHandler, pe);
            throw pe;
        }

        /// <summary>
        /// Coded variant; the code, replacement strings and supplementary objects are handed to the
        /// exception unchanged, and callers pass null for a part they lack.
        /// </summary>
        public void throwFatalError(int code, String[] repStrs, Object[] supObjs) {
            XBRLProcessorException pe
                = new XBRLProcessorException(code, repStrs, supObjs);
            XBRLErrorHandlerUtil.fatalError(errHandler, pe);
            throw pe;
        }
    
        /// <summary>
        /// Writes the source to the result with the configured transformer, which must have been
        /// assigned through the Transformer property.
        /// </summary>
        internal void outputXML(Source source, Result result) {
            transformer.transform(source, result);
        }

        /// <summary>
        /// Finds an existing arc in the same link that reverses the given one. It takes the arcs
        /// the parent declaration stores under the arc's to label. It returns the first whose to
        /// label equals the arc's from label, whose arcrole is the counter of the given arcrole,
        /// and whose defining element has the same local name. Example: presentationArc A-&gt;B
        /// with parent-child matches presentationArc B-&gt;A with child-parent. The result is null
        /// when nothing matches, including when no arcs are stored under the label.
        /// </summary>
        public Arc getCounterArc(Arc arc) {
            String arcFrom = arc.From;
            String locLabel = arc.To;
            XmlNode defNode = arc.Definition;

            XLinkDeclaration parentXLinkDecl = arc.Parent;
            ArcHashtable parentArcs = parentXLinkDecl.Arcs;

            ArcList arcList = parentArcs.get(locLabel);
            
            if (arcList != null) {
      
              for (int i = 0; i < arcList.Length; i++) {
                  Arc arc1 = arcList.item(i);
                  // String == compares by value here. The element-name check keeps a definitionArc
                  // from being taken as the counter of a presentationArc with the same labels.
                  if (arc1.To == arcFrom
                      && isCounterArcRole(arc, arc1)
                      && defNode.LocalName != null
                      && isXBRLLink(arc1, defNode.LocalName))
                      return arc1;
              }
    
            }
            
            return null;

        }

        /// <summary>
        /// Both arcroles are normalized before comparing. Because the map is keyed only by forward
        /// roles, the test is one-way: (parent-child, child-parent) is true, while (child-parent,
        /// parent-child) is false.
        /// </summary>
        private bool isCounterArcRole(Arc arc, Arc cArc) {
            String arcrole = DOMUtils.normalizeSpace(arc.Arcrole);
            String carcrole = DOMUtils.normalizeSpace(cArc.Arcrole);

            return arcrole != null && carcrole != null
                && counterArcRoleMap.ContainsKey(arcrole)
                && counterArcRoleMap[arcrole].Equals(carcrole);
        }

        /// <summary>
        /// Performs the same lookup getCounterArc uses, keyed by the locator's label; getCounterArc
        /// treats a null result from it as no arcs.
        /// </summary>
        public ArcList getArcsByStartingResourceLocator(Locator srLocator) {
            XLinkDeclaration parentXLinkDecl = srLocator.Parent;
            ArcHashtable parentArcs = parentXLinkDecl.Arcs;
            return parentArcs.get(srLocator.Label);
        }

        /// <summary>
        /// Builds a new counter arc in the same link declaration as arcInfo, choosing the branch by
        /// arcInfo's arc type. Each branch copies type-specific data (presentation order,
        /// calculation weight), swaps the arcrole for its counter, and writes a title naming the
        /// source locator's label. Example: a calculation arc with weight -1, the parent-child role
        /// and source label Assets yields a calculation arc with weight -1, the child-parent role
        /// and title "calculation: go up to Assets".
        /// </summary>
        public XBRLArc createCounterArc(Arc arc,
                                     XBRLArc arcInfo,
                                     XBRLLocator srLocInfo) {

            XBRLXLinkDecl counterLink = arcInfo.OwnerXLinkDecl;

            XBRLArc cArcInfo = null;

            // Arcroles are compared exactly as stored, without the space normalization getLinkType
            // applies. Any role outside the three relation roles raises a fatal unknown-arcrole
            // error, which throws before the title is set.
            if (arcInfo.ArcType == XBRLArcType.ARC_TYPE_PRESENTATION) {
                PresentationArc link = (PresentationArc)arcInfo;
                PresentationArc cArc = (PresentationArc)counterLink.createArc
                    (XBRLArcType.ARC_TYPE_PRESENTATION);
                cArc.Order = link.Order;
                cArcInfo = cArc;
                if (arcInfo.ArcRole.Equals(
                    "http://www.xbrl.org/linkprops/arc/parent-child")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/child-parent";
                } else if (arcInfo.ArcRole.Equals(
                           "http://www.xbrl.org/linkprops/arc/element-dimension")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/dimension-element";
                } else if (arcInfo.ArcRole.Equals(
                           "http://www.xbrl.org/linkprops/arc/flow-stock")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/stock-flow";
                } else {
                    String[] repStr = { arcInfo.ArcRole,
                        arcInfo.OwnerXLinkDecl.OwnerDocumentInformation.SystemId
                    };
                    Object[] supObj = { arc.Definition };
                    throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, repStr, supObj);
                }
                cArcInfo.Title = "presentation: go up to "
                    + srLocInfo.Label;
            } else if (arcInfo.ArcType == XBRLArcType.ARC_TYPE_CALCULATION) {
                CalculationArc link = (CalculationArc)arcInfo;
                CalculationArc cArc = (CalculationArc)counterLink.createArc
                    (XBRLArcType.ARC_TYPE_CALCULATION);
                cArc.Weight = link.Weight;
                cArcInfo = cArc;
                if (arcInfo.ArcRole.Equals(
                    "http://www.xbrl.org/linkprops/arc/parent-child")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/child-parent";
                } else if (arcInfo.ArcRole.Equals(
                           "http://www.xbrl.org/linkprops/arc/element-dimension")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/dimension-element";
                } else if (arcInfo.ArcRole.Equals(
                           "http://www.xbrl.org/linkprops/arc/flow-stock")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/stock-flow";
                } else {
                    String[] repStr = { arcInfo.ArcRole,
                        arcInfo.OwnerXLinkDecl.OwnerDocumentInformation.SystemId
                    };
                    Object[] supObj = { arc.Definition };
                    throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, repStr, supObj);
                }
                cArcInfo.Title = "calculation: go up to "
                    + srLocInfo.Label;
            } else if (arcInfo.ArcType == XBRLArcType.ARC_TYPE_DEFINITION) {
                // Definition arcs have no order or weight to copy; only the arcrole, title,
                // priority and use are set.
                DefinitionArc cArc = (DefinitionArc)counterLink.createArc
                    (XBRLArcType.ARC_TYPE_DEFINITION);
                cArcInfo = cArc;
                if (arcInfo.ArcRole.Equals(
                    "http://www.xbrl.org/linkprops/arc/parent-child")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/child-parent";
                } else if (arcInfo.ArcRole.Equals(
                           "http://www.xbrl.org/linkprops/arc/element-dimension")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/dimension-element";
                } else if (arcInfo.ArcRole.Equals(
                           "http://www.xbrl.org/linkprops/arc/flow-stock")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/stock-flow";
                } else {
                    String[] repStr = { arcInfo.ArcRole,
                        arcInfo.OwnerXLinkDecl.OwnerDocumentInformation.SystemId
                    };
                    Object[] supObj = { arc.Definition };
                    throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, repStr, supObj);
                }
                cArcInfo.Title = "definition: go up to "
                    + srLocInfo.Label;
            } else if (arcInfo.ArcType == XBRLArcType.ARC_TYPE_LABEL) {
                // Label and footnote arcs accept one forward role each, and reference arcs accept
                // two; anything else is a fatal unknown-arcrole error.
                LabelArc cArc = (LabelArc)counterLink.createArc
                    (XBRLArcType.ARC_TYPE_LABEL);
                cArcInfo = cArc;
                if (arcInfo.ArcRole.Equals(
                    "http://www.xbrl.org/linkprops/arc/element-label")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/label-element";
                } else {
                    String[] repStr = { arcInfo.ArcRole,
                        arcInfo.OwnerXLinkDecl.OwnerDocumentInformation.SystemId
                    };
                    Object[] supObj = { arc.Definition };
                    throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, repStr, supObj);
                }
                cArcInfo.Title = "label: go up to "
                    + srLocInfo.Label;
            } else if (arcInfo.ArcType == XBRLArcType.ARC_TYPE_REFERENCE) {
                ReferenceArc cArc = (ReferenceArc)counterLink.createArc
                    (XBRLArcType.ARC_TYPE_REFERENCE);
                cArcInfo = cArc;
                if (arcInfo.ArcRole.Equals(
                    "http://www.xbrl.org/linkprops/arc/element-reference")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/reference-element";
                } else if (arcInfo.ArcRole.Equals(
                           "http://www.xbrl.org/linkprops/arc/element-actual")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/actual-element";
                } else {
                    String[] repStr = { arcInfo.ArcRole,
                        arcInfo.OwnerXLinkDecl.OwnerDocumentInformation.SystemId
                    };
                    Object[] supObj = { arc.Definition };
                    throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, repStr, supObj);
                }
                cArcInfo.Title = "reference: go up to "
                    + srLocInfo.Label;
            } else if (arcInfo.ArcType == XBRLArcType.ARC_TYPE_FOOTNOTE) {
                FootnoteArc f_arc = (FootnoteArc)counterLink.createArc
                    (XBRLArcType.ARC_TYPE_FOOTNOTE);
                cArcInfo = f_arc;
                if (arcInfo.ArcRole.Equals(
                    "http://www.xbrl.org/linkprops/arc/fact-footnote")) {
                    cArcInfo.ArcRole =
                        "http://www.xbrl.org/linkprops/arc/footnote-fact";
                } else {
                    String[] repStr = { arcInfo.ArcRole,
                        arcInfo.OwnerXLinkDecl.OwnerDocumentInformation.SystemId
                    };
                    Object[] supObj = { arc.Definition };
                    throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE, repStr, supObj);
                }
                cArcInfo.Title = "footnote: go up to "
                    + srLocInfo.Label;
            } else {
                // An arc type outside the six handled ones is reported as an unknown link type,
                // with the type's text form and the owning document's system id in the message.
                String[] repStr = { arcInfo.ArcType.ToString(),
                    arcInfo.OwnerXLinkDecl.OwnerDocumentInformation.SystemId
                };
                Object[] supObj = { arc.Definition };
                throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_LINK_TYPE, repStr, supObj);
            }

            // Reached only with cArcInfo set, since every failing branch throws first. Priority
            // and use keep the forward arc's values for every type.
            cArcInfo.Priority = arcInfo.Priority;
            cArcInfo.Use = arcInfo.Use;

            return cArcInfo;
        }

        /// <summary>
        /// Scans each link from this node to each child and returns silently at the first whose
        /// source locator has the root locator role. Otherwise, including when there are no
        /// children, it reports a root-not-specified warning naming the element and its taxonomy's
        /// system id. It only warns and never throws.
        /// </summary>
        public void checkRoot(RelationLinkData linkData) {
            for (int i=0; i<linkData.ChildCount; i++) {
                RelationLinkData childRLD = linkData.getChild(i);
                IEnumerator linkInfoInEnum = linkData.getLinkInformation(childRLD);

                while (linkInfoInEnum.MoveNext()) {
                    LinkInformation linkInfo = (LinkInformation)linkInfoInEnum.Current;
                    XBRLLocator srcLoc = linkInfo.SrcLocator;

                    if (srcLoc.Role != null && srcLoc.Role.Equals(
                               "http://www.xbrl.org/linkprops/locator/root")) {
                        return;   
                    }
                }
            }
            XBRLElement element = linkData.Element;
            String[] repStrs = { element.Name,
                                 element.OwnerTaxonomyInformation.SystemId };
            Object[] supObjs = { linkData };

            XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(
                                               XBRLProcessorException.WARNING_ROOT_NOT_SPECIFIED, repStrs, supObjs));
        }

        /// <summary>
        /// The opposite check: it warns if the node is marked as root, either as the source of a
        /// link to a child or as the destination of a link from a parent. Children are checked
        /// before parents, and the method returns after the first warning, so a call issues at most
        /// one.
        /// </summary>
        public void checkNotRoot(RelationLinkData linkData) {
            for (int i=0; i<linkData.ChildCount; i++) {
                RelationLinkData childRLD = linkData.getChild(i);
                IEnumerator linkInfoInEnum = linkData.getLinkInformation(childRLD);

                while (linkInfoInEnum.MoveNext()) {
                    LinkInformation linkInfo = (LinkInformation)linkInfoInEnum.Current;
                    XBRLLocator srcLoc = linkInfo.SrcLocator;

                    if (srcLoc.Role != null && srcLoc.Role.Equals(
                               "http://www.xbrl.org/linkprops/locator/root")) {
                        XBRLElement element = linkData.Element;
                        String[] repStrs = { element.Name,
                                             element.OwnerTaxonomyInformation.SystemId };
                        Object[] supObjs = { linkData };
                        XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(
                                                           XBRLProcessorException.WARNING_ROOT_SPECIFIED, repStrs, supObjs));
                        return;   
                    }
                }
            }
            // Incoming links are read from each parent's side: getLinkInformation is called on the
            // parent with this node as the argument.
            for (int i=0; i<linkData.ParentCount; i++) {
                RelationLinkData parentRLD = linkData.getParent(i);
                IEnumerator linkInfoInEnum = parentRLD.getLinkInformation(linkData);

                while (linkInfoInEnum.MoveNext()) {
                    LinkInformation linkInfo = (LinkInformation)linkInfoInEnum.Current;
                    XBRLLocator destLoc = linkInfo.DestLocator;

                    if (destLoc.Role != null && destLoc.Role.Equals(
                               "http://www.xbrl.org/linkprops/locator/root")) {
                        XBRLElement element = linkData.Element;
                        String[] repStrs = { element.Name,
                                             element.OwnerTaxonomyInformation.SystemId };
                        Object[] supObjs = { linkData };
                        XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(
                                                           XBRLProcessorException.WARNING_ROOT_SPECIFIED, repStrs, supObjs));
                        return;   
                    }
                
                }
            }
        
        }

        /// <summary>
        /// Runs a depth-first search for cycles. loopChecker is the path from the start node to
        /// here, and checkedLinks holds nodes whose whole subtree has been searched without finding
        /// a loop. Passing the same checkedLinks table for several start nodes skips subtrees they
        /// share. Recursion depth grows with the longest chain of children.
        /// </summary>
        public void checkLoopOfLinks(RelationLinkData linkData, ArrayList loopChecker, Hashtable checkedLinks) {

           // A node already on the path closes a cycle. supObjs is copied before the node is
           // appended a second time, so it holds the path without the repeat, while the message
           // shows the full cycle, such as A->B->C->A. The throw leaves loopChecker holding that
           // path.
           if (loopChecker.Contains(linkData)) {
                Object[] supObjs = new Object[loopChecker.Count];
                loopChecker.CopyTo(supObjs);
                loopChecker.Add(linkData);

                String[] repStr = { getLinkTree(loopChecker) };

                throwFatalError(XBRLProcessorException.FATAL_ERROR_LOOP_OF_LINK, repStr, supObjs);
            }
            
            if (checkedLinks.ContainsKey(linkData)) {
                return;
            } else {
                // The node stays on the path only while its children are searched; afterwards it
                // is removed and marked checked. A node reached again through another branch, as
                // in a diamond, is therefore skipped instead of being reported as a loop.
                loopChecker.Add(linkData);
                for (int i=0; i<linkData.ChildCount; i++) {
                    RelationLinkData childRLD = linkData.getChild(i);
                    checkLoopOfLinks(childRLD, loopChecker, checkedLinks);
                }
                loopChecker.Remove(linkData);
                checkedLinks[linkData] = linkData;
            }
        }

        /// <summary>
        /// Joins the element names along the path with -&gt;, writing UNKNOWN for a node that has
        /// no element or no name.
        /// </summary>
        private String getLinkTree(ArrayList loopChecker) {
            StringBuilder sb = new StringBuilder();

            for (int i=0; i<loopChecker.Count; i++) {
                RelationLinkData rld = (RelationLinkData)loopChecker[i];
                XBRLElement xbrle = rld.Element;
                String name = ((xbrle != null && xbrle.Name != null)
                                 ? xbrle.Name : "UNKNOWN");
                sb.Append(name);
                if (i < loopChecker.Count - 1)
                    sb.Append("->");
            }
            return sb.ToString();
        }
    
    }
}
