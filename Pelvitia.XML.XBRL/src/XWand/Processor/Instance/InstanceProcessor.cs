/*
 * Builds the data model of an XBRL instance from its parsed DOM tree, filling an Instance object
 * that the caller supplies. processInstance is the only public entry for a whole document. It
 * copies root attributes and namespace declarations, then embeds schemaRefs, linkbaseRefs, role
 * and arcrole references, contexts, units and facts, in that order, because facts resolve
 * contextRef and unitRef through id maps that the earlier steps fill. Facts are also keyed by
 * their DOM node, and the owned FootnoteLinkProcessor uses that map to bind footnotes. Faults in
 * the input are reported through the error handler and mostly do not stop processing; data model
 * setters that throw are routed to dataModelCreationError. The scratch document and the footnote
 * processor are reset after every run.
 */
using System;
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XBRL.XWand.Processor.Instance
{
	using static Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;
	using DocumentBuilder = Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder;
	using Transformer = Pelvitia.XML.XBRL.Jaxp.Transform.Transformer;
	using XBRLDocument = Pelvitia.XML.XBRL.XWand.Common.XBRLDocument;
	using XBRLDataException = Pelvitia.XML.XBRL.XWand.Common.XBRLDataException;
	using XBRLDocumentList = Pelvitia.XML.XBRL.XWand.Common.XBRLDocumentList;
	using Internal = Pelvitia.XML.XBRL.XWand.Common.Internal;
	using SimpleLinkProps = Pelvitia.XML.XBRL.XWand.Common.SimpleLinkProps;
	using UserAttrList = Pelvitia.XML.XBRL.XWand.Common.UserAttrList;
	using AbstractRoleTypeInt = Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal.AbstractRoleTypeInt;
	using SetSupport = Pelvitia.XML.XBRL.Support.SetSupport;
	using HashSetSupport = Pelvitia.XML.XBRL.Support.HashSetSupport;
	using CalculationOption = Pelvitia.XML.XBRL.XWand.Instance.CalculationOption;
	using Context = Pelvitia.XML.XBRL.XWand.Instance.Context;
	using ContextEntity = Pelvitia.XML.XBRL.XWand.Instance.ContextEntity;
	using Divide = Pelvitia.XML.XBRL.XWand.Instance.Divide;
	using Duration = Pelvitia.XML.XBRL.XWand.Instance.Duration;
	using Forever = Pelvitia.XML.XBRL.XWand.Instance.Forever;
	using Identifier = Pelvitia.XML.XBRL.XWand.Instance.Identifier;
	using Instance = Pelvitia.XML.XBRL.XWand.Instance.Instance;
	using InstanceElement = Pelvitia.XML.XBRL.XWand.Instance.InstanceElement;
	using InstanceElementFilter = Pelvitia.XML.XBRL.XWand.Instance.InstanceElementFilter;
	using InstanceElementList = Pelvitia.XML.XBRL.XWand.Instance.InstanceElementList;
	using InstanceElementType = Pelvitia.XML.XBRL.XWand.Instance.InstanceElementType;
	using Instant = Pelvitia.XML.XBRL.XWand.Instance.Instant;
	using Item = Pelvitia.XML.XBRL.XWand.Instance.Item;
	using Measure = Pelvitia.XML.XBRL.XWand.Instance.Measure;
	using Multiply = Pelvitia.XML.XBRL.XWand.Instance.Multiply;
	using NonNumericItem = Pelvitia.XML.XBRL.XWand.Instance.NonNumericItem;
	using NumericItem = Pelvitia.XML.XBRL.XWand.Instance.NumericItem;
	using Period = Pelvitia.XML.XBRL.XWand.Instance.Period;
	using PeriodType = Pelvitia.XML.XBRL.XWand.Instance.PeriodType;
	using Scenario = Pelvitia.XML.XBRL.XWand.Instance.Scenario;
	using Segment = Pelvitia.XML.XBRL.XWand.Instance.Segment;
	using Tuple = Pelvitia.XML.XBRL.XWand.Instance.Tuple;
	using Unit = Pelvitia.XML.XBRL.XWand.Instance.Unit;
	using UserElement = Pelvitia.XML.XBRL.XWand.Instance.UserElement;
	using InstanceUtils = Pelvitia.XML.XBRL.XWand.Helper.InstanceUtils;
	using LinkbaseUtils = Pelvitia.XML.XBRL.XWand.Helper.LinkbaseUtils;
	using XBRLNamespaceURIs = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs;
	using XBRLNamespaceURIs_Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;
	using XBRLStringManager = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;
	using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
	using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;
	using XBRLWords = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords;
	using XBRLErrorHandlerUtil = Pelvitia.XML.XBRL.XWand.Helper.XBRLErrorHandlerUtil;
	using ValidationUtils = Pelvitia.XML.XBRL.XWand.Helper.ValidationUtils;
	using XMLSchemaUtils = Pelvitia.XML.XBRL.XWand.Helper.XMLSchemaUtils;
	using XBRLProcessorException = Pelvitia.XML.XBRL.XWand.Processor.XBRLProcessorException;
	using DOMResource = Pelvitia.XML.XBRL.XWand.Processor.Common.DOMResource;
	using ProcessorBase = Pelvitia.XML.XBRL.XWand.Processor.Common.ProcessorBase;
	using ProcessInformation = Pelvitia.XML.XBRL.XWand.Processor.Common.ProcessInformation;
	using ElementDecl = Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl;
	using ElementDecl_Fields = Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl_Fields;
	using XMLSchema_ = Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema;
	using Linkbase = Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase;
	using TaxonomySet = Pelvitia.XML.XBRL.XWand.Taxonomy.TaxonomySet;
	using TaxonomySetImpl = Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl;
	using LinkType = Pelvitia.XML.XBRL.XWand.Common.LinkType;
	using QNameResolver = Pelvitia.XML.XBRL.XWand.Common.QNameResolver;
	using XMLUtils = Pelvitia.XML.XBRL.XWand.Util.XMLUtils;
	using Support = Pelvitia.XML.XBRL.Support;
	using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;
	using XBRLPropertiesImpl = Pelvitia.XML.XBRL.XWand.Processor.Common.XBRLPropertiesImpl;
	using BigDecimal = Pelvitia.XML.XBRL.XWand.Math.BigDecimal;
	
	/// <summary> Class InstanceProcessor creates Instance Data Model from Instance Tree.
	/// 
	/// </summary>
	public sealed class InstanceProcessor:ProcessorBase, XBRLNamespaceURIs, XBRLWords
	{
		/// <summary>Procesess footnoteLinks if true. </summary>
		public bool FootnoteLinkEnabled
		{
			set
			{
				// Read only by processLinks. When false, no footnote link is processed, and the
				// node-to-fact map built during element embedding is not used.
				procFootnoteLink = value;
			}
			
		}
		/// <summary>Checks consistency of instance document if true. </summary>
		public bool CheckConsistencyEnabled
		{
			set
			{
				// Gates three checks in processInstance: alias items that differ from their
				// essence item, required elements that are missing, and the calculation check.
				// When this is false, CheckCalculationEnabled has no effect.
				checkConsistency = value;
			}
			
		}
		/// <summary>Checks Calculation likbase of instance document if true.</summary>
		public bool CheckCalculationEnabled
		{
			set
			{
				// Consulted only inside the consistency block of processInstance, so it matters
				// only when CheckConsistencyEnabled is also true.
				checkCalculation = value;
			}
			
		}
		/// <summary>validateTuple.</summary>
		public bool ValidateTupleEnabled
		{
			set
			{
				// When true, every tuple in the finished instance is tested with
				// hasAllRequiredChildren, and each failing tuple is reported with code 12429.
				m_validateTuple = value;
			}
			
		}
		/// <summary>Does schema validation if true. </summary>
		public bool SchemaValidationEnabled
		{
			set
			{
				// When true, processInstance validates the document with the taxonomy set's
				// validator. When false, it only adds the document to the validator's corpus. If
				// the taxonomy set has no validator, neither happens.
				m_xsv = value;
			}
			
		}
		/// <summary>Does duplication check if true. </summary>
		public bool DuplicationCheckEnabled
		{
			set
			{
				// Turns on checkDuplication for each fact as it is attached to its parent.
				// Duplicates found there are reported as warnings (8225), not errors.
				m_dupCheck = value;
			}
			
		}
		override public DocumentBuilder DocumentBuilder
		{
			// Settings below are applied to both this processor and the footnote link processor,
			// so the two always share parser, transformer and mode settings.
			set
			{
				// The base processor and the footnote processor get the same parser. flProc is
				// assigned in the constructor, so these setters can forward to it once
				// construction is done.
				base.DocumentBuilder = value;
				flProc.DocumentBuilder = value;
			}
		}
		override public Transformer Transformer
		{
			set
			{
				// Forwarded to flProc as well, so both processors use the same transformer.
				base.Transformer = value;
				flProc.Transformer = value;
			}
		}
		override public bool LooseMode
		{
			set
			{
				// Loose mode is mirrored into the footnote processor, keeping both at the same
				// strictness.
				base.LooseMode = value;
				flProc.LooseMode = value;
			}
		}
		override public bool XMLBase
		{
			set
			{
				// The xml:base handling flag is mirrored into flProc so links resolve the same way
				// in both processors.
				base.XMLBase = value;
				flProc.XMLBase = value;
			}
		}
		override public bool ReportMessage
		{
			set
			{
				// Also gates the 4352 and 4128 progress messages raised by this class, through the
				// inherited m_reportMessage.
				base.ReportMessage = value;
				flProc.ReportMessage = value;
			}
		}
		override public bool AppendLinksEnabled
		{
			set
			{
				// Mirrored like the other settings, so footnote link processing appends links in
				// the same way the base processor does.
				base.AppendLinksEnabled = value;
				flProc.AppendLinksEnabled = value;
			}
		}
		/// <summary>Returns CalculationOption.
		/// </summary>
		/// <summary>Sets calculationOption; a default one is used when null.
		/// </summary>
		public CalculationOption CalculationOption
		{
			get
			{
				return m_option;
			}
			
			set
			{
				// A null value is replaced with a default CalculationOption, so m_option is never
				// null. It is later passed as is to InstanceUtils.checkCalLink.
				if (value == null)
				{
					value = new CalculationOption();
				}
				m_option = value;
			}
			
		}
		/// <summary>Returns specification version.
		/// </summary>
		/// <summary>Sets specification version. The latest version is used when null.
		/// </summary>
		public System.String SpecVersion
		{
			get
			{
				return m_specVersion;
			}
			
			set
			{
				if (value == null)
				{
					// On null the latest specification version is used. processInstance passes
					// this value to XMLSchemaUtils.createElementDeclMap when it builds the
					// declaration lookup.
					value = XBRLPropertiesImpl.SPEC_VERSION_LATEST;
				}
				m_specVersion = value;
			}
			
		}
		/// <summary>Reports calculation errors as warnings if true.
		/// </summary>
		public bool ReportCalculationErrorAsWarning
		{
			set
			{
				// Passed to InstanceUtils.checkCalLink. It only matters when both the consistency
				// check and the calculation check are enabled.
				m_repCalErrorAsWarning = value;
			}
			
		}
		/// <summary>Holds "conceptOrLabelOrReferenceOrTemplate"Set. </summary>
		private static readonly HashSetSupport conLocalNameSet;
		/// <summary>
		/// Footnote link processor owned by this object. Every shared setting is forwarded to it,
		/// and it is cleared in the finally block of each processInstance run.
		/// </summary>
		private FootnoteLinkProcessor flProc;
		/// <summary>
		/// Scratch document that owns the nodes imported from segment and scenario elements. It is
		/// replaced after each run, so fragments made in one run belong to that run's document
		/// only.
		/// </summary>
		private System.Xml.XmlDocument m_doc;
		private bool procFootnoteLink;
		private bool checkConsistency;
		private bool checkCalculation;
		private bool m_validateTuple;
		private bool m_xsv;
		/// <summary>
		/// Off by default. Checking every fact against its siblings costs work for each attached
		/// child.
		/// </summary>
		private bool m_dupCheck;
		/// <summary>
		/// Never null: both the constructor and the property setter put a default object in place
		/// of null.
		/// </summary>
		private CalculationOption m_option;
		private System.String m_specVersion;
		private bool m_repCalErrorAsWarning;
		
		/// <summary>Holds "xbrl"Set. </summary>
		private static readonly HashSetSupport xbrlSet;
		
		/// <summary>Holds "group"Set. </summary>
		private static readonly HashSetSupport groupSet;
		
		/// <summary>Holds "item"Set. </summary>
		private static readonly HashSetSupport itemSet;
		
		/// <summary>Holds "tuple"Set. </summary>
		private static readonly HashSetSupport tupleSet;
		
		/// <summary>Holds "true"Set. </summary>
		private static readonly HashSetSupport trueSet;
		
		/// <summary>Holds "false"Set. </summary>
		private static readonly HashSetSupport falseSet;
		
		/// <summary>Holds "type"Set. </summary>
		private static readonly HashSetSupport typeSet;
		/// <summary>
		/// Each set holds one or a few fixed names so the name tests can use Contains.
		/// conLocalNameSet holds the three accepted context element names. embedContexts then
		/// reports the two names other than W_CONTEXT.
		/// </summary>
		static InstanceProcessor()
		{
			conLocalNameSet = new HashSetSupport();
			xbrlSet = new HashSetSupport();
			groupSet = new HashSetSupport();
			itemSet = new HashSetSupport();
			tupleSet = new HashSetSupport();
			trueSet = new HashSetSupport();
			falseSet = new HashSetSupport();
			typeSet = new HashSetSupport();
			conLocalNameSet.Add(W_NUMERICCONTEXT);
			conLocalNameSet.Add(W_NONNUMERICCONTEXT);
			conLocalNameSet.Add(W_CONTEXT);
			xbrlSet.Add(W_XBRL);
			groupSet.Add(W_GROUP);
			itemSet.Add(ElementDecl_Fields.SUB_GROUP_ITEM);
			tupleSet.Add(ElementDecl_Fields.SUB_GROUP_TUPLE);
			trueSet.Add(W_TRUE);
			falseSet.Add(W_FALSE);
			typeSet.Add(W_TYPE);
		}
		
		private void  InitBlock()
		{
			// Sets the default before the constructor body runs. The SpecVersion setter applies
			// the same default when given null.
			m_specVersion = XBRLPropertiesImpl.SPEC_VERSION_LATEST;
		}
		
		public InstanceProcessor(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver, QNameResolver qNameResolver):base(parser, transformer, errHandler, entResolver, null, qNameResolver)
		{
			// The footnote processor is built with the same parser, transformer, handler and
			// resolvers. By default footnote links and the consistency, calculation and tuple
			// checks are on, while schema validation, duplicate checking and
			// calculation-as-warning are off.
			InitBlock();
			flProc = new FootnoteLinkProcessor(parser, transformer, errHandler, entResolver, qNameResolver);
			
			procFootnoteLink = true;
			checkConsistency = true;
			checkCalculation = true;
			m_validateTuple = true;
			m_xsv = false;
			m_dupCheck = false;
			m_option = new CalculationOption();
			m_doc = XMLUtils.newDocument();
			m_repCalErrorAsWarning = false;
		}
		
		/// <summary>
		/// Fills the given instance from insDoc and returns that same object. taxonomySet is cast
		/// to TaxonomySetImpl to read its validator, so another implementation fails the cast.
		/// Contexts and units must be embedded before facts, because facts look up their context
		/// and unit in the id maps those steps fill.
		/// </summary>
		public Instance processInstance(Instance instance, TaxonomySet taxonomySet, System.Xml.XmlDocument insDoc, System.String insSysId)
		{
			
			// When xsv is enabled the instance is schema-validated. Otherwise it is only added to
			// the validator's schema corpus, so later lookups still work.
			XBRLValidator validator = ((TaxonomySetImpl) taxonomySet).Validator;
			// Without a validator the document is neither validated nor added to a corpus. The
			// schemaLocation check below then also gets a null validator.
			if (validator != null)
			{
				if (m_xsv)
				{
					validate(insDoc, insSysId, validator);
				}
				else
				{
					updateSchemaCorpus(insDoc, insSysId, validator);
				}
			}
			
			// The finally block resets m_doc and the footnote processor whether the steps finish
			// or throw, so the next call starts clean.
			try
			{
				//Creates User Element's Id to Element Map(This map is used to bind footnote
				//to element).
				IDictionary nodeToUserElemMap = new System.Collections.Hashtable();
				
				XmlElement docElem = insDoc.DocumentElement;
				
				//Starts processing.
				if (m_reportMessage)
				{
					// The progress message (4352) names the document by an id string that
					// XBRLUtils builds from its system id, and it passes that string as its
					// argument.
					System.String name = XBRLUtils.getIdString(insSysId);
					
					XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4352, new System.String[]{}, new System.Object[]{name}, null, name, -1, -1));
				}
				
				//Embeds information of xbrl element to the datamodel.
				System.String schemaLocation = XMLUtils.getAttributeNS(docElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, W_SCHEMALOCATION);
				// Each root attribute is copied only when it is present. Each one is set in its
				// own try, so a rejected value is reported without blocking the others.
				System.String id = XMLUtils.getAttribute(docElem, W_ID);
				System.String lang = XMLUtils.getAttributeNS(docElem, XBRLNamespaceURIs_Fields.XML_NS_URI, W_LANG);
				System.String base_Renamed = XMLUtils.getAttributeNS(docElem, XBRLNamespaceURIs_Fields.XML_NS_URI, W_BASE);
				
				if (schemaLocation != null)
				{
					// The schemaLocation pairs are checked with the validator first. The raw
					// attribute string is then stored on the instance as written.
					ValidationUtils.validateSchemaLocation(insSysId, docElem, schemaLocation, validator, errHandler);
					try
					{
						instance.SchemaLocation = schemaLocation;
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, docElem);
					}
				}
				if (id != null)
				{
					try
					{
						instance.Id = id;
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, docElem);
					}
				}
				if (lang != null)
				{
					try
					{
						// Interned so that equal language strings in the model share one string
						// object. The same is done for xml:base and many values below.
						instance.Language = System.String.Intern(lang);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, docElem);
					}
				}
				if (base_Renamed != null)
				{
					try
					{
						instance.BaseURI = System.String.Intern(base_Renamed);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, docElem);
					}
				}
				
				XmlNamedNodeMap nsDeclList = docElem.Attributes;
				// The root's namespace attributes are registered first. embedAllNamespaceDecls
				// then returns the set of prefixes that segments, scenarios, QName values and
				// footnote links must rewrite.
				embedNamespaceDeclarations(instance, nsDeclList);
				SetSupport dupPrefixSet = embedAllNamespaceDecls(instance, docElem);
				
				//
				// Parses elements Embeds information of schemaRef,  
				//linkbaseRef and roleRefsAndArcroleRefs to the datamodel.
				//
				embedSchemaRefs(instance, docElem);
				// Runs after embedSchemaRefs. Both consume entries from maps built fresh in each
				// call, so neither affects the other.
				embedLinkbaseRefs(instance, docElem);
				// Role and arcrole references are read from the document only when the instance
				// has none referenced yet, so processing an instance that already holds them does
				// not add them a second time.
				if (instance.ReferencedRoleTypes.size() == 0 && instance.ReferencedArcroleTypes.size() == 0)
				{
					// Root-level roleRef and arcroleRef elements are resolved against the taxonomy
					// set's schemas and recorded on the instance.
					embedRoleRefsAndArcroleRefs(instance, docElem);
				}
				
				//Embeds information of context to the datamodel.
				IDictionary idToContextMap = new System.Collections.Hashtable();
				// Fills idToContextMap, which createUserElement reads to resolve each item's
				// contextRef. This is why contexts come before facts.
				embedContexts(instance, docElem, idToContextMap, dupPrefixSet);
				
				//Embeds information of unit to the datamodel.
				IDictionary idToUnitMap = new System.Collections.Hashtable();
				// Fills idToUnitMap for the unitRef lookup of numeric items. A unit whose id is
				// missing stays out of the map.
				embedUnits(instance, docElem, idToUnitMap);
				
				//Embeds information of userElement to the datamodel.
				IDictionary elemDeclMap = XMLSchemaUtils.createElementDeclMap(taxonomySet, m_specVersion);
				// elemDeclMap maps a namespace URI to a map from local name to declaration.
				// createInstanceElements looks up each element in that order.
				embedInstanceElements(instance, docElem, elemDeclMap, idToContextMap, idToUnitMap, nodeToUserElemMap, dupPrefixSet);
				
				//Processes linkbase.
				DOMResource insDomRes = new DOMResource(insDoc, null, insSysId);
				// The instance DOM is wrapped as a DOMResource, so the footnote processor can
				// treat the instance document as one of its link documents.
				processLinks(instance, insDomRes, nodeToUserElemMap, dupPrefixSet);
				
				//Consistency Check
				if (checkConsistency)
				{
					// Both lists are read from InstanceImpl, so the instance must be that
					// implementation. Each invalid alias item is reported with code 12418, and
					// each missing required element with code 12419.
					InstanceElementList invalidAliasItems = ((Pelvitia.XML.XBRL.XWand.Instance.Impl.InstanceImpl) instance).InvalidAliasItems;
					for (int i = 0, imax = invalidAliasItems.size(); i < imax; i++)
					{
						Item item = (Item) invalidAliasItems.get(i);
						reportError_ERROR_ALIAS_ITEM_NOT_EQUAL_TO_ESSENCE_ITEM(item);
					}
					Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDeclList reqElems = ((Pelvitia.XML.XBRL.XWand.Instance.Impl.InstanceImpl) instance).RequiredElems;
					for (int i = 0, imax = reqElems.size(); i < imax; i++)
					{
						ElementDecl elemDecl = reqElems.get(i);
						reportError_ERROR_REQUIRED_ITEM_OR_TUPLE_NOT_FOUND(instance, elemDecl);
					}
					if (checkCalculation)
					{
						// Calculation problems go to the same handler. With m_repCalErrorAsWarning
						// set, checkCalLink receives true and reports them as warnings.
						InstanceUtils.checkCalLink(instance, m_option, errHandler, m_repCalErrorAsWarning, true);
					}
				}
				if (m_validateTuple)
				{
					// Tuples are checked for required children only after all elements have been
					// embedded, so every child has been counted.
					InstanceElementList tupleList = instance.getDescendantsAndSelf(new AnonymousClassInstanceElementFilter(this));
					
					// The filter passes only tuples. getDescendantsAndSelf therefore yields tuples
					// at every depth, nested ones included.
					for (int i = 0, imax = tupleList.size(); i < imax; i++)
					{
						Tuple tuple = (Tuple) tupleList.get(i);
						if (!tuple.hasAllRequiredChildren())
						{
							reportError_ERROR_INVALID_TUPLE_CONTENT(tuple);
						}
					}
				}
			}
			finally
			{
				// A new scratch document each run, and a cleared footnote processor, whether
				// processing ended normally or by an exception.
				m_doc = XMLUtils.newDocument();
				flProc.clear();
			}
			// The same object that was passed in, now filled. A caller that keeps its own
			// reference sees the same data.
			return instance;
		}
		
		private void  reportError_ERROR_ALIAS_ITEM_NOT_EQUAL_TO_ESSENCE_ITEM(Item item)
		{
			Instance instance = item.OwnerInstance;
			ElementDecl elemDecl = item.ElementDecl;
			// Uses the target namespace of the including schema, so an element declared in an
			// included schema is named by its includer's namespace.
			System.String eUri = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			System.String eName = elemDecl.Name;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12418, new System.String[]{eUri, eName}, new System.Object[]{item}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_REQUIRED_ITEM_OR_TUPLE_NOT_FOUND(Instance instance, ElementDecl elemDecl)
		{
			// Reports the declaration, not an element, because a required element that is missing
			// has no node in the document.
			System.String eUri = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			System.String eName = elemDecl.Name;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12419, new System.String[]{eUri, eName}, new System.Object[]{elemDecl}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_TUPLE_CONTENT(Tuple tuple)
		{
			Instance instance = tuple.OwnerInstance;
			ElementDecl elemDecl = tuple.ElementDecl;
			// The tuple itself is the error's object, so a handler can point at the tuple that
			// lacks required children.
			System.String eUri = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			System.String eName = elemDecl.Name;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12429, new System.String[]{eUri, eName}, new System.Object[]{tuple}, null, sysId, -1, -1));
		}
		
		/* ------------------------------------------------
		* Step 1-2. Embeds information of SchemaRef.
		* ------------------------------------------------*/
		private void  embedSchemaRefs(Instance instance, XmlElement docElem)
		{
			// Made absolute first, so xml:base and relative hrefs resolve against a full URL and
			// not a bare path.
			System.String insSysId = instance.SystemId;
			insSysId = Utils.toAbsoluteURLString(insSysId);
			
			// Built fresh for each call. Removing entries below only affects this pass.
			IDictionary sysIdToPriSchemaMap = getSysIdToPriSchemaMap(instance);
			
			// Only direct children of the root are read, and only those named schemaRef in the
			// linkbase namespace.
			XmlNodeList srNodeList = XMLUtils.getChildElementsByTagNameNS(docElem, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, W_SCHEMAREF);
			for (int i = 0, imax = srNodeList.Count; i < imax; i++)
			{
				System.Xml.XmlElement srElem = (System.Xml.XmlElement) srNodeList.Item(i);
				System.String xmlLang = XMLUtils.getAttributeNS(srElem, XBRLNamespaceURIs_Fields.XML_NS_URI, W_LANG);
				System.String title = XMLUtils.getAttributeNS(srElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_TITLE);
				System.String show = XMLUtils.getAttributeNS(srElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_SHOW);
				System.String actuate = XMLUtils.getAttributeNS(srElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_ACTUATE);
				System.String userdefRole = XMLUtils.getAttributeNS(srElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_ROLE);
				System.String arcrole = XMLUtils.getAttributeNS(srElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_ARCROLE);
				System.String xlinkHref = XMLUtils.getAttributeNS(srElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_HREF);
				
				// A missing or empty href is reported (12865) and the reference skipped.
				// embedLinkbaseRefs skips the same case without a report.
				if (xlinkHref == null || xlinkHref.Length == 0)
				{
					reportError_ERROR_HREF_OF_SCHEMA_REF_NOT_SPECIFIED(instance, srElem);
					continue;
				}
				
				// For "a.xsd#s1", sharpidx is 5, schemaId is "a.xsd" and fragId is "s1". For
				// "a.xsd#", fragId is empty and is not stored below.
				int sharpidx = xlinkHref.IndexOf('#');
				System.String schemaId = (sharpidx < 0)?xlinkHref:xlinkHref.Substring(0, (sharpidx) - (0));
				System.String fragId = (sharpidx < 0)?null:xlinkHref.Substring(sharpidx + 1, (xlinkHref.Length) - (sharpidx + 1));
				
				// The href is resolved against the xml:base of the reference element, which in
				// turn is resolved against the instance location. The result is escaped so that it
				// matches the keys built from the schema and linkbase system ids.
				System.String xlinkUri = Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory(insSysId), srElem));
				System.String uri = Utils.toEscapedURIString(Utils.toAbsoluteURLString(xlinkUri, schemaId));
				
				// Each primary schema can be matched by only one schemaRef. Taking the schema out
				// of the list means that two schemaRefs naming the same URI bind to two different
				// schemas of that URI, and any surplus schemaRef is skipped without an error.
				System.Collections.ArrayList schemaList = (System.Collections.ArrayList) sysIdToPriSchemaMap[uri];
				// An href whose URI matches no primary schema also lands here and is skipped
				// without a report.
				if (schemaList == null || schemaList.Count == 0)
				{
					continue;
				}
				
				// Schemas are taken in the order the taxonomy set lists its primary schemas under
				// that URI.
				XMLSchema_ schema = (XMLSchema_) schemaList[0];
				schemaList.RemoveAt(0);
				
				// Each attribute that is present is written to the props in its own try. A
				// rejected value is reported without blocking the rest.
				SimpleLinkProps simpleLinkProps = instance.getSchemaRefProps(schema);
				
				try
				{
					if (xmlLang != null)
					{
						simpleLinkProps.Language = System.String.Intern(xmlLang);
					}
				}
				catch (System.SystemException ex1)
				{
					dataModelCreationError(ex1, srElem);
				}
				try
				{
					if (title != null)
					{
						simpleLinkProps.Title = title;
					}
				}
				catch (System.SystemException ex1)
				{
					dataModelCreationError(ex1, srElem);
				}
				try
				{
					if (show != null)
					{
						simpleLinkProps.Show = show;
					}
				}
				catch (System.SystemException ex1)
				{
					dataModelCreationError(ex1, srElem);
				}
				try
				{
					if (actuate != null)
					{
						simpleLinkProps.Actuate = actuate;
					}
				}
				catch (System.SystemException ex1)
				{
					dataModelCreationError(ex1, srElem);
				}
				try
				{
					if (userdefRole != null)
					{
						simpleLinkProps.Role = System.String.Intern(userdefRole);
					}
				}
				catch (System.SystemException ex1)
				{
					dataModelCreationError(ex1, srElem);
				}
				try
				{
					if (arcrole != null)
					{
						simpleLinkProps.Arcrole = System.String.Intern(arcrole);
					}
				}
				catch (System.SystemException ex1)
				{
					dataModelCreationError(ex1, srElem);
				}
				try
				{
					// An empty fragment, as in "a.xsd#", is not written, so the props keep
					// whatever fragment they already had.
					if (fragId != null && fragId.Length > 0)
					{
						simpleLinkProps.FragmentIdentifier = fragId;
					}
				}
				catch (System.SystemException ex1)
				{
					dataModelCreationError(ex1, srElem);
				}
			}
		}
		
		private IDictionary getSysIdToPriSchemaMap(Instance instance)
		{
			// Groups primary schemas by escaped absolute system id. A list is kept because several
			// schema objects can share one URI.
			IDictionary sysIdToPriSchemaMap = new System.Collections.Hashtable();
			TaxonomySet taxonomySet = instance.TaxonomySet;
			XBRLDocumentList priSchemaList = taxonomySet.PrimarySchemas;
			for (int i = 0, imax = priSchemaList.size(); i < imax; i++)
			{
				XMLSchema_ schema = (XMLSchema_) priSchemaList.get(i);
				// Escaped the same way as the href URIs built in embedSchemaRefs, so equal
				// locations give equal keys.
				System.String uri = Utils.toEscapedAbsoluteURIString(schema.SystemId);
				
				System.Collections.ArrayList schemaList = (System.Collections.ArrayList) sysIdToPriSchemaMap[uri];
				if (schemaList == null)
				{
					schemaList = new System.Collections.ArrayList();
					sysIdToPriSchemaMap[uri] = schemaList;
				}
				schemaList.Add(schema);
			}
			return sysIdToPriSchemaMap;
		}
		
		/* ------------------------------------------------
		* Step 1-3. Embeds information of linkbaserefs.
		* ------------------------------------------------*/
		private void  embedLinkbaseRefs(Instance instance, XmlElement docElem)
		{
			System.String insSysId = instance.SystemId;
			// Made absolute, as in embedSchemaRefs, before the per-element xml:base resolution
			// below.
			insSysId = Utils.toAbsoluteURLString(insSysId);
			
			//Makes table of URI - Linkbase Object.
			//   URI - ArrayList(Linkbase)
			IDictionary pathToLbListMap = new System.Collections.Hashtable();
			TaxonomySet taxonomySet = instance.TaxonomySet;
			// Walks every LinkType from UNSPECIFIED through SCHEMA in numeric order. This relies
			// on the enum values lying next to each other in that range.
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; !(linkType > LinkType.LINK_TYPE_SCHEMA); linkType = (LinkType) ((System.Int32) linkType + 1))
			{
				// Every primary linkbase of each link type is added to the list for its escaped
				// system id.
				XBRLDocumentList lbList = taxonomySet.getPrimaryLinkbases(linkType);
				for (int i = 0, imax = lbList.size(); i < imax; i++)
				{
					Linkbase linkbase = (Linkbase) lbList.get(i);
					System.String uri = Utils.toEscapedAbsoluteURIString(linkbase.SystemId);
					
					System.Collections.ArrayList list = (System.Collections.ArrayList) pathToLbListMap[uri];
					if (list == null)
					{
						list = new System.Collections.ArrayList();
						pathToLbListMap[uri] = list;
					}
					list.Add(linkbase);
				}
			}
			
			// Records, for each linkbase object, every link type that linkbaseRefs in this
			// document gave it. The removal loop below is driven by it.
			IDictionary linkbaseMap = new System.Collections.Hashtable();
			
			XmlNodeList arNodeList = XMLUtils.getChildElementsByTagNameNS(docElem, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, W_LINKBASEREF);
			for (int i = 0, imax = arNodeList.Count; i < imax; i++)
			{
				System.Xml.XmlElement arElem = (System.Xml.XmlElement) arNodeList.Item(i);
				System.String xmlLang = XMLUtils.getAttributeNS(arElem, XBRLNamespaceURIs_Fields.XML_NS_URI, W_LANG);
				System.String title = XMLUtils.getAttributeNS(arElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_TITLE);
				System.String show = XMLUtils.getAttributeNS(arElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_SHOW);
				System.String actuate = XMLUtils.getAttributeNS(arElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_ACTUATE);
				System.String roleURI = XMLUtils.getAttributeNS(arElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_ROLE);
				System.String arcroleURI = XMLUtils.getAttributeNS(arElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_ARCROLE);
				System.String xlinkHref = XMLUtils.getAttributeNS(arElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, W_HREF);
				
				// Unlike a schemaRef, a linkbaseRef without an href is skipped without any report.
				if (xlinkHref == null || xlinkHref.Length == 0)
				{
					continue;
				}
				
				int sharpidx = xlinkHref.IndexOf('#');
				System.String schemaId = (sharpidx < 0)?xlinkHref:xlinkHref.Substring(0, (sharpidx) - (0));
				System.String fragId = (sharpidx < 0)?null:xlinkHref.Substring(sharpidx + 1, (xlinkHref.Length) - (sharpidx + 1));
				
				System.String xlinkUri = Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory(insSysId), arElem));
				// Resolved and escaped exactly like schemaRef hrefs, so keys match those built
				// from the linkbase system ids.
				System.String uri = Utils.toEscapedURIString(Utils.toAbsoluteURLString(xlinkUri, schemaId));
				
				// As with schemaRefs, each primary linkbase is consumed by the first linkbaseRef
				// that resolves to it, so a duplicate reference finds an empty list and is
				// skipped.
				System.Collections.ArrayList list = (System.Collections.ArrayList) pathToLbListMap[uri];
				if (list == null || list.Count == 0)
				{
					continue;
				}
				
				Linkbase linkbase = (Linkbase) list[0];
				list.RemoveAt(0);
				
				// The link type comes from xlink:role. A linkbase referenced with several roles
				// collects every one of them in lbTypeSet.
				LinkType lbType = LinkbaseUtils.getLinkType(roleURI);
				
				Support.SetSupport lbTypeSet = (Support.SetSupport) linkbaseMap[linkbase];
				if (lbTypeSet == null)
				{
					lbTypeSet = new Support.HashSetSupport();
					linkbaseMap[linkbase] = lbTypeSet;
				}
				// Stored boxed as Int16. The Contains test below boxes to the same type, and boxed
				// values only compare equal when their types match.
				lbTypeSet.Add((System.Int16) lbType);
				
				// Guarded so that a linkbase already listed under this type is not added a second
				// time.
				if (!instance.getLinkbases(lbType).contains(linkbase))
				{
					instance.addLinkbase(lbType, linkbase);
				}
				
				// The linkbase is removed from every link type that no linkbaseRef in this
				// document gave it, so the instance lists it only under the roles it was actually
				// referenced with.
				for (LinkType type = LinkType.LINK_TYPE_UNSPECIFIED; !(type > LinkType.LINK_TYPE_SCHEMA); type = (LinkType) ((System.Int32) type + 1))
				{
					// A linkbaseRef with role A and then one with role B for the same linkbase
					// leave it under both A and B, and under no other type.
					if (!lbTypeSet.Contains((System.Int16) type))
					{
						instance.removeLinkbase(type, linkbase);
					}
				}
				
				// Props are held for each pair of link type and linkbase. The same file referenced
				// with two roles therefore keeps two sets of attributes.
				SimpleLinkProps simpleLinkProps = instance.getLinkbaseRefProps(lbType, linkbase);
				
				try
				{
					if (xmlLang != null)
					{
						simpleLinkProps.Language = System.String.Intern(xmlLang);
					}
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, arElem);
				}
				try
				{
					if (title != null)
					{
						simpleLinkProps.Title = title;
					}
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, arElem);
				}
				try
				{
					if (show != null)
					{
						simpleLinkProps.Show = show;
					}
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, arElem);
				}
				try
				{
					if (actuate != null)
					{
						simpleLinkProps.Actuate = actuate;
					}
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, arElem);
				}
				try
				{
					if (roleURI != null)
					{
						simpleLinkProps.Role = System.String.Intern(roleURI);
					}
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, arElem);
				}
				try
				{
					if (arcroleURI != null)
					{
						simpleLinkProps.Arcrole = System.String.Intern(arcroleURI);
					}
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, arElem);
				}
				try
				{
					if (fragId != null && fragId.Length > 0)
					{
						simpleLinkProps.FragmentIdentifier = fragId;
					}
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, arElem);
				}
			}
		}
		
		private void  reportError_ERROR_HREF_OF_SCHEMA_REF_NOT_SPECIFIED(Instance instance, XmlElement srElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12865, new System.String[]{}, new System.Object[]{srElem}, null, sysId, -1, -1));
		}
		
		/* ------------------------------------------------
		* Step 1-4. Embeds information of RoleRefs And ArcroleRefs.
		* ------------------------------------------------ */
		public void  embedRoleRefsAndArcroleRefs(Instance instance, XmlElement docElem)
		{
			// Absolute instance location, used as the base for each reference's xml:base and as
			// the system id in format errors.
			System.String insSysId = Utils.toAbsoluteURLString(instance.SystemId);
			
			//Makes table of "URI(in a Schema) - Schema".
			//   URI:URI of Schema.
			//   Schema:Schema.
			IDictionary schemaUriMap = getSysIdToSchemaMap(instance);
			
			// Maps each parent node of a reference to the role and arcrole types already
			// referenced under it. Duplicate checks use this map.
			IDictionary bunkenMap = new System.Collections.Hashtable();
			// Which elements are returned is decided by the instance's document type, passed to
			// getRoleRefsAndArcroleRefs.
			XmlNodeList nodeList = getRoleRefsAndArcroleRefs(docElem, instance.DocumentType);
			for (int i = 0, imax = nodeList.Count; i < imax; i++)
			{
				System.Xml.XmlElement refElem = (System.Xml.XmlElement) nodeList.Item(i);
				System.String localName = refElem.LocalName;
				// roleRef or arcroleRef
				bool isRoleRef = true;
				if (W_ARCROLEREF.Equals(localName))
					isRoleRef = false;
				
				System.String ruriOrauri = isRoleRef?W_ROLEURI:W_ARCROLEURI;
				// roleURI or arcroleURI specified in the instance
				System.String ruriOrAuri = XMLUtils.getAttribute(refElem, ruriOrauri);
				// A missing roleURI or arcroleURI is reported, but the element is still examined.
				// The type lookup below is skipped, because it needs the URI.
				if (ruriOrAuri == null)
				{
					if (isRoleRef)
					{
						reportError_ERROR_ROLE_URI_OF_ROLE_REF_NOT_SPECIFIED(instance, refElem);
					}
					else
					{
						reportError_ERROR_ARCROLE_URI_OF_ARCROLE_REF_NOT_SPECIFIED(instance, refElem);
					}
				}
				XmlAttribute roleAttr = refElem.GetAttributeNode(W_ROLE, XBRLNamespaceURIs_Fields.XLINK_NS_URI);
				if (roleAttr != null)
				{
					// xlink:role attribute of roleRef or arcroleRef
					System.String role = Utils.trim(roleAttr.Value);
					// Only an xlink:role that is present but blank is reported. An absent
					// xlink:role raises nothing.
					if (role.Length == 0)
					{
						if (isRoleRef)
						{
							reportError_ERROR_INVALID_ROLE_ATTRIBUTE_VALUE_OF_ROLE_REF(instance, refElem, ruriOrAuri, role);
						}
						else
						{
							reportError_ERROR_INVALID_ROLE_ATTRIBUTE_VALUE_OF_ARCROLE_REF(instance, refElem, ruriOrAuri, role);
						}
					}
				}
				// simpleLink's href attribute.
				System.String schemaSloc = Utils.trim(refElem.GetAttribute(W_HREF, XBRLNamespaceURIs_Fields.XLINK_NS_URI));
				// An empty href skips this block and reaches the format error at the end of the
				// loop.
				if (schemaSloc.Length > 0)
				{
					// The href must contain a "#" with at least one character after it. For
					// "a.xsd#r1", the schema part is "a.xsd" and the fragment is "r1". An href of
					// "#r1" has no schema part and is skipped without an error.
					int lastSharp = schemaSloc.IndexOf('#');
					// An href with no "#", or ending in "#", fails this test and is reported as a
					// badly formed reference.
					if (lastSharp >= 0 && lastSharp < schemaSloc.Length - 1)
					{
						// id(id attribute).
						System.String id = schemaSloc.Substring(lastSharp + 1);
						System.String fragId = null;
						// A fragment that contains "(" is an element-scheme pointer, not a plain
						// id, so fragId stays null for it.
						if (id.IndexOf("(") < 0)
						{
							fragId = id;
						}
						// Schema
						XMLSchema_ schema;
						if (lastSharp > 0)
						{
							System.String schemaLoc = schemaSloc.Substring(0, (lastSharp) - (0));
							System.String xlinkUri = Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory(insSysId), refElem));
							System.String uri = Utils.toAbsoluteURLString(xlinkUri, schemaLoc);
							// The same location resolves to different keys under different
							// xml:base values, so a reference resolves only if its final escaped
							// URI matches a schema.
							if (uri != null && schemaUriMap.Contains(Utils.toEscapedURIString(uri)))
							{
								schema = (XMLSchema_) schemaUriMap[Utils.toEscapedURIString(uri)];
							}
							else
							{
								// A schema location not found in the taxonomy set is skipped
								// without an error.
								continue;
							}
						}
						else
						{
							continue;
						}
						
						if (ruriOrAuri != null && schema != null)
						{
							AbstractRoleTypeInt atr = null;
							System.Xml.XmlNode node;
							if (isRoleRef)
							{
								// A roleURI not defined by the target schema is skipped without an
								// error. The arcrole branch below does the same.
								atr = (AbstractRoleTypeInt) XMLSchemaUtils.getMergedRoleTypeByRoleURI(schema, ruriOrAuri);
								
								if (atr == null)
								{
									continue;
								}
								node = refElem.ParentNode;
								// Duplicate role references are tracked per parent element, so the
								// same role type referenced under two different parents is not
								// reported as a duplicate.
								if (node != null)
								{
									SetSupport uriSet = (SetSupport) bunkenMap[node];
									if (uriSet == null)
									{
										uriSet = new Support.HashSetSupport();
										bunkenMap[node] = uriSet;
									}
									if (uriSet.Contains(atr))
									{
										// Reported as a duplicate (role types), but the type is
										// still recorded on the instance below.
										reportError_ERROR_ROLEREF_DUPLICATES_FOUND(instance, (Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType) atr, refElem);
									}
									else
									{
										uriSet.Add(atr);
									}
								}
								// Added whether or not it was reported as a duplicate under its
								// parent.
								instance.addReferencedRoleType((Pelvitia.XML.XBRL.XWand.Taxonomy.Role.RoleType) atr);
							}
							else
							{
								atr = (AbstractRoleTypeInt) XMLSchemaUtils.getMergedArcroleTypeByArcroleURI(schema, ruriOrAuri);
								if (atr == null)
								{
									continue;
								}
								node = refElem.ParentNode;
								if (node != null)
								{
									SetSupport uriSet = (SetSupport) bunkenMap[node];
									if (uriSet == null)
									{
										uriSet = new Support.HashSetSupport();
										bunkenMap[node] = uriSet;
									}
									if (uriSet.Contains(atr))
									{
										// Same per-parent bookkeeping as for role types, with
										// arcrole-specific reporting.
										reportError_ERROR_ARCROLEREF_DUPLICATES_FOUND(instance, (Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleType) atr, refElem);
									}
									else
									{
										uriSet.Add(atr);
									}
								}
								instance.addReferencedArcroleType((Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleType) atr);
							}
						}
						// Every href of the right form ends here, so only badly formed ones reach
						// the format errors below.
						continue;
					}
				}
				if (isRoleRef)
				{
					// The error carries the absolute instance location, passed here as insSysId.
					reportError_ERROR_INVALID_ROLE_REF_FORMAT(refElem, insSysId, ruriOrAuri);
				}
				else
				{
					reportError_ERROR_INVALID_ARCROLE_REF_FORMAT(refElem, insSysId, ruriOrAuri);
				}
			}
		}
		
		private IDictionary getSysIdToSchemaMap(Instance instance)
		{
			
			// Keyed by escaped absolute system id. When two schemas share a URI, the one later in
			// AllSchemas wins.
			IDictionary sysIdToSchemaMap = new System.Collections.Hashtable();
			TaxonomySet taxonomySet = instance.TaxonomySet;
			XBRLDocumentList docList = taxonomySet.AllSchemas;
			for (int i = 0, imax = docList.size(); i < imax; i++)
			{
				XMLSchema_ schema = (XMLSchema_) docList.get(i);
				System.String uri = Utils.toEscapedAbsoluteURIString(schema.SystemId);
				// Schemas without a location (such as the empty ones of skipped namespaces) have no entry.
				if (uri != null)
					sysIdToSchemaMap[uri] = schema;
			}
			return sysIdToSchemaMap;
		}
		
		/* ------------------------------------------------
		* Step 2. Embeds information of context.
		* ------------------------------------------------*/
		private void  embedContexts(Instance instance, XmlElement docElem, IDictionary idToContextMap, Support.SetSupport dupPrefixSet)
		{
			// Direct children of the root in the instance namespace whose local name is context,
			// numericContext or nonNumericContext.
			XmlNodeList cNodeList = XMLUtils.getChildElementsByTagNameNS(docElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, conLocalNameSet);
			for (int i = 0, imax = cNodeList.Count; i < imax; i++)
			{
				System.Xml.XmlElement cElem = (System.Xml.XmlElement) cNodeList.Item(i);
				
				// Contexts named numericContext or nonNumericContext are reported as wrongly
				// named, but they are still built and added like a normal context.
				if (!(W_CONTEXT.Equals(cElem.LocalName)))
				{
					reportError_ERROR_INVALID_CONTEXT_ELEMENT_NAME(instance, cElem);
				}
				
				// createContext reports missing id, entity or period itself, and returns the
				// partly filled context.
				Context context = createContext(instance, cElem, dupPrefixSet);
				
				try
				{
					// The context is added before its id is checked, so even contexts that lack an
					// id or share one are part of the instance.
					instance.addContext(context);
					
					// A context without an id is still added to the instance, but no item can
					// refer to it because it never enters the lookup map.
					if (context.Id == null)
					{
						continue;
					}
					// The first context with a given id wins the id lookup. On a repeated id the
					// method reports an internal error and returns, so the contexts after it are
					// never embedded.
					if (!(idToContextMap.Contains(context.Id)))
					{
						// Contexts are matched to items only through this map, by the exact id
						// string.
						idToContextMap[context.Id] = context;
					}
					else
					{
						System.String[] msgs = new System.String[]{"ID duplication of contexts was not detected."};
						// Raised with code 0 and a plain message, not with a specific error code.
						XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, msgs, null));
						return ;
					}
				}
				catch (System.SystemException ex)
				{
					// If addContext or the id checks throw, the context is reported and the loop
					// moves on to the next one.
					dataModelCreationError(ex, cElem);
				}
			}
		}
		
		private void  reportError_ERROR_INVALID_CONTEXT_ELEMENT_NAME(Instance instance, XmlElement cElem)
		{
			System.String uri = cElem.NamespaceURI;
			System.String lName = cElem.LocalName;
			System.String sysId = instance.SystemId;
			
			// Names the element as found (namespace and local name), so the message shows the
			// wrong name that was used.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12409, new System.String[]{uri, lName}, new System.Object[]{cElem}, null, sysId, -1, -1));
		}
		
		private Context createContext(Instance instance, XmlElement conElem, Support.SetSupport dupPrefixSet)
		{
			// A missing id is reported, but the context is still created and filled, without an
			// id.
			System.String contextId = XMLUtils.getAttribute(conElem, W_ID);
			if (contextId == null)
			{
				reportError_ERROR_ID_OF_CONTEXT_NOT_SPECIFIED(instance, conElem);
			}
			
			// Creates Context.
			Context context = instance.createContext();
			
			if (contextId != null)
			{
				try
				{
					context.Id = contextId;
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, conElem);
				}
			}
			
			// Entity and period are reported when missing. Scenario is optional and silently
			// absent.
			embedEntity(context, conElem, dupPrefixSet);
			embedPeriod(context, conElem);
			embedScenario(context, conElem, dupPrefixSet);
			
			return context;
		}
		
		private void  reportError_ERROR_ID_OF_CONTEXT_NOT_SPECIFIED(Instance instance, XmlElement conElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12323, new System.String[]{}, new System.Object[]{conElem}, null, sysId, -1, -1));
		}
		
		private void  embedEntity(Context context, XmlElement conElem, Support.SetSupport dupPrefixSet)
		{
			Instance instance = context.OwnerInstance;
			
			// Only the first entity child is used. Without one, the context gets no entity at all.
			XmlNodeList entNodeList = XMLUtils.getChildElementsByTagNameNS(conElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_ENTITY);
			
			if (entNodeList.Count == 0)
			{
				reportError_ERROR_ENTITY_OF_CONTEXT_NOT_SPECIFIED(instance, conElem);
				return ;
			}
			
			System.Xml.XmlElement entElem = (System.Xml.XmlElement) entNodeList.Item(0);
			ContextEntity entity = instance.createContextEntity();
			
			embedIdentifier(instance, entity, entElem);
			embedSegment(instance, entity, entElem, dupPrefixSet);
			
			context.Entity = entity;
		}
		
		private void  reportError_ERROR_ENTITY_OF_CONTEXT_NOT_SPECIFIED(Instance instance, XmlElement conElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12325, new System.String[]{}, new System.Object[]{conElem}, null, sysId, -1, -1));
		}
		
		private void  embedIdentifier(Instance instance, ContextEntity entity, XmlElement entElem)
		{
			// Only the first identifier child is used. Without one, the entity gets no identifier.
			XmlNodeList identifierNodeList = XMLUtils.getChildElementsByTagNameNS(entElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_IDENTIFIER);
			
			if (identifierNodeList.Count == 0)
			{
				// No idnetifier.
				reportError_ERROR_IDENTIFIER_OF_ENTITY_NOT_SPECIFIED(instance, entElem);
			}
			else
			{
				System.Xml.XmlElement idElem = (System.Xml.XmlElement) identifierNodeList.Item(0);
				
				// Gets entity scheme(scheme attribute).
				System.String scheme = XMLUtils.getAttribute(idElem, W_SCHEME);
				// Gets identifier value.
				System.String idVal = XMLUtils.getString(idElem);
				
				if (scheme == null)
				{
					reportError_ERROR_SCHEME_OF_IDENTIFIER_NOT_SPECIFIED
						(instance, idElem);
				}
				if (idVal.Length == 0)
				{
					reportError_ERROR_VALUE_OF_IDENTIFIER_NOT_SPECIFIED
						(instance, idElem);
					// An empty value becomes null, so the identifier holds no value instead of an
					// empty string.
					idVal = null;
				}
				
				//Creates Identifier.
				Identifier identifier = instance.createIdentifier(idVal, scheme);
				// The values passed to createIdentifier are set again through the properties. Any
				// rejection then goes to dataModelCreationError.
				try
				{
					if (idVal != null)
					{
						idVal = System.String.Intern(idVal);
					}
					if (scheme != null)
					{
						scheme = System.String.Intern(scheme);
					}
					identifier.Value = idVal;
					identifier.Scheme = scheme;
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, idElem);
				}
				
				// Attached even when the scheme or value was missing, so the entity still has an
				// identifier object with nulls.
				entity.Identifier = identifier;
			}
		}
		
		private void  reportError_ERROR_IDENTIFIER_OF_ENTITY_NOT_SPECIFIED(Instance instance, XmlElement entElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12327, new System.String[]{}, new System.Object[]{entElem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_SCHEME_OF_IDENTIFIER_NOT_SPECIFIED(Instance instance, XmlElement idElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12328, new System.String[]{}, new System.Object[]{idElem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_VALUE_OF_IDENTIFIER_NOT_SPECIFIED(Instance instance, XmlElement idElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12329, new System.String[]{}, new System.Object[]{idElem}, null, sysId, -1, -1));
		}
		
		private void  embedSegment(Instance instance, ContextEntity entity, XmlElement	entElem, Support.SetSupport dupPrefixSet)
		{
			// Only direct segment children of the entity are looked up, and only the first one is
			// used.
			XmlNodeList segNodeList = XMLUtils.getChildElementsByTagNameNS(entElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_SEGMENT);
			
			if (segNodeList.Count == 0)
			{
				// Since segment was not specified, it proceeds to process.
				return ;
			}
			
			System.Xml.XmlElement segElem = (System.Xml.XmlElement) segNodeList.Item(0);
			
			// Namespace bindings in scope on the segment are registered before the fragment is
			// copied, so prefixes used inside it resolve once it is detached.
			IDictionary nsMap = XMLUtils.getNamespaceBindMap(segElem, true);
			// The scope includes bindings inherited from ancestors, so prefixes declared on the
			// root or the context are registered too.
			XBRLUtils.embedNamespaceBinds(instance, nsMap, errHandler);
			
			//Creates document fragment.
			XmlDocumentFragment frag = m_doc.CreateDocumentFragment();
			// Each child is imported deeply into m_doc, so elements, text and comments of the
			// segment are kept in their order.
			XmlNode tmpNode = segElem.FirstChild;
			while (tmpNode != null)
			{
				XmlNode node = m_doc.ImportNode(tmpNode, true);
				frag.AppendChild(node);
				tmpNode = tmpNode.NextSibling;
			}
			// An empty segment is reported and stored as a null fragment. The Segment object is
			// still attached to the entity.
			if (!(segElem.HasChildNodes))
			{
				// An empty segment is reported with code 12341.
				reportError_ERROR_SEGMENT_MUST_NOT_BE_EMPTY(instance, segElem);
				frag = null;
			}
			
			//Creates segment.
			Segment segment = instance.createSegment();
			XBRLValidator validator = ((TaxonomySetImpl) instance.TaxonomySet).Validator;
			// The copied fragment, the clashing prefixes and the segment's namespace map are
			// passed to changePrefixIfNeeded before the fragment is stored.
			XBRLUtils.changePrefixIfNeeded(instance, frag, dupPrefixSet, nsMap, validator, errHandler, m_qNameResolver);
			
			try
			{
				segment.SegmentElements = frag;
			}
			catch (System.SystemException ex)
			{
				dataModelCreationError(ex, segElem);
			}
			
			entity.Segment = segment;
		}
		
		private void  reportError_ERROR_SEGMENT_MUST_NOT_BE_EMPTY(Instance instance, XmlElement segElem)
		{
			System.String sysId = instance.SystemId;
			
			//segment must not be empty.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12341, new System.String[]{}, new System.Object[]{segElem}, null, sysId, -1, -1));
		}
		
		private void  embedPeriod(Context context, XmlElement conElem)
		{
			Instance instance = context.OwnerInstance;
			
			// Gets period.
			XmlNodeList perNodeList = XMLUtils.getChildElementsByTagNameNS(conElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_PERIOD);
			
			if (perNodeList.Count == 0)
			{
				reportError_ERROR_PERIOD_OF_CONTEXT_NOT_SPECIFIED(instance, conElem);
				return ;
			}
			
			// Processes only the first period.
			System.Xml.XmlElement perElem = (System.Xml.XmlElement) perNodeList.Item(0);
			// Gets period Details.
			XmlNodeList insNodeList = XMLUtils.getChildElementsByTagNameNS(perElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_STARTDATE);
			XmlNodeList endNodeList = XMLUtils.getChildElementsByTagNameNS(perElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_ENDDATE);
			XmlNodeList timNodeList = XMLUtils.getChildElementsByTagNameNS(perElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_DURATION);
			XmlNodeList aidNodeList = XMLUtils.getChildElementsByTagNameNS(perElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_INSTANT);
			XmlNodeList ungNodeList = XMLUtils.getChildElementsByTagNameNS(perElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_FOREVER);
			
			// Creates Period.
			Period period = null;
			// Exactly three layouts are accepted: instant alone, forever alone, or startDate with
			// endDate. Any duration child, or a mix such as instant with startDate, is an invalid
			// format.
			if (aidNodeList.Count > 0 && ungNodeList.Count == 0 && insNodeList.Count == 0 && endNodeList.Count == 0 && timNodeList.Count == 0)
			{
				// Instant period.
				System.Xml.XmlElement aidElem = (System.Xml.XmlElement) aidNodeList.Item(0);
				// For several instant children only the first is read, and the others are ignored.
				System.String aidVal = XMLUtils.getString(aidElem);
				// An empty date is stored as null and reported, so the Period object exists but
				// has no date.
				if (aidVal.Length == 0)
				{
					aidVal = null;
				}
				
				if (aidVal == null)
				{
					// Instant is Empty.
					reportError_ERROR_DATE_OF_PERIOD_NOT_SPECIFIED(instance, perElem);
				}
				
				Instant instant = instance.createInstant();
				try
				{
					if (aidVal != null)
					{
						aidVal = System.String.Intern(aidVal);
					}
					instant.Date = aidVal;
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, perElem);
				}
				period = instant;
			}
			else if (ungNodeList.Count > 0 && aidNodeList.Count == 0 && insNodeList.Count == 0 && endNodeList.Count == 0 && timNodeList.Count == 0)
			{
				// Forever period.
				Forever forever = instance.createForever();
				// A forever period carries no dates, so nothing is read from the element.
				period = forever;
			}
			else if (insNodeList.Count > 0 && endNodeList.Count > 0 && aidNodeList.Count == 0 && ungNodeList.Count == 0 && timNodeList.Count == 0)
			{
				// Date span period.
				System.Xml.XmlElement insElem = (System.Xml.XmlElement) insNodeList.Item(0);
				System.Xml.XmlElement endElem = (System.Xml.XmlElement) endNodeList.Item(0);
				System.String insVal = XMLUtils.getString(insElem);
				System.String endVal = XMLUtils.getString(endElem);
				// Each date is cleared to null separately. A duration with only one empty date
				// keeps the other date.
				if (insVal.Length == 0)
				{
					insVal = null;
				}
				if (endVal.Length == 0)
				{
					endVal = null;
				}
				
				if (insVal == null || endVal == null)
				{
					reportError_ERROR_DATE_OF_PERIOD_NOT_SPECIFIED
						(instance, perElem);
				}
				Duration duration = instance.createDuration();
				try
				{
					if (insVal != null)
						insVal = System.String.Intern(insVal);
					if (endVal != null)
						endVal = System.String.Intern(endVal);
					duration.StartDate = insVal;
					duration.EndDate = endVal;
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, perElem);
				}
				period = duration;
			}
			else
			{
				// others
				reportError_ERROR_INVALID_PERIOD_FORMAT(instance, perElem);
			}
			// Left null when the layout was invalid, so the context has no period after that
			// error.
			context.Period = period;
		}
		
		private void  reportError_ERROR_PERIOD_OF_CONTEXT_NOT_SPECIFIED(Instance instance, XmlElement conElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12326, new System.String[]{}, new System.Object[]{conElem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_DATE_OF_PERIOD_NOT_SPECIFIED(Instance instance, XmlElement perElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12330, new System.String[]{}, new System.Object[]{perElem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_PERIOD_FORMAT(Instance instance, XmlElement perElem)
		{
			System.String sysId = instance.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12400, new System.String[]{}, new System.Object[]{perElem}, null, sysId, -1, -1));
		}
		
		private void  embedUnits(Instance instance, XmlElement docElem, IDictionary idToUnitMap)
		{
			// Creates unit List.
			XmlNodeList unitNodeList = XMLUtils.getChildElementsByTagNameNS(docElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_UNIT);
			// Units are read only from direct children of the root.
			for (int i = 0, imax = unitNodeList.Count; i < imax; i++)
			{
				System.Xml.XmlElement unitElem = (System.Xml.XmlElement) unitNodeList.Item(i);
				
				// Creates unit.
				Unit unit = createUnit(instance, unitElem);
				
				try
				{
					// Added to the instance before the id check, so a unit without an id is still
					// kept.
					instance.addUnit(unit);
					
					if (unit.Id == null)
					{
						continue;
					}
					// Works like the context id check: a repeated unit id reports an internal
					// error and stops processing the remaining units.
					if (!(idToUnitMap.Contains(unit.Id)))
					{
						// First unit with a given id wins. Items look up units only through this
						// map.
						idToUnitMap[unit.Id] = unit;
					}
					else
					{
						System.String[] msgs = new System.String[]{"ID duplication of units was not detected."};
						XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, msgs, null));
						return ;
					}
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, unitElem);
				}
			}
		}
		
		private Unit createUnit(Instance instance, XmlElement unitElem)
		{
			// A missing id is reported, but the unit is still built.
			System.String unitId = XMLUtils.getAttribute(unitElem, W_ID);
			if (unitId == null)
			{
				reportError_ERROR_ID_OF_UNIT_NOT_SPECIFIED(instance, unitElem);
			}
			
			XmlNodeList msNodeList = XMLUtils.getChildElementsByTagNameNS(unitElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_MEASURE);
			XmlNodeList divNodeList = XMLUtils.getChildElementsByTagNameNS(unitElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_DIVIDE);
			Unit unit;
			// Measures placed directly under the unit make a Multiply unit, and any divide element
			// is then ignored. Only the first divide, numerator and denominator elements are read.
			if (msNodeList.Count > 0)
			{
				Multiply mltply = instance.createMultiply();
				for (int i = 0, imax = msNodeList.Count; i < imax; i++)
				{
					System.Xml.XmlElement msElem = (System.Xml.XmlElement) msNodeList.Item(i);
					Measure ms = createMeasure(instance, msElem);
					mltply.addMeasure(ms);
				}
				unit = mltply;
			}
			else if (divNodeList.Count > 0)
			{
				System.Xml.XmlElement divElem = (System.Xml.XmlElement) divNodeList.Item(0);
				XmlNodeList nmNodeList = XMLUtils.getChildElementsByTagNameNS(divElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_UNITNUMERATOR);
				XmlNodeList dmNodeList = XMLUtils.getChildElementsByTagNameNS(divElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_UNITDENOMINATOR);
				Divide divide = instance.createDivide();
				if (nmNodeList.Count > 0)
				{
					System.Xml.XmlElement nmElem = (System.Xml.XmlElement) nmNodeList.Item(0);
					XmlNodeList msNodeList2 = XMLUtils.getChildElementsByTagNameNS(nmElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_MEASURE);
					// A numerator without measures is reported. The Divide is still built, with no
					// numerator measures.
					if (msNodeList2.Count == 0)
					{
						reportError_ERROR_INVALID_UNIT_FORMAT(instance, unitElem);
					}
					for (int i = 0, imax = msNodeList2.Count; i < imax; i++)
					{
						System.Xml.XmlElement msElem = (System.Xml.XmlElement) msNodeList2.Item(i);
						Measure ms = createMeasure(instance, msElem);
						try
						{
							divide.addNumeratorMeasure(ms);
						}
						catch (System.SystemException ex)
						{
							dataModelCreationError(ex, msElem);
						}
					}
				}
				else
				{
					// A divide without a numerator element is reported as a bad unit format.
					reportError_ERROR_INVALID_UNIT_FORMAT(instance, unitElem);
				}
				// The denominator is read only if present. Each measure in it is created and added
				// like the numerator's.
				if (dmNodeList.Count > 0)
				{
					System.Xml.XmlElement dmElem = (System.Xml.XmlElement) dmNodeList.Item(0);
					XmlNodeList msNodeList2 = XMLUtils.getChildElementsByTagNameNS(dmElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_MEASURE);
					if (msNodeList2.Count == 0)
					{
						reportError_ERROR_INVALID_UNIT_FORMAT(instance, unitElem);
					}
					for (int i = 0, imax = msNodeList2.Count; i < imax; i++)
					{
						System.Xml.XmlElement msElem = (System.Xml.XmlElement) msNodeList2.Item(i);
						Measure ms = createMeasure(instance, msElem);
						try
						{
							divide.addDenominatorMeasure(ms);
						}
						catch (System.SystemException ex)
						{
							dataModelCreationError(ex, msElem);
						}
					}
				}
				unit = divide;
			}
			else
			{
				reportError_ERROR_INVALID_UNIT_FORMAT(instance, unitElem);
				// A unit with neither measures nor a divide is reported, then kept as an empty
				// Multiply so that items can still resolve its id.
				unit = instance.createMultiply();
			}
			
			// The id is set after the unit's shape is chosen, so every kind of unit gets its id
			// the same way.
			if (unitId != null)
			{
				try
				{
					unit.Id = unitId;
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, unitElem);
				}
			}
			
			return unit;
		}
		
		private void  reportError_ERROR_ID_OF_UNIT_NOT_SPECIFIED(Instance instance, XmlElement unitElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12336, new System.String[]{}, new System.Object[]{unitElem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_UNIT_FORMAT(Instance instance, XmlElement unitElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12401, new System.String[]{}, new System.Object[]{unitElem}, null, sysId, -1, -1));
		}
		
		private Measure createMeasure(Instance instance, XmlElement measureElem)
		{
			//Gets measure (trimmed).
			System.String measure = XMLUtils.getString(measureElem);
			// Trimmed, so whitespace around a QName such as " iso4217:USD " does not end up in the
			// prefix or local name.
			measure = measure.Trim();
			
			// "iso4217:USD" gives prefix "iso4217" and local name "USD". The prefix is used below
			// without a null check, so an unprefixed measure has a prefix of length 0.
			System.String lName = XMLUtils.getLocalName(measure);
			System.String prefix = XMLUtils.getNamespacePrefix(measure);
			// The prefix is resolved in scope of the measure element itself. An empty namespace is
			// treated as no namespace.
			System.String nsURI = XMLUtils.getNamespaceURI(measureElem, prefix);
			if (nsURI != null && nsURI.Length == 0)
			{
				nsURI = null;
			}
			// When URI is NULL and prefix is an ISO 4217 prefix, it regards it as ISO 4217.
			bool mayBeISO4217 = false;
			if (nsURI == null && (prefix.Equals(W_ISO4217) || prefix.Equals(W_ISO4217S)))
			{
				nsURI = XBRLNamespaceURIs_Fields.ISO4217_NS_URI;
				mayBeISO4217 = true;
			}
			
			// Only the first prefix seen for a namespace is registered. Prefixes that isPhPrefix
			// accepts are never registered.
			if (nsURI != null)
			{
				//Registers 'prefix':URI binding.
				if (instance.getNamespacePrefix(nsURI) == null && !XBRLStringManager.isPhPrefix(prefix))
				{
					try
					{
						instance.putNamespacePrefix(nsURI, prefix);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, measureElem);
					}
				}
			}
			
			// Reported when a prefix does not resolve, and also when the ISO 4217 fallback was
			// used. In the fallback case the measure is still stored with the ISO 4217 namespace.
			if (nsURI == null && prefix.Length > 0 || mayBeISO4217)
			{
				reportError_ERROR_NO_NAMESPACE_DECL(instance, measureElem, prefix);
			}
			
			// A measure with no local name is stored with both its namespace and its local name
			// set to null.
			if (lName == null || lName.Length == 0)
			{
				// Value of measure to designate unit was not specified.
				reportError_ERROR_VALUE_OF_MEASURE_NOT_SPECIFIED(instance, measureElem);
				nsURI = null;
				lName = null;
			}
			
			//URI, local part and value of measure.
			Measure msr = instance.createMeasure();
			try
			{
				if (nsURI != null)
				{
					nsURI = System.String.Intern(nsURI);
				}
				if (lName != null)
				{
					lName = System.String.Intern(lName);
				}
				// Namespace and local name are stored as a pair. Both are null for a measure whose
				// value was empty.
				msr.setValue(nsURI, lName);
			}
			catch (System.SystemException ex)
			{
				dataModelCreationError(ex, measureElem);
			}
			
			return msr;
		}
		
		private void  reportError_ERROR_NO_NAMESPACE_DECL(Instance instance, XmlElement measureElem, System.String prefix)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12402, new System.String[]{prefix}, new System.Object[]{measureElem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_VALUE_OF_MEASURE_NOT_SPECIFIED(Instance instance, XmlElement measureElem)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12338, new System.String[]{}, new System.Object[]{measureElem}, null, sysId, -1, -1));
		}
		
		private void  embedScenario(Context context, XmlElement conElem, Support.SetSupport dupPrefixSet)
		{
			Instance instance = context.OwnerInstance;
			
			// Gets scenario.
			XmlNodeList scenarioList = XMLUtils.getChildElementsByTagNameNS(conElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_SCENARIO);
			
			// A missing scenario is not an error, unlike a missing entity or period.
			if (scenarioList.Count == 0)
			{
				// Scenario is not specified.
				return ;
			}
			
			System.Xml.XmlElement scenarioElem = (System.Xml.XmlElement) scenarioList.Item(0);
			
			IDictionary nsMap = XMLUtils.getNamespaceBindMap(scenarioElem, true);
			// As for segments, bindings in scope on the scenario are registered before its
			// children are copied.
			XBRLUtils.embedNamespaceBinds(instance, nsMap, errHandler);
			
			//Creates document fragment.
			XmlDocumentFragment frag = m_doc.CreateDocumentFragment();
			
			
			// Deep import of each child into m_doc, keeping their order, as in embedSegment.
			XmlNode tmpNode = scenarioElem.FirstChild;
			while (tmpNode != null)
			{
				XmlNode node = m_doc.ImportNode(tmpNode, true);
				frag.AppendChild(node);
				tmpNode = tmpNode.NextSibling;
			}
			// An empty scenario is reported and stored as a null fragment, the same way as an
			// empty segment.
			if (!(scenarioElem.HasChildNodes))
			{
				reportError_ERROR_SCENARIO_MUST_NOT_BE_EMPTY(instance, scenarioElem);
				frag = null;
			}
			
			//Creates scenario.
			Scenario scenario = instance.createScenario();
			
			XBRLValidator validator = ((TaxonomySetImpl) instance.TaxonomySet).Validator;
			// Prefix rewriting uses the scenario's own namespace map and the clashing prefixes of
			// the document.
			XBRLUtils.changePrefixIfNeeded(instance, frag, dupPrefixSet, nsMap, validator, errHandler, m_qNameResolver);
			
			try
			{
				scenario.ScenarioElements = frag;
			}
			catch (System.SystemException ex)
			{
				dataModelCreationError(ex, scenarioElem);
			}
			
			context.Scenario = scenario;
		}
		
		private void  reportError_ERROR_SCENARIO_MUST_NOT_BE_EMPTY(Instance instance, XmlElement sceElem)
		{
			System.String sysId = instance.SystemId;
			
			//scenario must not be empty.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12342, new System.String[]{}, new System.Object[]{sceElem}, null, sysId, -1, -1));
		}
		
		/* ------------------------------------------------
		* Step 3. Embeds information of User Element.
		* ------------------------------------------------*/
		private void  embedInstanceElements(Instance instance, XmlElement docElem, IDictionary elemDeclMap, IDictionary idToContextMap, IDictionary idToUnitMap, IDictionary nodeToUserElemMap, Support.SetSupport dupPrefixSet)
		{
			// The duplication cache starts empty for each document and is shared through the whole
			// recursion.
			createInstanceElements(instance, docElem, elemDeclMap, idToContextMap, idToUnitMap, nodeToUserElemMap, dupPrefixSet, new System.Collections.Hashtable());
		}
		

		private InstanceElement createInstanceElements(Instance instance, XmlElement elem, IDictionary elemDeclMap, IDictionary idToContextMap, IDictionary idToUnitMap, IDictionary nodeToUserElemMap, Support.SetSupport dupPrefixSet, IDictionary compCache)
		{
			// Null prefix and namespace become empty strings, so the registration test below can
			// read Length safely.
			System.String prefix = Utils.getNonNullString(elem.Prefix);
			System.String uri = Utils.getNonNullString(elem.NamespaceURI);
			System.String lName = elem.LocalName;
			
			InstanceElement insElem = null;
			if (XBRLStringManager.isXbrlInsNsURI(uri))
			{
				// The root xbrl element, and group elements, map onto the instance itself, so
				// their children become top-level facts. Any other element in the instance
				// namespace, like the linkbase elements, yields null, and its subtree is not
				// descended.
				if (xbrlSet.Contains(lName) || groupSet.Contains(lName))
				{
					insElem = instance;
				}
			}
			else if (!XBRLStringManager.isXbrlLinkbaseNsURI(uri))
			{
				// Looked up by namespace first, then local name. An element whose namespace has no
				// declarations at all counts as undeclared.
				IDictionary tempMap = (IDictionary) elemDeclMap[Utils.getNonNullString(uri)];
				
				ElementDecl elemDecl = (tempMap != null)?(ElementDecl) tempMap[lName]:null;
				
				if (elemDecl != null)
				{
					insElem = createUserElement(instance, elemDecl, elem, idToContextMap, idToUnitMap, nodeToUserElemMap, dupPrefixSet);
				}
				else
				{
					// An element with no declaration is reported, and its whole subtree is
					// skipped.
					reportError_ERROR_ELEMENT_NOT_DEFINED(instance, elem);
				}
			}
			
			// Only elements that produced something register their prefix and have their children
			// visited.
			if (insElem != null)
			{
				// Registers prefix.
				if (uri.Length > 0 && instance.getNamespacePrefix(uri) == null && !XBRLStringManager.isPhPrefix(prefix))
				{
					try
					{
						instance.putNamespacePrefix(uri, prefix);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, elem);
					}
				}
				
				// Calls this for children tags.
				for (System.Xml.XmlNode child = elem.FirstChild; child != null; child = child.NextSibling)
				{
					// Only element children recurse. The children of items are visited too: a
					// fraction's numerator and denominator are in the instance namespace and
					// return null.
					if (child.NodeType == XmlNodeType.Element)
					{
						InstanceElement insElem2 = createInstanceElements(instance, (System.Xml.XmlElement) child, elemDeclMap, idToContextMap, idToUnitMap, nodeToUserElemMap, dupPrefixSet, compCache);
						
						if (insElem2 != null)
						{
							// Embeds child into parent.
							try
							{
								// Children of the root or of a group are added to the instance.
								// Children of a tuple are added to that tuple.
								insElem.addChild(insElem2);
							}
							catch (System.SystemException ex)
							{
								dataModelCreationError(ex, child);
							}
							
							// The duplication check runs as each child is attached, so it compares
							// the child only against siblings already added. compCache is shared
							// for the whole document, starting from the fresh map built in
							// embedInstanceElements.
							if (m_dupCheck)
							{
								checkDuplication(insElem2, (System.Xml.XmlElement) child, compCache);
							}
						}
					}
				}
			}
			// The instance for root and group elements, a new fact for a declared item or tuple,
			// and null for anything else.
			return insElem;
		}
		
		private void  reportError_ERROR_ELEMENT_NOT_DEFINED(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12403, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  checkDuplication(InstanceElement insElem, XmlElement elem, IDictionary compCache)
		{
			// Only user elements take part. Any other child returned from the recursion is ignored
			// here.
			if (insElem is UserElement)
			{
				UserElement userElem = (UserElement) insElem;
				if (InstanceUtils.hasDuplicateSiblings(userElem, compCache))
				{
					//Duplicate siblings are reported as a warning.
					System.String sysId = userElem.OwnerInstance.SystemId;
					ElementDecl elemDecl = userElem.ElementDecl;
					System.String uri = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
					System.String lName = elemDecl.Name;
					
					XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8225, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
				}
			}
		}
		
		/// <summary> Creates a user element for the given element node.
		/// </summary>
		private UserElement createUserElement(Instance instance, ElementDecl elemDecl, XmlElement elem, IDictionary idToContextMap, IDictionary idToUnitMap, IDictionary nodeToUserElemMap, Support.SetSupport dupPrefixSet)
		{
			// Id and nil are read before the item or tuple is built, and are set on it at the end.
			System.String id = XMLUtils.getAttribute(elem, W_ID);
			System.String nilStr = XMLUtils.getAttributeNS(elem, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, W_NIL);
			// nil
			bool nil = false;
			
			// The item flags come from the declaration, not from the element. The type of the DOM
			// element decides nothing here.
			bool isItem = elemDecl.ItemDecl; // itemType
			bool isNumericItem = elemDecl.NumericItemDecl;
			// An element declared as an item is never treated as a tuple, even if its declaration
			// also says tuple.
			bool isTuple = (!isItem) && elemDecl.TupleDecl; // tupleType
			bool isFractionItem = elemDecl.FractionItemDecl;
			// A declared element that is neither an item nor a tuple returns null, so its parent
			// gets no child and its subtree is not visited.
			if (!isItem && !isTuple)
			{
				reportError_ERROR_ELEMENT_IS_NOT_USER_ELEMENT(instance, elem);
				return null;
			}
			
			if (nilStr != null)
			{
				// nil accepts only the exact strings in trueSet and falseSet. Any other value is
				// reported, and the nil flag is then left unset on the element.
				if (trueSet.Contains(nilStr))   //nil=true set.
				{
					nil = true;
				}
				else if (falseSet.Contains(nilStr))   //nil=false set.
				{
					nil = false;
				}
				else
				{
					reportError_ERROR_INVALID_NIL_ATTRIBUTE_VALUE(instance, elem);
					nilStr = null;
				}
			}
			
			// Items refer to a context (numeric items also to a unit);
			// tuples must refer to neither.
			UserElement userElem = null;
			
			// Gets contextRef attribute
			System.String contextRef = XMLUtils.getAttribute(elem, W_CONTEXTREF);
			// Gets unitRef attribute
			System.String unitRef = XMLUtils.getAttribute(elem, W_UNITREF);
			
			// Items and tuples follow separate paths. Both meet again at the shared id, nil and
			// attribute handling at the end.
			if (isItem)
			{
				if (isNumericItem)
				{
					// Falls back to other context attribute names when contextRef is missing.
					if (contextRef == null)
					{
						System.String numericContextRef = Utils.trim(elem.GetAttribute(W_NUMERICCONTEXT));
						System.String nonNumericContextRef = Utils.trim(elem.GetAttribute(W_NONNUMERICCONTEXT));
						// GetAttribute returns an empty string for an absent attribute, so both
						// values have a Length. Numeric items prefer numericContext when both are
						// set.
						if (numericContextRef.Length > 0)
						{
							reportError_ERROR_INVALID_CONTEXT_REF_ATTRIBUTE_NAME(instance, elem);
							contextRef = numericContextRef;
						}
						else if (numericContextRef.Length == 0 && nonNumericContextRef.Length > 0)
						{
							reportError_ERROR_INVALID_CONTEXT_REF_ATTRIBUTE_NAME(instance, elem);
							contextRef = nonNumericContextRef;
						}
					}
					
					NumericItem item;
					try
					{
						// If the item cannot be created, the error is reported and null returned.
						// The element and its subtree are then dropped.
						item = createNumericItem(instance, elemDecl, elem, nil);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, elem);
						return null;
					}
					
					// unit(uRef)
					Unit unit = (unitRef != null)?(Unit) idToUnitMap[unitRef]:null;
					// A unit whose id was missing, or that came after a repeated id, is not in the
					// map and is reported as not found.
					if (unit != null)
					{
						// Currency and Shares are read from UnitImpl. A mismatch is reported, and
						// the unit is still attached.
						Pelvitia.XML.XBRL.XWand.Instance.Impl.UnitImpl unitImpl = (Pelvitia.XML.XBRL.XWand.Instance.Impl.UnitImpl) unit;
						
						if (elemDecl.MonetaryItemDecl && !(unitImpl.Currency))
						{
							reportError_ERROR_INVALID_UNIT_FOR_MONETARY_ITEM(instance, elem);
						}
						
						if (elemDecl.SharesItemDecl && !(unitImpl.Shares))
						{
							reportError_ERROR_INVALID_UNIT_FOR_SHARES_ITEM(instance, elem);
						}
						item.Unit = unit;
					}
					else if (unitRef == null)
					{
						reportError_ERROR_NUMERIC_ITEM_REFERS_NO_UNIT(instance, elem);
					}
					else
					{
						reportError_ERROR_UNIT_NOT_FOUND(instance, elem, unitRef);
					}
					
					// check numerator and denominator of fraction
					if (!nil && isFractionItem)
					{
						// A fraction whose numerator or denominator was missing, empty or not a
						// number still has null here.
						if (item.Numerator == null || item.Denominator == null)
						{	// NG
							reportError_ERROR_VALUE_OF_ITEM_NOT_SPECIFIED(instance, elem);
						}
					}
					userElem = item;
				}
				// isNumericItem
				else
				{
					// Falls back to other context attribute names when contextRef is missing.
					if (contextRef == null)
					{
						System.String numericContextRef = Utils.trim(elem.GetAttribute(W_NUMERICCONTEXT));
						System.String nonNumericContextRef = Utils.trim(elem.GetAttribute(W_NONNUMERICCONTEXT));
						// Non-numeric items prefer nonNumericContext, the reverse of the numeric
						// branch.
						if (nonNumericContextRef.Length > 0)
						{
							reportError_ERROR_INVALID_CONTEXT_REF_ATTRIBUTE_NAME(instance, elem);
							contextRef = nonNumericContextRef;
						}
						else if (nonNumericContextRef.Length == 0 && numericContextRef.Length > 0)
						{
							reportError_ERROR_INVALID_CONTEXT_REF_ATTRIBUTE_NAME(instance, elem);
							contextRef = numericContextRef;
						}
					}
					// A unitRef on a non-numeric item is reported and otherwise ignored.
					if (unitRef != null)
					{
						reportError_ERROR_NON_NUMERIC_ITEM_MUST_NOT_HAVE_UNIT_REF(instance, elem);
					}
					try
					{
						NonNumericItem item = createNonNumericItem(instance, elemDecl, elem, dupPrefixSet);
						userElem = item;
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, elem);
						return null;
					}
				}
				
				// context(cRef).
				Context context = (contextRef != null)?(Context) idToContextMap[contextRef]:null;
				// Context lookup uses the same id-to-object map as units. An id missing from the
				// map is reported as not found.
				if (context != null)
				{
					Item item = (Item) userElem;
					item.Context = context;
					
					// Checks time type of context.
					Period period = context.Period;
					if (period != null)
					{
						// An instant item needs an instant period. A duration item accepts either
						// a duration or a forever period.
						if (XBRLStringManager.isPeriodInstant(elemDecl.PeriodType) && period.PeriodType != PeriodType.PERIOD_TYPE_INSTANT)
						{
							reportError_ERROR_INVALID_PERIOD_FOR_INSTANT_ITEM
								(instance, elemDecl, elem);
						}
						else if (XBRLStringManager.isPeriodDulation((elemDecl.PeriodType)) && period.PeriodType != PeriodType.PERIOD_TYPE_DURATION && period.PeriodType != PeriodType.PERIOD_TYPE_FOREVER)
						{
							reportError_ERROR_INVALID_PERIOD_FOR_DURATION_ITEM
								(instance, elemDecl, elem);
						}
					}
				}
				else if (contextRef == null)
				{
					reportError_ERROR_ITEM_REFERS_NO_CONTEXT(instance, elem);
				}
				else
				{
					reportError_ERROR_CONTEXT_NOT_FOUND(instance, elem, contextRef);
				}
				
				// An item without a value gets the empty value (W_EMPTY).
				if (!nil && !isFractionItem && ((Item) userElem).SpecifiedValue == null)
				{
					// If the setter rejects the empty value with XBRLDataException, this is
					// reported as a missing value (12320). Other failures go to
					// dataModelCreationError.
					try
					{
						var item = (Item) userElem;
						item.SpecifiedValue = W_EMPTY;
					}
					catch(XBRLDataException e)
					{
						reportError_ERROR_VALUE_OF_ITEM_NOT_SPECIFIED(instance, elem);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, elem);
					}
				}
				
				// Items and tuples are keyed by their XML node so that footnote links can later be
				// bound to the matching facts.
				nodeToUserElemMap[elem] = userElem;
			}
			else
			{
				// case not item (case tuple)
				if (contextRef != null)
				{
					// A tuple with contextRef or unitRef is reported, but still built without
					// them.
					reportError_ERROR_TUPLE_MUST_NOT_HAVE_CONTEXT_REF(instance, elem);
				}
				if (unitRef != null)
				{
					reportError_ERROR_TUPLE_MUST_NOT_HAVE_UNIT_REF(instance, elem);
				}
				Tuple tuple;
				try
				{
					tuple = instance.createTuple(elemDecl);
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, elem);
					return null;
				}
				// Tuples are entered in the node map as items are, so footnotes can also point at
				// tuples.
				nodeToUserElemMap[elem] = tuple;
				userElem = tuple;
			}
			
			// id
			if (id != null)
			{
				try
				{
					// Set on items and tuples alike, after creation, so the setter sees the
					// finished element.
					userElem.Id = id;
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, elem);
				}
			}
			// nil
			if (nilStr != null)
			{
				// nilStr is null when nil was absent or invalid, so Nil is set only for an
				// accepted value.
				try
				{
					userElem.Nil = nil;
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, elem);
				}
			}
			
			// user attribute(user attribute)
			embedUserAttributes(userElem, elem, dupPrefixSet);
			
			return userElem;
		}
		
		private void  reportError_ERROR_ELEMENT_IS_NOT_USER_ELEMENT(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12404, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_NIL_ATTRIBUTE_VALUE(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12405, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_CONTEXT_REF_ATTRIBUTE_NAME(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12406, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_UNIT_FOR_MONETARY_ITEM(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12372, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_UNIT_FOR_SHARES_ITEM(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12373, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_NUMERIC_ITEM_REFERS_NO_UNIT(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12369, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_UNIT_NOT_FOUND(Instance instance, XmlElement elem, System.String uId)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12408, new System.String[]{uId}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_VALUE_OF_ITEM_NOT_SPECIFIED(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12320, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_NON_NUMERIC_ITEM_MUST_NOT_HAVE_UNIT_REF(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12333, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_PERIOD_FOR_INSTANT_ITEM(Instance instance, ElementDecl elemDecl, XmlElement elem)
		{
			XMLSchema_ schema = elemDecl.OwnerXMLSchema;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12370, new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), elemDecl.Name}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_PERIOD_FOR_DURATION_ITEM(Instance instance, ElementDecl elemDecl, XmlElement elem)
		{
			XMLSchema_ schema = elemDecl.OwnerXMLSchema;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12371, new System.String[]{schema.getTargetNamespaceOfIncludingSchema(), elemDecl.Name}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_ITEM_REFERS_NO_CONTEXT(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12368, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_CONTEXT_NOT_FOUND(Instance instance, XmlElement elem, System.String cId)
		{
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12407, new System.String[]{cId}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_TUPLE_MUST_NOT_HAVE_CONTEXT_REF(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lname = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			//tuple element must not have contextRef.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12334, new System.String[]{uri, lname}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_TUPLE_MUST_NOT_HAVE_UNIT_REF(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lname = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			// tuple element must not have unitRef.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12335, new System.String[]{uri, lname}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		// Embeds user attribute.
		private void  embedUserAttributes(UserElement userElem, XmlElement elem, Support.SetSupport dupPrefixSet)
		{
			Instance instance = userElem.OwnerInstance;
			
			// Checks if there is no errors
			XmlNamedNodeMap attrNodeMap = elem.Attributes;
			// This pass only reports problems. No attribute is removed, and the copying below
			// still sees all of them.
			for (int i1 = 0, imax1 = attrNodeMap.Count; i1 < imax1; i1++)
			{
				System.Xml.XmlNode attrNode = attrNodeMap.Item(i1);
				System.String uri = attrNode.NamespaceURI;
				System.String lName = attrNode.LocalName;
				
				// Attributes in a standard XBRL namespace, and xsi:type, are errors on facts. They
				// are reported, and processing of the element goes on.
				if (uri != null && XBRLStringManager.isXbrlStdNsURI(uri))
				{
					// Check for standard attribute, it is an error if it exists.
					System.String sysId = instance.SystemId;
					// The error is raised once for each offending attribute on the element.
					XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12339, new System.String[]{elem.NamespaceURI, elem.LocalName, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
				}
				else if (lName != null && XBRLStringManager.isXmlSchemaInsNsURI(uri) && typeSet.Contains(lName))
				{
					// In case of xsi:type
					System.String sysId = instance.SystemId;
					XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12346, new System.String[]{elem.NamespaceURI, elem.LocalName}, new System.Object[]{elem}, null, sysId, -1, -1));
				}
			}
			
			UserAttrList userAttrList = null;
			
			// The known attribute list depends on the element type. Other element types get no
			// list, and their attributes are always copied.
			InstanceElementType insElemType = userElem.ElementType;
			if (insElemType == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM)
			{
				userAttrList = XBRLUtils.USER_ATTR_LIST_NUMERIC_ITEM;
			}
			else if (insElemType == InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM)
			{
				userAttrList = XBRLUtils.USER_ATTR_LIST_NON_NUMERIC_ITEM;
			}
			else if (insElemType == InstanceElementType.ELEMENT_TYPE_TUPLE)
			{
				userAttrList = XBRLUtils.USER_ATTR_LIST_TUPLE;
			}
			
			// Attributes are copied into the model when the element type has no known attribute
			// list, or when the element carries attributes outside that list.
			if (userAttrList == null || XBRLUtils.needsToEmbedAttributesToDM(userAttrList, elem))
			{
				UserAttrList dmUserAttrList = userElem.UserAttrs;
				
				XBRLValidator validator = ((TaxonomySetImpl) instance.TaxonomySet).Validator;
				// The validator and the clashing prefixes are passed on, so attribute values that
				// are QNames can be checked and have their prefix rewritten.
				XBRLUtils.embedAttributesToDM(instance, dmUserAttrList, elem, dupPrefixSet, validator, errHandler, m_qNameResolver);
			}
		}
		
		private NumericItem createNumericItem(Instance instance, ElementDecl elemDecl, XmlElement elem, bool nil)
		{
			// gets precision and decimals
			System.String precision = XMLUtils.getAttribute(elem, W_PRECISION);
			// Both are read up front. The fraction branch only checks that they are absent.
			System.String decimals = XMLUtils.getAttribute(elem, W_DECIMALS);
			
			NumericItem item = instance.createNumericItem(elemDecl);
			
			// Fractions carry their value in child elements. Other numeric items carry it as
			// trimmed text content.
			bool isFraction = elemDecl.FractionItemDecl;
			System.String strVal;
			if (!isFraction)
			{
				// A value that trims to empty leaves SpecifiedValue unset. createUserElement later
				// stores the empty value for non-nil items.
				strVal = XMLUtils.getString(elem).Trim();
				// Setting both precision and decimals is reported, and then only precision is
				// stored. Missing both is an error only for non-nil items.
				if (precision != null && decimals != null)
				{
					reportError_ERROR_BOTH_PRECISION_AND_DECIMALS_SPECIFIED(instance, elem);
				}
				if (precision != null)
				{
					try
					{
						item.Precision = System.String.Intern(precision);
					}
					catch (XBRLDataException e1)
					{
						// A precision the setter rejects with XBRLDataException is reported as an
						// invalid precision (12544). Decimals below work the same way, with 12545.
						reportError_ERROR_INVALID_PRECISION_ATTRIBUTE_VALUE(instance, elem);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, elem);
					}
				}
				else if (decimals != null)
				{
					try
					{
						item.Decimals = System.String.Intern(decimals);
					}
					catch (XBRLDataException e1)
					{
						reportError_ERROR_INVALID_DECIMALS_ATTRIBUTE_VALUE(instance, elem);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, elem);
					}
				}
				else if (!nil)
				{
					// A nil item may omit both precision and decimals.
					reportError_ERROR_NEITHER_PRECISION_NOR_DECIMALS_SPECIFIED(instance, elem);
				}
				if (strVal.Length > 0)
				{
					try
					{
						item.SpecifiedValue = System.String.Intern(strVal);
					}
					catch (System.SystemException ex)
					{
						dataModelCreationError(ex, elem);
					}
				}
			}
			else
			{
				// Only direct numerator and denominator children in the instance namespace are
				// counted.
				XmlNodeList numeratorNodeList = XMLUtils.getChildElementsByTagNameNS(elem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_NUMERATOR);
				XmlNodeList denominatorNodeList = XMLUtils.getChildElementsByTagNameNS(elem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, W_DENOMINATOR);
				
				// Any precision or decimals on a fraction is reported, and neither value is
				// stored.
				if (precision != null || decimals != null)
				{
					reportError_ERROR_FRACTION_MUST_NOT_HAVE_PRECISION_AND_DECIMALS(instance, elem);
				}
				// A non-nil fraction needs exactly one numerator and one denominator. A nil
				// fraction must have neither.
				if (!nil && (numeratorNodeList.Count != 1 || denominatorNodeList.Count != 1) || nil && (numeratorNodeList.Count > 0 || denominatorNodeList.Count > 0))
				{
					// Non-nil needs exactly one numerator and denominator; nil must have none.
					reportError_ERROR_INVALID_FRACTION_ITEM_FORMAT(instance, elem);
				}
				// Both values are parsed in one try. A bad numerator therefore also leaves the
				// denominator unset.
				try
				{
					if (numeratorNodeList.Count > 0)
					{
						System.Xml.XmlElement numeElem = (System.Xml.XmlElement) numeratorNodeList.Item(0);
						System.String numerater = XMLUtils.getString(numeElem);
						if (numerater.Length > 0)
						{
							// Parsed as BigDecimal from the untrimmed text. A FormatException is
							// reported as an invalid fraction format.
							item.Numerator = new BigDecimal(numerater);
						}
					}
					if (denominatorNodeList.Count > 0)
					{
						System.Xml.XmlElement denoElem = (System.Xml.XmlElement) denominatorNodeList.Item(0);
						System.String denominator = XMLUtils.getString(denoElem);
						if (denominator.Length > 0)
						{
							// Empty text leaves the denominator null, which createUserElement then
							// reports as a missing value for non-nil fractions.
							item.Denominator = new BigDecimal(denominator);
						}
					}
				}
				catch (System.FormatException e)
				{
					reportError_ERROR_INVALID_FRACTION_ITEM_FORMAT(instance, elem);
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, elem);
				}
			}
			
			return item;
		}
		
		private void  reportError_ERROR_BOTH_PRECISION_AND_DECIMALS_SPECIFIED(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12331, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_PRECISION_ATTRIBUTE_VALUE(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12544, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_DECIMALS_ATTRIBUTE_VALUE(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12545, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_NEITHER_PRECISION_NOR_DECIMALS_SPECIFIED(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12321, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_FRACTION_MUST_NOT_HAVE_PRECISION_AND_DECIMALS(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12324, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  reportError_ERROR_INVALID_FRACTION_ITEM_FORMAT(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12375, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private NonNumericItem createNonNumericItem(Instance instance, ElementDecl elemDecl, XmlElement elem, Support.SetSupport dupPrefixSet)
		{
			// Gets xml:lang.
			System.String xmlLang = XMLUtils.getAttributeNS(elem, XBRLNamespaceURIs_Fields.XML_NS_URI, W_LANG);
			// Gets value.
			System.String specified = XMLUtils.getString(elem);
			// Gets precision.
			System.String precision = XMLUtils.getAttribute(elem, W_PRECISION);
			// Gets decimals.
			System.String decimals = XMLUtils.getAttribute(elem, W_DECIMALS);
			
			// Creates item.
			NonNumericItem item = instance.createNonNumericItem(elemDecl);
			
			// Precision and decimals.
			if (precision != null || decimals != null)
			{
				// Reported once for either attribute. Neither is stored on a non-numeric item.
				reportError_ERROR_NON_NUMERIC_ITEM_MUST_NOT_HAVE_PRECISION_AND_DECIMALS(instance, elem);
			}
			
			// QName value.
			bool isQName = elemDecl.QNameItemDecl;
			// QName values, or any value when a QName resolver is set, may get their prefix
			// rewritten to avoid clashing with duplicate prefixes.
			if ((isQName || m_qNameResolver != null) && specified.Length > 0)
			{
				// Runs for QName items, and for every non-empty value when a QName resolver is
				// set. The result replaces the value that is registered and stored below.
				specified = changePrefixIfNeeded(instance, elem, null, null, specified, isQName, dupPrefixSet);
			}
			
			// A QName value is stored only if its prefix resolves to a namespace. An undeclared
			// prefix leaves the value unset.
			if (specified.Length > 0 && (!isQName || registPrefixOfQNameItem(item, elem, specified)))
			{
				// An empty value is never stored here. createUserElement then stores the empty
				// value for a non-nil item.
				try
				{
					item.SpecifiedValue = System.String.Intern(specified);
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, elem);
				}
			}
			
			// Language
			if (xmlLang != null)
			{
				try
				{
					// xml:lang is stored separately from the value, and is set even when the value
					// was left unset.
					item.Language = System.String.Intern(xmlLang);
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, elem);
				}
			}
			
			return item;
		}
		
		private bool registPrefixOfQNameItem(Item item, XmlElement elem, System.String specified)
		{
			// Returns true when the QName's prefix resolves, or when it is empty and unbound. It
			// returns false when the prefix is declared nowhere or registration throws.
			Instance instance = item.OwnerInstance;
			
			// Trimmed again here, so surrounding whitespace does not become part of the prefix.
			specified = specified.Trim();
			System.String prefix = XMLUtils.getNamespacePrefix(specified);
			
			System.String nsURI = XMLUtils.getNamespaceURI(elem, prefix);
			// The prefix is first resolved against the element's own scope, then against the
			// bindings already registered on the instance.
			if (nsURI == null)
			{
				nsURI = instance.getNamespaceURI(prefix);
			}
			if (nsURI != null && nsURI.Length == 0)
			{
				nsURI = null;
			}
			// As for measures, only the first prefix seen for a namespace is registered, and
			// placeholder prefixes are skipped.
			if (nsURI != null && instance.getNamespacePrefix(nsURI) == null && !XBRLStringManager.isPhPrefix(prefix))
			{
				try
				{
					//'prefix':URI is associated.
					instance.putNamespacePrefix(nsURI, prefix);
				}
				catch (System.SystemException ex)
				{
					dataModelCreationError(ex, elem);
					return false;
				}
			}
			
			if (nsURI == null && prefix.Length > 0)
			{
				// namespace Prefix is not defined.
				reportError_ERROR_NO_NAMESPACE_DECL(instance, elem, prefix);
				// For "ex:Sales" with ex bound neither on the element nor on the instance, 12402
				// is reported and false returned.
				return false;
			}
			return true;
		}
		
		private void  reportError_ERROR_NON_NUMERIC_ITEM_MUST_NOT_HAVE_PRECISION_AND_DECIMALS(Instance instance, XmlElement elem)
		{
			System.String uri = elem.NamespaceURI;
			System.String lName = elem.LocalName;
			System.String sysId = instance.SystemId;
			
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12332, new System.String[]{uri, lName}, new System.Object[]{elem}, null, sysId, -1, -1));
		}
		
		private void  processLinks(Instance instance, DOMResource insDomRes, IDictionary nodeToUserElemMap, Support.SetSupport dupPrefixSet)
		{
			// With footnote links turned off, the fact map built earlier goes unused.
			if (procFootnoteLink)
			{
				System.String name = flProc.Name;
				System.Int16 type_Renamed = (System.Int16) flProc.LinkType;
				
				if (m_reportMessage)
				{
					// Progress message 4128 names the footnote processor and its link type.
					XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4128, new System.String[]{name}, new System.Object[]{type_Renamed}));
				}
				
				// The instance document itself is handed to the footnote processor only when the
				// instance can be changed and is valid.
				if (!instance.ReadOnly && !((Internal.XBRLDocumentInt) instance).Invalid)
				{
					// Documents that are read-only or invalid are not handed to the footnote
					// processor. Their links are not processed from this document.
					flProc.addDocument(insDomRes);
				}
				
				//Main Process
				System.String sysId = Utils.toEscapedAbsoluteURIString(instance.SystemId);
				// procInfo carries the fact map, this instance keyed by its escaped system id, the
				// DOM-to-document mapping and the clashing prefixes.
				ProcessInformation procInfo = new ProcessInformation();
				procInfo.nodeToUserElemMap = nodeToUserElemMap;
				procInfo.sysIdToInstanceMap[sysId] = instance;
				procInfo.docToLinkbaseMap.put(insDomRes.Document, instance);
				procInfo.xbrlDocToDupPrefixSetMap.addAll(instance, dupPrefixSet);
				try
				{
					// A linked document that fails to load is reported as an error instead of
					// ending processing.
					flProc.process(instance, procInfo);
				}
				catch (Pelvitia.XML.XBRL.XWand.Processor.Common.XMLDocumentNotLoadedException e)
				{
					// The message of this exception is the system id of the document that was not
					// loaded. It is reported with code 0.
					System.String[] msgs = new System.String[]{e.Message};
					XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, msgs, null));
				}
			}
		}
		
		
		override public XBRLErrorHandler ErrorHandler
		{
			set
			{
				XBRLErrorHandler err = value;
				// The handler is set on both processors, so footnote errors reach the same handler
				// as instance errors.
				base.ErrorHandler = err;
				flProc.ErrorHandler = err;
			}
			
		}
		override public XBRLEntityResolver EntityResolver
		{
			set
			{
				XBRLEntityResolver resolver = value;
				// Forwarded to the footnote processor too, so linked documents resolve through the
				// same resolver.
				base.EntityResolver = resolver;
				flProc.EntityResolver = resolver;
			}
			
		}
		/// <summary>
		/// A filter that accepts only tuples. It is used to collect every tuple in the instance for
		/// the content check.
		/// </summary>
		private class AnonymousClassInstanceElementFilter:InstanceElementFilter
		{
			/// <summary>
			/// The enclosing processor is kept only for the Enclosing_Instance property. accept
			/// does not use it.
			/// </summary>
			public AnonymousClassInstanceElementFilter(InstanceProcessor enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(InstanceProcessor enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private InstanceProcessor enclosingInstance;
			public InstanceProcessor Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			/// <summary>
			/// Tests only the element type, so any tuple is accepted, however deep in the tree it
			/// sits.
			/// </summary>
			public bool accept(InstanceElement insElem)
			{
				return insElem.ElementType == InstanceElementType.ELEMENT_TYPE_TUPLE;
			}
		}
	}
}
