/*
 * Sets up and configures an XBRL processing engine built from one schema processor, six linkbase
 * processors, an instance processor and three makers. The constructor creates one parser,
 * transformer, error handler and entity resolver and passes the same objects to every component.
 * Private setter-only properties then push a single setting out to the components that use it, so
 * they stay in step. After the components exist, the constructor applies defaults through
 * setProperty and then overlays recognised environment variables. getProperty reads back stored
 * values and builds the calculation-related answers from the current CalculationOption.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Processor.user;
using Pelvitia.XML.XBRL.XWand.Processor.LRR;
using Pelvitia.XML.XBRL.XWand.Processor.Instance;
using Pelvitia.XML.XBRL.Jaxp.Parsers;


namespace Pelvitia.XML.XBRL.XWand.Processor
{
	using QNameResolver = Pelvitia.XML.XBRL.XWand.Common.QNameResolver;
	
	[Guid("8E625AD0-7AE9-4bc1-BD96-4833F37CD569")]
	public partial class XBRLProcessor
	{
		
		/// <summary>
		/// Names of recognised properties; getProperty and setPropsFromSystemProps check names
		/// against this set before acting on them.
		/// </summary>
		private static readonly HashSetSupport propNameSet = null;
		
		/// <summary>
		/// Backing store for property values; getProperty reads every uncomputed answer from here,
		/// including the CalculationOption object the calculation-related names are built from.
		/// </summary>
		private XBRLPropertiesImpl xbrlProps;
		
		/// <summary>
		/// Shared with every processor and maker at construction, so replace it only through
		/// DocumentBuilder_int; assigning the field alone would leave the components holding the
		/// old parser.
		/// </summary>
		private DocumentBuilder parser;
		private Transformer transformer;
		
		private XBRLErrorHandler errHandler;
		private DefaultEntityResolver entResolver;
		private TaxonomySetResolver taxSetResolver;
		
		private QNameResolver qNameResolver;
		
		/// <summary>
		/// The constructor hands this same instance to XMLSchemaProcessor, so SkipSchemaURISet
		/// changes its contents in place and never swaps the object, keeping the processor's
		/// reference current.
		/// </summary>
		private HashSetSupport skipSchemaURISet;
		private bool validating;
		private bool xmlbase;
		private bool m_appendTestMode = false;
		private bool m_cloneTestModel = false;
		private bool m_reportMessage;
		
		private XBRLDataProperties m_xdProps;
		
		// Processors
		private XMLSchemaProcessor xsProc;
		private PresentationLinkProcessor plProc;
		private CalculationLinkProcessor clProc;
		private DefinitionLinkProcessor dlProc;
		private LabelLinkProcessor llProc;
		private ReferenceLinkProcessor rlProc;
		private UserRelationLinkProcessor ulProc;
		/// <summary>
		/// Handed to XMLSchemaProcessor at construction, so that processor sees any later changes
		/// to this list.
		/// </summary>
		private ArrayList lbProcList;
		
		// Makers
		private XMLSchemaMaker xsMaker;
		private LinkbaseMaker lbMaker;
		private InstanceProcessor insProc;
		private InstanceMaker insMaker;
		
		private TaxonomySetImporter m_taxImporter;
		
		private DOMResource m_insDomRes;
		private XWand.Instance.Instance m_instance;
		
		private XBRLValidator m_validator;
		
		private LRRBinder m_lrrBinder;
		
		private IList m_lrrValidationRuleList;
		
		/// <summary>
		/// Called first in the constructor so m_specVersion holds the latest spec version before
		/// any property is applied.
		/// </summary>
		private void InitBlock()
		{
			m_specVersion = XBRLPropertiesImpl.SPEC_VERSION_LATEST;
		}
		
		private bool m_addIsoLbAsXsChild;
		
		
		
		private bool m_expandStdSchemas;
		
		private bool m_useMultiThread;
		
		
		private string m_specVersion;
		
		private bool m_fixSchemaLocation;
		
		private bool m_fixXbrlStdSchemaSystemId;
		
		/// <summary>
		/// The literal "latest" is stored on the binder as null; any other string goes through
		/// unchanged. The setter dereferences m_lrrBinder, so the binder must exist before this is
		/// assigned.
		/// </summary>
		private string LrrVersionDate
		{
			set
			{
				if ("latest".Equals(value))
				{
					m_lrrBinder.VersionDate = null;
				}
				else
				{
					m_lrrBinder.VersionDate = value;
				}
			}
			
		}
		
		/// <summary>
		/// Reaches the schema, linkbase and instance processors but none of the makers.
		/// </summary>
		private bool LooseMode
		{
			set
			{
				xsProc.LooseMode = value;
				plProc.LooseMode = value;
				clProc.LooseMode = value;
				dlProc.LooseMode = value;
				llProc.LooseMode = value;
				rlProc.LooseMode = value;
				ulProc.LooseMode = value;
				insProc.LooseMode = value;
			}
			
		}
		
		
		private bool m_appendUserLinks;
		
		
		private static readonly int[] IGNORE_XSC_ERROR_CODES;
		
		private bool m_removeUnusedRoleRefs;
		private static readonly int[] IGNORE_XML_ERROR_CODES;
		
		/// <summary>
		/// Stores the parser, then hands it to the eight processors and three makers; the LRR
		/// binder gets it only when one exists, so this setter works before a binder is created.
		/// </summary>
		private DocumentBuilder DocumentBuilder_int
		{
			set
			{
				parser = value;
				xsProc.DocumentBuilder = parser;
				plProc.DocumentBuilder = parser;
				clProc.DocumentBuilder = parser;
				dlProc.DocumentBuilder = parser;
				llProc.DocumentBuilder = parser;
				rlProc.DocumentBuilder = parser;
				ulProc.DocumentBuilder = parser;
				insProc.DocumentBuilder = parser;
				
				xsMaker.DocumentBuilder = parser;
				lbMaker.DocumentBuilder = parser;
				insMaker.DocumentBuilder = parser;
				
				if (m_lrrBinder != null)
				{
					m_lrrBinder.DocumentBuilder = parser;
				}
			}
			
		}
		
		/// <summary>
		/// Same fan-out as DocumentBuilder_int, but the LRR binder never receives the transformer.
		/// </summary>
		private Transformer Transformer_int
		{
			set
			{
				transformer = value;
				xsProc.Transformer = transformer;
				plProc.Transformer = transformer;
				clProc.Transformer = transformer;
				dlProc.Transformer = transformer;
				llProc.Transformer = transformer;
				rlProc.Transformer = transformer;
				ulProc.Transformer = transformer;
				insProc.Transformer = transformer;
				
				xsMaker.Transformer = transformer;
				lbMaker.Transformer = transformer;
				insMaker.Transformer = transformer;
			}
			
		}
		
		/// <summary>
		/// Rebuilds the set: it clears it, restores the built-in SKIP_SCHEMA_URIS, then adds the
		/// caller's URIs. The built-ins therefore cannot be removed, and an empty collection, such
		/// as the constructor's default, leaves exactly the built-ins.
		/// </summary>
		private ICollection SkipSchemaURISet
		{
			set
			{
				skipSchemaURISet.Clear();
				for (int i = 0; i < XBRLWords_Fields.SKIP_SCHEMA_URIS.Length; ++i)
				{
					skipSchemaURISet.Add(XBRLWords_Fields.SKIP_SCHEMA_URIS[i]);
				}
				skipSchemaURISet.AddAll(value);
			}
			
		}
		
		/// <summary>
		/// Only the six linkbase processors take this flag; the schema and instance processors do
		/// not.
		/// </summary>
		private bool ProcessUserLinkbaseEnabled
		{
			set
			{
				plProc.ProcessUserLinkbaseEnabled = value;
				clProc.ProcessUserLinkbaseEnabled = value;
				dlProc.ProcessUserLinkbaseEnabled = value;
				llProc.ProcessUserLinkbaseEnabled = value;
				rlProc.ProcessUserLinkbaseEnabled = value;
				ulProc.ProcessUserLinkbaseEnabled = value;
			}
			
		}
		
		/// <summary>
		/// Also saved in m_appendUserLinks so the class can read it back later; sent to the schema,
		/// linkbase and instance processors but not to the makers.
		/// </summary>
		private bool AppendLinksEnabled
		{
			set
			{
				bool appendLinksEnabled = value;
				m_appendUserLinks = appendLinksEnabled;
				xsProc.AppendLinksEnabled = appendLinksEnabled;
				plProc.AppendLinksEnabled = appendLinksEnabled;
				clProc.AppendLinksEnabled = appendLinksEnabled;
				dlProc.AppendLinksEnabled = appendLinksEnabled;
				llProc.AppendLinksEnabled = appendLinksEnabled;
				rlProc.AppendLinksEnabled = appendLinksEnabled;
				ulProc.AppendLinksEnabled = appendLinksEnabled;
				insProc.AppendLinksEnabled = appendLinksEnabled;
			}
			
		}
		
		/// <summary>
		/// Instance-level settings such as this one go to both insProc and insMaker, so reading and
		/// writing instances apply the same checks.
		/// </summary>
		private bool CheckConsistencyEnabled
		{
			set
			{
				insProc.CheckConsistencyEnabled = value;
				insMaker.CheckConsistencyEnabled = value;
			}
			
		}
		
		private bool CheckCalculationEnabled
		{
			set
			{
				insProc.CheckCalculationEnabled = value;
				insMaker.CheckCalculationEnabled = value;
			}
			
		}
		
		/// <summary>
		/// Cycle checking is set on the presentation, calculation, definition and user-relation
		/// processors and on the schema and linkbase makers; the label and reference processors are
		/// left out.
		/// </summary>
		private bool CheckCycles
		{
			set
			{
				plProc.CheckCycles = value;
				clProc.CheckCycles = value;
				dlProc.CheckCycles = value;
				ulProc.CheckCycles = value;
				xsMaker.CheckCycles = value;
				lbMaker.CheckCycles = value;
			}
			
		}
		
		/// <summary>
		/// Only the schema and instance processors perform schema validation, so only they receive
		/// the flag.
		/// </summary>
		private bool SchemaValidationEnabled
		{
			set
			{
				xsProc.SchemaValidationEnabled = value;
				insProc.SchemaValidationEnabled = value;
			}
			
		}
		
		/// <summary>
		/// Saved in xmlbase as well as sent to every processor and maker.
		/// </summary>
		private bool XMLBase
		{
			set
			{
				xmlbase = value;
				xsProc.XMLBase = value;
				plProc.XMLBase = value;
				clProc.XMLBase = value;
				dlProc.XMLBase = value;
				llProc.XMLBase = value;
				rlProc.XMLBase = value;
				ulProc.XMLBase = value;
				insProc.XMLBase = value;
				xsMaker.XMLBase = value;
				lbMaker.XMLBase = value;
				insMaker.XMLBase = value;
			}
			
		}
		
		private bool ValidateTupleEnabled
		{
			set
			{
				insProc.ValidateTupleEnabled = value;
				insMaker.ValidateTupleEnabled = value;
			}
			
		}
		
		private IList Comments
		{
			set
			{
				xsMaker.Comments = value;
				lbMaker.Comments = value;
				insMaker.Comments = value;
			}
			
		}
		
		private bool OutputRelativePath
		{
			set
			{
				xsMaker.OutputRelativePath = value;
				lbMaker.OutputRelativePath = value;
				insMaker.OutputRelativePath = value;
			}
			
		}
		
		private bool OutputVerboseXML
		{
			set
			{
				xsMaker.OutputVerboseXML = value;
				lbMaker.OutputVerboseXML = value;
				insMaker.OutputVerboseXML = value;
			}
			
		}
		
		/// <summary>
		/// Changes the CalculationOption objects that insProc and insMaker already hold rather than
		/// replacing them. A later CalculationOption assignment discards these changes.
		/// </summary>
		private short ContributingItemType
		{
			set
			{
				insProc.CalculationOption.ContributingItemType = value;
				insMaker.CalculationOption.ContributingItemType = value;
			}
			
		}
		
		private bool IncompleteCalculationIgnored
		{
			set
			{
				insProc.CalculationOption.IncompleteCalculationIgnored = value;
				insMaker.CalculationOption.IncompleteCalculationIgnored = value;
			}
			
		}
		
		private bool ComputationErrorAllowed
		{
			set
			{
				insProc.CalculationOption.ComputationErrorAllowed = value;
				insMaker.CalculationOption.ComputationErrorAllowed = value;
			}
			
		}
		
		/// <summary>
		/// Gives both components the same object, so later calls to ContributingItemType,
		/// IncompleteCalculationIgnored or ComputationErrorAllowed change one shared option, once
		/// from each side.
		/// </summary>
		private CalculationOption CalculationOption
		{
			set
			{
				insProc.CalculationOption = value;
				insMaker.CalculationOption = value;
			}
			
		}
		
		private bool IdAttrDeclCheckEnabled
		{
			set
			{
				xsProc.IdAttrDeclCheckEnabled = value;
				xsMaker.IdAttrDeclCheckEnabled = value;
			}
			
		}
		
		private bool DuplicationCheckEnabled
		{
			set
			{
				insProc.DuplicationCheckEnabled = value;
				insMaker.DuplicationCheckEnabled = value;
			}
			
		}
		
		private short XLinkElementOrder
		{
			set
			{
				xsMaker.XLinkElementOrder = value;
				lbMaker.XLinkElementOrder = value;
				insMaker.XLinkElementOrder = value;
			}
			
		}
		
		private bool EmbedCopyrightEnabled
		{
			set
			{
				xsMaker.EmbedCopyrightEnabled = value;
				lbMaker.EmbedCopyrightEnabled = value;
				insMaker.EmbedCopyrightEnabled = value;
			}
			
		}
		
		/// <summary>
		/// Saved in m_reportMessage and sent to every processor and maker.
		/// </summary>
		private bool ReportMessage
		{
			set
			{
				m_reportMessage = value;
				xsProc.ReportMessage = value;
				plProc.ReportMessage = value;
				clProc.ReportMessage = value;
				dlProc.ReportMessage = value;
				llProc.ReportMessage = value;
				rlProc.ReportMessage = value;
				ulProc.ReportMessage = value;
				insProc.ReportMessage = value;
				
				xsMaker.ReportMessage = value;
				lbMaker.ReportMessage = value;
				insMaker.ReportMessage = value;
			}
			
		}
		
		private bool ReportCalculationErrorAsWarning
		{
			set
			{
				insProc.ReportCalculationErrorAsWarning = value;
				insMaker.ReportCalculationErrorAsWarning = value;
			}
			
		}
		
		private bool OmitDefaultAttribute
		{
			set
			{
				xsMaker.OmitDefaultAttribute = value;
				lbMaker.OmitDefaultAttribute = value;
				insMaker.OmitDefaultAttribute = value;
			}
			
		}
		
		/// <summary>
		/// Assigning null builds a fresh default DocumentBuilder, so components never receive a
		/// null parser.
		/// </summary>
		public virtual DocumentBuilder Parser
		{
			get
			{
				return parser;
			}
			
			set
			{
				if (value == null)
				{
					value = this.newDocumentBuilder();
				}
				this.DocumentBuilder_int = value;
			}
			
		}
		
		/// <summary>
		/// As with Parser, null is replaced with a new default Transformer before it is sent to the
		/// components.
		/// </summary>
		public virtual Transformer Transformer
		{
			get
			{
				return transformer;
			}
			
			set
			{
				if (value == null)
				{
					value = this.newTransformer();
				}
				Transformer_int = value;
			}
			
		}
		
		/// <summary>
		/// Returns the caller-supplied resolver held inside entResolver if there is one; otherwise
		/// returns the default resolver itself, so the getter never returns null.
		/// </summary>
		public virtual XBRLEntityResolver EntityResolver
		{
			get
			{
				lock(this)
				{
					XBRLEntityResolver ret;
					if ((ret = entResolver.EntityResolver) != null)
					{
						return ret;
					}
					return entResolver;
				}
			}
			
			// Only the inner resolver of entResolver changes. Every component is reassigned the
			// same entResolver instance, so the object they hold stays the same. Setting null
			// makes the getter return the default resolver again.
			set
			{
				lock(this)
				{
					entResolver.EntityResolver = value;
					xsProc.EntityResolver = entResolver;
					plProc.EntityResolver = entResolver;
					clProc.EntityResolver = entResolver;
					dlProc.EntityResolver = entResolver;
					llProc.EntityResolver = entResolver;
					rlProc.EntityResolver = entResolver;
					ulProc.EntityResolver = entResolver;
					insProc.EntityResolver = entResolver;
					
					xsMaker.EntityResolver = entResolver;
					lbMaker.EntityResolver = entResolver;
					insMaker.EntityResolver = entResolver;
				}
			}
		}
		
		/// <summary>
		/// Order matters here. The parser and transformer must exist before the components that
		/// take them. skipSchemaURISet must be filled before XMLSchemaProcessor receives it.
		/// Defaults can be applied only once every component exists to receive them.
		/// </summary>
		public XBRLProcessor()
		{
			
			InitBlock();
			// Create parser, transformer
			parser = newDocumentBuilder();
			transformer = newTransformer();
			
			// Create XBRLProcessorProperties object
			xbrlProps = new XBRLPropertiesImpl();
			
			// create XBRLDataProperties object
			m_xdProps = new XBRLDataProperties();
			
			// create error handler
			errHandler = new DefaultErrorHandler();
			
			// create entity resolver
			entResolver = new DefaultEntityResolver();
			
			// create taxonomy set resolver
			taxSetResolver = new DefaultTaxonomySetResolver();
			
			// create QName resolver
			qNameResolver = null;
			
			lbProcList = new ArrayList();
			
			skipSchemaURISet = new HashSetSupport();
			for (int i = 0; i < XBRLWords_Fields.SKIP_SCHEMA_URIS.Length; i++)
			{
				skipSchemaURISet.Add(XBRLWords_Fields.SKIP_SCHEMA_URIS[i]);
			}
			
			// create processors
			xsProc = new XMLSchemaProcessor(parser, transformer, lbProcList, skipSchemaURISet, errHandler, entResolver, taxSetResolver, qNameResolver);
			
			plProc = new PresentationLinkProcessor(parser, transformer, errHandler, entResolver, qNameResolver);
			
			clProc = new CalculationLinkProcessor(parser, transformer, errHandler, entResolver, qNameResolver);
			
			dlProc = new DefinitionLinkProcessor(parser, transformer, errHandler, entResolver, qNameResolver);
			
			llProc = new LabelLinkProcessor(parser, transformer, errHandler, entResolver, qNameResolver);
			
			rlProc = new ReferenceLinkProcessor(parser, transformer, errHandler, entResolver, qNameResolver);
			
			ulProc = new UserRelationLinkProcessor(parser, transformer, errHandler, entResolver, qNameResolver);
			
			xsMaker = new XMLSchemaMaker(parser, transformer, errHandler, entResolver);
			
			lbMaker = new LinkbaseMaker(parser, transformer, errHandler, entResolver);
			
			insProc = new InstanceProcessor(parser, transformer, errHandler, entResolver, qNameResolver);
			
			insMaker = new InstanceMaker(parser, transformer, errHandler, entResolver);
			
			m_taxImporter = new TaxonomySetImporter(errHandler);
			
			// set default properties
			try
			{
				setProperty(XBRLProperties_Fields.PARSER, parser);
				setProperty(XBRLProperties_Fields.TRANSFORMER, transformer);
				
				// An empty set here means the skip list holds only the built-in URIs after
				// SkipSchemaURISet rebuilds it.
				setProperty(XBRLProperties_Fields.SKIP_SCHEMA_URIS, new HashSetSupport());
				
				setProperty(XBRLProperties_Fields.COMMENTS, new ArrayList());
				
				setProperty(XBRLProperties_Fields.PROCESS_PRESENTATION_LINK, XBRLProperties_Fields.YES);
				setProperty(XBRLProperties_Fields.PROCESS_CALCULATION_LINK, XBRLProperties_Fields.YES);
				setProperty(XBRLProperties_Fields.PROCESS_DEFINITION_LINK, XBRLProperties_Fields.YES);
				setProperty(XBRLProperties_Fields.PROCESS_LABEL_LINK, XBRLProperties_Fields.YES);
				setProperty(XBRLProperties_Fields.PROCESS_REFERENCE_LINK, XBRLProperties_Fields.YES);
				setProperty(XBRLProperties_Fields.PROCESS_FOOTNOTE_LINK, XBRLProperties_Fields.YES);
				
				setProperty(XBRLProperties_Fields.PROCESS_USER_LINKBASE, XBRLProperties_Fields.YES);
				
				setProperty(XBRLProperties_Fields.CHECK_ITEM_CONSISTENCY, XBRLProperties_Fields.YES);
				setProperty(XBRLProperties_Fields.CHECK_CALCULATION, XBRLProperties_Fields.YES);
				setProperty(XBRLProperties_Fields.CHECK_NETWORK_CYCLES, XBRLProperties_Fields.YES);
				
				setProperty(XBRLProperties_Fields.VALIDATE_TUPLE_CONTENT, XBRLProperties_Fields.YES);
				
				setProperty(XBRLProperties_Fields.OUTPUT_RELATIVE_PATH, XBRLProperties_Fields.YES);
				setProperty(XBRLProperties_Fields.OUTPUT_VERBOSE_XML, XBRLProperties_Fields.NO);
				
				setProperty(XBRLProperties_Fields.NORMALIZE_VALUE, XBRLProperties_Fields.NO);
				
				setProperty(XBRLProperties_Fields.CALCULATION_OPTION, new CalculationOption());
				
				setProperty(XBRLProperties_Fields.CHECK_ID_ATTR_DECL, XBRLProperties_Fields.NO);
				
				setProperty(XBRLProperties_Fields.CHECK_DUPLICATE_ITEM_TUPLE, XBRLProperties_Fields.NO);
				
				setProperty(XBRLProperties_Fields.MERGE_INCLUDED_SCHEMA, XBRLProperties_Fields.YES);
				
				setProperty(XBRLProperties_Fields.PERFORM_SCHEMA_VALIDATION, XBRLProperties_Fields.NO);
				
				setProperty("http://www.pelvitia.com/xml/xwand/id-mode", "loose");
				setProperty("http://www.pelvitia.com/xml/xwand/validating", XBRLProperties_Fields.YES);
				// The software version is written straight into xbrlProps rather than through
				// setProperty.
				xbrlProps.setProperty("http://www.pelvitia.com/xml/xwand/software-version", XBRLWords_Fields.SOFTWARE_VERSION);
				setProperty("http://www.pelvitia.com/xml/xwand/process-xml-base", XBRLProperties_Fields.NO);
				setProperty("http://www.pelvitia.com/xml/xwand/auto-namespace-correction", XBRLProperties_Fields.NO);
				setProperty("http://www.pelvitia.com/xml/xwand/xlink-element-order", "each-link");
				setProperty("http://www.pelvitia.com/xml/xwand/embed-copyright", XBRLProperties_Fields.YES);
				
				// properties about metadata
				setProperty("http://www.pelvitia.com/xml/xwand/process-lrr", XBRLProperties_Fields.NO);
				// The literal "latest" is what the LrrVersionDate setter maps to null.
				setProperty("http://www.pelvitia.com/xml/xwand/lrr-version-date", "latest");
				
				// whether message is reported or not
				setProperty("http://www.pelvitia.com/xml/xwand/report-message", XBRLProperties_Fields.YES);
				
				setProperty("http://www.pelvitia.com/xml/xwand/lrr-validation-rules", new ArrayList());
				
				setProperty("http://www.pelvitia.com/xml/xwand/add-iso-lb-as-xs-child", XBRLProperties_Fields.NO);
				
				setProperty("http://www.pelvitia.com/xml/xwand/expand-std-schemas", XBRLProperties_Fields.NO);
				
				setProperty("http://www.pelvitia.com/xml/xwand/use-multi-thread", XBRLProperties_Fields.NO);
				
				
				
				setProperty("http://www.pelvitia.com/xml/xwand/append-user-link", XBRLProperties_Fields.NO);
				
				
				setProperty("http://www.pelvitia.com/xml/xwand/spec-version", XBRLPropertiesImpl.SPEC_VERSION_LATEST);
				
				setProperty("http://www.pelvitia.com/xml/xwand/fix-schema-location", XBRLProperties_Fields.YES);
				
				// whether or not to fix or not the system id of xbrl's standard schema file
				setProperty("http://www.pelvitia.com/xml/xwand/fix-xbrl-std-schema-system-id", XBRLProperties_Fields.NO);
				
				setProperty("http://www.pelvitia.com/xml/xwand/report-calculation-error-as-warning", XBRLProperties_Fields.NO);
				
				setProperty("http://www.pelvitia.com/xml/xwand/omit-default-attribute", XBRLProperties_Fields.NO);
				
				setProperty("http://www.pelvitia.com/xml/xwand/remove-unused-role-refs-and-arcrole-refs", XBRLProperties_Fields.NO);
				
				// Environment overrides are applied after every default so they win. Any exception
				// is swallowed, so a bad environment still yields a usable processor.
				try
				{
					setPropsFromSystemProps();
				}
				catch (System.Exception)
				{
					// ignored.
				}
			}
			catch (XBRLProcessorException e)
			{
				// Defaults failing is treated as fatal: the checked processor exception is
				// rewrapped as SystemException with the original as inner exception.
				throw new System.SystemException(e.Message, e);
			}
			
		}
		
		private DocumentBuilder newDocumentBuilder()
		{
			return new DocumentBuilder(false, true, false);
		}
		
		private Transformer newTransformer()
		{
			return new Transformer();
		}
		
		/// <summary>
		/// Walks the environment variables and applies only those whose name exactly matches a
		/// recognised property. For example, a variable named like the report-message property URI
		/// would override that default with its string value. Each setProperty failure is ignored
		/// on its own, so one rejected value does not stop the rest.
		/// </summary>
		private void setPropsFromSystemProps()
		{
			NameValueCollection props = GetProperties();
			System.Collections.IEnumerator enu = props.Keys.GetEnumerator();
			while (enu.MoveNext())
			{
				string name = (string) enu.Current;
				string value_Renamed = props[name];
				if (propNameSet.Contains(name))
				{
					try
					{
						setProperty(name, value_Renamed);
					}
					catch (XBRLProcessorException)
					{
						// ignored
					}
				}
			}
		}
		
		/// <summary>
		/// Copies every environment variable into a NameValueCollection, turning keys and values
		/// into strings with ToString and pairing them by position.
		/// </summary>
		private NameValueCollection GetProperties()
		{
			NameValueCollection Source = new NameValueCollection();
			ArrayList EnvironmentKeys = new ArrayList(System.Environment.GetEnvironmentVariables().Keys);
			ArrayList EnvironmentValues = new ArrayList(System.Environment.GetEnvironmentVariables().Values);
			for (int i = 0; i < EnvironmentKeys.Count; i++) Source.Add(EnvironmentKeys[i].ToString(), EnvironmentValues[i].ToString());
			return Source;
		}
		
		/// <summary>
		/// Locks on this, matching the EntityResolver accessors. A null name throws. An unknown
		/// name is reported to errHandler, and processing continues if the handler returns. Three
		/// calculation names are computed from the stored CalculationOption; every other name is
		/// read from xbrlProps.
		/// </summary>
		public virtual object getProperty(string name)
		{
			lock(this)
			{
				if (name == null)
				{
					throw new System.NullReferenceException();
				}
				
				if (!propNameSet.Contains(name))
				{
					reportError_ERROR_UNKNOWN_PROPERTY_NAME(name);
				}
				
				CalculationOption calcOption = (CalculationOption) xbrlProps.getProperty(XBRLProperties_Fields.CALCULATION_OPTION);
				
				// The numeric type maps to a constant: 0 gives SPECIFIED_ONLY, 1 gives
				// SPECIFIED_THEN_CALCULATED, 2 gives CALCULATED_THEN_SPECIFIED. For example, a
				// value of 1 returns CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED.
				if (name.Equals(XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE))
				{
					if (calcOption.ContributingItemType == 0)
					{
						return XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY;
					}
					else if (calcOption.ContributingItemType == 1)
					{
						return XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED;
					}
					else if (calcOption.ContributingItemType == 2)
					{
						return XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED;
					}
					else
					{
						// Any other stored value is reported as an error, and null is returned if
						// the handler lets execution continue.
						string[] msgs = new string[]{"Unknown contributing item type"};
						XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, msgs, null));
						return null;
					}
				}
				else if (name.Equals(XBRLProperties_Fields.IGNORE_INCOMPLETE_CALCULATION))
				{
					// Boolean options come back as the same YES or NO constants that setProperty
					// is given, so a value read here can be passed back unchanged.
					return (calcOption.IncompleteCalculationIgnored)?XBRLProperties_Fields.YES:XBRLProperties_Fields.NO;
				}
				else if (name.Equals(XBRLProperties_Fields.ALLOW_COMPUTATION_ERROR))
				{
					return (calcOption.ComputationErrorAllowed)?XBRLProperties_Fields.YES:XBRLProperties_Fields.NO;
				}
				else
				{
					return xbrlProps.getProperty(name);
				}
			}
		}

		/// <summary>
		/// Sends the property name as the only message argument with a fixed error code; whether
		/// the caller continues depends on how errHandler treats errors.
		/// </summary>
		private void reportError_ERROR_UNKNOWN_PROPERTY_NAME(string name)
        {
			string[] msgs = new string[]{name};
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12576, msgs, null));
		}
	}
}
