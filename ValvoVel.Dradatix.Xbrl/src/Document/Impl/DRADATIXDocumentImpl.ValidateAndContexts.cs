using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

using log4net;

using org.xml.sax;

using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Cache;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;
using DOMResult = Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMResult;

namespace ValvoVel.Dradatix.Xbrl.Document.Impl
{
    /// <summary>
    /// DRADATIXDocumentImpl is an implementation class of <code>DRADATIXDocument</code>.
    /// <p/>
    /// This class is internal and you cannot extend this class.
    /// </summary>

    partial class DRADATIXDocumentImpl : DRADATIXDocument
    {
        /// <summary>
        /// Gets the <code>IList</code> of <code>DRADATIXValidationError</code> which represents the validation errors
        /// of this document using the cached data for validation.
        /// </summary>
        /// <returns> the <code>IList</code> of <code>DRADATIXValidationError</code> which represents the validation errors
        /// of this document.</returns>
        /// <exception cref="DRADATIXIllegalStateException"> when this instance is
        /// freed already.</exception>
        public IList<DRADATIXValidationError> Validate()
        {
            long validateDocumentTimingId = TimingManager.StartTiming(TIMED_COMPONENT.VALIDATE_DOCUMENT);
            try
            {
                String methodName = "Validate";

                bool isEnabled = logger.IsDebugEnabled;
                if (isEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                // Checked before a pool item is taken, so that a freed document never borrows from
                // the cache.
                throwIllegalStateIfFreed(methodName);

                DRADATIXPoolItem tempDRADATIXPoolItem = null;

                // make DOMResult
                DOMResult domResult = new DOMResult(new XmlDocument(), reportName);

                // set report name as instance SystemId in order to save SystemId as DOMResult
                try
                {
                    // A taxonomy error instance rejects the SystemId. That case is left to show up
                    // as a validation error rather than stopping here.
                    instance.SystemId = reportName;
                }
                catch (XBRLDataException)
                {
                    // Ignored. This is because this instance is taxonomy error instance
                    // and this error will be handled as validation error.
                }

                IList<DRADATIXValidationError> dradatixValidationErrors = null;
                DRADATIXValidationError xbrlProcessorDRADATIXValidationError = null;
                List<XBRLProcessorException> xbrlProcessorExceptions = null;
                SBRXBRLErrorHandler xBRLErrorHandler = null;

                IList<XBRLDimensionException> xBRLDimensionExceptions = null;
                SBRXBRLDimensionErrorHandler xBRLDimensionErrorHandler = null;
                try
                {
                    // obtain data from design-time cache
                    tempDRADATIXPoolItem = privatePoolItem != null ? privatePoolItem : DRADATIXPoolCache.getPoolItem(reportName);

                    // use "xBRLProcessor" to process validation for the target instance.
                    // this processing will be operated in active task and context
                    XBRLProcessor xBRLProcessor = tempDRADATIXPoolItem.GetXBRLProcessor();

                    // global settings
                    xBRLErrorHandler = tempDRADATIXPoolItem.GetErrorHandler();

                    XBRLDimensionProcessor xBRLDimensionProcessor = tempDRADATIXPoolItem.GetXBRLDimensionProcessor();
                    xBRLDimensionErrorHandler = tempDRADATIXPoolItem.GetDimensionErrorHandler();

                    // validate the instance with dimension
                    bool isValidateInstance = false;
                    try
                    {
                        // Dimensional validation runs first. When it returns false, the dimension
                        // errors are read from the dimension error handler further down. When it
                        // returns true, that handler is not read.
                        isValidateInstance = xBRLDimensionProcessor.validateInstance(dimensionalTaxonomy, instance);
                    }
                    catch (XBRLDimensionException xBRLDimensionException)
                    {
                        ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_XBRL_INSTANCE_DOCUMENT_VALIDATE", null, xBRLDimensionException);
                    }

                    // validate the instance
                    try
                    {
                        // Saving the instance into a DOM is what drives the processor's
                        // validation. Errors it does not throw are collected by the pool item's
                        // error handler and read after this call.
                        xBRLProcessor.saveInstance(instance, domResult);
                    }
                    catch (XBRLProcessorException xBRLProcessorException)
                    {
                        // if xBRLProcessorException is fired,
                        // this instance is not the XBRL instance document, keep in validationErrorList

                        // At first, make DRADATIXValidationError. Next, make error message by using target instance locations
                        xbrlProcessorDRADATIXValidationError = new DRADATIXValidationError(xBRLProcessorException.Code + "", xBRLProcessorException.Message, null);

                        // get Locations from XBRLProcessorException
                        IList<String> LocationPaths = getLocationPathsFromXBRLProcessorException(xBRLProcessorException);
                        xbrlProcessorDRADATIXValidationError.LocationPaths = LocationPaths;
                    }
                    catch (SAXException saxException)
                    {
                        ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_XBRL_INSTANCE_DOCUMENT_VALIDATE", null, saxException);
                    }
                    catch (IOException ioException)
                    {
                        ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_XBRL_INSTANCE_DOCUMENT_VALIDATE", null, ioException);
                    }

                    // get occured error while validating
                    // XBRLProcessorError
                    xbrlProcessorExceptions = new List<XBRLProcessorException>(xBRLErrorHandler.GetErrors());

                    // XBRLDimensionError
                    if (!isValidateInstance)
                    {
                        xBRLDimensionExceptions = new List<XBRLDimensionException>(xBRLDimensionErrorHandler.GetErrors());
                    }
                }
                finally
                {
                    // in error case, error handlers might remains errors. clear the errors for next validation
                    if (xBRLErrorHandler != null)
                    {
                        xBRLErrorHandler.Reset();
                    }

                    if (xBRLDimensionErrorHandler != null)
                    {
                        xBRLDimensionErrorHandler.Reset();
                    }

                    // if not forcing privatePoolItem, release poolItem
                    if (privatePoolItem == null && tempDRADATIXPoolItem != null)
                    {
                        DRADATIXPoolCache.returnPoolItem(tempDRADATIXPoolItem);
                    }
                }

                // process any error that has occured during the above operation.
                dradatixValidationErrors = new List<DRADATIXValidationError>();
                if (xbrlProcessorDRADATIXValidationError != null)
                {
                    dradatixValidationErrors.Add(xbrlProcessorDRADATIXValidationError);
                }

                // XBRLProcessorException
                foreach (XBRLProcessorException xBRLProcessorException in xbrlProcessorExceptions)
                {
                    // Validation Error
                    DRADATIXValidationError dradatixValidationError = new DRADATIXValidationError(xBRLProcessorException.Code + "", xBRLProcessorException.Message, null);
                    // get locaton paths from XBRLProcessorException
                    IList<String> dradatixLocationPaths = getLocationPathsFromXBRLProcessorException(xBRLProcessorException);
                    dradatixValidationError.LocationPaths = dradatixLocationPaths;
                    dradatixValidationErrors.Add(dradatixValidationError);
                }

                // XBRLDimensionException
                if (xBRLDimensionExceptions != null)
                {
                    foreach (XBRLDimensionException xBRLDimensionException in xBRLDimensionExceptions)
                    {
                        // Validation Error
                        DRADATIXValidationError dradatixValidationError = new DRADATIXValidationError(xBRLDimensionException.Code + "", xBRLDimensionException.Message, null);
                        // get locaton paths from XBRLDimensionException
                        IList<String> dradatixLocationPaths = getLocationPathsFromXBRLDimensionException(xBRLDimensionException);
                        dradatixValidationError.LocationPaths = dradatixLocationPaths;
                        dradatixValidationErrors.Add(dradatixValidationError);
                    }
                }

                if (isEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, dradatixValidationErrors);
                }

                return dradatixValidationErrors;
            }
            finally
            {
                // EndTiming is called only for a nonzero id.
                if (validateDocumentTimingId != 0)
                {
                    TimingManager.EndTiming(validateDocumentTimingId);
                }
            }
        }

