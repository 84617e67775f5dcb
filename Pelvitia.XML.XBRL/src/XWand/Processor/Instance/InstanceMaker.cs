 /*
  * Turns an in-memory XBRL instance object model into a new XML DOM document. process_sub builds
  * the document in a fixed order: the root element with its attributes, then schemaRef and
  * linkbaseRef elements, then contexts, units and fact elements (walked recursively), and finally
  * footnote links through a FootnoteLinkMaker plus roleRef and arcroleRef elements. After the tree
  * is built it runs the optional checks: alias items, required elements, calculation links and
  * tuple completeness. Most output settings are forwarded to the FootnoteLinkMaker so both write
  * under the same options. process sets a node type resolver from the instance's validator for one
  * call only; the embed helpers use it for namespace handling.
  */
 using System.Collections;
 using System.Xml;
 using Pelvitia.XML.XBRL.Jaxp.Parsers;
 using Pelvitia.XML.XBRL.Jaxp.Transform;
 using Pelvitia.XML.XBRL.Support;
 using Pelvitia.XML.XBRL.XWand.Common;
 using Pelvitia.XML.XBRL.XWand.Helper;
 using Pelvitia.XML.XBRL.XWand.Instance;
 using Pelvitia.XML.XBRL.XWand.Instance.Impl;
 using Pelvitia.XML.XBRL.XWand.Math;
 using Pelvitia.XML.XBRL.XWand.Processor.Common;
 using Pelvitia.XML.XBRL.XWand.Taxonomy;
 using Pelvitia.XML.XBRL.XWand.Util;
 using XBRLInstance = Pelvitia.XML.XBRL.XWand.Instance.Instance;
 
 namespace Pelvitia.XML.XBRL.XWand.Processor.Instance
 {
	using Instance = Pelvitia.XML.XBRL.XWand.Instance.Instance;
 	public sealed class InstanceMaker : MakerBase, XBRLNamespaceURIs, XBRLWords
 	{
 		/// <summary>
 		/// Like the other overridden setters in this class, this is write-only: it stores the value
 		/// on the base maker and passes it on to flMaker. That way the footnote links written by
 		/// flMaker use the same settings as the rest of the document.
 		/// </summary>
 		override public DocumentBuilder DocumentBuilder
 		{
 			set
 			{
 				base.DocumentBuilder = value;
 				flMaker.DocumentBuilder = value;
 			}
 			
 		}
 		override public Transformer Transformer
 		{
 			set
 			{
 				base.Transformer = value;
 				flMaker.Transformer = value;
 			}
 			
 		}
 		override public XBRLErrorHandler ErrorHandler
 		{
 			set
 			{
 				base.ErrorHandler = value;
 				flMaker.ErrorHandler = value;
 			}
 			
 		}
 		override public XBRLEntityResolver EntityResolver
 		{
 			set
 			{
 				base.EntityResolver = value;
 				flMaker.EntityResolver = value;
 			}
 			
 		}
 		override public bool XMLBase
 		{
 			set
 			{
 				base.XMLBase = value;
 				flMaker.XMLBase = value;
 			}
 			
 		}
 		/// <summary>
 		/// Defaults to true. It gates the alias-item, required-element and calculation checks in
 		/// process_sub, so turning it off also turns off the calculation check, whatever
 		/// CheckCalculationEnabled holds.
 		/// </summary>
 		public bool CheckConsistencyEnabled
 		{
 			set
 			{
 				this.checkConsistency = value;
 			}
 			
 		}
 		/// <summary>
 		/// Only has an effect while the consistency check is enabled, because the calculation check
 		/// is nested inside it.
 		/// </summary>
 		public bool CheckCalculationEnabled
 		{
 			set
 			{
 				this.checkCalculation = value;
 			}
 			
 		}
 		/// <summary>
 		/// Defaults to true. When set, every tuple in the instance is tested for its required
 		/// children after the document is built.
 		/// </summary>
 		public bool ValidateTupleEnabled
 		{
 			set
 			{
 				this.m_validateTuple = value;
 			}
 			
 		}
 		/// <summary>
 		/// Defaults to false. When set, each user element is compared with its siblings, and
 		/// duplicates are reported as warnings, not errors.
 		/// </summary>
 		public bool DuplicationCheckEnabled
 		{
 			set
 			{
 				this.m_dupCheck = value;
 			}
 			
 		}
 		override public IList Comments
 		{
 			set
 			{
 				base.Comments = value;
 				flMaker.Comments = value;
 			}
 			
 		}
 		override public bool OutputRelativePath
 		{
 			set
 			{
 				base.OutputRelativePath = value;
 				flMaker.OutputRelativePath = value;
 			}
 			
 		}
 		override public bool OutputVerboseXML
 		{
 			set
 			{
 				base.OutputVerboseXML = value;
 				flMaker.OutputVerboseXML = value;
 			}
 			
 		}
 		public CalculationOption CalculationOption
 		{
 			get
 			{
 				return m_option;
 			}
 			
 			set
 			{
 				// Null is replaced by a fresh default option, so m_option is never null when it is
 				// handed to the calculation check.
 				if (value == null)
 				{
 					value = new CalculationOption();
 				}
 				m_option = value;
 			}
 			
 		}
 		override public bool ReportMessage
 		{
 			set
 			{
 				base.ReportMessage = value;
 				flMaker.ReportMessage = value;
 			}
 			
 		}
 		override public bool EmbedCopyrightEnabled
 		{
 			set
 			{
 				base.EmbedCopyrightEnabled = value;
 				flMaker.EmbedCopyrightEnabled = value;
 			}
 			
 		}
 		override public bool OmitDefaultAttribute
 		{
 			set
 			{
 				base.OmitDefaultAttribute = value;
 				flMaker.OmitDefaultAttribute = value;
 			}
 			
 		}
 		/// <summary>
 		/// Passed straight to InstanceUtils.checkCalLink, which decides how calculation problems
 		/// are reported.
 		/// </summary>
 		public bool ReportCalculationErrorAsWarning
 		{
 			set
 			{
 				m_repCalErrorAsWarning = value;
 			}
 			
 		}

 		/// <summary>
 		/// Created in the constructor with the same parser, transformer, error handler and resolver
 		/// as this maker. It writes the footnote links into the same root element.
 		/// </summary>
 		private FootnoteLinkMaker flMaker;
 		private bool checkConsistency;
 		private bool checkCalculation;
 		private bool m_validateTuple;
 		private bool m_dupCheck;
 		private CalculationOption m_option;
 		private bool m_repCalErrorAsWarning;
 		
 		/// <summary>
 		/// Non-null only while process runs and only when the instance has a validator. The
 		/// NodeTypeResolver property, optimizeNamespace and embedAttributes read it.
 		/// </summary>
 		private Pelvitia.XML.XBRL.XWand.Util.XMLUtils.NodeTypeResolver m_nodeTypeResolver;
 		
 		public InstanceMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver):base(parser, transformer, errHandler, entResolver)
 		{
 			
 			// The footnote maker is built from the same collaborators, so both makers start from
 			// identical settings before any setter runs.
 			flMaker = new FootnoteLinkMaker(parser, transformer, errHandler, entResolver);
 			
 			// Set default values
 			checkConsistency = true;
 			checkCalculation = true;
 			m_validateTuple = true;
 			m_dupCheck = false;
 			m_option = new CalculationOption();
 			m_repCalErrorAsWarning = false;
 		}

 		/// <semantics>Generates an XBRL instance XML document from the specified 
 		/// XBRL instance document object.</semantics>
		///<param name="instance">The XBRL instance document object from which
		/// the XBRL instance XML document is to be generated.</param>
 		public System.Xml.XmlDocument process(XBRLInstance instance)
 		{
 			// Attach validator
 			XBRLValidator validator = XBRLUtils.getValidator(instance);
 			
 			// When no validator is attached, m_nodeTypeResolver stays null and the namespace
 			// helpers receive null as their resolver.
 			if (validator != null)
 			{
 				m_nodeTypeResolver = new NodeTypeResolverImpl(validator);
 			}
 			
 			// The finally block clears the resolver even when building fails, so no validator from
 			// one call carries over to the next call on this maker.
 			try
 			{
 				return process_sub(instance);
 			}
 			finally
 			{
 				m_nodeTypeResolver = null;
 			}
 		}
 		
 		private System.Xml.XmlDocument process_sub(XBRLInstance instance)
 		{
 			// Check the instance.
 			System.String sysId = instance.SystemId;
 			
 			// An instance without a system id is reported as fatal, because later steps use
 			// SystemId as the location for errors and as the base for relative hrefs.
 			if (sysId == null || sysId.Length == 0)
 			{
 				fatalError(new XBRLProcessorException(12304, null, new System.Object[]{instance}));
 			}

 			// Create DOM document
 			XmlDocument doc;
 			// Document creation is serialized on the parser object, so makers that share this
 			// DocumentBuilder do not call newDocument at the same time.
 			lock (parser)
 			{
 				doc = parser.newDocument();
 			}
 			
 			// Embed comments and processing instructions before the root element
 			embedProlog(doc, instance);
 			
 			// Create the root element
 			System.String nsURI = XbrlInstanceNsURI;
 			// The root element is appended right after the prolog, so comments and processing
 			// instructions from embedProlog stay ahead of it.
 			XmlElement insElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_XBRL);
 			doc.AppendChild(insElem);
 			
 			// schemaLocation attribute
 			System.String schemaLocation = instance.SchemaLocation;
 			
 			if (schemaLocation != null)
 			{
 				// The xsi prefix is declared on the root before xsi:schemaLocation is set, so the
 				// attribute has a bound prefix in the output.
 				ValidationUtils.validateSchemaLocation(instance, schemaLocation, errHandler);
 				
 				System.String prefix = getXmlSchemaInstancePrefix(instance);
 				
 				setAttributeNS(instance, insElem, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, prefix, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
 				setAttributeNS(instance, insElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, XBRLWords_Fields.W_SCHEMALOCATION, XMLUtils.normalizeAndEscapeSchemaLocation(schemaLocation));
 			}
 			
 			// id attribute
 			if (instance.Id != null)
 			{
 				setAttributeNS(instance, insElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_ID, instance.Id);
 			}
 			
 			// lang attribute
 			if (instance.Language != null)
 			{
 				// xml:lang and xml:base use the fixed XML namespace and bypass setAttributeNS. The
 				// base URI is escaped before it is written.
 				XMLUtils.SetAttribute(insElem, XBRLWords_Fields.W_XML_LANG, XBRLNamespaceURIs_Fields.XML_NS_URI, instance.Language); // hard-coded
 			}
 			
 			// base attribute
 			if (instance.BaseURI != null)
 			{
 				XMLUtils.SetAttribute(insElem, XBRLWords_Fields.W_XML_BASE, XBRLNamespaceURIs_Fields.XML_NS_URI, Utils.toEscapedURIString(instance.BaseURI));
 			}
 			
 			// Embed namespace declarations
 			embedNamespaceDeclarations(instance, insElem);
 			
 			// Embed schemaRef start tags
 			embedSchemaRefs(instance, insElem);
 			
 			// Sorted sets collect role and arcrole URIs found in non-footnote linkbaseRefs. Later,
 			// flMaker and the roleRef/arcroleRef writers read them to decide which role references
 			// the document needs.
 			SetSupport otherLinkbaseRoleURIs = new TreeSetSupport();
 			SetSupport otherLinkbaseArcroleURIs = new TreeSetSupport();
 			
 			// Embed linkbaseRef start tags for non-footnote linkbase
 			embedLinkbaseRefs(instance, insElem, otherLinkbaseRoleURIs);
 			
 			// Placeholder comment that keeps the order of the elements
 			XmlNode dummy = doc.CreateComment("remove me");
 			// This comment node sits right after the schemaRef and linkbaseRef elements and before
 			// the contexts. It is passed to embedRoleRefs and embedArcroleRefs, which run after
 			// all later content exists, as a fixed position to work from. It is then removed.
 			insElem.AppendChild(dummy);
 			
 			// Second, embed contexts
 			embedContexts(instance, insElem);
 			
 			// Third, embed units
 			embedUnits(instance, insElem);
 			
 			// Forth, embed instance elements
 			embedInstanceElements(instance, insElem);
 			
 			// Finally, output links
 			if (instance.XLinkDecls.size() > 0 || instance.ReferencedRoleTypes.size() > 0 || instance.ReferencedArcroleTypes.size() > 0 || otherLinkbaseRoleURIs.Count > 0 || otherLinkbaseArcroleURIs.Count > 0)
 			{
 				SetSupport processedLinkIds = new HashSetSupport();
 				
 				// Links are written last, after the facts, and the processed-link set is new for
 				// each document.
 				flMaker.embedLinks(instance, insElem, otherLinkbaseRoleURIs, otherLinkbaseArcroleURIs, processedLinkIds);
 				
 				// The role and arcrole reference writers run after flMaker, so URIs used by the
 				// footnote links are already known when they run.
 				embedRoleRefs(instance, insElem, dummy, otherLinkbaseRoleURIs);
 				
 				embedArcroleRefs(instance, insElem, dummy, otherLinkbaseArcroleURIs);
 			}
 			
 			// remove me
 			insElem.RemoveChild(dummy);
 			
 			// Report errors in consistency check of the instance
 			if (checkConsistency)
 			{
 				// The cast requires the instance to be an InstanceImpl, because only that class
 				// exposes the invalid alias items and required elements collected while the model
 				// was built.
 				InstanceElementList invalidAliasItems = ((InstanceImpl) instance).InvalidAliasItems;
 				
 				for (int i = 0, n = invalidAliasItems.size(); i < n; i++)
 				{
 					Item item = (Item) invalidAliasItems.get(i);
 					
 					// Each invalid alias item goes to errHandler.error, not fatalError, so one bad
 					// alias does not go through the fatal path.
 					reportError_ERROR_ALIAS_ITEM_NOT_EQUAL_TO_ESSENCE_ITEM(item);
 				}
 				
 				// Report errors in schema validity
 				ElementDeclList requiredElems = ((InstanceImpl) instance).RequiredElems;
 				// Each entry is an element declaration the model marked as required. Every one is
 				// reported through fatalError with the declaration's namespace and name.
 				for (int i = 0, n = requiredElems.size(); i < n; i++)
 				{
 					ElementDecl decl = requiredElems.get(i);
 					
 					System.String targetNamespace = decl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
 					System.String elemName = decl.Name;
 					System.String message = instance.SystemId;
 					fatalError(new XBRLProcessorException(12419, new System.String[]{targetNamespace, elemName}, new System.Object[]{decl}, null, message, - 1, - 1));
 				}
 				
 				// Report errors in calculation consistency
 				if (checkCalculation)
 				{
 					// Runs against the finished instance model with the current option and the
 					// warning flag.
 					InstanceUtils.checkCalLink(instance, m_option, errHandler, m_repCalErrorAsWarning, false);
 				}
 			}
 			
 			// Report errors in whether the tuple has all its required children or not.
 			if (m_validateTuple)
 			{
 				// The filter keeps only tuples, so the list holds every tuple at any depth,
 				// including the instance itself if it is one.
 				InstanceElementList tuples = instance.getDescendantsAndSelf(new AnonymousClassInstanceElementFilter(this));
 				
 				for (int i = 0, n = tuples.size(); i < n; i++)
 				{
 					Tuple tuple = (Tuple) tuples.get(i);
 					
 					// Each incomplete tuple is reported through fatalError with its declaration's
 					// namespace and name.
 					if (!tuple.hasAllRequiredChildren())
 					{
 						ElementDecl decl = tuple.ElementDecl;
 						
 						System.String targetNamespace = decl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
 						System.String elemName = decl.Name;
 						System.String message = instance.SystemId;
 						fatalError(new XBRLProcessorException(12429, new System.String[]{targetNamespace, elemName}, new System.Object[]{tuple}, null, message, - 1, - 1));
 					}
 				}
 			}
 			
 			// Embed namespace declarations again to place namespace declarations
 			// at the top of the instance document.
 			embedNamespaceDeclarations(instance, insElem);
 			
 			// The caller owns the document. Nothing in this maker keeps a reference to it after
 			// return.
 			return doc;
 		}
 		
 		protected internal override XMLUtils.NodeTypeResolver NodeTypeResolver
 		{
 			get
 			{
 				return m_nodeTypeResolver;
 			}
 			
 		}
 		
 		override public short XLinkElementOrder
 		{
 			get
 			{
 				return base.XLinkElementOrder;
 			}
 			
 			// The ordering is stored on both makers, so link elements written by flMaker follow
 			// the same order as those written here.
 			set
 			{
 				short order = value;
 				
 				base.XLinkElementOrder = order;
 				flMaker.XLinkElementOrder = order;
 			}
 			
 		}
 		
 		/// <summary>
 		/// The item's namespace and name come from its element declaration, and the location comes
 		/// from its owning instance.
 		/// </summary>
 		private void  reportError_ERROR_ALIAS_ITEM_NOT_EQUAL_TO_ESSENCE_ITEM(Item item)
 		{
 			// sub-procedure
 			
 			
 			// Get processing information
 			XBRLInstance instance = item.OwnerInstance;
 			
 			// Get reporting information
 			ElementDecl decl = item.ElementDecl;
 			System.String targetNamespace = decl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
 			System.String elemName = decl.Name;
 			
 			// Report the error
 			System.String systemId = instance.SystemId;
 			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12418, new System.String[]{targetNamespace, elemName}, new System.Object[]{item}, null, systemId, - 1, - 1));
 		}
 		
 		private void  embedSchemaRefs(XBRLInstance instance, System.Xml.XmlElement elem)
 		{
 			// schemaRef elements are written in the order of instance.Schemas.
 			XBRLDocumentList schemas = instance.Schemas;
 			
 			for (int i = 0, n = schemas.size(); i < n; i++)
 			{
 				XMLSchema schema = (XMLSchema) schemas.get(i);
 				embedSchemaRef(instance, schema, elem);
 			}
 		}
 		
 		private void  embedSchemaRef(XBRLInstance instance, XMLSchema priSchema, System.Xml.XmlElement elem)
 		{
 			System.String instancePath = instance.SystemId;
 			instancePath = Utils.toAbsoluteURLString(instancePath);
 			
 			System.String schemaPath = priSchema.SystemId;
 			// A schema without a system id cannot be turned into an href, so it is reported as
 			// fatal.
 			if (schemaPath == null || schemaPath.Length == 0)
 			{
 				fatalError(new XBRLProcessorException(12305, null, new System.Object[]{priSchema}));
 			}
 			
 			// Getting properties
 			SimpleLinkProps sProps = instance.getSchemaRefProps(priSchema);
 			
 			// A schema with no schemaRef properties gets no schemaRef element at all.
 			if (sProps == null)
 				return ;
 			
 			System.String language = sProps.Language;
 			System.String title = sProps.Title;
 			System.String show = sProps.Show;
 			System.String actuate = sProps.Actuate;
 			System.String role = sProps.Role;
 			System.String arcrole = sProps.Arcrole;
 			System.String fragmentIdentifier = sProps.FragmentIdentifier;
 			
 			// base
 			System.String baseDirectory = (instance.BaseURI != null)?Utils.toShortDirectory((Utils.toAbsoluteURLString(Utils.toShortDirectory(instancePath), instance.BaseURI))):Utils.toShortDirectory(instancePath);
 			
 			// href
 			System.String hrefBase = m_outputRelativePath?Utils.toEscapedRelativeURLString(baseDirectory, schemaPath):Utils.toEscapedAbsoluteURIString(schemaPath);
 			// The fragment is appended only when it is non-empty. For example, hrefBase "s.xsd"
 			// with fragment "f1" gives "s.xsd#f1", and a null or empty fragment leaves "s.xsd".
 			System.String href = (fragmentIdentifier != null && fragmentIdentifier.Length > 0)?hrefBase + "#" + Utils.toEscapedURIString(fragmentIdentifier):hrefBase;
 			
 			// Embed a schemaRef start tag
 			System.Xml.XmlDocument doc = elem.OwnerDocument;
 			
 			// The schemaRef is appended to the root in order, after any schemaRefs written
 			// earlier.
 			XmlElement schemaRefElem = createElementNS(instance, doc, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_SCHEMAREF);
 			elem.AppendChild(schemaRefElem);
 			
 			setAttributeNS(instance, schemaRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TYPE, XBRLWords_Fields.W_SIMPLE);
 			setAttributeNS(instance, schemaRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_HREF, href);
 			// Empty language, title, role and arcrole values are skipped. show and actuate are
 			// written whenever they are non-null, even if empty.
 			if (language != null && language.Length > 0)
 			{
 				XMLUtils.SetAttribute(schemaRefElem, XBRLWords_Fields.W_XML_LANG, XBRLNamespaceURIs_Fields.XML_NS_URI, language); // hard-coded
 			}
 			if (title != null && title.Length > 0)
 			{
 				setAttributeNS(instance, schemaRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TITLE, title);
 			}
 			if (show != null)
 			{
 				setAttributeNS(instance, schemaRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_SHOW, show);
 			}
 			if (actuate != null)
 			{
 				setAttributeNS(instance, schemaRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ACTUATE, actuate);
 			}
 			if (role != null && role.Length > 0)
 			{
 				setAttributeNS(instance, schemaRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ROLE, role);
 			}
 			if (arcrole != null && arcrole.Length > 0)
 			{
 				setAttributeNS(instance, schemaRefElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_ARCROLE, arcrole);
 			}
 		}
 		
 		///
 		/// <param name="roleURIs"> A SetSupport into which role URIs other than StandardLinkRoleUri used in the linkbase ref are inserted
 		/// </param>
 		private void  embedLinkbaseRefs(XBRLInstance instance, System.Xml.XmlElement docElem, SetSupport roleURIs)
 		{
 			// sub-procedure
 			
 			for (Pelvitia.XML.XBRL.XWand.Common.LinkType linkType = Pelvitia.XML.XBRL.XWand.Common.LinkType.LINK_TYPE_UNSPECIFIED; linkType <= Pelvitia.XML.XBRL.XWand.Common.LinkType.LINK_TYPE_MAX; linkType = linkType + 1)
 			{
 				// The loop runs over every link type from LINK_TYPE_UNSPECIFIED through
 				// LINK_TYPE_MAX inclusive, so linkbaseRefs come out grouped by link type in enum
 				// order.
 				XBRLDocumentList linkbases = instance.getLinkbases(linkType);
 				
 				for (int i = 0, n = linkbases.size(); i < n; i++)
 				{
 					Linkbase linkbase = (Linkbase) linkbases.get(i);
 					embedLinkbaseRef(instance, linkbase, linkType, docElem, roleURIs);
 				}
 			}
 		}
 		
 		private void  embedInstanceElements(XBRLInstance instance, System.Xml.XmlElement docElem)
 		{
 			InstanceElementList children = instance.Children;
 			
 			// One cache is shared by the whole recursive walk over all top-level facts. It is
 			// passed to the duplicate check and holds what that check stores while comparing
 			// siblings.
 			IDictionary compCache = new Hashtable();
 			
 			for (int i = 0, n = children.size(); i < n; i++)
 			{
 				InstanceElement insElem = children.get(i);
 				embedInstanceElements(insElem, docElem, compCache);
 			}
 		}
 		
 		private void  embedInstanceElements(InstanceElement insElem, System.Xml.XmlElement elem, IDictionary compCache)
 		{
 			// sub-procedure

 			XmlElement newElem = null;
 			// The duplicate check runs before the element is written, so the warning refers to the
 			// model element whether or not it is embedded.
 			if (m_dupCheck)
 			{
 				checkDuplication(insElem, compCache);
 			}
 			
 			InstanceElementType type = insElem.ElementType;
 			// The element type picks the writer. Non-numeric and numeric items get value and
 			// context handling, and tuples get only the element itself.
 			if (type == Pelvitia.XML.XBRL.XWand.Instance.InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM)
 			{
 				NonNumericItem item = (NonNumericItem) (Item) insElem;
 				newElem = embedNonNumericItem(item, elem);
 			}
 			else if (type == Pelvitia.XML.XBRL.XWand.Instance.InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM)
 			{
 				NumericItem item = (NumericItem) (Item) insElem;
 				newElem = embedNumericItem(item, elem);
 			}
 			else if (type == Pelvitia.XML.XBRL.XWand.Instance.InstanceElementType.ELEMENT_TYPE_TUPLE)
 			{
 				Tuple tuple = (Tuple) insElem;
 				newElem = embedTuple(tuple, elem);
 			}
 			else
 			{
 				// An unknown type is reported with code 0 and returns early, so neither this
 				// element nor its subtree is written.
 				XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, new System.String[]{"Unknown element type: " + insElem.ElementType}, null));
 				return ;
 			}
 			
 			// Embed the children of the instance element
 			if (!(insElem is InstanceElementImpl) || ((InstanceElementImpl) insElem).hasChildren())
 			{
 				InstanceElementList children = insElem.Children;
 				
 				for (int i = 0, n = children.size(); i < n; i++)
 				{
 					InstanceElement child = children.get(i);
 					// Children are appended inside the element just created, so the output nesting
 					// matches the model's tuple nesting.
 					embedInstanceElements(child, newElem, compCache);
 				}
 			}
 			
 			// Handle user attributes.
 			if (insElem is UserElement)
 			{
 				UserElement userElem = (UserElement) insElem;
 				// The cast requires every UserElement to be a UserElementImpl. User attributes are
 				// copied after the children are written, using the current node type resolver.
 				if (((UserElementImpl) userElem).hasUserAttrs())
 				{
 					XBRLUtils.embedAttributes(userElem.OwnerInstance, userElem.UserAttrs, newElem, m_nodeTypeResolver, errHandler);
 				}
 			}
 		}
 		
 		private void  checkDuplication(InstanceElement insElem, IDictionary compCache)
 		{
 			if (insElem is UserElement)
 			{
 				UserElement elem = (UserElement) insElem;
 				
 				// Only user elements are compared. Each duplicate gets a warning, and the element
 				// is still written.
 				if (InstanceUtils.hasDuplicateSiblings(elem, compCache))
 				{
 					System.String systemId = elem.OwnerInstance.SystemId;
 					ElementDecl decl = elem.ElementDecl;
 					System.String targetNamespace = decl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
 					System.String elemName = decl.Name;
 					XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8225, new System.String[]{targetNamespace, elemName}, new System.Object[]{insElem}, null, systemId, - 1, - 1));
 				}
 			}
 		}
 		
 		private XmlElement embedNonNumericItem(NonNumericItem nnItem, System.Xml.XmlElement elem)
 		{
 			XBRLInstance instance = nnItem.OwnerInstance;
 			System.String specifiedValue = nnItem.SpecifiedValue;
 			System.String language = nnItem.Language;
 			
 			// A non-nil non-numeric item needs a value. An empty string is allowed here, unlike
 			// for numeric items.
 			if (!nnItem.Nil && specifiedValue == null)
 			{
 				ElementDecl decl = nnItem.ElementDecl;
 				XMLSchema schema = decl.OwnerXMLSchema;
 				System.String systemId = instance.SystemId;
 				fatalError(new XBRLProcessorException(12320, new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name}, new System.Object[]{nnItem}, null, systemId, - 1, - 1));
 			}
 			
 			System.Xml.XmlDocument doc = elem.OwnerDocument;
 			// The element is appended to its parent before its attributes and value are added, so
 			// xml:lang, contextRef and the text all attach to the node already in the tree.
 			XmlElement newElem = embedUserElement(nnItem, elem);
 			
 			if (language != null && language.Length > 0)
 			{
 				XMLUtils.SetAttribute(newElem, XBRLWords_Fields.W_XML_LANG, XBRLNamespaceURIs_Fields.XML_NS_URI, language); // hard-coded
 			}
 			
 			// contextRef is added through embedItemAttributes, which also checks the item's period
 			// type against its declaration.
 			embedItemAttributes(nnItem, newElem);
 			
 			if (specifiedValue != null)
 			{
 				XmlText textNode = doc.CreateTextNode(specifiedValue);
 				newElem.AppendChild(textNode);
 			}
 			
 			return newElem;
 		}
 		
 		private XmlElement embedNumericItem(NumericItem nItem, System.Xml.XmlElement elem)
 		{
 			XBRLInstance instance = nItem.OwnerInstance;
 			System.String precision = nItem.Precision;
 			System.String decimals = nItem.Decimals;
 			System.String specifiedValue = nItem.SpecifiedValue;
 			
 			bool fraction = nItem.ElementDecl.FractionItemDecl;
 			
 			// A non-nil item is reported when it is either a non-fraction item with a null or
 			// empty value, or a fraction item missing its numerator or denominator. For example, a
 			// non-nil fraction with numerator 1 and no denominator is reported, while a nil item
 			// of either kind passes.
 			if (!(nItem.Nil) && (!(fraction) && (specifiedValue == null || specifiedValue.Length == 0) || (fraction) && (nItem.Numerator == null || nItem.Denominator == null)))
 			{
 				ElementDecl decl = nItem.ElementDecl;
 				XMLSchema schema = decl.OwnerXMLSchema;
 				System.String systemId = instance.SystemId;
 				fatalError(new XBRLProcessorException(12320, new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name}, new System.Object[]{nItem}, null, systemId, - 1, - 1));
 			}
 
 			System.Xml.XmlDocument doc = elem.OwnerDocument;

 			XmlElement newElem = embedUserElement(nItem, elem);
 			
 			// A non-fraction item without precision or decimals is reported, then written with its
 			// inferred precision. Nil items with no value skip this, so they carry neither
 			// attribute.
 			if (precision == null && decimals == null && !fraction && (!(nItem.Nil) || (specifiedValue != null && specifiedValue.Length > 0)))
 			{
 				// Neither attribute is specified: report an error
				reportError_ERROR_NEITHER_PRECISION_NOR_DECIMALS_SPECIFIED(nItem);
 				precision = nItem.InferredPrecision;
 			}
 			
			// Fraction items never get precision or decimals attributes, even if the model holds
			// them.
			if (precision != null && !fraction)
 			{
 				setAttributeNS(instance, newElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_PRECISION, precision);
 			}
			if (decimals != null && !fraction)
 			{
 				setAttributeNS(instance, newElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_DECIMALS, decimals);
 			}
 			
 			embedItemAttributes(nItem, newElem);
 			
 			// A specified value wins over fraction parts. Numerator and denominator child elements
 			// are written only when no value text exists.
 			if (specifiedValue != null)
 			{
 				XmlText textNode = doc.CreateTextNode(specifiedValue);
 				newElem.AppendChild(textNode);
 			}
			else if (fraction && nItem.Numerator != null && nItem.Denominator != null)
 			{
 				// Fraction type

  				XmlElement numeratorElem = createElementNS(instance, doc, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_NUMERATOR);
 				XmlElement denominatorElem = createElementNS(instance, doc, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_DENOMINATOR);
 				
 				newElem.AppendChild(numeratorElem);
 				newElem.AppendChild(denominatorElem);
 				
 				// The numerator and denominator are turned into text with Utils.ToString and
 				// placed in xbrli numerator and denominator children, in that order.
 				XmlText numTextNode = doc.CreateTextNode(Utils.ToString(nItem.Numerator));
 				XmlText denTextNode = doc.CreateTextNode(Utils.ToString(nItem.Denominator));
 				
 				numeratorElem.AppendChild(numTextNode);
 				denominatorElem.AppendChild(denTextNode);
 			}
 			
 			return newElem;
 		}
 		
 		/// <summary>Reports that neither precision nor decimals is specified for the specified numeric item.
 		///
 		/// </summary>
 		/// <param name="nItem">the numeric item for which the error is reported
 		/// </param>
 		private void  reportError_ERROR_NEITHER_PRECISION_NOR_DECIMALS_SPECIFIED(NumericItem nItem)
 		{
 			// sub-procedure
 			
 			// Get reporting information
 			XBRLInstance instance = nItem.OwnerInstance;
 			// Same reporting pattern as the other item errors: namespace and name from the
 			// declaration, location from the owning instance.
 			ElementDecl decl = nItem.ElementDecl;
 			XMLSchema schema = decl.OwnerXMLSchema;
 			System.String systemId = instance.SystemId;
 			
 			// Report the error
 			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12321, new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name}, new System.Object[]{nItem}, null, systemId, - 1, - 1));
 		}
 		
 		private XmlElement embedTuple(Tuple tuple, System.Xml.XmlElement elem)
 		{
 			// A tuple is written as a bare user element. Its children are added by the recursive
 			// walk in embedInstanceElements.
 			return embedUserElement(tuple, elem);
 		}
 		
 		private XmlElement embedUserElement(UserElement userElem, System.Xml.XmlElement elem)
 		{
 			ElementDecl decl = userElem.ElementDecl;
 			XMLSchema schema = decl.OwnerXMLSchema;
 			XBRLDocument xbrlDoc = userElem.OwnerInstance;
 			System.String elemName = decl.Name;
			// The element's namespace is the target namespace of the schema that includes the
			// declaration, so declarations in included schemas get the including schema's
			// namespace.
			System.String nsURI = Utils.getNonNullString(schema.getTargetNamespaceOfIncludingSchema());
 			System.String id = userElem.Id;
 			bool nil = userElem.Nil;
 			
 			// First, check the obvious errors.
 			if (elemName == null || elemName.Length == 0)
 			{
 				System.String message = schema.SystemId;
 				fatalError(new XBRLProcessorException(12322, new System.String[]{}, new System.Object[]{decl}, null, message, - 1, - 1));
 			}
 			
 			if (nsURI == null || nsURI.Length == 0)
 			{
 				System.String message = schema.SystemId;
 				fatalError(new XBRLProcessorException(12307, new System.String[]{}, new System.Object[]{schema}, null, message, - 1, - 1));
 			}

 			// Create an XBRL element
 			System.Xml.XmlDocument doc = elem.OwnerDocument;
 			
 			XmlElement newElem = createElementNS(xbrlDoc, doc, nsURI, elemName);
 			elem.AppendChild(newElem);
 			
 			// Embed attributes.
 			
 			// id
 			if (id != null && id.Length > 0)
 			{
 				setAttributeNS(xbrlDoc, newElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_ID, id);
 			}
 			
 			// nil
 			if (nil || (userElem.NilSpecified && !m_omitDefAttr))
 			{
 				setAttributeNS(xbrlDoc, newElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, XBRLWords_Fields.W_NIL, (nil).ToString().ToLower());
 			}
 			
 			// optimizeNamespace runs on the new element and returns any element it flags. That
 			// element is reported, and the new element is still returned.
 			XmlElement invalidElem = XMLUtils.optimizeNamespace(newElem, m_nodeTypeResolver);
 			if (invalidElem != null)
 			{
 				reportError_ERROR_INVALID_NODE(xbrlDoc, invalidElem);
 			}
 			
 			return newElem;
 		}
 		/// <semantics>embedAttributes</semantics>
		private void  embedItemAttributes(Item item, XmlElement iElem)
 		{
 			// Get processing information
 			XBRLInstance instance = item.OwnerInstance;
 			Context context = item.Context;
 			
 			ElementDecl decl = item.ElementDecl;
 			
 			// Every item needs a context. The context is used for the period type check and for
 			// the contextRef value.
 			if (context == null)
 			{
 				XMLSchema schema = decl.OwnerXMLSchema;
 				System.String systemId = instance.SystemId;
 				System.String[] schemaInfo = new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name};
 				fatalError(new XBRLProcessorException(12368, schemaInfo, new System.Object[]{item}, null, systemId, - 1, - 1));
 			}
 
			// Check that the period of the context matches the period type specified in the taxonomy.
			Period period = context.Period;
			if (period != null)
			{
				// An item declared instant requires an instant context. An item declared as
				// duration accepts a duration or forever context, so forever counts as a duration.
				if (XBRLStringManager.isPeriodInstant(decl.PeriodType) && period.PeriodType != PeriodType.PERIOD_TYPE_INSTANT)
				{
					// The period type is instant but the context embeds duration or repeating period
					XMLSchema schema = decl.OwnerXMLSchema;
					System.String systemId = instance.SystemId;
					System.String[] schemaInfo = new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name};
					fatalError(new XBRLProcessorException(12370, schemaInfo, new System.Object[]{item}, null, systemId, - 1, - 1));
				}
				else if (XBRLStringManager.isPeriodDulation(decl.PeriodType) && !(period.PeriodType == PeriodType.PERIOD_TYPE_DURATION || period.PeriodType == PeriodType.PERIOD_TYPE_FOREVER))
				{
					XMLSchema schema = decl.OwnerXMLSchema;
					System.String systemId = instance.SystemId;
					System.String[] schemaInfo = new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name};
					fatalError(new XBRLProcessorException(12371, schemaInfo, new System.Object[]{item}, null, systemId, - 1, - 1));
				}
			}
			
 			// Embed contextRef attribute
 			System.String contextId = context.Id;
 
 			// contextRef is written from the context's id, so an empty id is reported, because the
 			// reference would point at nothing.
 			if (contextId == null || contextId.Length == 0)
 			{
 				System.String systemId = instance.SystemId;
 				fatalError(new XBRLProcessorException(12323, new System.String[]{}, new System.Object[]{context}, null, systemId, - 1, - 1));
 			}
 			
 			setAttributeNS(instance, iElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_CONTEXTREF, contextId);
 			
 			if (item.ElementType == Pelvitia.XML.XBRL.XWand.Instance.InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM)
 			{
 				// If item is a numeric item, embed unitRef attribute
 				NumericItem nItem = (NumericItem) item;
 				Unit unit = nItem.Unit;
 				
 				// A numeric item needs a unit with a non-empty id, which becomes unitRef.
 				if (unit == null)
 				{
 					XMLSchema schema = decl.OwnerXMLSchema;
 					System.String systemId = instance.SystemId;
 					System.String[] schemaInfo = new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name};
 					fatalError(new XBRLProcessorException(12369, schemaInfo, new System.Object[]{item}, null, systemId, - 1, - 1));
 				}
 
 				System.String unitId = unit.Id;
 				
 				if (unitId == null || unitId.Length == 0)
 				{
 					System.String systemId = instance.SystemId;
 					fatalError(new XBRLProcessorException(12336, new System.String[]{}, new System.Object[]{unit}, null, systemId, - 1, - 1));
 				}
 				
 				// The cast requires every unit to be a UnitImpl. A monetary declaration needs a
 				// currency unit, and a shares declaration needs a shares unit, or the item is
 				// reported as fatal.
 				UnitImpl unitImpl = (UnitImpl)unit;
 				if (decl.MonetaryItemDecl && !(unitImpl.Currency))
 				{
 					XMLSchema schema = decl.OwnerXMLSchema;
 					System.String systemId = instance.SystemId;
 					System.String[] schemaInfo = new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name};
 					fatalError(new XBRLProcessorException(12372, schemaInfo, new System.Object[]{item}, null, systemId, - 1, - 1));
 				}
 				
 				if (decl.SharesItemDecl && !(unitImpl.Shares))
 				{
 					XMLSchema schema = decl.OwnerXMLSchema;
 					System.String systemId = instance.SystemId;
 					System.String[] schemaInfo = new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), decl.Name};
 					fatalError(new XBRLProcessorException(12373, schemaInfo, new System.Object[]{item}, null, systemId, - 1, - 1));
 				}
 				
 				setAttributeNS(instance, iElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_UNITREF, unitId);
 			}
 		}
		
		/// <semantics>embedContexts</semantics>
		private void  embedContexts(XBRLInstance instance, System.Xml.XmlElement elem)
 		{
		    // Contexts are written in model order, all before any unit or fact, which matches the
		    // call order in process_sub.
		    ContextList contexts = instance.Contexts;

		    for (int i = 0, n = contexts.size(); i < n; i++)
		    {
		        Context context = contexts.get(i);
		        embedContext(context, elem);
		    }
		}
 		
 		/// <semantics>Embeds a context.</semantics>
		/// <param name="context">the context to be embedded</param>
		private void embedContext(Context context, System.Xml.XmlElement elem)
		{
		    // Get processing information
		    XBRLInstance instance = context.OwnerInstance;
		    ContextEntity entity = context.Entity;
		    Period period = context.Period;
		    
		    Scenario scenario = context.Scenario;
		    System.String id = context.Id;
		    
		    // Check validity of the context.
		    if (id == null || id.Length == 0)
		    {
		        System.String systemId = instance.SystemId;
		        fatalError(new XBRLProcessorException(12323, new System.String[]{}, new System.Object[]{context}, null, systemId, - 1, - 1));
		    }
		    
		    if (entity == null)
		    {
		        System.String systemId = instance.SystemId;
		        fatalError(new XBRLProcessorException(12325, new System.String[]{}, new System.Object[]{context}, null, systemId, - 1, - 1));
		    }
		    
		    if (period == null)
		    {
		        System.String systemId = instance.SystemId;
		        fatalError(new XBRLProcessorException(12326, new System.String[]{}, new System.Object[]{context}, null, systemId, - 1, - 1));
		    }
		    
		    // Embed the place holder for the context
		    System.Xml.XmlDocument doc = elem.OwnerDocument;
		    
		    // The children of the context come out as entity, then period, then the optional
		    // scenario.
		    XmlElement conElem = createElementNS(instance, doc, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_CONTEXT);
		    elem.AppendChild(conElem);
		    
		    setAttributeNS(instance, conElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_ID, id);
		    
		    // Embed entity
		    embedEntity(instance, entity, conElem);
		    
		    // Embed period
		    embedPeriod(instance, period, conElem);
		    
		    // Embed scenario, if any
		    if (scenario != null)
		    {
		        embedScenario(instance, scenario, conElem);
		    }
		}
 		
 		private void  embedEntity(XBRLInstance instance, ContextEntity entity, System.Xml.XmlElement conElem)
 		{
 			// sub-procedure
 			
 			// Check errors
 			Identifier identifier = entity.Identifier;
 			Segment segment = entity.Segment;
 			
 			// The identifier, its scheme and its value must each be non-null. An empty identifier
 			// value is still written.
 			if (identifier == null)
 			{
 				System.String message = instance.SystemId;
 				fatalError(new XBRLProcessorException(12327, new System.String[]{}, new System.Object[]{entity}, null, message, - 1, - 1));
 			}
 			
 			System.String identifierScheme = identifier.Scheme;
 			System.String identifierString = identifier.Value;
 			if (identifierScheme == null)
 			{
 				System.String message = instance.SystemId;
 				fatalError(new XBRLProcessorException(12328, new System.String[]{}, new System.Object[]{identifier}, null, message, - 1, - 1));
 			}
 			if (identifierString == null)
 			{
 				System.String message = instance.SystemId;
 				fatalError(new XBRLProcessorException(12329, new System.String[]{}, new System.Object[]{identifier}, null, message, - 1, - 1));
 			}

 			System.Xml.XmlDocument doc = conElem.OwnerDocument;
 			System.String nsURI = XbrlInstanceNsURI;
 			
 			XmlElement entElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_ENTITY);
 			conElem.AppendChild(entElem);
 			
 			XmlElement idElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_IDENTIFIER);
 			entElem.AppendChild(idElem);
 			
 			// The scheme goes in an unprefixed scheme attribute, and the identifier value becomes
 			// the element's text.
 			setAttributeNS(instance, idElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_SCHEME, identifierScheme);
 			idElem.AppendChild(doc.CreateTextNode(identifierString));
 			
 			// Embed segment if specified.
 			if (segment != null)
 			{
 				embedSegment(instance, segment, entElem);
 			}
 		}
 		
 		private void  embedPeriod(XBRLInstance instance, Period period, System.Xml.XmlElement conElem)
 		{
 			System.Xml.XmlDocument doc = conElem.OwnerDocument;
 			System.String nsURI = XbrlInstanceNsURI;
 			
 			XmlElement periodElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_PERIOD);
 			conElem.AppendChild(periodElem);
 			
 			PeriodType type = period.PeriodType;
 			
 			// Each supported period type writes a different child: instant gets one date, forever
 			// gets an empty element, and duration gets startDate followed by endDate.
 			if (type == Pelvitia.XML.XBRL.XWand.Instance.PeriodType.PERIOD_TYPE_INSTANT)
 			{
 				Pelvitia.XML.XBRL.XWand.Instance.Instant instant = (Pelvitia.XML.XBRL.XWand.Instance.Instant) period;
 				
 				// Check errors
 				System.String instantDate = instant.Date;
 				if (instantDate == null)
 				{
 					System.String message = instance.SystemId;
 					fatalError(new XBRLProcessorException(12330, new System.String[]{}, new System.Object[]{instant}, null, message, - 1, - 1));
 				}
 				
 				XmlElement instElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_INSTANT);
 				periodElem.AppendChild(instElem);
 				
 				instElem.AppendChild(doc.CreateTextNode(instantDate));
 			}
 			else if (type == Pelvitia.XML.XBRL.XWand.Instance.PeriodType.PERIOD_TYPE_FOREVER)
 			{
 				XmlElement instElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_FOREVER);
 				// The forever element has no child
 				periodElem.AppendChild(instElem);
 			}
 			else if (type == Pelvitia.XML.XBRL.XWand.Instance.PeriodType.PERIOD_TYPE_DURATION)
 			{
 				Pelvitia.XML.XBRL.XWand.Instance.Duration duration = (Pelvitia.XML.XBRL.XWand.Instance.Duration) period;
 				
 				// Check errors
 				System.String startDate = duration.StartDate;
 				System.String endDate = duration.EndDate;
 				// Both dates are required for a duration. A missing one is reported with the same
 				// code as a missing instant date.
 				if (startDate == null || endDate == null)
 				{
 					System.String message = instance.SystemId;
 					fatalError(new XBRLProcessorException(12330, new System.String[]{}, new System.Object[]{duration}, null, message, - 1, - 1));
 				}
 				
 				XmlElement startElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_STARTDATE);
 				periodElem.AppendChild(startElem);
 				
 				startElem.AppendChild(doc.CreateTextNode(startDate));
 				
 				XmlElement endElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_ENDDATE);
 				periodElem.AppendChild(endElem);
 				
 				endElem.AppendChild(doc.CreateTextNode(endDate));
 			}
 			else
 			{
 				// An unknown period type is reported with code 0. The period element is already
 				// appended, so it stays empty in the output.
 				XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, new System.String[]{"Unknown period type: " + type}, null));
 			}
 		}
 		
 		
 		private void  embedUnits(XBRLInstance instance, System.Xml.XmlElement elem)
 		{
 			UnitList units = instance.Units;
 			
 			// Units are written in model order, after all contexts and before the facts.
 			for (int i = 0, n = units.size(); i < n; i++)
 			{
 				Unit unit = units.get(i);
 				embedUnit(unit, elem);
 			}
 		}
 		
 		private void  embedUnit(Unit unit, System.Xml.XmlElement elem)
 		{
 			// sub-procedure
 			
 			// Get processing information
 			XBRLInstance instance = unit.OwnerInstance;
 			System.String id = unit.Id;
 			
 			// Check errors
 			if (id == null || id.Length == 0)
 			{
 				System.String message = instance.SystemId;
 				fatalError(new XBRLProcessorException(12336, new System.String[]{}, new System.Object[]{unit}, null, message, - 1, - 1));
 			}
 			
 			// Embed the unit place holder
 			
 			System.Xml.XmlDocument doc = elem.OwnerDocument;
 			System.String nsURI = XbrlInstanceNsURI;
 			
 			XmlElement unitElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_UNIT);
 			elem.AppendChild(unitElem);
 			
 			setAttributeNS(instance, unitElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_ID, id);
 			
 			// Embed child elements: if the unit type is multiply, then <measure> elements.
 			// If divide, then one <numerator> and <denominator> element.
 			if (unit.UnitType == Pelvitia.XML.XBRL.XWand.Instance.UnitType.UNIT_TYPE_MULTIPLY)
 			{
 				Multiply multiply = (Multiply) unit;

	 			// Check errors
	 			MeasureList measures = multiply.Measures; 			
	 			// A multiply unit with no measures is reported as fatal.
	 			if (measures.size() == 0)
	 			{
	 				System.String message = instance.SystemId;
	 				fatalError(new XBRLProcessorException(12337, new System.String[]{}, new System.Object[]{unit}, null, message, - 1, - 1));
	 			}
 				
	 			for (int i = 0, n = measures.size(); i < n; i++)
	 			{
	 				Measure measure = measures.get(i);
	 				embedMeasure(instance, measure, unitElem);
	 			}
 			}
 			else if (unit.UnitType == Pelvitia.XML.XBRL.XWand.Instance.UnitType.UNIT_TYPE_DIVIDE)
 			{
 				Divide divide = (Divide) unit;

 				MeasureList numeratorMeasures = divide.NumeratorMeasures;
 				MeasureList denominatorMeasures = divide.DenominatorMeasures;
 				
 				// Check errors
 				if (numeratorMeasures.size() == 0 || denominatorMeasures.size() == 0)
 				{
 					System.String message = instance.SystemId;
 					fatalError(new XBRLProcessorException(12337, new System.String[]{}, new System.Object[]{unit}, null, message, - 1, - 1));
 				}
 				
 				XmlElement divElem = createElementNS(instance, doc, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_DIVIDE);
 				unitElem.AppendChild(divElem);
 				
 				XmlElement numElem = createElementNS(instance, doc, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_UNITNUMERATOR);
 				divElem.AppendChild(numElem);
 				
 				for (int i = 0, n = numeratorMeasures.size(); i < n; i++)
 				{
 					Measure measure = numeratorMeasures.get(i);
 					embedMeasure(instance, measure, numElem);
 				}
 				
 				XmlElement denElem = createElementNS(instance, doc, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_UNITDENOMINATOR);
 				divElem.AppendChild(denElem);
 				
 				for (int i = 0, n = denominatorMeasures.size(); i < n; i++)
 				{
 					Measure measure = denominatorMeasures.get(i);
 					embedMeasure(instance, measure, denElem);
 				}
 			}
 			else
 			{
 				// An unknown unit type is reported with code 0. The unit element keeps only its
 				// id.
 				XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, new System.String[]{"Unknown unit type: " + unit.UnitType}, null));
 			}
 		}
 		
 		private void  embedSegment(XBRLInstance instance, Segment segment, System.Xml.XmlElement elem)
 		{
 			System.Xml.XmlDocumentFragment segElems = segment.SegmentElements;  // READ
 			
 			try
 			{
 				// The fragment is assigned back through the setter, so the setter's checks run on
 				// it. A SystemException it throws is passed to dataModelCreationError together
 				// with the fragment.
 				segment.SegmentElements = segElems; // WRITE
 			}
 			catch (System.SystemException ex)
 			{
 				dataModelCreationError(ex, segElems);
 			}
 			
 			System.Xml.XmlDocument doc = elem.OwnerDocument;
 			System.String nsURI = XbrlInstanceNsURI;
 
 			// Embed <xbrli:segment> flag
 			XmlElement segElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_SEGMENT);
 			elem.AppendChild(segElem);
 			
 			// A null fragment leaves an empty segment element. A non-null fragment with no child
 			// nodes is reported as fatal.
 			if (segElems != null)
 			{
 				if (!segElems.HasChildNodes)
 				{
 					System.String message = instance.SystemId;
 					fatalError(new XBRLProcessorException(12341, new System.String[]{}, new System.Object[]{segment}, null, message, - 1, - 1));
 				}
 				
 				for (System.Xml.XmlNode child = segElems.FirstChild; child != null; child = child.NextSibling)
 				{
 					// ImportNode makes a deep copy owned by the output document, so the model's
 					// fragment is not moved or changed. Each copy is then namespace-optimized and
 					// any flagged element is reported.
 					XmlNode importChild = doc.ImportNode(child, true);
 					segElem.AppendChild(importChild);
 					
 					XmlElement invalidElem = XMLUtils.optimizeNamespace(importChild, m_nodeTypeResolver);
 					if (invalidElem != null)
 					{
 						reportError_ERROR_INVALID_NODE(instance, invalidElem);
 					}
 				}
 			}
 		}
 		
 		private void  embedScenario(XBRLInstance instance, Scenario scenario, System.Xml.XmlElement elem)
 		{
 			System.Xml.XmlDocumentFragment scenElems = scenario.ScenarioElements; // READ
 			
 			try
 			{
 				// Same read-then-write round trip as the segment, so the scenario setter's checks
 				// run and any SystemException is passed to dataModelCreationError.
 				scenario.ScenarioElements = scenElems; // WRITE
 			}
 			catch (System.SystemException ex)
 			{
 				dataModelCreationError(ex, scenElems);
 			}
 			
 			System.Xml.XmlDocument doc = elem.OwnerDocument;
 			System.String nsURI = XbrlInstanceNsURI;
 			
 			// Embed <xbrli:scenario> flag
 			XmlElement scenElem = createElementNS(instance, doc, nsURI, XBRLWords_Fields.W_SCENARIO);
 			elem.AppendChild(scenElem);
 			
 			// A null fragment gives an empty scenario element. A non-null fragment without
 			// children is reported as fatal.
 			if (scenElems != null)
 			{
 				if (!scenElems.HasChildNodes)
 				{
 					System.String message = instance.SystemId;
 					fatalError(new XBRLProcessorException(12342, new System.String[]{}, new System.Object[]{scenario}, null, message, - 1, - 1));
 				}
 				
 				// Each top-level node is deep-copied into the output document in fragment order,
 				// then checked by optimizeNamespace.
 				for (System.Xml.XmlNode child = scenElems.FirstChild; child != null; child = child.NextSibling)
 				{
 					XmlNode importChild = doc.ImportNode(child, true);
 					
 					scenElem.AppendChild(importChild);
 					
 					XmlElement invalidElem = XMLUtils.optimizeNamespace(importChild, m_nodeTypeResolver);
 					if (invalidElem != null)
 					{
 						reportError_ERROR_INVALID_NODE(instance, invalidElem);
 					}
 				}
 			}
 		}
        
		/// <semantics>embedMeasure</semantics>
		private void embedMeasure(XBRLDocument xbrlDoc, Measure measure, System.Xml.XmlElement elem)
 		{
 			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.String measureNSURI = Utils.getNonNullString(measure.NamespaceURI);
 			System.String measureLocalName = measure.LocalName;
 			// The prefix is looked up in the owning document's namespace map before the measure
 			// element is created.
 			System.String measurePrefix = xbrlDoc.getNamespacePrefix(measureNSURI);
 			
 			// Errors
 			if (measureLocalName == null || measureLocalName.Length == 0)
 			{
 				System.String message = xbrlDoc.SystemId;
 				fatalError(new XBRLProcessorException(12338, new System.String[]{}, new System.Object[]{measure}, null, message, - 1, - 1));
 			}
 			
 			System.String nsURI = XbrlInstanceNsURI;
 			XmlElement meaElem = createElementNS(xbrlDoc, doc, nsURI, XBRLWords_Fields.W_MEASURE);
			elem.AppendChild(meaElem);
			
			// If the namespace URI has no prefix, we now add a prefix for the namespace URI as well as
			// register it in the XBRL instance object model.
			if (measurePrefix == null)
			{
				measurePrefix = XBRLUtils.getPreferredPrefix(xbrlDoc, measureNSURI);
				if (measurePrefix != null)
				{
					XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(xbrlDoc, measureNSURI, measurePrefix, errHandler);
					xbrlDoc.putNamespacePrefix(measureNSURI, measurePrefix);
				}
			}
 			
 			// A measure without a namespace is written as its bare local name. With prefix "p",
 			// namespace "urn:x" and local name "m", the text is "p:m" and xmlns:p="urn:x" is
 			// declared on the measure. An empty prefix declares the default namespace and writes
 			// the bare name.
 			if (measureNSURI.Length == 0)
 			{
				meaElem.AppendChild(doc.CreateTextNode(measureLocalName));
 			}
 			else if (measurePrefix != null)
 			{
 				setAttributeNS(xbrlDoc, meaElem, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, measurePrefix, measureNSURI);
 				
 				if (measurePrefix.Length == 0)
 				{
 					meaElem.AppendChild(doc.CreateTextNode(measureLocalName));
 				}
 				else
 				{
 					meaElem.AppendChild(doc.CreateTextNode(measurePrefix + XBRLWords_Fields.COLON + measureLocalName));
 				}
 			}
 			else
 			{
 				// When no prefix can be found or chosen, an error is reported and the measure
 				// element stays empty.
 				reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(xbrlDoc, measureNSURI);
 			}
 			
 			// Namespace optimization runs last, after the prefix declaration and text are in place
 			// on the measure.
 			XmlElement invalidElem = XMLUtils.optimizeNamespace(meaElem, m_nodeTypeResolver);
 			if (invalidElem != null)
 			{
 				reportError_ERROR_INVALID_NODE(xbrlDoc, invalidElem);
 			}
 		}
 		
		/// <summary>
		/// Passed to getDescendantsAndSelf in process_sub to pick out tuples for the completeness
		/// check. The enclosing maker is stored but not used by accept.
		/// </summary>
		private class AnonymousClassInstanceElementFilter : InstanceElementFilter
		{
			public AnonymousClassInstanceElementFilter(InstanceMaker enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(InstanceMaker enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private InstanceMaker enclosingInstance;
			public InstanceMaker Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public bool accept(InstanceElement insElem)
			{
				// Accepts only elements whose type is tuple. Items of both kinds are rejected.
				return insElem.ElementType == Pelvitia.XML.XBRL.XWand.Instance.InstanceElementType.ELEMENT_TYPE_TUPLE;
			}
		}
 	}
}
