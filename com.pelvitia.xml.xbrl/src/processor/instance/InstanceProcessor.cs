/*
 * Reads an XBRL instance document from a DOM and fills an XBRLDocument with its contents, and
 * writes such a document back out as XML. Loading from a Source first loads the taxonomy named by
 * the root's xsi:schemaLocation, then builds the instance data. Instance data is built in a fixed
 * order: contexts, then item values that refer to contexts by id, then, if enabled, footnote links
 * found through an XLinkProcessor that refer back to those item values. The two lookup tables
 * passed between these steps carry that dependency. The XLinkProcessor exists only for the
 * duration of one load, and the taxonomy processor sees the instance only while the taxonomy
 * loads.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.common;
using com.pelvitia.xml.xbrl.util;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.Jaxp.Transform.Sax;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;

namespace com.pelvitia.xml.xbrl.processor.instance {
	/// <summary> This class processes an instance document.
	/// InstanceProcessor generates an XBRLDocument based on
	/// the instance information. The instance information is stored
	/// in the "InstanceInformation" object in the
	/// XBRLDocument. <br><br>
	/// To process an instance document, a TaxonomyProcessor 
	/// and a DocumentBuilder object must be specified:
	/// <pre>
	/// 	InstanceProcessor p = new InstanceProcessor();
	/// 	p.Parser = parser;
	/// 	p.TaxonomyProcessor = taxo;
	/// 	XBRLDocument xbrlDoc = p.loadInstance(source);
	/// </pre>
	/// A TaxonomyProcessor is used to process taxonomy-related
	/// information, such as role types and arc role types 
	/// when processing footnote links. <br><br>
	/// To debug or log the processing, an error handler 
	/// information object is used:
	/// <pre>
	/// 	InstanceProcessor p = new InstanceProcessor();
	/// 	(...)
	/// 	p.XBRLErrorHandler = errorHandler;
	/// 	XBRLDocument xbrlDoc = p.loadInstance(source);
	/// </pre>
	/// </summary>
	public sealed class InstanceProcessor : XLinkMessageReporter {
		/// <summary>
		/// Shared bundle of localized strings; processInstance uses it to get the "footnote" label
		/// for its progress message.
		/// </summary>
		internal static ResourceBundle
		res = ResourceBundle.getBundle("com.pelvitia.xml.xbrl.processor.mes.Res");

		/// <summary>
		/// Built fresh in the two-argument private loadInstance and set back to null in its finally
		/// block. processInstance, embedFootnotes and the XLink callbacks into pushMessage rely on
		/// it only while that call runs.
		/// </summary>
		private XLinkProcessor xlProc;
		/// <summary>
		/// Handed to the XLinkProcessor as its parser property and to InstanceDocumentMaker when
		/// saving.
		/// </summary>
		private DocumentBuilder parser;
		/// <summary>
		/// Used only by saveInstance to serialize the generated DOM.
		/// </summary>
		private Transformer transformer;
		/// <summary>
		/// Must be set before loadInstance(Source) is called: loadInstance(DOMResource)
		/// dereferences it in its try block and again in its finally block.
		/// </summary>
		private com.pelvitia.xml.xbrl.processor.taxonomy.TaxonomyProcessor taxProc;
		/// <summary>
		/// Receives the parser, transformer and error handler through this class's setters, so both
		/// report through the same handler; all fatal conditions here are raised through its
		/// throwFatalError.
		/// </summary>
		internal com.pelvitia.xml.xbrl.processor.common.XBRLHelper xbrlHelper =
				new com.pelvitia.xml.xbrl.processor.common.XBRLHelper();
		/// <summary>
		/// When false, processInstance stops after item values and no XLink analysis or footnote
		/// data is produced.
		/// </summary>
		private bool procFootnoteLink;
		private XBRLErrorHandler errHandler;
		/// <summary>
		/// When true, an arc that has no counter arc gets one created by
		/// xbrlHelper.createCounterArc, and a warning is raised; when false the counter arc is left
		/// null.
		/// </summary>
		private bool compCArc;
		/// <summary>
		/// Selects the "loose" or "strict" id-mode property given to each new XLinkProcessor.
		/// </summary>
		private bool looseMode;
		/// <summary>
		/// Root element name used by saveInstance; the setter turns null into "group".
		/// </summary>
		private string docElemName;
		/// <summary>
		/// Scratch buffer reused for each item value's location path; addItemValues empties it
		/// after each use, so it is empty between values.
		/// </summary>
		private StringBuilder locPath = new StringBuilder();

		/// <summary>
		/// The setter also forwards the handler to xbrlHelper so fatal errors raised there and
		/// messages raised here go to the same place.
		/// </summary>
		public XBRLErrorHandler XBRLErrorHandler {
			get { return errHandler; }
			set { this.errHandler = value; this.xbrlHelper.ErrorHandler = errHandler; }
		}

		public bool FootnoteLinkEnabled { set { procFootnoteLink = value; } }
		public bool LooseMode { set { looseMode = value; } }
		public bool CompCArc { set { compCArc = value; } }

		public DocumentBuilder Parser {
			set { this.parser = value; xbrlHelper.Parser = value; }
		}

		public Transformer Transformer {
			set { this.transformer = value; xbrlHelper.Transformer = value; }
		}

		public com.pelvitia.xml.xbrl.processor.taxonomy.TaxonomyProcessor
		TaxonomyProcessor {
			set { taxProc = value; }
		}

		public string DocumentElementName {
			get { return docElemName; }
			// A null value falls back to "group", and the constructor passes null, so a new
			// processor saves with a "group" root until told otherwise.
			set { docElemName = value == null ? "group" : value; }
		}

		/// <summary>
		/// Operator names accepted in a unit's operator element; only the keys are checked, by
		/// createOperator.
		/// </summary>
		private static Hashtable nameSet = new Hashtable();

		static InstanceProcessor() {
			nameSet["divide"] = "divide";
			nameSet["multiply"] = "multiply";
		}

		/// <summary> Default constructor.</summary>
		public InstanceProcessor() {
			// Goes through the setter so docElemName starts as "group" rather than null.
			DocumentElementName = null;
		}

		/// <summary> Returns whether footnote link will be processed.</summary>
		public bool isFootnoteLinkEnabled() { return procFootnoteLink; }

		/// <summary> This method processes an instance document and sets all
		/// instance information to the specified XBRLDocument.
		/// </summary>
		/// <param name="xbrlDoc">
		/// The XBRLDocument object to which instance information is set.
		/// </param>
		/// <param name="insSource">
		/// A JAXP Transform Source object which points to an instance document.
		/// </param>
		/// <returns> An XBRLDocument object to which instance information is set.
		/// </returns>
		/// <exception cref="XBRLProcessorException">
		/// Thrown if a FATAL ERROR occured when processing an instance document.
		/// </exception>
		public XBRLDocument loadInstance(XBRLDocument xbrlDoc, Source insSource) {
			// Unlike loadInstance(Source), this path loads no taxonomy; the taxonomy already held
			// by xbrlDoc is used, and only its previous instance data is cleared first.
			var insDomRes = xbrlHelper.getDOMResource(insSource);
			xbrlDoc.clearInstance();
			xbrlDoc = loadInstance(xbrlDoc, insDomRes);
			return xbrlDoc;
		}

		/// <summary> This method processes an instance document.</summary>
		/// <param name="insSource"> 
		/// A JAXP Transform Source object which points to an instance document.
		/// </param>
		/// <returns> An XBRLDocument object.
		/// </returns>
		/// <exception cref="XBRLProcessorException">
		/// Thrown if a FATAL ERROR occured when processing an instance document.
		/// </exception>
		public XBRLDocument loadInstance(Source insSource) {
			// Parses the source into a DOM, then lets the private overload load the taxonomy and
			// the instance.
			var insDomRes = xbrlHelper.getDOMResource(insSource);
			return loadInstance(insDomRes);
		}

		/// <summary>
		/// Validates the root element, resolves the schema locations, loads the taxonomy through
		/// taxProc, then fills the resulting document with instance data.
		/// </summary>
		private XBRLDocument loadInstance(DOMResource insDomRes) {
			XBRLDocument xbrlDoc = null;

			try {
				var insDoc = insDomRes.Document;
				var sysId = insDomRes.SystemId;

				var docElem = insDoc.DocumentElement;
				// The root must be in the instance namespace and be named either group or xbrl;
				// anything else is rejected as not an instance.
				if (docElem.NamespaceURI == null || docElem.LocalName == null
						|| !XBRLStringManager.isXbrlInsNsURI(docElem.NamespaceURI)
						|| (!XBRLStringManager.isNameGroup(docElem.LocalName)
							&& !XBRLStringManager.isNameXBRL(docElem.LocalName)))
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_DOCUMENT_IS_NOT_INSTANCE, new[] { sysId }, new object[] { insDoc });

				// xsi:schemaLocation holds namespace/location pairs, so the token count must be
				// even; only the second token of each pair is used. For "nsA a.xsd nsB b.xsd",
				// four tokens give two sources, taken from tokens 1 and 3 and resolved against the
				// instance's system id.
				var tmpStr = docElem.GetAttribute("schemaLocation",
					"http://www.w3.org/2001/XMLSchema-instance");
				var schemaLocAttrs = Utils.split(tmpStr);
				if (schemaLocAttrs.Length % 2 != 0)
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_INVALID_SCHEMA_LOCATION_ATTRIBUTE, new[] { sysId }, new object[] { docElem });

				var schemaUrls = new Source[schemaLocAttrs.Length / 2];
				for (var i = 0; i < schemaLocAttrs.Length / 2; i++)
					schemaUrls[i] = new StreamSource(Utils.toAbsoluteURLString(Utils.toURL(sysId, schemaLocAttrs[i * 2 + 1])));

				// Makes the instance visible to the taxonomy processor while it loads; the finally
				// block clears it again whether loading succeeds or throws.
				this.taxProc.Instance = insDomRes;
				xbrlDoc = this.taxProc.loadTaxonomy(schemaUrls);
				xbrlDoc = loadInstance(xbrlDoc, insDomRes);
			} catch (XBRLDataException ex) {
				// Data model failures are converted into a fatal processor error carrying the
				// original exception.
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_DATAMODEL_CREATION_ERROR, new[] { ex.Message }, new object[] { ex });
			} finally {
				this.taxProc.Instance = null;
			}

			return xbrlDoc;
		}

		/// <summary>
		/// Sets up the per-load XLinkProcessor and then fills xbrlDoc with contexts, item values
		/// and footnotes; it is reached both after a taxonomy load and directly from
		/// loadInstance(XBRLDocument, Source).
		/// </summary>
		private XBRLDocument loadInstance(
			XBRLDocument xbrlDoc, DOMResource insDomRes) {
			try {
				this.xlProc = new XLinkProcessor();
				if (looseMode)
					this.xlProc.setProperty("http://www.pelvitia.com/xml/xlink/id-mode",
							"loose");
				else
					this.xlProc.setProperty("http://www.pelvitia.com/xml/xlink/id-mode",
							"strict");
				this.xlProc.setProperty("http://www.pelvitia.com/xml/xlink/parser",
						parser);
				// XLink problems are reported back through pushMessage while this processor
				// exists.
				this.xlProc.MessageReporter = this;
				var insDoc = insDomRes.Document;
				var sysId = insDomRes.SystemId;

				var docElem = insDoc.DocumentElement;
				// The root check is repeated here because the public overload that takes an
				// existing XBRLDocument reaches this method without passing the check in
				// loadInstance(DOMResource); here no insert object is attached.
				if (docElem.NamespaceURI == null || docElem.LocalName == null
						|| !XBRLStringManager.isXbrlInsNsURI(docElem.NamespaceURI)
						|| (!XBRLStringManager.isNameGroup(docElem.LocalName)
							&& !XBRLStringManager.isNameXBRL(docElem.LocalName)))
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_DOCUMENT_IS_NOT_INSTANCE, new[] { sysId }, null);
				processInstance(xbrlDoc, insDoc, sysId);
			} catch (XBRLDataException ex) {
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_DATAMODEL_CREATION_ERROR, new[] { ex.Message }, new object[] { ex });
			} finally {
				// Dropped after each load so the XLink data set of one instance is not carried
				// into the next.
				this.xlProc = null;
			}

			return xbrlDoc;
		}

		/// <summary>
		/// Order matters: contexts must exist before item values are matched to them by id, and
		/// item values must exist before footnotes are linked to them.
		/// </summary>
		private void processInstance(XBRLDocument xbrlDoc, XmlDocument insDoc, string sysId) {
			XBRLErrorHandlerUtil.message(this.errHandler, new XBRLProcessorException(XBRLProcessorException.MESSAGE_EMBED_INSTANCE, null, null));

			// An existing InstanceInformation is reused and only its system id is replaced;
			// otherwise a new one is created.
			var infoInins = xbrlDoc.InstanceInformation ?? xbrlDoc.createInstanceInformation();
			infoInins.SystemId = sysId;
			xbrlDoc.InstanceInformation = infoInins;

			// Maps a context id string to its Context; filled by embedContexts and read by
			// embedItemValues.
			var contextSet = new Hashtable();
			embedContexts(xbrlDoc, insDoc, contextSet);
			// Maps each item element in the DOM to the Value made from it; embedFootnotes uses it
			// to find the value a footnote locator points at.
			var valueSet = new Hashtable();
			embedItemValues(xbrlDoc, insDoc, contextSet, valueSet);
			if (procFootnoteLink) {
				string[] ss = { res.getString("footnote") };
				XBRLErrorHandlerUtil.message(this.errHandler,
						new XBRLProcessorException(XBRLProcessorException.MESSAGE_CREATE_LINK_DATA, ss, null));
				ss = new[] { sysId };
				XBRLErrorHandlerUtil.message(this.errHandler,
						new XBRLProcessorException(XBRLProcessorException.MESSAGE_ANALYZE_LINKS_OF_INSTANCE, ss, null));
				try {
					// pushMessage wraps processor exceptions in XBRLRuntimeException to get them
					// out of the XLink callbacks; here the wrapped exception is unwrapped,
					// reported as fatal and rethrown.
					this.xlProc.createXLinkDataSet(insDoc, Utils.toEscapedURI(sysId));
				} catch (com.pelvitia.xml.xbrl.processor.common.XBRLRuntimeException rex) {
					XBRLProcessorException ex = rex.Exception;
					XBRLErrorHandlerUtil.fatalError(this.errHandler, ex);
					throw ex;
				}

				embedFootnotes(xbrlDoc, valueSet);
			}
		}

		/// <summary> This method saves an instance document, that is, 
		/// information in the specified 
		/// XBRLDocument object is converted into an XML instance document.
		/// Then, the specified Result object is
		/// used to point to this document.
		/// </summary>
		/// <param name="xbrlDoc">
		/// An XBRLDocument object which contains an 
		/// instance information.
		/// </param>
		/// <param name="result">
		/// A Result object which points to an output instance 
		/// document. If null is specified, 
		/// the SystemId of the 
		/// InstanceInformation object in the specified xbrlDoc
		/// is used as the system ID of an output document.
		/// </param>
		/// <exception cref="XBRLProcessorException">
		/// Thrown if a FATAL ERROR occured when converting an XBRLDocument object
		/// into an instance document.
		/// </exception>
		public void saveInstance(XBRLDocument xbrlDoc, Result result) {
			// Both an InstanceInformation and a non-empty system id are required before anything
			// is written.
			var infoInIns = xbrlDoc.InstanceInformation;
			if (infoInIns == null)
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_INSTANCE_INFORMATION, null, new object[] { xbrlDoc });

			if (infoInIns.SystemId == null || infoInIns.SystemId.Length == 0)
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_SYSTEM_ID_OF_INSTANCE, null, new object[] { infoInIns });
			try {
				string[] ss = { infoInIns.SystemId };
				XBRLErrorHandlerUtil.message(this.errHandler,
						new XBRLProcessorException(XBRLProcessorException.MESSAGE_SAVE_INSTANCE, ss, null));
				// Rebuilds a DOM from the data model, using the current root element name.
				var insDocMaker = new InstanceDocumentMaker(parser) {DocumentElementName = docElemName};
				var insDoc = insDocMaker.process(xbrlDoc);
				// A null result, and also a SAXResult, is replaced by a stream written to the
				// instance's system id.
				if (result == null || result is SAXResult)
					result = new StreamResult(infoInIns.SystemId);
				var source = new DOMSource(insDoc);
				transformer.transform(source, result);
			} catch (XBRLProcessorException ex) {
				// Failures are reported as fatal to the handler before being rethrown to the
				// caller.
				XBRLErrorHandlerUtil.fatalError(this.errHandler, ex);
				throw ex;
			}
		}

		/// <summary>
		/// Builds one Context for each numericContext and nonNumericContext element, checks
		/// required attributes, adds each to the document and records it by id in contextSet.
		/// </summary>
		private void embedContexts(XBRLDocument xbrlDoc, XmlDocument insDoc,
				Hashtable contextSet) {
			var infoInins = xbrlDoc.InstanceInformation;
			var rootElem = insDoc.DocumentElement;
			// With a group root, contexts are collected from anywhere under the root; with an xbrl
			// root, only direct children of the root are taken.
			var useNamespace = rootElem.NamespaceURI != null
							&& rootElem.LocalName != null
							&& XBRLStringManager.isXbrlInsNsURI(rootElem.NamespaceURI)
							&& XBRLStringManager.isNameGroup(rootElem.LocalName);
			var conNodeList = useNamespace ? rootElem.
					GetElementsByTagName("numericContext", "http://www.xbrl.org/2001/instance")
					: DOMUtils.getChildElementsByTagNameNS(rootElem,
					"http://www.xbrl.org/2001/instance", "numericContext");
			// For Context
			foreach (XmlNode node in conNodeList) {
				var conElem = (XmlElement) node;
				// Check required attributes
				var id = conElem.GetAttribute("id");
				// id, precision and cwa are all required on a numeric context; whitespace is
				// normalized first, so an attribute of only spaces counts as missing.
				var precision = conElem.GetAttribute("precision");
				var cwa = conElem.GetAttribute("cwa");
				id = DOMUtils.normalizeSpace(id);
				precision = DOMUtils.normalizeSpace(precision);
				cwa = DOMUtils.normalizeSpace(cwa);
				if (id.Length == 0)
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NUMERIC_CONTEXT, new[] { infoInins.SystemId },
						new object[] { conElem });
				if (precision.Length == 0)
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_PRECISION_ATTRIBUTE_IN_NUMERIC_CONTEXT, new[] { id, infoInins.SystemId },
						new object[] { conElem });
				if (cwa.Length == 0)
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_CWA_ATTRIBUTE_IN_NUMERIC_CONTEXT, new[] { id, infoInins.SystemId },
						new object[] { conElem });

				// Set Context infomation
				var context =
						(NumericContext) xbrlDoc.createContext(infoInins,
							XBRLContextType.CONTEXT_TYPE_NUMERIC);
				context.Id = id;
				try {
					// Precision must parse as an integer of at least 1: "0" or "-3" fail the range
					// check, and a non-numeric value such as "abc" raises FormatException, which
					// is reported with the same error.
					var prec = int.Parse(precision, System.Globalization.NumberFormatInfo.InvariantInfo);
					if (prec < 1)
						xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_PRECISION_MUST_BE_POSITIVE_INTEGER, new[] { id, infoInins.SystemId },
							new object[] { conElem });

					context.Precision = prec;
				} catch (FormatException) {
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_PRECISION_MUST_BE_POSITIVE_INTEGER, new[] { id, infoInins.SystemId },
						new object[] { conElem });
				}
				// Only the exact strings true, 1, false and 0 are accepted; "TRUE" or "yes" is a
				// fatal error.
				if (cwa.Equals("true") || cwa.Equals("1"))
					context.CWA = true;
				else if (cwa.Equals("false") || cwa.Equals("0"))
					context.CWA = false;
				else
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_CWA_MUST_BE_TRUE_OR_FALSE, new[] { id, infoInins.SystemId },
						new object[] { conElem });

				// Fills entity, period, unit and scenario, and adds the context to the document.
				embedContexts_sub(xbrlDoc, conElem, context);

				// Embed resulting context object
				contextSet[id] = context;
			}

			var nonNumericConNodeList = useNamespace ? rootElem.
					GetElementsByTagName("nonNumericContext", "http://www.xbrl.org/2001/instance")
					: DOMUtils.getChildElementsByTagNameNS(rootElem,
					"http://www.xbrl.org/2001/instance",
					"nonNumericContext");
			// Non-numeric contexts need only an id; no precision or cwa is read for them.
			foreach (XmlElement conElem in nonNumericConNodeList) {
				// Check required attributes
				var id = conElem.GetAttribute("id");
				id = DOMUtils.normalizeSpace(id);
				if (id.Length == 0)
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NON_NUMERIC_CONTEXT, new[] { infoInins.SystemId },
						new object[] { conElem });

				// Set Context infomation
				var context =
						(NonNumericContext) xbrlDoc.createContext(infoInins,
							XBRLContextType.CONTEXT_TYPE_NON_NUMERIC);
				context.Id = id;

				embedContexts_sub(xbrlDoc, conElem, context);

				// Embed resulting context object
				contextSet[id] = context;
			}
		}

		/// <summary>
		/// Shared by both context kinds. A unit is mandatory only for numeric contexts; a
		/// non-numeric context that has one still keeps it.
		/// </summary>
		private void embedContexts_sub(XBRLDocument xbrlDoc, XmlElement conElem,
			Context context) {
			// Entity
			var entity = createEntity(conElem, context);
			context.Entity = entity;

			// Period
			var period = createPeriod(conElem, context);
			context.Period = period;

			// Unit
			var unit = createUnit(conElem, context);
			if (unit != null)
				context.Unit = unit;
			else if (context.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC)
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_UNIT_ELEMENT,
					new[] { context.Id, context.OwnerInstanceInformation.SystemId },
					new object[] { conElem });

			// Scenario
			var scenario = createScenario(conElem, context);
			if (scenario != null)
				context.Scenario = scenario;

			// Add resulting context object
			xbrlDoc.addContext(context);
		}

		/// <summary>
		/// Takes the first entity child and its first identifier child, both required. The scheme
		/// is whitespace-normalized but the identifier text is taken as returned by
		/// DOMUtils.getString.
		/// </summary>
		private XBRLEntity createEntity(XmlElement conElem, Context context) {
			var entityElem = (XmlElement) DOMUtils.getFirstNode(DOMUtils.
				getChildElementsByTagNameNS(conElem, "http://www.xbrl.org/2001/instance", "entity"));
			if (entityElem == null)
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_ENTITY_ELEMENT,
					new[] { context.Id, context.OwnerInstanceInformation.SystemId },
					new object[] { conElem });

			var identifierElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(entityElem, "http://www.xbrl.org/2001/instance",
					"identifier"));
			if (identifierElem == null)
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_IDENTIFIER_ELEMENT,
					new[] { context.Id, context.OwnerInstanceInformation.SystemId },
					new object[] { entityElem });

			var scheme = DOMUtils.normalizeSpace(identifierElem.GetAttribute("scheme"));
			var identifier = DOMUtils.getString(identifierElem);

			var entity = context.createEntity();
			entity.Identifier = identifier;
			entity.Scheme = scheme;

			var segmentElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(entityElem, "http://www.xbrl.org/2001/instance",
					"segment"));
			// The segment keeps the live child node list and its parent element instead of
			// converted data, so it stays tied to the parsed DOM.
			if (segmentElem != null) {
				var name = segmentElem.GetAttribute("name");
				var segmentNodeList = segmentElem.ChildNodes;
				var segment = entity.createSegment();
				segment.Nodes = segmentNodeList;
				segment.ParentElement = segmentElem;
				// Setting the name also when the attribute is present but empty keeps name=""
				// distinct from having no name attribute.
				if (name.Length > 0 || segmentElem.HasAttribute("name"))
					segment.Name = name;
				entity.Segment = segment;
			}
			return entity;
		}

		/// <summary>
		/// Only the first child of each period element name is looked at, and exactly one of the
		/// accepted combinations must match. For example startDate plus endDate gives a start/end
		/// period, startDate plus endDate plus duration is a fatal error, and no children at all
		/// gives an empty period.
		/// </summary>
		private Period createPeriod(XmlElement conElem, Context context) {
			var periodElem = (XmlElement) DOMUtils.getFirstNode(DOMUtils.
				getChildElementsByTagNameNS(conElem, "http://www.xbrl.org/2001/instance", "period"));
			if (periodElem == null)
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_NO_PERIOD_ELEMENT,
					new[] { context.Id, context.OwnerInstanceInformation.SystemId },
					new object[] { conElem });

			var startDateElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(periodElem, "http://www.xbrl.org/2001/instance",
					"startDate"));
			var endDateElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(periodElem, "http://www.xbrl.org/2001/instance",
					"endDate"));
			var durationElem = 
				(XmlElement) DOMUtils.getFirstNode(DOMUtils.
					getChildElementsByTagNameNS(periodElem, "http://www.xbrl.org/2001/instance", "duration"));
			var instantElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(periodElem, "http://www.xbrl.org/2001/instance",
					"instant"));
			var foreverElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(periodElem, "http://www.xbrl.org/2001/instance",
					"forever"));

			Period period = null;
			if (instantElem != null && foreverElem == null && startDateElem == null
					&& endDateElem == null && durationElem == null) {
				var instant = (Instant) context.createPeriod(XBRLPeriodType.PERIOD_TYPE_INSTANT);
				instant.Date = DOMUtils.getString(instantElem);
				period = instant;
			} else if (foreverElem != null && instantElem == null && startDateElem == null
					&& endDateElem == null && durationElem == null) {
				period = context.createPeriod(XBRLPeriodType.PERIOD_TYPE_FOREVER);
			} else if (startDateElem != null && endDateElem != null && instantElem == null
					&& foreverElem == null && durationElem == null) {
				var sePeriod = (SEPeriod) context.createPeriod(XBRLPeriodType.PERIOD_TYPE_START_END);
				sePeriod.StartDate = DOMUtils.getString(startDateElem);
				sePeriod.EndDate = DOMUtils.getString(endDateElem);
				period = sePeriod;
			} else if (startDateElem != null && durationElem != null && instantElem == null
					&& foreverElem == null && endDateElem == null) {
				var sdPeriod = (SDPeriod) context.createPeriod(XBRLPeriodType.PERIOD_TYPE_START_DURATION);
				sdPeriod.StartDate = DOMUtils.getString(startDateElem);
				sdPeriod.Duration = DOMUtils.getString(durationElem);
				period = sdPeriod;
			} else if (durationElem != null && endDateElem != null && instantElem == null
					&& foreverElem == null && startDateElem == null) {
				var dePeriod = (DEPeriod) context.createPeriod(XBRLPeriodType.PERIOD_TYPE_DURATION_END);
				dePeriod.Duration = DOMUtils.getString(durationElem);
				dePeriod.EndDate = DOMUtils.getString(endDateElem);
				period = dePeriod;
			} else if (instantElem == null && foreverElem == null && startDateElem == null
					&& endDateElem == null && durationElem == null) {
				period = context.createPeriod(XBRLPeriodType.PERIOD_TYPE_EMPTY);
			} else
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_INVALID_PERIOD_FORMAT,
					new[] { context.Id, context.OwnerInstanceInformation.SystemId },
					new object[] { periodElem });
			return period;
		}

		/// <summary>
		/// Returns null when there is no unit, leaving the caller to decide whether that is
		/// allowed; a unit must hold either a measure or an operator, not both and not neither.
		/// </summary>
		private Unit createUnit(XmlElement conElem, Context context) {
			var unitElem = (XmlElement) DOMUtils.getFirstNode (DOMUtils.
				getChildElementsByTagNameNS(conElem, "http://www.xbrl.org/2001/instance", "unit"));
			if (unitElem == null)
				return null;

			var measureElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(unitElem, "http://www.xbrl.org/2001/instance",
					"measure"));
			var operatorElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(unitElem, "http://www.xbrl.org/2001/instance",
					"operator"));

			Unit unit = null;
			if (measureElem != null && operatorElem == null) {
				// XBRLUnitType.UNIT_TYPE_MEASURE
				var measure = (Measure) context.createUnit(XBRLUnitType.UNIT_TYPE_MEASURE);
				measure.Value = DOMUtils.getString(measureElem);
				unit = measure;
			} else if (operatorElem != null && measureElem == null) {
				// XBRLUnitType.UNIT_TYPE_OPERATOR
				unit = createOperator(operatorElem, context);
			} else
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_INVALID_UNIT_FORMAT,
					new[] { context.Id, context.OwnerInstanceInformation.SystemId },
					new object[] { unitElem });
			return unit;
		}

		/// <summary>
		/// The first two element children become the left and right operands and any further
		/// elements are ignored. Operands can themselves be operators, so nested units are built
		/// recursively through createOperand.
		/// </summary>
		private Unit createOperator(XmlElement operatorElem, Context context) {
			var opName = DOMUtils.normalizeSpace(operatorElem.GetAttribute("name"));
			Unit left = null, right = null;
			for (var n = operatorElem.FirstChild; n != null; n = n.NextSibling)
				if (n.NodeType == XmlNodeType.Element) {
					var el = (XmlElement) n;
					if (left == null)
						left = createOperand(el, context);
					else if (right == null)
						right = createOperand(el, context);
					else break;
				}

			// XBRLUnitType.UNIT_TYPE_OPERATOR
			var op = (Operator) context.createUnit(XBRLUnitType.UNIT_TYPE_OPERATOR);
			if (left != null && right != null && opName.Length > 0) {
				// For name="divide" with two measure children, the result is an operator named
				// divide whose First and Second are those two measures; any name other than divide
				// or multiply is fatal.
				if (!nameSet.ContainsKey(opName))
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_OPERATOR_NAME,
						new[] { opName, context.OwnerInstanceInformation.SystemId },
						new object[] { operatorElem });
				op.Name = opName;
				op.First = left;
				op.Second = right;
			} else
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_INVALID_UNIT_FORMAT,
					new[] { context.Id, context.OwnerInstanceInformation.SystemId },
					new object[] { operatorElem });
			return op;
		}

		/// <summary>
		/// An operand must be in the instance namespace and be either measure or operator; any
		/// other element, or one without a namespace, makes the unit invalid.
		/// </summary>
		private Unit createOperand(XmlElement opElem, Context context) {
			Unit unit = null;
			if (opElem.NamespaceURI != null && opElem.LocalName != null
					&& XBRLStringManager.isXbrlInsNsURI(opElem.NamespaceURI)) {
				if (opElem.LocalName == "measure") {
					var measure = (Measure) context.createUnit(XBRLUnitType.UNIT_TYPE_MEASURE);
					measure.Value = DOMUtils.getString(opElem);
					unit = measure;
				} else if (opElem.LocalName == "operator") {
					unit = createOperator(opElem, context);
				} else
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_INVALID_UNIT_FORMAT,
						new[] { context.Id, context.OwnerInstanceInformation.SystemId },
						new object[] { opElem });
			} else
				xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_INVALID_UNIT_FORMAT,
					new[] { context.Id, context.OwnerInstanceInformation.SystemId },
					new object[] { opElem });
			return unit;
		}

		/// <summary>
		/// Optional; like a segment, it keeps the live child nodes and parent element, and
		/// distinguishes an empty name attribute from a missing one.
		/// </summary>
		private Scenario createScenario(XmlElement conElem, Context context) {
			var scenarioElem = (XmlElement) DOMUtils.
				getFirstNode(DOMUtils.getChildElementsByTagNameNS(conElem, "http://www.xbrl.org/2001/instance",
					"scenario"));
			if (scenarioElem == null)
				return null;

			var name = scenarioElem.GetAttribute("name");
			var scenarioNodeList = scenarioElem.ChildNodes;
			var scenario = context.createScenario();
			scenario.Nodes = scenarioNodeList;
			scenario.ParentElement = scenarioElem;
			if (name.Length > 0 || scenarioElem.HasAttribute("name"))
				scenario.Name = name;
			return scenario;
		}

		/// <summary>
		/// Builds a lookup of item elements keyed "targetNamespace^name", matching the
		/// "namespaceURI^localName" keys made in addItemValues, then walks the DOM from the root.
		/// An item named Cash in namespace urn:x gets the key "urn:x^Cash". Elements without a name
		/// are left out.
		/// </summary>
		private void embedItemValues(XBRLDocument xbrlDoc, XmlDocument insDoc,
				Hashtable contextSet, Hashtable valueSet) {
			var rootElem = insDoc.DocumentElement;
			var itemSet = new Hashtable();
			for (var i = 0; i < xbrlDoc.ElementCount; i++) {
				var element = xbrlDoc.getElement(i);
				if (element.ElementType != XBRLElementType.ELEMENT_TYPE_ITEM)
					continue;
				var taxInfo = element.OwnerTaxonomyInformation;
				var uri = taxInfo.TargetNamespace;
				var name = element.Name;
				if (name != null) {
					var key = uri + "^" + name;
					itemSet[key] = element;
				}
			}
			// counterStack holds one table per nesting level counting siblings by qualified name;
			// locationPath holds one path step per open element. The first table serves the root
			// level.
			var counterStack = new Stack();
			var locationPath = new Stack();
			counterStack.Push(new Hashtable());
			addItemValues(xbrlDoc, rootElem, itemSet, contextSet, valueSet, counterStack,
				locationPath);
		}

		/// <summary>
		/// Recursive walk: an element with a context reference is taken as an item value and its
		/// children are not visited; an element without one is walked into.
		/// </summary>
		private void addItemValues(XBRLDocument xbrlDoc, XmlElement elem,
				Hashtable itemSet, Hashtable contextSet,
				Hashtable valueSet, Stack counterStack,
				Stack locationPath) {
			var infoInIns = xbrlDoc.InstanceInformation;
			var uri = elem.NamespaceURI;
			var local = elem.LocalName;
			var qn = uri + "^" + local;
			var counters = (Hashtable) counterStack.Peek();
			var position = 1;
			// Counts same-named siblings under the current parent: the second sibling with a given
			// qualified name gets position 2. A new table is then pushed for this element's own
			// children.
			if (counters.ContainsKey(qn)) {
				position = (int) counters[qn] + 1;
			}
			counters[qn] = position;
			counterStack.Push(new Hashtable());
			object locatorPath = "{" + uri + "}:" + local + "[" + position + "]";
			locationPath.Push(locatorPath);

			String cont;
			XBRLContextType conType;
			// A numericContext attribute takes precedence; otherwise nonNumericContext is read,
			// and if neither exists cont is empty.
			if (elem.HasAttribute("numericContext")) {
				cont = DOMUtils.normalizeSpace(elem.GetAttribute("numericContext"));
				conType = XBRLContextType.CONTEXT_TYPE_NUMERIC;
			} else {
				cont = DOMUtils.normalizeSpace(elem.GetAttribute("nonNumericContext"));
				conType = XBRLContextType.CONTEXT_TYPE_NON_NUMERIC;
			}
			if (cont.Length > 0) {
				if (contextSet.ContainsKey(cont)) {
					var context = (Context) contextSet[cont];
					// A mismatch between the attribute used and the context's actual type is
					// reported but not fatal; the value kind below follows the context's actual
					// type.
					if (context.ContextType != conType) {
						XBRLErrorHandlerUtil.
							error(this.errHandler,
								new XBRLProcessorException(XBRLProcessorException.ERROR_CONTEXT_TYPE_NOT_IDENTICAL,
								new[] { elem.Name, cont, infoInIns.SystemId },
									new object[] { elem }));
					}
					if (itemSet.ContainsKey(qn)) {
						var item = (Item) itemSet[qn];
						var specified = DOMUtils.getString(elem);
						Value value = null;
						if (context.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC) {
							var numVal = (NumericValue) item.createValue(XBRLValueType.VALUE_TYPE_NUMERIC);
							value = numVal;
						} else {
							var valTmp = (NonNumericValue) item.createValue(XBRLValueType.VALUE_TYPE_NON_NUMERIC);
							// Only non-numeric values carry a language, read from xml:lang.
							var lang = DOMUtils.normalizeSpace(elem.GetAttribute("lang", "http://www.w3.org/XML/1998/namespace"));
							if (lang.Length > 0)
								valTmp.Language = lang;
							value = valTmp;
						}
						// An empty text leaves Specified unset rather than storing an empty
						// string.
						if (specified.Length > 0)
							value.Specified = specified;
						// Stack.ToArray returns the top first, so index 0 is the current element;
						// walking from the end down to 1 yields the path from root to parent,
						// excluding the element itself. With root R and child C above the item,
						// this gives "/{R-uri}:R[1]/{C-uri}:C[1]".
						var pathList = locationPath.ToArray();
						for (var i = pathList.Length - 1; i > 0; i--)
							locPath.Append("/" + pathList[i]);
						item.addValue(context, locPath.ToString(), value);
						locPath.Length = 0;
						// Recorded only when a value is created, so elements with errors above
						// have no entry and footnotes pointing at them are reported as not linked.
						valueSet[elem] = value;
					} else {
						XBRLErrorHandlerUtil.
							error(this.errHandler,
								new XBRLProcessorException(XBRLProcessorException.ERROR_ITEM_NOT_DEFINED,
								new[] { elem.Name, infoInIns.SystemId },
									new object[] { elem }));
					}
				} else {
					XBRLErrorHandlerUtil.
						error(this.errHandler,
							new XBRLProcessorException(XBRLProcessorException.ERROR_CONTEXT_ID_NOT_FOUND,
							new[] { cont, infoInIns.SystemId },
								new object[] { elem }));
				}
			} else {
				// An element that is a known item but has no context reference is reported; its
				// children are still walked.
				if (itemSet.ContainsKey(qn))
					XBRLErrorHandlerUtil.
						error(this.errHandler,
							new XBRLProcessorException(XBRLProcessorException.ERROR_ID_REFERENCE_NOT_FOUND,
								new[] { elem.Name, infoInIns.SystemId },
								new object[] { elem }));
				for (var n = elem.FirstChild; n != null; n = n.NextSibling)
					if (n.NodeType == XmlNodeType.Element)
						addItemValues(xbrlDoc, (XmlElement)n, itemSet, contextSet,
							valueSet, counterStack, locationPath);
			}
			// Matches the pushes at the start of this call, so siblings share their parent's
			// counter table and position numbering restarts under each new parent.
			counterStack.Pop();
			locationPath.Pop();
		}

		/// <summary>
		/// Turns the XLink data set into footnote link data: for each item element that starts a
		/// footnote arc, it finds or builds the footnote at the arc's end and links it to the
		/// item's value. If there is no data set, nothing is assigned to the document.
		/// </summary>
		private void embedFootnotes(XBRLDocument xbrlDoc, Hashtable valueSet) {
			var instanceDataSet = xlProc.DataSet;
			if (instanceDataSet == null)
				return;
			var footnoteLinkData =
				(FootnoteLinkData) xbrlDoc.createLinkData(XBRLLinkDataType.LINK_DATA_TYPE_FOOTNOTE);
			var infoInIns = xbrlDoc.InstanceInformation;
			var linkInfo = new LinkInfoMaker {ErrorHandler = errHandler};

			// Get User Data
			var fnAndNodeSetTable = new Hashtable();
			// Caches counter arcs created for arcs that have none, so each such arc gets a single
			// created counter arc even when met again.
			var arcRoleAndCounterArcTable = new Hashtable();
			// Maps source nodes to their locators; each node is later looked up in valueSet to
			// find the item value it belongs to.
			var locHashTable = instanceDataSet.ResourceObjects;
			var nodeKeys = locHashTable.keys();
			while (nodeKeys.MoveNext()) {
				var node = (XmlNode) nodeKeys.Current;
				var locList = locHashTable.get(node);
				for (var i = 0; i < locList.Length; i++) {
					var srcLoc = locList.item(i);
					var declaration = srcLoc.Parent;
					var xlinkDecl = linkInfo.getXBRLXLinkDecl(declaration, infoInIns);
					var locInfo = linkInfo.getLocator(srcLoc, xlinkDecl);
					var arcList = xbrlHelper.getArcsByStartingResourceLocator(srcLoc);
					for (var j = 0; j < arcList.Length; j++) {
						var arc = arcList.item(j);
						var arcType = xbrlHelper.getLinkType(arc);
						// An arc whose link type cannot be classified is fatal; arcs of any other
						// type than 100 are then passed over without error.
						if (arcType == XBRLHelper.LINK_TYPE_INVALID)
							xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_UNKNOWN_ARCROLE,
								new[] { arc.Arcrole, infoInIns.SystemId },
								new object[] { arc.Definition });
						if (arcType != 100)
							continue;
						var counterArc = xbrlHelper.getCounterArc(arc);
						XBRLArc arcInfo = linkInfo.getArc(arc, arcType, xlinkDecl);
						XBRLArc counterArcInfo;
						// When no counter arc exists and compCArc is set, a warning is raised each
						// time the arc is met, even when the created counter arc comes from the
						// cache.
						if (counterArc == null) {
							if (compCArc) {
								if (arcRoleAndCounterArcTable.ContainsKey(arc))
									counterArcInfo =
											(XBRLArc) arcRoleAndCounterArcTable[arc];
								else {
									counterArcInfo = xbrlHelper.createCounterArc(arc,
											arcInfo, locInfo);
									arcRoleAndCounterArcTable[arc] = counterArcInfo;
								}
								string[] ss = { arc.From, arc.To, infoInIns.SystemId };
								XBRLErrorHandlerUtil.warning(this.errHandler,
										new XBRLProcessorException(XBRLProcessorException.WARNING_NO_COUNTER_ARC, ss,
												new object[] { arc.Definition }));
							} else
								counterArcInfo = null;
						} else {
							counterArcInfo = linkInfo.getArc(counterArc, arcType, xlinkDecl);
						}

						var resLocatorList = this.xlProc.getEndingResourceLocators(arc);
						for (var k = 0; k < resLocatorList.Length; k++) {
							var resLocator = resLocatorList.item(k);
							var destLocInfo = linkInfo.getLocator(resLocator, xlinkDecl);
							var resources = resLocator.Resources;
							// A locator with no loaded resources but with an href has its target
							// document appended to the XLink data set, and the resources are read
							// again from the same locator.
							if (resources.Length == 0) {
								var href = resLocator.Href;
								if (href != null) {
									string[] ss = { Utils.fromEscapedURI(href.EncodedAbsoluteURI) };
									XBRLErrorHandlerUtil.message(this.errHandler,
										new XBRLProcessorException(XBRLProcessorException.MESSAGE_APPEND_RESOURCE, ss, null));
									try {
										this.xlProc.appendToXLinkDataSet(href.EncodedAbsoluteURI);
									} catch (com.pelvitia.xml.xbrl.processor.common.XBRLRuntimeException rex) {
										XBRLProcessorException ex = rex.Exception;
										XBRLErrorHandlerUtil.fatalError(this.errHandler, ex);
										throw ex;
									}
									resources = resLocator.Resources;
								}
							}
							Footnote footnote = null;
							if (fnAndNodeSetTable.ContainsKey(resources)) {
								footnote = (Footnote) fnAndNodeSetTable[resources];
							} else {
								// Gathers every child node of every resource element into one
								// list, in document order, as the footnote's content; the language
								// comes from xml:lang on the ending locator's definition element.
								var nodeList = new NodeListImpl();
								var resCnt = resources.Length;
								for (var l = 0; l < resCnt; l++) {
									var resElem = resources.item(l);
									XmlNode footnoteNode = resElem.FirstChild;
									while (footnoteNode != null) {
										nodeList.addNode(footnoteNode);
										footnoteNode = footnoteNode.NextSibling;
									}
								}
								var fnOwnerNode = (XmlElement) resLocator.Definition;
								var language = DOMUtils.normalizeSpace(fnOwnerNode.GetAttribute("lang", "http://www.w3.org/XML/1998/namespace"));
								footnote = footnoteLinkData.createFootnote();
								if (language.Length > 0)
									footnote.Language = language;
								footnote.Nodes = nodeList;
								fnAndNodeSetTable[resources] = footnote;
							}
							// A footnote whose source node has no item value is still built and
							// cached, but it is not linked and an error is reported instead.
							var value = (Value) valueSet[node];
							if (value != null) {
								footnoteLinkData.addFootnote(value, footnote);
								var footnoteLinkInformation = 
									footnoteLinkData.createLinkInformation(arcInfo, counterArcInfo,
										locInfo, destLocInfo);
								footnoteLinkData.setLinkInformation(value, footnote,
									footnoteLinkInformation);
							} else {
								string[] ss = { locInfo.Label, infoInIns.SystemId };
								XBRLErrorHandlerUtil.
									error(this.errHandler,
									new XBRLProcessorException(XBRLProcessorException.ERROR_FOOTNOTE_NOT_LINKED, ss,
										new object[] { srcLoc.Definition }));
							}
						}
					}
				}
			}
			// Assigned only after all locators are processed; a fatal error earlier leaves the
			// document's footnote data unchanged.
			xbrlDoc.FootnoteLinkData = footnoteLinkData;
		}

		/// <summary>
		/// Satisfy interface XLinkMessageReporter of XLinkProcessor
		/// </summary>
		public void pushMessage(string parm1, XmlNode parm2) {
			// Appends the element's xlink:href to the message text when present and reports it as
			// an XLink error. A processor exception thrown by the handler is wrapped in
			// XBRLRuntimeException so it can pass through the XLinkProcessor; the catch blocks
			// around createXLinkDataSet and appendToXLinkDataSet unwrap it.
			try {
				var ss = new string[1];
				object[] inserts = { parm2 };
				if (parm2 != null && parm2.NodeType == XmlNodeType.Element) {
					var element = (XmlElement) parm2;
					var href = 
						DOMUtils.normalizeSpace(element.GetAttribute("href", "http://www.w3.org/1999/xlink"));
					if (href.Length > 0)
						ss[0] = parm1 + " (xlink:href=\"" + href + "\")";
					else
						ss[0] = parm1;
					XBRLErrorHandlerUtil.
						error(this.errHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_XLINK_ERROR, ss, inserts));
				} else {
					ss[0] = parm1;
					XBRLErrorHandlerUtil.
						error(this.errHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_XLINK_ERROR, ss, inserts));
				}
			} catch (XBRLProcessorException ex) {
				throw new com.pelvitia.xml.xbrl.processor.common.XBRLRuntimeException(ex);
			}
		}
	}
}
