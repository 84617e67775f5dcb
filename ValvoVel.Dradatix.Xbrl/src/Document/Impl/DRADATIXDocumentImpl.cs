/*
 * Wraps a loaded XBRL instance together with its taxonomy set and dimensional taxonomy, and keeps
 * document-level maps of contexts, units, namespace prefixes and per-tuple context info in step
 * with that instance. LoadInstanceFromSource uses the private pool item or borrows one, loads and
 * dimension-validates a source, and turns handler errors into validation errors.
 * ProcessInstanceElements walks the loaded tree and binds each instance element to its taxonomy
 * element, adding occurrences for repeats and looking up contexts and units in the document maps,
 * so those maps must be filled first. A null instance marks the document as freed, and every
 * guarded call then throws.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Session;
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Session.Impl;
using ValvoVel.Dradatix.Xbrl.Logging;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Document.Impl;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Cache;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;

using log4net;
using Source = Pelvitia.XML.XBRL.Jaxp.Transform.Source;

using Tuple = Pelvitia.XML.XBRL.XWand.Instance.Tuple;

namespace ValvoVel.Dradatix.Xbrl.Document.Impl
{
	partial class DRADATIXDocumentImpl : DRADATIXDocument
	{

		private static readonly string CLASS_NAME = typeof(DRADATIXDocumentImpl).ToString();
		private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXDocumentImpl));

		private const string SDK_XBRL_API_INSTANCES_SUBDIR = "instances";

		private const string XBRLDI_NS_URI = "http://xbrl.org/2006/xbrldi";
		private const string XBRLDI_NS_PREFIX = "xbrldi";
		private const string XBRLDT_NS_URI = "http://xbrl.org/2005/xbrldt";
		private const string XBRLDT_NS_PREFIX = "xbrldt";

		/// <summary>
		/// These are the two prefixes reserved by XML itself, kept as the values a caller may not
		/// register as a namespace prefix.
		/// </summary>
		private const string ILLEGAL_ARGUMENT_PREFIX_VALUE_1 = "xml";
		private const string ILLEGAL_ARGUMENT_PREFIX_VALUE_2 = "xmlns";

		private const string ID_AUD_DEFAULT_MONETARY_UNIT = "AUD";

		private const string UNIQUEID_SEPARATOR_CHAR_STRING = "/";
		/// <summary>
		/// Taken from the string constant so that the char and string forms of the unique-ID
		/// separator cannot drift apart.
		/// </summary>
		private static readonly char UNIQUEID_SEPARATOR_CHAR = DRADATIXDocumentImpl.UNIQUEID_SEPARATOR_CHAR_STRING.ToCharArray()[0];
		private const char UNIQUEID_START_NS_URI_CHAR = '{';
		private const char UNIQUEID_END_NS_URI_CHAR = '}';

		/// <summary>
		/// Shared by every document and filled once by the static constructor, keyed by namespace
		/// URI with the prefix as value; each new document copies these entries in its constructor.
		/// </summary>
		private static readonly IDictionary<string, string> autoRegisteredNamespacePrefixes = new LinkedDictionary<string, string>();

		static DRADATIXDocumentImpl()
		{
			// Have control over what we add as "autoRegisteredNamespacePrefixes"
			// so these are always the prefixes we have

			autoRegisteredNamespacePrefixes[XBRLDI_NS_URI] = XBRLDI_NS_PREFIX;
			autoRegisteredNamespacePrefixes[XBRLDT_NS_URI] = XBRLDT_NS_PREFIX;
		}

		private string reportName;

		private Instance instance;
		private TaxonomySet taxonomySet;
		private DimensionalTaxonomy dimensionalTaxonomy;

		private DRADATIXSimpleUnit defaultMonetaryUnit;

		private IList<ElementDecl> elementDecls;

		private DRADATIXPoolItem privatePoolItem;

		private IList<IList<DRADATIXDimensionDomain>> dimensionDomaincombinations = new List<IList<DRADATIXDimensionDomain>>();
		private IDictionary<string, ElementDecl> dimensionElementDecls = new LinkedDictionary<string, ElementDecl>();
		private IDictionary<string, IDictionary<string, ElementDecl>> dimensionDomainElementDecls = new LinkedDictionary<string, IDictionary<string, ElementDecl>>();

		private IList<DRADATIXElement> unmodifiableElements;

		private IDictionary<string, DRADATIXElement> unmodifiableElementsMap;
		private IDictionary<string, DRADATIXElement> unmodifiableRootElementsMap;

		private IList<DRADATIXElement> elements;

		private IDictionary<string, DRADATIXElement> elementsMap;
		private IDictionary<string, DRADATIXElement> rootElementsMap;

		private IList<DRADATIXContextSegment> validContextSegments;
		private ReadOnlyCollection<DRADATIXContextSegment> unmodifiableValidContextSegments;

		/// <summary>
		/// Keyed by context id, which is how ProcessInstanceElements resolves an item's context.
		/// The cached read-only view beside it is set to null on every change to this map.
		/// </summary>
		private IDictionary<string, DRADATIXContext> contextsMap = new LinkedDictionary<string, DRADATIXContext>();
		private IDictionary<string, DRADATIXContext> unmodifiableContextsMap;

		/// <summary>
		/// Both flags start enabled. With single-context use enabled, ProcessInstanceElements
		/// throws when items under one top-level tuple carry different contexts.
		/// </summary>
		private bool autoContextSettingForTupleItemsEnabled = true;
		private bool singleContextUseForTupleItemsEnabled = true;
		/// <summary>
		/// Keyed by the unique ID of a top-level tuple, so items in nested tuples share their
		/// outermost tuple's record. A missing key reads as null, which ProcessInstanceElements
		/// relies on to start a new entry.
		/// </summary>
		private IDictionary<string, TupleContextInfo> tupleContextInfoMap = new ExceptionlessDictionary<string, TupleContextInfo>();

		/// <summary>
		/// Keyed by unit id, matching the Unit.Id lookup ProcessInstanceElements does for numeric
		/// items.
		/// </summary>
		private IDictionary<string, DRADATIXUnit> unitsMap = new LinkedDictionary<string, DRADATIXUnit>();
		private IDictionary<string, DRADATIXUnit> unmodifiableUnitsMap;

		private IDictionary<string, string> namespacePrefixes = new LinkedDictionary<string, string>();

		private string defaultNumericDecimals;
		private string defaultNumericPrecision;

		internal DRADATIXDocumentImpl(string reportName, Instance instance, TaxonomySet taxonomySet, DimensionalTaxonomy dimensionalTaxonomy, IList<ElementDecl> elementDecls, DRADATIXPoolItem privatePoolItem)
		{

			const string METHOD_NAME = "DRADATIXDocumentImpl";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "reportName = " + reportName, "instance = " + instance, "taxonomySet = " + taxonomySet, "dimensionalTaxonomy = " + dimensionalTaxonomy, "elementDecls = " + elementDecls, "privatePoolItem = " + privatePoolItem);
			}

			// Assume parameters already validated

			this.reportName = reportName;

			this.instance = instance;
			this.taxonomySet = taxonomySet;
			this.dimensionalTaxonomy = dimensionalTaxonomy;
			this.elementDecls = elementDecls;

			this.privatePoolItem = privatePoolItem;

			// Do up-front after we set the variables above
			foreach (KeyValuePair<string, string> entry in autoRegisteredNamespacePrefixes)
			{
				PutNamespacePrefix(entry.Key, entry.Value);
			}

			// The default monetary unit is built only after the auto-registered prefixes are in
			// place, as the last step of construction.
			createAndSetDefaultMonetaryUnit(false);

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		/// <summary>
		/// A null instance is the freed state; guarded methods call this first so that later steps
		/// never dereference a missing instance.
		/// </summary>
		private void throwIllegalStateIfFreed(string methodName)
		{
			if (instance == null)
			{
				ResourceHandler.ThrowError(logger, DRADATIXDocumentImpl.CLASS_NAME, methodName, "ERROR_ILLEGAL_STATE", null);
			}
		}

		public void ClearValues()
		{
			const string METHOD_NAME = "ClearValues";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}

			throwIllegalStateIfFreed(METHOD_NAME);
			if (elements != null)
			{
				// Clears values element by element and leaves contexts, units and prefixes in
				// place; Reset is the call that clears those too.
				foreach (DRADATIXElement element in elements)
				{
					((DRADATIXElementImpl)element).ClearValues();
				}
			}

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		private void ClearContexts()
		{
			const string METHOD_NAME = "ClearContexts";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}

			throwIllegalStateIfFreed(METHOD_NAME);
			ContextList instanceContexts = instance.Contexts;
			// Each instance context is removed from the Instance itself, not just from the local
			// map, so the two stay consistent.
			for (int contextIndex = 0; contextIndex < instanceContexts.size(); ++contextIndex)
			{
				instance.removeContext(instanceContexts.get(contextIndex));
			}

			contextsMap.Clear();
			// The cached read-only view would no longer match the cleared map, so it is dropped.
			unmodifiableContextsMap = null;

			// Remove any references to contexts
			tupleContextInfoMap.Clear();

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		// ==================================================================
		// Helper methods for units map.
		// ------------------------------------------------------------------

		private void ClearUnits()
		{
			const string METHOD_NAME = "ClearUnits";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}

			throwIllegalStateIfFreed(METHOD_NAME);
			UnitList instanceUnits = instance.Units;
			for (int unitIndex = 0; unitIndex < instanceUnits.size(); ++unitIndex)
			{
				instance.removeUnit(instanceUnits.get(unitIndex));
			}

			unitsMap.Clear();
			unmodifiableUnitsMap = null;
			// The default monetary unit is nulled along with the other units, so after this no
			// reference to a removed unit remains; nothing here re-creates it.
			defaultMonetaryUnit = null;

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		private void addUnitToUnitsMap(string id, DRADATIXUnit unit)
		{
			const string METHOD_NAME = "addUnitToUnitsMap";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "id = " + id, "unit = " + unit);
			}

			// Add, unlike the indexer used for contexts, is meant by the IDictionary contract to
			// reject a second unit with the same id rather than replace it.
			unitsMap.Add(id, unit);
			unmodifiableUnitsMap = null;

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		// ==================================================================
		// Helper methods for contexts map.
		// ------------------------------------------------------------------

		private void addContextToContextsMap(string id, DRADATIXContext context)
		{
			const string METHOD_NAME = "addContextToContextsMap";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "id = " + id, "context = " + context);
			}

			// The indexer overwrites an existing context with the same id instead of failing.
			contextsMap[id] = context;
			unmodifiableContextsMap = null;

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		private void ResetDocument()
		{
			const string METHOD_NAME = "ResetDocument";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}

			// This method has no guard of its own; ClearContexts and ClearUnits check for a freed
			// document, but the element reset above runs before either of them.
			if (elements != null)
			{
				foreach (DRADATIXElement element in elements)
				{
					((DRADATIXElementImpl)element).ResetElement();
				}
			}

			ClearContexts();
			ClearUnits();

			// Every prefix recorded in namespacePrefixes is removed from the instance, including
			// the auto-registered ones, and none are re-registered afterwards.
			ICollection<string> prefixes = namespacePrefixes.Keys;
			foreach (string prefix in prefixes)
			{
				instance.removeNamespacePrefix(prefix);
			}

			namespacePrefixes.Clear();

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		public void Reset()
		{
			const string METHOD_NAME = "Reset";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}

			throwIllegalStateIfFreed(METHOD_NAME);
			ResetDocument();

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		/// <summary>
		/// Binds one level of the instance tree to taxonomy elements and recurses into tuples. A
		/// null instanceParentTuple means the instance root, whose elements are matched against
		/// rootElementsMap; otherwise the children of parentTuple are matched against its child
		/// map.
		/// </summary>
		private void ProcessInstanceElements(Tuple instanceParentTuple, DRADATIXElementImpl parentTuple)
		{
			const string METHOD_NAME = "ProcessInstanceElements";

			bool traceLoggingEnabled = logger.IsDebugEnabled;

			if (traceLoggingEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "instanceParentTuple = " + instanceParentTuple, "parentTuple = " + (parentTuple));
			}

			InstanceElementList instanceElements = (object)instanceParentTuple == null? instance.Children: instanceParentTuple.Children;
			IDictionary<string, DRADATIXElement> parentElementsMap = parentTuple != null? parentTuple.ChildElementsMap: rootElementsMap;

			// The outermost tuple is found so that context tracking for items in nested tuples is
			// pooled under one record; at root level it stays null.
			DRADATIXElementImpl topLevelParentTuple;
			if (parentTuple == null)
			{
				topLevelParentTuple = null;
			}
			else if (parentTuple.GetParentTupleElement() != null)
			{
				topLevelParentTuple = parentTuple.GetTopLevelParentTupleElement();
			}
			else
			{
				topLevelParentTuple = parentTuple;
			}
			string topLevelParentTupleElementUniqueID = topLevelParentTuple == null? null: topLevelParentTuple.GetUniqueIDString();

			// Counts how many times each qualified name has been seen at this level only; a
			// missing key reads as null and defaults to 0 below.
			IDictionary<string, int?> elementOccurences = new ExceptionlessDictionary<string, int?>();

			// Model groups within the instance documents will "retain" the order of the elements in the imported taxonomies' XSDs
			// Cannot assume that if tuple element A appears in the instance before tuple element B
			// that ALL elements of type A will be inst before ALL elements of type B

			UserElement previousInstanceElement = null;

			// Local to this call, so each recursion into a tuple starts tracking afresh; once
			// true, the context bookkeeping below is skipped for the rest of this level.
			bool singleContextSetForTupleItemsVerified = false;
			for (int instanceElementNum = 0; instanceElementNum < instanceElements.size(); ++instanceElementNum)
			{
				UserElement instanceElement = (UserElement)instanceElements.get(instanceElementNum);

				string instanceElementQualifiedName = DRADATIXElementImpl.ConstructQualifiedName(instanceElement.Name, instanceElement.Namespace);

				int numElementOccurences = elementOccurences[instanceElementQualifiedName].GetValueOrDefault(0);
				DRADATIXElementImpl occurrenceElementType = (DRADATIXElementImpl)parentElementsMap[instanceElementQualifiedName];
				if (occurrenceElementType == null)
				{
					// An unknown element is warned about once per name at this level; repeats of
					// the same name are counted but not reported again.
					if (numElementOccurences == 0)
					{
						// At the root the ID is the separator followed by the qualified name;
						// inside a tuple the parent's unique ID comes first, joined by the same
						// separator.
						string missingElementUniqueID = parentTuple == null? UNIQUEID_SEPARATOR_CHAR_STRING + instanceElementQualifiedName: parentTuple.GetUniqueIDString() + UNIQUEID_SEPARATOR_CHAR + instanceElementQualifiedName;
						if (logger.IsWarnEnabled)
						{
							ResourceHandler.LogWarning(logger, "WARNING_UNRECOGNISED_INSTANCE_DOCUMENT_ELEMENT", missingElementUniqueID);
						}
					}
				}
				else
				{
					if (!occurrenceElementType.IsSameElementType(instanceElement))
					{
						// Should not occur
						string occurrenceElementTypeUniqueID = occurrenceElementType.GetUniqueIDString();
						ResourceHandler.ThrowError(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "ERROR_INSTANCE_DOCUMENT_AND_TAXONOMY_MISMATCH", occurrenceElementTypeUniqueID);
					}

					// previousInstanceElement is non-null here, because an earlier iteration at
					// this level has already seen this name.
					if (numElementOccurences > 0)
					{
						// Handle multiple repeating occurrences of same base element

						string previousElementQualifiedName = DRADATIXElementImpl.ConstructQualifiedName(previousInstanceElement.Name, previousInstanceElement.Namespace);

						// At the root any repeat is accepted. Inside a tuple a repeat must
						// directly follow an element of the same name: children A, A, B bind fine,
						// but A, B, A throws on the second A.
						if (instanceParentTuple == null || instanceElementQualifiedName.Equals(previousElementQualifiedName))
						{
							// Repeating element in tuple or at root level

							IList<DRADATIXElement> newElementOccurrences;
							// When the type has no occurrences yet, two are requested and the last
							// one is bound, e.g. the second A creates two and takes the second; a
							// third A creates one more and takes that.
							if (occurrenceElementType.GetNumOccurrences() == 0)
							{
								newElementOccurrences = occurrenceElementType.CreateElementOccurrences(2);
							}
							else
							{
								newElementOccurrences = occurrenceElementType.CreateElementOccurrences(1);
							}

							DRADATIXElementImpl newElementOccurrence = (DRADATIXElementImpl)newElementOccurrences[newElementOccurrences.Count - 1];
							newElementOccurrence.SetElement(instanceElement);
							newElementOccurrence.SetAddedToParent(true);

							// From here on the new occurrence stands in for the type, so a tuple's
							// children are bound under that occurrence rather than under the first
							// one.
							occurrenceElementType = newElementOccurrence;
						}
						else
						{
							ResourceHandler.ThrowError(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "ERROR_UNSUPPORTED_TUPLE_COMPLEX_CONTENT", occurrenceElementType.GetUniqueIDString());
						}
					}
					else
					{
						// The first occurrence binds the taxonomy element itself, and only this
						// path registers the element's namespace prefix.
						occurrenceElementType.SetElement(instanceElement);
						occurrenceElementType.SetAddedToParent(true);

						occurrenceElementType.RegisterElementNamespacePrefix();
					}

					// If tuple, recurse on child elements
					if (occurrenceElementType.IsTuple)
					{
						ProcessInstanceElements((Tuple)instanceElement, occurrenceElementType);
					}
					else
					{
						// "child" element is not tuple
						Context instanceContext = ((Item)instanceElement).Context;
						if (instanceContext != null)
						{
							// The context is looked up by id in contextsMap, so the document
							// contexts must be loaded before this walk runs.
							DRADATIXContext elementContext = contextsMap[instanceContext.Id];
							occurrenceElementType.SetElementContext(elementContext, false);

							// Keep track of context info in current tuple for identifying common contexts so auto-assigments occur at tuple level for tuple items
							if (!singleContextSetForTupleItemsVerified)
							{
								// Only items under a tuple are tracked. For items directly at the
								// root the flag is set to true, which stops further tracking at
								// this level.
								if (topLevelParentTuple != null)
								{
									// The lookup yields null for a missing key, and null starts
									// a new entry.
									TupleContextInfo tupleContextInfo = tupleContextInfoMap[topLevelParentTupleElementUniqueID];

									if (tupleContextInfo == null)
									{
										tupleContextInfo = new TupleContextInfo();
										tupleContextInfoMap[topLevelParentTupleElementUniqueID] = tupleContextInfo;
									}

									DRADATIXContext currentFirstContext = tupleContextInfo.getFirstContextSet();
									if (currentFirstContext == null)
									{
										tupleContextInfo.setFirstContextSet(elementContext);
										tupleContextInfo.setFirstElementContextSet(occurrenceElementType);
									}
									else
									{
										// Contexts are compared by reference, so two context
										// objects with the same content still count as different.
										// For example, with single-context use enabled, items x
										// and y on context c1 pass and z on c2 throws, naming both
										// items.
										if (singleContextUseForTupleItemsEnabled && (object)elementContext != (object)currentFirstContext)
										{
											DRADATIXElement currentElement = tupleContextInfo.getFirstElementContextSet();

											ResourceHandler.ThrowError(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "ERROR_MULTIPLE_CONTEXTS_SET_WITHIN_TUPLE", currentFirstContext.Id, ((DRADATIXElementImpl)currentElement).GetUniqueIDString(), elementContext.Id, occurrenceElementType.GetUniqueIDString());
										}
										tupleContextInfo.setContextSetOnMoreThanOneItem(true);
									}

									// With single-context use enabled this stays false so every
									// item is checked. With it disabled it turns true at the
									// second tracked item, since no further checks are needed at
									// this level.
									singleContextSetForTupleItemsVerified = (!singleContextUseForTupleItemsEnabled && currentFirstContext != null);
								}
								else
								{
									singleContextSetForTupleItemsVerified = true;
								}
							}
						}

						if (instanceElement.ElementType == InstanceElementType.NUMERIC_ITEM)
						{
							// "child" element is a numeric item so check if it has a unit reference
							NumericItem numericInstanceElement = (NumericItem)instanceElement;
							Unit instanceElementUnit = numericInstanceElement.Unit;
							if (instanceElementUnit != null)
							{
								// Units are resolved by id through unitsMap, so document units
								// must already be loaded before the walk.
								DRADATIXUnit occurrenceElementUnit = unitsMap[instanceElementUnit.Id];
								occurrenceElementType.SetNumericItemUnit(occurrenceElementUnit);
							}
						}
					}
				}
				// The count and previous element are updated for unknown elements too, so the
				// one-time warning and the adjacency check see every child.
				++numElementOccurences;
				elementOccurences[instanceElementQualifiedName] = numElementOccurences;
				previousInstanceElement = instanceElement;
			}

			if (traceLoggingEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		private void ProcessUnmatchedElements()
		{
			const string METHOD_NAME = "ProcessUnmatchedElements";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}

			// Taxonomy elements that were not bound, or that are bound to an element owned by a
			// different Instance object (compared by reference), get a fresh element created.
			foreach (DRADATIXElement element in elements)
			{
				DRADATIXElementImpl dradatixElementImpl = (DRADATIXElementImpl)element;
				UserElement currentElement = dradatixElementImpl.GetElement();
				if (currentElement == null || (object)currentElement.OwnerInstance != (object)instance)
				{
					dradatixElementImpl.CreateElement();
				}
			}

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME);
			}
		}

		private Instance LoadInstanceFromSource(Source insSource, IList<DRADATIXValidationError> validationErrors, bool allowRecoverableErrors)
		{
			const string METHOD_NAME = "LoadInstanceFromSource";

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "insSource = " + insSource, "validationErrors = " + validationErrors, "allowRecoverableErrors = " + allowRecoverableErrors);
			}

			throwIllegalStateIfFreed(METHOD_NAME);

			DRADATIXPoolItem localPoolItem = null;
			SBRXBRLErrorHandler errorHandler = null;
			SBRXBRLDimensionErrorHandler dimErrorHandler = null;

			Instance loadedInstance = null;
			IList<XBRLProcessorException>  xbrlProcessorExceptions = null;
			IList<XBRLDimensionException> xbrlDimensionExceptions = null;

			try
			{
				// A private pool item is used as is; otherwise one is borrowed from the shared
				// cache by report name and must be returned in the finally block.
				localPoolItem = this.privatePoolItem != null ? this.privatePoolItem : DRADATIXPoolCache.getPoolItem(reportName);

				XBRLProcessor xbrlProcessor = localPoolItem.GetXBRLProcessor();

				errorHandler = localPoolItem.GetErrorHandler();
				// The handlers belong to the pool item, so their recoverable-error setting is set
				// here and cleared with Reset in finally before the item can be reused.
				errorHandler.SetAllowRecoverableErrors(allowRecoverableErrors);

				XBRLDimensionProcessor xbrlDimensionProcessor = localPoolItem.GetXBRLDimensionProcessor();

				dimErrorHandler = localPoolItem.GetDimensionErrorHandler();
				dimErrorHandler.SetAllowRecoverableErrors(allowRecoverableErrors);

				try
				{
					loadedInstance = xbrlProcessor.loadInstance(taxonomySet, insSource);
				}
				catch (XBRLProcessorException xbrlProcessorException)
				{
					// Each of these load failures, processor, SAX or I/O, is reported under the
					// same error key with the original exception attached.
					ResourceHandler.ThrowError(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "ERROR_XBRL_INSTANCE_DOCUMENT_LOAD", null, xbrlProcessorException);
				}
				catch (org.xml.sax.SAXException exception)
				{
					ResourceHandler.ThrowError(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "ERROR_XBRL_INSTANCE_DOCUMENT_LOAD", null, exception);
				}
				catch (System.IO.IOException exception)
				{
					ResourceHandler.ThrowError(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "ERROR_XBRL_INSTANCE_DOCUMENT_LOAD", null, exception);
				}

				// Starts as true, so if validation throws, the dimension error list below is never
				// read.
				bool instanceValidatedAgainstDimensionTaxonomy = true;
				try
				{
					// Validate the instance against the dimension taxonomy
					instanceValidatedAgainstDimensionTaxonomy = xbrlDimensionProcessor.validateInstance(dimensionalTaxonomy, loadedInstance);
				}
				catch (XBRLDimensionException xbrlDimensionException)
				{
					// When recoverable errors are not allowed, one wrapping DRADATIXException is
					// peeled off so the dimension exception inside it is the one reported.
					if (!allowRecoverableErrors)
					{
						// It will be wrapped in a DRADATIXException with dynamic message - more specific if recoverable error indicated
						Exception innerException = xbrlDimensionException.InnerException;
						if (innerException is DRADATIXException)
						{
							xbrlDimensionException = (XBRLDimensionException)((DRADATIXException)innerException).InnerException;
						}
					}
					ResourceHandler.ThrowError(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, "ERROR_XBRL_INSTANCE_DOCUMENT_LOAD", null, xbrlDimensionException);
				}

				// Errors are copied here, inside the try, because the finally block resets both
				// handlers; a null validationErrors list skips all collection.
				if (validationErrors != null)
				{
					IList<XBRLProcessorException> errors = errorHandler.GetErrors();
					xbrlProcessorExceptions = new List<XBRLProcessorException>(errors);

					// Dimension handler errors are copied only when validation returned false;
					// otherwise xbrlDimensionExceptions stays null and is skipped below.
					if (!instanceValidatedAgainstDimensionTaxonomy)
					{
						IList<XBRLDimensionException> dimensionErrors = dimErrorHandler.GetErrors();
						xbrlDimensionExceptions = new List<XBRLDimensionException>(dimensionErrors);
					}
				}
			}
			finally
			{
				if (errorHandler != null)
				{
					errorHandler.Reset();
				}
				if (dimErrorHandler != null)
				{
					dimErrorHandler.Reset();
				}

				// Return the pool item if it was not held privately
				if (this.privatePoolItem == null && localPoolItem != null)
				{
					DRADATIXPoolCache.returnPoolItem(localPoolItem);
				}
			}

			if (validationErrors != null)
			{
				// The caller's list is emptied first, so it ends up holding only this load's
				// processor errors followed by any dimension errors.
				validationErrors.Clear();

				foreach (XBRLProcessorException xbrlProcessorException in xbrlProcessorExceptions)
				{
					int errorCode = xbrlProcessorException.Code;
					// The numeric processor error code becomes the string code of the validation
					// error, with the exception message as its text.
					DRADATIXValidationError validationError = new DRADATIXValidationError(errorCode.ToString(), xbrlProcessorException.Message, null);

					IList<string> locationPaths = getLocationPathsFromXBRLProcessorException(xbrlProcessorException);

					validationError.LocationPaths = locationPaths;
					validationErrors.Add(validationError);
				}

				if (xbrlDimensionExceptions != null)
				{
					foreach (XBRLDimensionException xbrlDimensionException in xbrlDimensionExceptions)
					{
						DRADATIXValidationError validationError = new DRADATIXValidationError(xbrlDimensionException.Code.ToString(), xbrlDimensionException.Message, null);

						IList<string> locationPaths = getLocationPathsFromXBRLDimensionException(xbrlDimensionException);

						validationError.LocationPaths = locationPaths;
						validationErrors.Add(validationError);
					}
				}

			}

			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, DRADATIXDocumentImpl.CLASS_NAME, METHOD_NAME, loadedInstance);
			}

			// The loaded instance is handed back without being stored in this document's instance
			// field.
			return loadedInstance;
		}
	}
}
