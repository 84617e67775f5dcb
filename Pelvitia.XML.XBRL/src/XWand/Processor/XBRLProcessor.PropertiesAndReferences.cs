/*
 * Lets callers configure the processor through property name URIs, load a taxonomy set from schema
 * sources and write an instance out, and turns an instance's reference elements into the ids and
 * sources a load needs. setProperty checks the name against propNameSet and routes the value
 * through applyProperty to the sub-processors, makers and fields it controls. It then records the
 * value in xbrlProps. Every report goes to errHandler, which the ErrorHandler setter hands to each
 * sub-processor and maker, and entResolver is asked about each input or output location before the
 * location itself is used. The reference helpers produce escaped absolute ids, getXSSources and
 * getLBSources turn them into sources, and checkNamespace uses the same id-to-namespace map to
 * compare each schema's target namespace with what the instance stated. setProperty, saveInstance
 * and the ErrorHandler setter all lock on the processor.
 */
using System;
using System.Collections;
using System.Xml;

using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Processor
{
	using XWandInstance = Pelvitia.XML.XBRL.XWand.Instance.Instance;
	using CalculationOption = Pelvitia.XML.XBRL.XWand.Instance.CalculationOption;
	using LRRBinder = Pelvitia.XML.XBRL.XWand.Processor.LRR.LRRBinder;
	using MakerBase = Pelvitia.XML.XBRL.XWand.Processor.Common.MakerBase;

	/// <summary>
	/// Property handling, the single-schema entry points, instance saving and the helpers that
	/// read the schema and linkbase references of an instance.
	/// </summary>
	public partial class XBRLProcessor
	{
		/// <summary>
		/// Processor-specific property names beyond XBRLProperties_Fields. A new name needs an
		/// entry in the static constructor's list and a branch in applyProperty; otherwise
		/// setProperty either reports it as unknown or stores it in xbrlProps without applying it.
		/// The id mode takes "loose" or "strict".
		/// </summary>
		private const string PROP_ID_MODE = "http://www.pelvitia.com/xml/xwand/id-mode";
		private const string PROP_VALIDATING = "http://www.pelvitia.com/xml/xwand/validating";
		/// <summary>
		/// Any value set for this name fails in applyProperty and is reported with 12577, so it
		/// never reaches xbrlProps.
		/// </summary>
		private const string PROP_SOFTWARE_VERSION = "http://www.pelvitia.com/xml/xwand/software-version";
		private const string PROP_PROCESS_XML_BASE = "http://www.pelvitia.com/xml/xwand/process-xml-base";
		private const string PROP_AUTO_NS_CORRECTION = "http://www.pelvitia.com/xml/xwand/auto-namespace-correction";
		/// <summary>
		/// Takes "each-link" or "loc-res-arc"; any other string is reported as an invalid value.
		/// </summary>
		private const string PROP_XLINK_ELEMENT_ORDER = "http://www.pelvitia.com/xml/xwand/xlink-element-order";
		private const string PROP_EMBED_COPYRIGHT = "http://www.pelvitia.com/xml/xwand/embed-copyright";
		/// <summary>
		/// Switching this on creates the LRR binder once and keeps it. Switching it off drops the
		/// binder, and the next switch on builds a new one.
		/// </summary>
		private const string PROP_PROCESS_LRR = "http://www.pelvitia.com/xml/xwand/process-lrr";
		/// <summary>
		/// Stored in xbrlProps even while LRR processing is off, and read back from there when the
		/// binder is created, so it may be set before or after the switch.
		/// </summary>
		private const string PROP_LRR_VERSION_DATE = "http://www.pelvitia.com/xml/xwand/lrr-version-date";
		private const string PROP_REPORT_MESSAGE = "http://www.pelvitia.com/xml/xwand/report-message";
		private const string PROP_LRR_VALIDATION_RULES = "http://www.pelvitia.com/xml/xwand/lrr-validation-rules";
		private const string PROP_ADD_ISO_LB_AS_XS_CHILD = "http://www.pelvitia.com/xml/xwand/add-iso-lb-as-xs-child";
		private const string PROP_EXPAND_STD_SCHEMAS = "http://www.pelvitia.com/xml/xwand/expand-std-schemas";
		private const string PROP_USE_MULTI_THREAD = "http://www.pelvitia.com/xml/xwand/use-multi-thread";
		private const string PROP_APPEND_USER_LINK = "http://www.pelvitia.com/xml/xwand/append-user-link";
		/// <summary>
		/// The value must be one of XBRLPropertiesImpl.ALL_SPEC_VERSIONS; getXSSources also passes
		/// it to the schema lookups.
		/// </summary>
		private const string PROP_SPEC_VERSION = "http://www.pelvitia.com/xml/xwand/spec-version";
		private const string PROP_FIX_SCHEMA_LOCATION = "http://www.pelvitia.com/xml/xwand/fix-schema-location";
		private const string PROP_FIX_STD_SCHEMA_SYSTEM_ID = "http://www.pelvitia.com/xml/xwand/fix-xbrl-std-schema-system-id";
		private const string PROP_CALC_ERROR_AS_WARNING = "http://www.pelvitia.com/xml/xwand/report-calculation-error-as-warning";
		private const string PROP_OMIT_DEFAULT_ATTRIBUTE = "http://www.pelvitia.com/xml/xwand/omit-default-attribute";
		private const string PROP_REMOVE_UNUSED_ROLE_REFS = "http://www.pelvitia.com/xml/xwand/remove-unused-role-refs-and-arcrole-refs";

		// which link processors take part in a load
		private bool m_procPresentation, m_procCalculation, m_procDefinition, m_procLabel, m_procReference, m_procUser;

		/// <summary>
		/// Fills the set of names setProperty accepts; the list has to match the branches of
		/// applyProperty.
		/// </summary>
		static XBRLProcessor()
		{
			propNameSet = new HashSetSupport();
			string[] names = new string[] {
				XBRLProperties_Fields.PARSER, XBRLProperties_Fields.TRANSFORMER, XBRLProperties_Fields.SKIP_SCHEMA_URIS,
				XBRLProperties_Fields.COMMENTS, XBRLProperties_Fields.PROCESS_PRESENTATION_LINK,
				XBRLProperties_Fields.PROCESS_CALCULATION_LINK, XBRLProperties_Fields.PROCESS_DEFINITION_LINK,
				XBRLProperties_Fields.PROCESS_LABEL_LINK, XBRLProperties_Fields.PROCESS_REFERENCE_LINK,
				XBRLProperties_Fields.PROCESS_FOOTNOTE_LINK, XBRLProperties_Fields.PROCESS_USER_LINKBASE,
				XBRLProperties_Fields.CHECK_ITEM_CONSISTENCY, XBRLProperties_Fields.CHECK_CALCULATION,
				XBRLProperties_Fields.CHECK_NETWORK_CYCLES, XBRLProperties_Fields.VALIDATE_TUPLE_CONTENT,
				XBRLProperties_Fields.OUTPUT_RELATIVE_PATH, XBRLProperties_Fields.OUTPUT_VERBOSE_XML,
				XBRLProperties_Fields.NORMALIZE_VALUE, XBRLProperties_Fields.CALCULATION_OPTION,
				XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE, XBRLProperties_Fields.IGNORE_INCOMPLETE_CALCULATION,
				XBRLProperties_Fields.ALLOW_COMPUTATION_ERROR, XBRLProperties_Fields.CHECK_ID_ATTR_DECL,
				XBRLProperties_Fields.CHECK_DUPLICATE_ITEM_TUPLE, XBRLProperties_Fields.MERGE_INCLUDED_SCHEMA,
				XBRLProperties_Fields.PERFORM_SCHEMA_VALIDATION,
				PROP_ID_MODE, PROP_VALIDATING, PROP_SOFTWARE_VERSION, PROP_PROCESS_XML_BASE, PROP_AUTO_NS_CORRECTION,
				PROP_XLINK_ELEMENT_ORDER, PROP_EMBED_COPYRIGHT, PROP_PROCESS_LRR, PROP_LRR_VERSION_DATE,
				PROP_REPORT_MESSAGE, PROP_LRR_VALIDATION_RULES, PROP_ADD_ISO_LB_AS_XS_CHILD, PROP_EXPAND_STD_SCHEMAS,
				PROP_USE_MULTI_THREAD, PROP_APPEND_USER_LINK, PROP_SPEC_VERSION, PROP_FIX_SCHEMA_LOCATION,
				PROP_FIX_STD_SCHEMA_SYSTEM_ID, PROP_CALC_ERROR_AS_WARNING, PROP_OMIT_DEFAULT_ATTRIBUTE,
				PROP_REMOVE_UNUSED_ROLE_REFS };
			for (int i = 0; i < names.Length; i++)
			{
				propNameSet.Add(names[i]);
			}
			// no compiler or parser code is ignored
			IGNORE_XSC_ERROR_CODES = new int[0];
			IGNORE_XML_ERROR_CODES = new int[0];
		}

		/// <summary>
		/// The handler that gets every error, warning and message. Setting null installs the
		/// default handler, which throws on errors.
		/// </summary>
		public virtual XBRLErrorHandler ErrorHandler
		{
			get
			{
				return errHandler;
			}
			set
			{
				// Shares the processor's lock with setProperty and saveInstance, so neither of
				// them runs while only some collaborators have the new handler.
				lock (this)
				{
					// Null falls back to a new DefaultErrorHandler, so errHandler is never null
					// after a set and the getter never returns the null that was passed.
					errHandler = value != null ? value : new DefaultErrorHandler();
					// Each sub-processor, each maker and the taxonomy importer keeps its own
					// reference, so every one of them is updated here for their reports to reach
					// the same handler.
					xsProc.ErrorHandler = errHandler;
					plProc.ErrorHandler = errHandler;
					clProc.ErrorHandler = errHandler;
					dlProc.ErrorHandler = errHandler;
					llProc.ErrorHandler = errHandler;
					rlProc.ErrorHandler = errHandler;
					ulProc.ErrorHandler = errHandler;
					insProc.ErrorHandler = errHandler;
					xsMaker.ErrorHandler = errHandler;
					lbMaker.ErrorHandler = errHandler;
					insMaker.ErrorHandler = errHandler;
					m_taxImporter.ErrorHandler = errHandler;
				}
			}
		}

		/// <summary>
		/// Sets a processor property by its name URI. An unknown name is reported with 12576; a
		/// value of the wrong kind is reported with 12577 and leaves the property unchanged.
		/// Switches take XBRLProperties_Fields.YES or NO.
		/// </summary>
		public virtual void setProperty(string name, object value)
		{
			lock (this)
			{
				if (name == null)
				{
					// A null name throws, unlike an unknown name or a bad value, which are
					// reported.
					throw new NullReferenceException();
				}
				// A name outside propNameSet is reported with 12576 and nothing is stored.
				if (!propNameSet.Contains(name))
				{
					reportError_ERROR_UNKNOWN_PROPERTY_NAME(name);
					return;
				}
				// applyProperty signals a bad value by a failed cast (InvalidCastException) or by
				// ArgumentException. Both become a 12577 report, and the early return keeps the
				// rejected value out of xbrlProps.
				try
				{
					applyProperty(name, value);
				}
				catch (InvalidCastException)
				{
					reportError_ERROR_INVALID_PROPERTY_VALUE(name, value);
					return;
				}
				catch (ArgumentException)
				{
					reportError_ERROR_INVALID_PROPERTY_VALUE(name, value);
					return;
				}
				// These three names are applied to the processor but never written to xbrlProps
				// here.
				if (!name.Equals(XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE)
					&& !name.Equals(XBRLProperties_Fields.IGNORE_INCOMPLETE_CALCULATION)
					&& !name.Equals(XBRLProperties_Fields.ALLOW_COMPUTATION_ERROR))
				{
					// The value is stored exactly as it was passed, so a switch given as a bool
					// stays a bool and one given as YES stays that string.
					xbrlProps.setProperty(name, value);
				}
			}
		}

		/// <summary>
		/// Turns a switch value into a bool: a bool is taken as it is, and a string must equal YES
		/// or NO.
		/// </summary>
		private static bool toBool(object value)
		{
			if (value is bool)
			{
				return (bool)value;
			}
			// A value that is neither a bool nor a string, such as the int 1, throws
			// InvalidCastException here. Null passes the cast, matches neither constant and ends
			// at the ArgumentException below.
			string s = (string)value;
			if (XBRLProperties_Fields.YES.Equals(s))
			{
				return true;
			}
			if (XBRLProperties_Fields.NO.Equals(s))
			{
				return false;
			}
			// Any other string throws, and setProperty reports it with 12577.
			throw new ArgumentException(s);
		}

		/// <summary>
		/// Applies one named value to the field, property or collaborator it controls, with one
		/// branch for each name in propNameSet.
		/// </summary>
		private void applyProperty(string name, object value)
		{
			// Object-valued properties are taken by a plain cast, so a value of the wrong type
			// reaches setProperty as an InvalidCastException.
			if (name.Equals(XBRLProperties_Fields.PARSER)) { Parser = (DocumentBuilder)value; }
			else if (name.Equals(XBRLProperties_Fields.TRANSFORMER)) { Transformer = (Transformer)value; }
			else if (name.Equals(XBRLProperties_Fields.SKIP_SCHEMA_URIS)) { SkipSchemaURISet = (ICollection)value; }
			else if (name.Equals(XBRLProperties_Fields.COMMENTS)) { Comments = (IList)value; }
			else if (name.Equals(XBRLProperties_Fields.PROCESS_PRESENTATION_LINK)) { m_procPresentation = toBool(value); updateLinkProcessors(); }
			else if (name.Equals(XBRLProperties_Fields.PROCESS_CALCULATION_LINK)) { m_procCalculation = toBool(value); updateLinkProcessors(); }
			else if (name.Equals(XBRLProperties_Fields.PROCESS_DEFINITION_LINK)) { m_procDefinition = toBool(value); updateLinkProcessors(); }
			else if (name.Equals(XBRLProperties_Fields.PROCESS_LABEL_LINK)) { m_procLabel = toBool(value); updateLinkProcessors(); }
			else if (name.Equals(XBRLProperties_Fields.PROCESS_REFERENCE_LINK)) { m_procReference = toBool(value); updateLinkProcessors(); }
			else if (name.Equals(XBRLProperties_Fields.PROCESS_FOOTNOTE_LINK)) { insProc.FootnoteLinkEnabled = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.PROCESS_USER_LINKBASE))
			{
				// This flag goes both to the link processor list and to
				// ProcessUserLinkbaseEnabled; the other link switches only rebuild the list.
				bool b = toBool(value);
				m_procUser = b;
				ProcessUserLinkbaseEnabled = b;
				updateLinkProcessors();
			}
			else if (name.Equals(XBRLProperties_Fields.CHECK_ITEM_CONSISTENCY)) { CheckConsistencyEnabled = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.CHECK_CALCULATION)) { CheckCalculationEnabled = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.CHECK_NETWORK_CYCLES)) { CheckCycles = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.VALIDATE_TUPLE_CONTENT)) { ValidateTupleEnabled = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.OUTPUT_RELATIVE_PATH)) { OutputRelativePath = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.OUTPUT_VERBOSE_XML)) { OutputVerboseXML = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.NORMALIZE_VALUE)) { m_xdProps.NormalizeValueEnabled = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.CALCULATION_OPTION)) { CalculationOption = (CalculationOption)value; }
			else if (name.Equals(XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE))
			{
				// The three accepted strings map to 0, 1 and 2 in the order tested here. toBool is
				// not used, so YES or NO is rejected.
				string s = (string)value;
				if (XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY.Equals(s)) { ContributingItemType = 0; }
				else if (XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED.Equals(s)) { ContributingItemType = 1; }
				else if (XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED.Equals(s)) { ContributingItemType = 2; }
				else { throw new ArgumentException(s); }
			}
			else if (name.Equals(XBRLProperties_Fields.IGNORE_INCOMPLETE_CALCULATION)) { IncompleteCalculationIgnored = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.ALLOW_COMPUTATION_ERROR)) { ComputationErrorAllowed = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.CHECK_ID_ATTR_DECL)) { IdAttrDeclCheckEnabled = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.CHECK_DUPLICATE_ITEM_TUPLE)) { DuplicationCheckEnabled = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.MERGE_INCLUDED_SCHEMA)) { xsProc.MergeIncludedSchemaEnabled = toBool(value); }
			else if (name.Equals(XBRLProperties_Fields.PERFORM_SCHEMA_VALIDATION)) { SchemaValidationEnabled = toBool(value); }
			else if (name.Equals(PROP_ID_MODE))
			{
				// "loose" turns LooseMode on and "strict" turns it off. The match is
				// case-sensitive, so "Loose" is reported as invalid.
				string s = (string)value;
				if ("loose".Equals(s)) { LooseMode = true; }
				else if ("strict".Equals(s)) { LooseMode = false; }
				else { throw new ArgumentException(s); }
			}
			else if (name.Equals(PROP_VALIDATING)) { validating = toBool(value); }
			else if (name.Equals(PROP_SOFTWARE_VERSION)) { throw new ArgumentException(name); }
			else if (name.Equals(PROP_PROCESS_XML_BASE)) { XMLBase = toBool(value); }
			else if (name.Equals(PROP_AUTO_NS_CORRECTION)) { m_xdProps.AutoNSCorrectionEnabled = toBool(value); }
			else if (name.Equals(PROP_XLINK_ELEMENT_ORDER))
			{
				string s = (string)value;
				if ("each-link".Equals(s)) { XLinkElementOrder = MakerBase.XLINK_ELEMENT_ORDER_EACH_LINK; }
				else if ("loc-res-arc".Equals(s)) { XLinkElementOrder = MakerBase.XLINK_ELEMENT_ORDER_LOC_RES_ARC; }
				else { throw new ArgumentException(s); }
			}
			else if (name.Equals(PROP_EMBED_COPYRIGHT)) { EmbedCopyrightEnabled = toBool(value); }
			else if (name.Equals(PROP_PROCESS_LRR))
			{
				// A binder is created only when none exists, so switching LRR on twice keeps the
				// first binder and its settings.
				if (toBool(value))
				{
					if (m_lrrBinder == null)
					{
						m_lrrBinder = new LRRBinder();
						// The binder gets the parser set at this moment; this branch does not pass
						// it a parser set later.
						m_lrrBinder.DocumentBuilder = parser;
						// A date stored earlier through setProperty, while no binder existed, is
						// picked up here. Without one the binder starts at "latest".
						object date = xbrlProps.getProperty(PROP_LRR_VERSION_DATE);
						LrrVersionDate = date != null ? (string)date : "latest";
					}
				}
				else
				{
					// Dropping the binder loses no date set through setProperty: the date stays in
					// xbrlProps and is read again when LRR is switched back on.
					m_lrrBinder = null;
				}
				// The schema processor gets the binder in both cases, and null when LRR is off.
				xsProc.LRRBinder = m_lrrBinder;
			}
			else if (name.Equals(PROP_LRR_VERSION_DATE))
			{
				string s = (string)value;
				// While no binder exists, the date only reaches xbrlProps, through setProperty.
				if (m_lrrBinder != null)
				{
					LrrVersionDate = s;
				}
			}
			else if (name.Equals(PROP_REPORT_MESSAGE)) { ReportMessage = toBool(value); }
			else if (name.Equals(PROP_LRR_VALIDATION_RULES)) { m_lrrValidationRuleList = (IList)value; }
			else if (name.Equals(PROP_ADD_ISO_LB_AS_XS_CHILD)) { m_addIsoLbAsXsChild = toBool(value); }
			else if (name.Equals(PROP_EXPAND_STD_SCHEMAS)) { m_expandStdSchemas = toBool(value); }
			else if (name.Equals(PROP_USE_MULTI_THREAD)) { m_useMultiThread = toBool(value); }
			else if (name.Equals(PROP_APPEND_USER_LINK)) { AppendLinksEnabled = toBool(value); }
			else if (name.Equals(PROP_SPEC_VERSION))
			{
				string s = (string)value;
				// Checked before any field changes, so a rejected version leaves m_specVersion and
				// both processors as they were.
				if (Array.IndexOf(XBRLPropertiesImpl.ALL_SPEC_VERSIONS, s) < 0)
				{
					throw new ArgumentException(s);
				}
				m_specVersion = s;
				xsProc.SpecVersion = s;
				insProc.SpecVersion = s;
			}
			else if (name.Equals(PROP_FIX_SCHEMA_LOCATION)) { m_fixSchemaLocation = toBool(value); }
			else if (name.Equals(PROP_FIX_STD_SCHEMA_SYSTEM_ID)) { m_fixXbrlStdSchemaSystemId = toBool(value); }
			else if (name.Equals(PROP_CALC_ERROR_AS_WARNING)) { ReportCalculationErrorAsWarning = toBool(value); }
			else if (name.Equals(PROP_OMIT_DEFAULT_ATTRIBUTE)) { OmitDefaultAttribute = toBool(value); }
			else if (name.Equals(PROP_REMOVE_UNUSED_ROLE_REFS)) { m_removeUnusedRoleRefs = toBool(value); }
		}

		/// <summary>Rebuilds the list of link processors from the process-*-link switches.</summary>
		private void updateLinkProcessors()
		{
			// The list is rebuilt from scratch, so processors always run in the order
			// presentation, calculation, definition, label, reference, user, whatever order the
			// switches were set in. For example, switching calculation on and then presentation
			// gives plProc before clProc.
			lbProcList.Clear();
			if (m_procPresentation) lbProcList.Add(plProc);
			if (m_procCalculation) lbProcList.Add(clProc);
			if (m_procDefinition) lbProcList.Add(dlProc);
			if (m_procLabel) lbProcList.Add(llProc);
			if (m_procReference) lbProcList.Add(rlProc);
			// The footnote switch is not part of this list; it goes straight to insProc.
			if (m_procUser) lbProcList.Add(ulProc);
		}

		private void reportError_ERROR_INVALID_PROPERTY_VALUE(string name, object value)
		{
			// A null value is reported as the text "null", so the message still has both
			// arguments.
			string[] msgs = new string[] { name, value != null ? value.ToString() : "null" };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12577, msgs, null));
		}

		/*----------------------------------------------------------------
		 * loading and saving
		 *----------------------------------------------------------------*/

		/// <summary>Loads the taxonomy set whose entry point is the given schema.</summary>
		public virtual TaxonomySet loadTaxonomySet(Source xsSource)
		{
			// One schema and no linkbases, passed on as a one-element array and an empty array.
			return loadTaxonomySet(new Source[] { xsSource }, new Source[0]);
		}

		/// <summary>Loads the taxonomy set whose entry points are the given schemas.</summary>
		public virtual TaxonomySet loadTaxonomySet(Source[] xsSources)
		{
			return loadTaxonomySet(xsSources, new Source[0]);
		}

		/// <summary>
		/// Writes the instance as an XBRL instance document to the result. Without a result the
		/// instance's own system id, through the entity resolver, is the output location.
		/// </summary>
		public virtual void saveInstance(XWandInstance instance, Result result)
		{
			lock (this)
			{
				if (instance == null) throw new NullReferenceException();

				// With message reporting on, a 4106 message carrying the instance's id string goes
				// out before anything is written.
				if (m_reportMessage)
				{
					string idStr = XBRLUtils.getIdString(instance);
					XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4106, new string[0], new object[] { idStr }, null, idStr, -1, -1));
				}

				// Without a result, the instance must supply its own system id; a null or empty
				// one is reported as fatal error 12308.
				if (result == null)
				{
					string sysId = instance.SystemId;
					if (sysId == null || sysId.Length == 0)
					{
						fatalError(new XBRLProcessorException(12308, null, new object[] { instance }));
					}
					// The resolver may redirect the output. Only when it returns null is the
					// system id itself opened as a stream result.
					result = entResolver.resolveOutputEntity(null, sysId);
					if (result == null)
					{
						result = new StreamResult(sysId);
					}
				}

				// insMaker first builds the instance into a DOM, and the XML declaration is
				// matched to the transformer before serializing.
				XmlDocument doc = insMaker.process(instance);
				XMLUtils.fixXmlDeclaration(doc, transformer);

				Source source = new DOMSource(doc);
				// The result's system id is unescaped only for the transform and then put back, so
				// the caller's result keeps the id it came with.
				string baseUri_ = result.SystemId;
				result.SystemId = Utils.toUnescapedURIString(baseUri_);
				XBRLUtils.transform(transformer, source, result, errHandler);
				result.SystemId = baseUri_;
			}
		}

		/// <summary>A new, empty taxonomy set that other sets can be appended to.</summary>
		private TaxonomySet newTaxonomySet()
		{
			// A fresh wrapper built from the processor's validator and its current data
			// properties.
			return new TaxonomySetWrapper(m_validator, new XBRLDataProperties(m_xdProps));
		}

		/// <summary>
		/// For the append test mode: the taxonomy set of the given schemas alone, loaded without
		/// the test mode, to be appended to.
		/// </summary>
		private TaxonomySet getBaseTaxonomySet(DOMResource[] xsDomRess)
		{
			// The test mode is switched off only for this nested load and restored in finally, so
			// an exception during loading still leaves the caller's mode in place.
			bool testMode = m_appendTestMode;
			m_appendTestMode = false;
			try
			{
				// The base set is loaded from the schemas alone, with no linkbases.
				return loadTaxonomySet(xsDomRess, new DOMResource[0], null, new HashSetSupport());
			}
			finally
			{
				m_appendTestMode = testMode;
			}
		}

		/*----------------------------------------------------------------
		 * error reporting
		 *----------------------------------------------------------------*/

		private void fatalError(XBRLProcessorException exception)
		{
			XBRLErrorHandlerUtil.fatalError(errHandler, exception);
		}

		/// <summary>
		/// Reports an error raised by the data model while a document is read; the node, when
		/// given, tells where.
		/// </summary>
		private void dataModelCreationError(Exception e, XmlNode node)
		{
			// The node is added to the report's objects only when it is given, so the array has
			// one or two entries. The exception supplies both the message text and the cause.
			object[] objs = node != null ? new object[] { e, node } : new object[] { e };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.DATAMODEL_ERROR_WHILE_BUILDING,
				new string[] { e.Message }, objs, e));
		}

		/*----------------------------------------------------------------
		 * instance references
		 *----------------------------------------------------------------*/

		/// <summary>
		/// False, after reporting, when the root is not an XBRL 2.1 instance root.
		/// </summary>
		private bool checkInstanceRootElement(XmlDocument insDoc, string insSysId, XmlElement insRoot)
		{
			// The 2.0 warning does not end the check; the result depends only on whether the root
			// is an XBRL 2.1 instance root.
			string estimatedVersion = XBRLUtils.estimateVersion(insRoot);
			if (XBRLUtils.equals(estimatedVersion, "2.0"))
			{
				XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8197, new string[] { }, new object[] { insDoc }, null, insSysId, -1, -1));
			}
			if (!XBRLUtils.isXBRL21InstanceRootElement(insRoot))
			{
				XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12599, new string[] { }, new object[] { insDoc }, null, insSysId, -1, -1));
				return false;
			}
			return true;
		}

		private void reportError_ERROR_NO_SCHEMA_REF_IN_INSTANCE(XmlDocument insDoc, string insSysId)
		{
			// The document is the report object and insSysId the location, with no line or column,
			// as in the other instance reports.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12601, new string[] { }, new object[] { insDoc }, null, insSysId, -1, -1));
		}

		/// <summary>
		/// The escaped absolute URI an href of a reference element of the instance points at,
		/// without its fragment; the element's xml:base is applied first.
		/// </summary>
		private static string resolveRef(string insSysId, XmlElement refElem, string href)
		{
			// Only the part before '#' names the document, so "a.xsd#elem" and "a.xsd" give the
			// same id and count as one entry in the duplicate checks.
			int sharpidx = href.IndexOf('#');
			string docId = (sharpidx < 0) ? href : href.Substring(0, sharpidx);
			// The instance's directory is adjusted by the xml:base in scope for the element, and
			// href is resolved against it. The result is escaped so that ids from different
			// elements can be compared as strings.
			string baseUri = Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory(Utils.toAbsoluteURLString(insSysId)), refElem));
			return Utils.toEscapedURIString(Utils.toAbsoluteURLString(baseUri, docId));
		}

		/// <summary>
		/// The namespace of each location named by the xsi:schemaLocation of the element, keyed
		/// by the escaped absolute location.
		/// </summary>
		private IDictionary getSchemaLocationMap(XmlElement insRoot, string insSysId, XBRLValidator validator)
		{
			IDictionary map = new Hashtable();
			// The attribute holds whitespace-separated pairs, each a namespace followed by a
			// location.
			string schemaLocation = XMLUtils.getAttributeNS(insRoot, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, XBRLWords_Fields.W_SCHEMALOCATION);
			if (schemaLocation == null)
			{
				// Without the attribute the map is empty and no validation runs.
				return map;
			}
			// The pairs are read after validation, which does not filter them.
			ValidationUtils.validateSchemaLocation(insSysId, insRoot, schemaLocation, validator, errHandler);
			string[] tokens = schemaLocation.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			// Tokens are read two at a time, and a lone trailing token is dropped. For example,
			// "ns1 a.xsd ns2 b.xsd ns3" maps a.xsd to ns1 and b.xsd to ns2. A location named twice
			// keeps the later namespace.
			for (int i = 0; i + 1 < tokens.Length; i += 2)
			{
				// Locations are resolved against the root element, the same way resolveRef
				// resolves the hrefs of reference elements.
				map[resolveRef(insSysId, insRoot, tokens[i + 1])] = tokens[i];
			}
			return map;
		}

		/// <summary>
		/// Collects the schemas the link:schemaRef elements of the instance point at, in document
		/// order and without repeats, and the namespace that xsi:schemaLocation gives for each.
		/// </summary>
		private void embedXSSysIdsAndNsURIs(XmlElement insRoot, string insSysId, ArrayList xsSysIds,
			IDictionary xsSysId2NsURIMap, XBRLValidator validator)
		{
			IDictionary locMap = getSchemaLocationMap(insRoot, insSysId, validator);
			XmlNodeList srElems = XMLUtils.getChildElementsByTagNameNS(insRoot, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_SCHEMAREF);
			for (int i = 0, n = srElems.Count; i < n; i++)
			{
				XmlElement srElem = (XmlElement)srElems.Item(i);
				string href = XMLUtils.getAttributeNS(srElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_HREF);
				// A schemaRef without an href contributes nothing and is not reported here.
				if (href == null || href.Length == 0)
				{
					continue;
				}
				string sysId = resolveRef(insSysId, srElem, href);
				// The first schemaRef for an id fixes its position and repeats are skipped, so
				// xsSysIds keeps document order.
				if (!xsSysIds.Contains(sysId))
				{
					xsSysIds.Add(sysId);
					// A schema not listed in xsi:schemaLocation gets no map entry, and
					// getNamespaceURIs later yields null for it. The match is by string, so it
					// only holds where the schemaRef and the root resolve the location to the same
					// text.
					if (locMap.Contains(sysId))
					{
						xsSysId2NsURIMap[sysId] = locMap[sysId];
					}
				}
			}
		}

		/// <summary>
		/// The older form: the schemas are the locations of xsi:schemaLocation, apart from the
		/// XBRL base schemas.
		/// </summary>
		private void embedXSSysIdsAndNsURIsOld(XmlElement insRoot, string insSysId, ArrayList xsSysIds,
			IDictionary xsSysId2NsURIMap, XBRLValidator validator)
		{
			IDictionary locMap = getSchemaLocationMap(insRoot, insSysId, validator);
			// Hashtable enumeration does not follow the attribute's order, so here the schemas are
			// added in no fixed order.
			foreach (DictionaryEntry e in locMap)
			{
				string sysId = (string)e.Key;
				string nsURI = (string)e.Value;
				// Namespaces that XBRLStringManager counts as ignorable are skipped, and so are
				// ids the list already holds, for example from an earlier call.
				if (XBRLStringManager.isXbrlIgnorableNsURI(nsURI) || xsSysIds.Contains(sysId))
				{
					continue;
				}
				xsSysIds.Add(sysId);
				xsSysId2NsURIMap[sysId] = nsURI;
			}
		}

		/// <summary>The linkbases the link:linkbaseRef elements of the instance point at.</summary>
		private string[] getLBSysIds(XmlElement insRoot, string insSysId)
		{
			ArrayList list = new ArrayList();
			XmlNodeList lrElems = XMLUtils.getChildElementsByTagNameNS(insRoot, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_LINKBASEREF);
			for (int i = 0, n = lrElems.Count; i < n; i++)
			{
				XmlElement lrElem = (XmlElement)lrElems.Item(i);
				string href = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_HREF);
				if (href == null || href.Length == 0)
				{
					continue;
				}
				// Linkbase ids are resolved like schemaRef ids, and each repeat keeps only its
				// first position.
				string sysId = resolveRef(insSysId, lrElem, href);
				if (!list.Contains(sysId))
				{
					list.Add(sysId);
				}
			}
			string[] ret = new string[list.Count];
			list.CopyTo(ret);
			return ret;
		}

		/// <summary>The linkbase ids the base set does not hold yet.</summary>
		private string[] getLBSysIds(TaxonomySet baseTaxonomySet, string[] lbSysIds)
		{
			IDictionary known = createSysIdToLbMap(baseTaxonomySet);
			ArrayList list = new ArrayList();
			for (int i = 0; i < lbSysIds.Length; i++)
			{
				// Each id is looked up in its escaped absolute form, and only ids found there are
				// dropped. A null id is kept without a lookup, and the input order is preserved.
				if (lbSysIds[i] == null || !known.Contains(Utils.toEscapedAbsoluteURIString(lbSysIds[i])))
				{
					list.Add(lbSysIds[i]);
				}
			}
			string[] ret = new string[list.Count];
			list.CopyTo(ret);
			return ret;
		}

		/// <summary>The namespace recorded for each schema id, null where none is known.</summary>
		private string[] getNamespaceURIs(string[] xsSysIds, IDictionary xsSysId2NsURIMap)
		{
			// The result has the same length and order as xsSysIds, so index i of both arrays
			// refers to the same schema; a null id gives null without a lookup.
			string[] ret = new string[xsSysIds.Length];
			for (int i = 0; i < xsSysIds.Length; i++)
			{
				ret[i] = xsSysIds[i] != null ? (string)xsSysId2NsURIMap[xsSysIds[i]] : null;
			}
			return ret;
		}

		/// <summary>
		/// A source for each schema: the bundled base schemas first, then the entity resolver,
		/// then the location itself.
		/// </summary>
		private Source[] getXSSources(string[] xsNsURIs, string[] xsSysIds)
		{
			// xsNsURIs must be at least as long as xsSysIds, since both are read at the same
			// index.
			Source[] ret = new Source[xsSysIds.Length];
			for (int i = 0; i < xsSysIds.Length; i++)
			{
				string ns = xsNsURIs[i];
				string sysId = xsSysIds[i];
				// Order matters here: the XBRLFiles lookup wins even over the entity resolver,
				// while the resolver wins over XBRLFilesNC. A null namespace is passed on as it
				// is.
				Source src = Helper.Files.XBRLFiles.getSchemaSource(ns, sysId, m_specVersion);
				if (src == null)
				{
					src = entResolver.resolveInputEntity(ns, sysId);
				}
				if (src == null)
				{
					src = Helper.Files.XBRLFilesNC.getSchemaSource(ns, sysId, m_specVersion);
				}
				if (src == null)
				{
					// Only when no lookup answers is the location itself opened as a stream.
					src = new StreamSource(sysId);
				}
				// A source left without a system id gets the requested location, so every returned
				// source carries an id.
				if (src.SystemId == null)
				{
					src.SystemId = sysId;
				}
				ret[i] = src;
			}
			return ret;
		}

		/// <summary>A source for each linkbase, through the entity resolver or from its location.</summary>
		private Source[] getLBSources(string[] lbSysIds)
		{
			Source[] ret = new Source[lbSysIds.Length];
			for (int i = 0; i < lbSysIds.Length; i++)
			{
				// The resolver is asked with no namespace, because linkbases are known only by
				// location.
				Source src = entResolver.resolveInputEntity(null, lbSysIds[i]);
				if (src == null)
				{
					src = new StreamSource(lbSysIds[i]);
				}
				// As in getXSSources, a source gets the requested id when the resolver left it
				// unset.
				if (src.SystemId == null)
				{
					src.SystemId = lbSysIds[i];
				}
				ret[i] = src;
			}
			return ret;
		}

		/// <summary>
		/// Reports 12602 when xsi:schemaLocation of the instance gives a schema another namespace
		/// than its target namespace; the schemas it imports are checked the same way.
		/// </summary>
		private void checkNamespace(XmlDocument insDoc, string insSysId, XMLSchema schema, IDictionary xsSysId2NsURIMap, ArrayList path)
		{
			// path collects every schema visited in this walk and is never trimmed, so each schema
			// is checked once, even when imports form a cycle or a schema is reached twice.
			if (schema == null || path.Contains(schema))
			{
				return;
			}
			path.Add(schema);
			string sysId = schema.SystemId;
			if (sysId != null)
			{
				// The schema's id is converted to escaped absolute form to find it among the map
				// keys.
				string nsURI = (string)xsSysId2NsURIMap[Utils.toEscapedAbsoluteURIString(sysId)];
				// Schemas the instance did not name have no entry and pass. For example, if
				// xsi:schemaLocation gives "urn:a" for a schema whose targetNamespace is "urn:b",
				// error 12602 is reported with both namespaces and the id. A schema with no target
				// namespace differs from any named one, and the message shows it through
				// getNonNullString.
				if (nsURI != null && !nsURI.Equals(schema.TargetNamespace))
				{
					XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12602,
						new string[] { nsURI, Utils.getNonNullString(schema.TargetNamespace), sysId },
						new object[] { insDoc }, null, insSysId, -1, -1));
				}
			}
			XBRLDocumentList bases = schema.BaseSchemas;
			// Recursion through BaseSchemas reaches every schema below this one.
			for (int i = 0, n = bases.size(); i < n; i++)
			{
				checkNamespace(insDoc, insSysId, (XMLSchema)bases.get(i), xsSysId2NsURIMap, path);
			}
		}
	}
}