        /// <summary>
        /// Creates an instance of <code>DRADATIXDimensionDomain</code> as pair of Dimension and Domain QName.
        /// </summary>
        /// <param name="dimension">a dimension <code>String</code>.</param>
        /// <param name="domain">a domain <code>String</code>.</param>
        /// <returns>an instance of <code>DRADATIXDimensionDomain</code>.</returns>
        /// <exception cref="DRADATIXIllegalArgumentException">when this method is not successful according to the reason.</exception>
        public DRADATIXDimensionDomain CreateDimensionDomain(String dimension, String domain)
        {
            String methodName = "CreateDimensionDomain";
            bool isEnabled = logger.IsDebugEnabled;
            if (isEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, new String[] { "dimension = " + dimension, "domain = " + domain });
            }

            throwIllegalStateIfFreed(methodName);

            if (dimension == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", new String[] { methodName, "dimension", null });
            }
            if (domain == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", new String[] { methodName, "domain", null });
            }

            // Both values must be non-null. They are not checked against the taxonomy here;
            // CreateContextSegment does that when the pair is used.
            DRADATIXDimensionDomain dimensionDomain = new DRADATIXDimensionDomainImpl(dimension, domain);
            if (isEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, dimensionDomain);
            }

            return dimensionDomain;
        }

        /// <summary>
        /// Creates an instance of <code>DRADATIXMeasure</code> as pair of namespaceURI and localName.
        /// </summary>
        /// <param name="namespaceURI">the namespace URI<code>String</code>.</param>
        /// <param name="localName">the local name<code>String</code>.</param>
        /// <returns>the instance of <code>DRADATIXMeasure</code></returns>
        /// <exception cref="DRADATIXIllegalArgumentException">when this method is not successful according to the reason.</exception>
        public DRADATIXMeasure CreateMeasure(String namespaceURI, String localName)
        {
            String methodName = "CreateMeasure";

            bool isEnabled = logger.IsDebugEnabled;
            if (isEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, new string[] {"namespaceURI = " + namespaceURI,
                                                                                           "localName = " + localName });
            }

            throwIllegalStateIfFreed(methodName);

            // No null checks are made here. The arguments are passed to DRADATIXMeasureImpl unchanged.
            DRADATIXMeasure measure = new DRADATIXMeasureImpl(instance, namespaceURI, localName);
            if (isEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, measure);
            }
            return measure;
        }

        /// <summary>
        /// Returns map of registered namespace prefix which is key and namespace URI which is the value.
        /// <p/>
        /// The entry set's order is order of the registration namespace prefix.
        /// 
        /// </summary>
        /// <returns>the <code>IDictionary</code> of the registered namespace prefixes and namespaceURIs.</returns>
        /// <exception cref="DRADATIXIllegalStateException"> when this instance is
        /// freed already.</exception>
        public IDictionary<String, String> NamespaceURIMap
        {
            get
            {
                String methodName = "NamespaceURIMap(get)";
                bool isEnabled = logger.IsDebugEnabled;
                if (isEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                throwIllegalStateIfFreed(methodName);

                IDictionary<String, String> namespaceMaps = new LinkedDictionary<String, String>();

                // use "getNamespaceURIs" for Instance
                System.Collections.IEnumerator iter = instance.NamespaceURIs;
                while (iter.MoveNext())
                {
                    String namespaceURI = (String)iter.Current;
                    String namespacePrefix = instance.getNamespacePrefix(namespaceURI);
                    // The map is keyed by prefix. If two namespace URIs report the same prefix,
                    // the later URI replaces the earlier one, while the entry keeps its original
                    // place in the order.
                    namespaceMaps[namespacePrefix] = namespaceURI;
                }

                // Callers get a read-only wrapper over a new map built on each call, not a live
                // view of the instance.
                IDictionary<String, String> readOnlyNamespaceMap = new ValvoVel.Dradatix.Xbrl.Metadata.Impl.ReadOnlyDictionary<String, String>(namespaceMaps);

                if (isEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, readOnlyNamespaceMap);
                }
                return readOnlyNamespaceMap;
            }
        }

        /// <summary>
        /// Puts namespace prefix which is specified by user with namespace URI.
        /// The default namespace uri is used when "" is specified as prefix.
        /// </summary>
        /// <param name="namespaceURI">the namespace URI<code>String</code> which is registered to this document.</param>
        /// <param name="prefix">the specified prefix<code>String</code> which is registered to this document.</param>
        /// <exception cref="DRADATIXIllegalArgumentException"> when this method is not successful according
        /// to the reason.</exception> 
        public void PutNamespacePrefix(String namespaceURI, String prefix)
        {
            String methodName = "PutNamespacePrefix";
            bool isEnabled = logger.IsDebugEnabled;
            if (isEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, new String[]{"namespaceURI = " + namespaceURI, 
                                                                                                      "prefix = " + prefix });
            }

            throwIllegalStateIfFreed(methodName);

            if (namespaceURI == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT"
                            , new String[]{methodName, "namespaceURI", null});
            }
            if (prefix == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT"
                            , new String[]{methodName, "prefix", null});
            }
            try
            {
                instance.putNamespacePrefix(namespaceURI, prefix);
            }
            catch (ArgumentException argumentException)
            {
                // get argument name in order to notify end user
                String InvalidPrefixorNamespaceURIArgumentName;
                String invalidPrefixorNamespaceURIArgumentValue;
                // The two prefix values decide which argument the error names. For any other
                // prefix, the namespace URI is reported as the invalid argument.
                if (prefix.Equals(ILLEGAL_ARGUMENT_PREFIX_VALUE_1) || prefix.Equals(ILLEGAL_ARGUMENT_PREFIX_VALUE_2))
                {
                    InvalidPrefixorNamespaceURIArgumentName = "prefix";
                    invalidPrefixorNamespaceURIArgumentValue = prefix;
                }
                else
                {
                    InvalidPrefixorNamespaceURIArgumentName = "namespaceURI";
                    invalidPrefixorNamespaceURIArgumentValue = namespaceURI;
                }
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT"
                            , new String[] { methodName, InvalidPrefixorNamespaceURIArgumentName, invalidPrefixorNamespaceURIArgumentValue }, argumentException);
            }
            catch (XBRLDataException xbrlDataException)
            {
                // if prefixor namespaceURI is not valid by XBRLDataException, cause DRADATIXIllegalArgumentException
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_INVALID_NAMESPACE_PREFIX_SETTING"
                            , new String[]{namespaceURI, prefix}, xbrlDataException);
            }
            if (isEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// Creates an instance of <code>DRADATIXContext</code> 
        /// </summary>
        /// <param name="id">the id of the context.</param>
        /// <param name="entityIdentifier">the identifier in entity of the context.</param>
        /// <param name="entityScheme">the scheme in entity of the context.</param> 
        /// <param name="period">the <code>DRADATIXPeriod</code> of the context.</param>
        /// <returns>the instance of the <code>DRADATIXContext</code>.</returns>
        /// <exception cref="DRADATIXIllegalArgumentException"> when this method is not successful according
        /// to the reason.</exception>
        public DRADATIXContext CreateContext(String id, String entityIdentifier, String entityScheme, DRADATIXPeriod period)
        {
            String methodName = "CreateContext";

            bool isEnabled = logger.IsDebugEnabled;
            if (isEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, new String[]{"id = " + id, 
                                                                                                      "entityIdentifier = " + entityIdentifier, 
                                                                                                      "entityScheme = " + entityScheme, 
                                                                                                      "period = " + period});
            }

            throwIllegalStateIfFreed(methodName);

            if (period == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT"
                            , new String[]{methodName, "period", null});
            }

            DRADATIXContext context = new DRADATIXContextImpl(instance, id, entityIdentifier, entityScheme, period);
            // The context is recorded under its id so that the document can find it later.
            addContextToContextsMap(id, context);
            if (isEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, context);
            }
            return context;
        }

        /// <summary>
        /// Creates an instance of <code>DRADATIXContext</code> with contextSegment namely dimensionDomainList.
        /// </summary>
        /// <param name="id">the id of the context.</param>
        /// <param name="entityIdentifier">the identifier in entity of the context.</param>
        /// <param name="entityScheme">the scheme in entity of the context.</param>
        /// <param name="period">the <code>DRADATIXPeriod</code> of the context.</param>
        /// <param name="dimensionDomainList">the <code>IList</code> of <code>DRADATIXDimensionDomain</code>
        /// which are pairs of Dimension and Domain.</param>
        /// <returns>an instance of <code>DRADATIXContext</code>.</returns>
        /// <exception cref="DRADATIXIllegalArgumentException"> when this method is not successful according
        /// to the reason.</exception>
        public DRADATIXContext CreateContext(String id, String entityIdentifier, String entityScheme, DRADATIXPeriod period, IList<DRADATIXDimensionDomain> dimensionDomainList)
        {
            String methodName = "CreateContext";

            bool isEnabled = logger.IsDebugEnabled;
            if (isEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, new String[]{"id = " + id, 
                                                                                                      "entityIdentifier = " + entityIdentifier, 
                                                                                                      "entityScheme = " + entityScheme, 
                                                                                                      "period = " + period, 
                                                                                                      "dimensionDomainList = " + dimensionDomainList});
            }

            throwIllegalStateIfFreed(methodName);

            if (period == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT"
                            , new String[]{methodName, "period", null});
            }

            // The segment is built and checked before the context is created. An invalid list
            // therefore leaves no context registered.
            DRADATIXContextSegment contextSegment = CreateContextSegment(dimensionDomainList);
            DRADATIXContext context = new DRADATIXContextImpl(instance, id, entityIdentifier, entityScheme, period);
            context.Segment = contextSegment;

            addContextToContextsMap(id, context);
            if (isEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, context);
            }

            return context;
        }

        public DRADATIXContextSegment CreateContextSegment(IList<DRADATIXDimensionDomain> dimensionDomains)
        {
            String methodName = "CreateContextSegment";

            bool isEnabled = logger.IsDebugEnabled;
            if (isEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, new String[]{"dimensionDomains = " + dimensionDomains});
            }

            throwIllegalStateIfFreed(methodName);

            if (dimensionDomains == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", new String[]{methodName, "dimensionDomains", null});
            }
            // An empty list is rejected as well as null, because no combination built from the
            // hypercubes is empty.
            if (dimensionDomains.Count == 0)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", new Object[]{methodName, "dimensionDomains", dimensionDomains});
            }

            // Loads the lookup maps and the valid combinations on first use. The checks below
            // depend on both being filled.
            if (validContextSegments == null)
            {
                getValidContextSegmentsInfo();
            }

            DRADATIXContextSegment dradatixContextSegment = null;

            // dimension qualified name to list of domain qualified names
            IDictionary<String, IList<String>> dimensionDomainSetting = new ExceptionlessDictionary<String, IList<String>>();
            foreach (DRADATIXDimensionDomain dimensionDomain in dimensionDomains)
            {
                String dimensionQName = dimensionDomain.Dimension;
                String domainQName = dimensionDomain.Domain;
                // map of domain qualified name to element
                IDictionary<String, ElementDecl> qAndEleMap = dimensionDomainElementDecls[dimensionQName];
                // The dimension must be one that appears in some hypercube. The domain must also
                // be a member listed for that dimension.
                if (qAndEleMap == null)
                {
                    // argument exceptioin(invalid dimension-domain qname)
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_INVALID_DIMENSION", new String[]{dimensionQName, domainQName});
                }
                if (!qAndEleMap.ContainsKey(domainQName))
                {
                    // argument exceptioin(invalid dimension-domain qname)
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_INVALID_DIMENSION_DOMAIN", new String[]{domainQName, dimensionQName});
                }

                IList<String> domains = dimensionDomainSetting[dimensionQName];
                if (domains == null)
                {
                    domains = new List<String>();
                    dimensionDomainSetting[dimensionQName] = domains;
                }
                // Each dimension may appear only once in the list. A second pair for the same
                // dimension raises an error that names the domain given first and the new one.
                if (domains.Count > 0)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_DIMENSION_DOMAIN_ALREADY_SPECIFIED", new String[]{dimensionQName, domains[0], domainQName});
                }
                domains.Add(domainQName);
            }
            {
                // check if the combination is valid
                bool isValidCombi = false;
                // The whole list must equal one of the combinations built from the hypercubes. A
                // subset of the dimensions that is otherwise valid is rejected here.
                foreach (IList<DRADATIXDimensionDomain> dimensionDomainCandidate in dimensionDomaincombinations)
                {
                    if (dimensionDomainListEqual(dimensionDomains, dimensionDomainCandidate))
                    {
                        isValidCombi = true;
                        break;
                    }
                }
                if (!isValidCombi)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_INVALID_DIMENSION_DOMAINS_COMBINATION", new Object[]{dimensionDomains});
                }

                // Namespaces and prefixes are registered only after the combination has passed
                // every check, so a rejected list registers nothing.
                dradatixContextSegment = new DRADATIXContextSegmentImpl(instance, dimensionDomains);
                {
                    // register namespace and prefix
                    foreach (DRADATIXDimensionDomain dimensionDomain in dimensionDomains)
                    {
                        String dimension = dimensionDomain.Dimension;
                        String domain = dimensionDomain.Domain;

                        // register namespace
                        ElementDecl dimensionElement = dimensionElementDecls[dimension];
                        // put dimension element decls with namespace and prefix
                        RegisterElementNamespacePrefix(dimensionElement);

                        // register namespace
                        IDictionary<String, ElementDecl> qAndEleMap = dimensionDomainElementDecls[dimension];
                        // map of domain qualified name to element
                        ElementDecl domainElement = qAndEleMap[domain];
                        // put domain element decls with namespace and prefix
                        RegisterElementNamespacePrefix(domainElement);
                    }
                }

                if (isEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, dradatixContextSegment);
                }
                return dradatixContextSegment;
            }
        }

        // create combinations from dimension and domains.
        private void constructCombinations(IList<DRADATIXDimensionDomains> AllDimensions, IList<IList<DRADATIXDimensionDomain>> combinations, IList<DRADATIXDimensionDomain> combination, int level)
        {
            // completed. combination is filled with dimension and domains
            if (level >= AllDimensions.Count)
            {
                // Copy the list before storing it. The working list keeps changing as the
                // recursion backtracks, so storing it directly would leave every stored entry
                // equal to the same final state.
                IList<DRADATIXDimensionDomain> newCombination = new List<DRADATIXDimensionDomain>(combination);
                combinations.Add(newCombination);
                return;
            }

            // not completed. create new combination
            DRADATIXDimensionDomains domainSet = AllDimensions[level];
            String dimension = domainSet.GetDimension();
            IList<String> domains = domainSet.GetDomains();
            for (int i = 0; i < domains.Count; i++)
            {
                // At the top level a fresh list is started for each domain of the first dimension.
                // This is why the initial call can pass null for combination; deeper levels keep
                // adding to the list their caller started.
                if (level == 0)
                {
                    combination = new List<DRADATIXDimensionDomain>();
                }
                DRADATIXDimensionDomain dimensionDomain = new DRADATIXDimensionDomainImpl(dimension, domains[i]);
                combination.Add(dimensionDomain);
                constructCombinations(AllDimensions, combinations, combination, level + 1);
                // Remove the pair added just above before the next domain is tried. The same list
                // is shared down the recursion, so leaving it in would make each later combination
                // carry earlier picks.
                combination.RemoveAt(combination.Count - 1);
            }
        }

        // get all ElementDecls contained in all His of all dimensions
        // create Dim instane and DomMemberTypes instance, and set additional info of decl.
        private void getValidContextSegmentsInfo()
        {
            String methodName = "getValidContextSegmentsInfo";
            bool isEnabled = logger.IsDebugEnabled;
            if (isEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            // The list is set only once a build succeeds. Later calls find it set and do
            // nothing. The lookup maps filled here are also what CreateContextSegment uses to
            // check its input.
            if (validContextSegments == null)
            {
                List<DRADATIXContextSegment> builtSegments = new List<DRADATIXContextSegment>();
                IList<DRADATIXDimensionDomains> AllDimensions;

                HypercubeSet hypercubeSet = dimensionalTaxonomy.HypercubeSet;
                HypercubeList hyperList = hypercubeSet.Hypercubes;
                // for each Hs
                for (int i = 0; i < hyperList.size(); i++)
                {

                    // "hypercube" in Hs
                    Hypercube hyper = hyperList.get(i);

                    // ElementDecl of hypercube
                    ElementDecl hyperDecl = hyper.ElementDecl;
                    String hyperqName = getElementDeclQualifiedName(hyperDecl);

                    // look up Dims which are "target-role" is missing.
                    HypercubeDimensionRelationshipList hyperDims = hyper.HypercubeDimensionRelationships;
                    AllDimensions = new List<DRADATIXDimensionDomains>();
                    for (int j = 0; j < hyperDims.size(); j++)
                    {

                        // "dimension-item" in Dims
                        HypercubeDimensionRelationship hyperDime = hyperDims.get(j);
                        DimensionItem hyperDimensionItem = hyperDime.DimensionItem;

                        // nodes contained by "dim-item"
                        ElementDecl dimensionDecl = hyperDimensionItem.ElementDecl;
                        // hyperDimQn is used to look up dimensionDomainDecls after that.
                        String dimensionqName = getElementDeclQualifiedName(dimensionDecl);
                        // put dimension element decls with qname
                        dimensionElementDecls[dimensionqName] = dimensionDecl;

                        // treat dimension member nodes as the same dictionary whose key is hyperDimQn.
                        IDictionary<String, ElementDecl> domainDecls = dimensionDomainElementDecls[dimensionqName];
                        // Domain declarations are keyed by dimension name. A dimension used by
                        // several hypercubes shares one map, and its members accumulate there.
                        if (domainDecls == null)
                        {
                            domainDecls = new LinkedDictionary<String, ElementDecl>();
                            dimensionDomainElementDecls[dimensionqName] = domainDecls;
                        }

                        // look up "dim-dom" in "dimension-item"
                        IList<String> domainqNames = new List<String>();
                        // Only explicit dimensions are enumerated. A typed dimension in any
                        // hypercube raises an error instead of producing combinations.
                        if (hyperDimensionItem.Type == DimensionItemType.EXPLICIT)
                        {
                            ExplicitDimensionItem explicitItems = (ExplicitDimensionItem)hyperDimensionItem;
                            DimensionDomainRelationshipList domainItems = explicitItems.DimensionDomainRelationships;
                            for (int k = 0; k < domainItems.size(); k++)
                            {
                                // "domain-member" in "dim-dom"
                                DomainMember domaimMember = domainItems.get(k).DomainMember;

                                // ElementDecl of "domain-member"
                                ElementDecl domainDecl = domaimMember.ElementDecl;

                                String domainqName = getElementDeclQualifiedName(domainDecl);
                                // first we extract member names belonging to a certain dimension name
                                domainqNames.Add(domainqName);
                                // put decl
                                domainDecls[domainqName] = domainDecl;
                            }
                        }
                        else
                        {
                            // Typed dimension exist in dimension definition
                            // Argument exception
                            ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_TYPED_HYPERCUBE_DIMENSIONS_NOT_SUPPORTED", new String[]{hyperqName, dimensionqName});
                        }

                        // compound_dim instance
                        DRADATIXDimensionDomains AllDomainsPerDim = new DRADATIXDimensionDomains(dimensionqName, domainqNames);

                        // put compound_doms
                        AllDimensions.Add(AllDomainsPerDim);
                    }

                    // AllDimensions contains a list of DRADATIXDimensionDomains which contains one dimension ANd a list of its' domains

                    // combinations for valid context in one hyperdim
                    // combinations is <list1<DRADATIXDimensionDomains>, list2<DRADATIXDimensionDomains> ...>
                    // depth is n
                    // n is cross product dimension domain
                    IList<IList<DRADATIXDimensionDomain>> combinations = new List<IList<DRADATIXDimensionDomain>>();
                    // The results from this hypercube are merged below into
                    // dimensionDomaincombinations, which holds the combinations from all
                    // hypercubes.
                    constructCombinations(AllDimensions, combinations, null, 0);

                    // for each combination
                    foreach (IList<DRADATIXDimensionDomain> combination in combinations)
                    {
                        // check if the combination which is added from hyper is same with registered combination or not
                        bool found = false;
                        // Skip a combination that an earlier hypercube already produced, so that
                        // each valid combination is listed once.
                        foreach (IList<DRADATIXDimensionDomain> validCombination in dimensionDomaincombinations)
                        {
                            if (dimensionDomainListEqual(combination, validCombination))
                            {
                                found = true;
                                break;
                            }
                        }
                        // the combination doesnt exist in all combinations, so append
                        if (!found)
                        {
                            dimensionDomaincombinations.Add(combination);
                        }
                    }
                }

                // create DRADATIXContextSegment instanceusing combinations for valid context 
                {
                    // The segments are built only after every hypercube has been processed, so
                    // they cover the merged, de-duplicated set of combinations.
                    for (int i = 0; i < dimensionDomaincombinations.Count; i++)
                    {

                        DRADATIXContextSegment allContextSegmentsPerHyper = new DRADATIXContextSegmentImpl(instance, dimensionDomaincombinations[i]);
                        // add validContextSegment
                        builtSegments.Add(allContextSegmentsPerHyper);
                    }
                    validContextSegments = builtSegments;
                }
            }
            if (isEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// Returns the list of valid context segments.
        /// </summary>
        /// <returns>the list of valid context segments.</returns>
        /// <exception cref="DRADATIXIllegalStateException"> when this instance is
        /// freed already.</exception>
        public IList<DRADATIXContextSegment> ValidContextSegments
        {
            get
            {
                String methodName = "ValidContextSegments(get)";
                bool isEnabled = logger.IsDebugEnabled;
                if (isEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
                }

                throwIllegalStateIfFreed(methodName);
                // The read-only wrapper is created once and then returned on every later call. It
                // wraps the same list that getValidContextSegmentsInfo filled.
                if (unmodifiableValidContextSegments == null)
                {
                    getValidContextSegmentsInfo();
                    unmodifiableValidContextSegments = new ReadOnlyCollection<DRADATIXContextSegment>(validContextSegments);
                }
                if (isEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, unmodifiableValidContextSegments);
                }
                return unmodifiableValidContextSegments;
            }
        }

    }
}
