using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Configuration;
using log4net;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;
using ValvoVel.Dradatix.Xbrl.Session;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Cache;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;

using Source = Pelvitia.XML.XBRL.Jaxp.Transform.Source;
using StreamSource = Pelvitia.XML.XBRL.Jaxp.Transform.Stream.StreamSource;
using DOMSource = Pelvitia.XML.XBRL.Jaxp.Transform.Dom.DOMSource;
using ConfigurationProperty = ValvoVel.Dradatix.Xbrl.Session.ConfigurationProperty;

namespace ValvoVel.Dradatix.Xbrl.Document.Impl {

  /// <summary>
  /// This class implements the DRADATIXDocument interface.
  /// </summary>
  /// <seealso cref="DRADATIXDocument"/>
  /// <seealso cref="DRADATIXElement"/>
  /// <seealso cref="DRADATIXContext"/>
  /// <seealso cref="DRADATIXUnit"/>
  internal partial class DRADATIXDocumentImpl : DRADATIXDocument {

    private void createAndSetDefaultMonetaryUnit(bool checkIfAlreadyExists) {
      String thisMethod = "createAndSetDefaultDefaultMonetaryUnit";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "checkIfAlreadyExists = " + checkIfAlreadyExists);
      }
      
      // Default unit creation if required
      DRADATIXSimpleUnit defaultUnit = null;
      if (checkIfAlreadyExists) {
        // Go thru the existing unitsMap to see if AUD default unit already exists under a different id
        foreach (KeyValuePair<string, DRADATIXUnit> entry in unitsMap) {
          DRADATIXUnit_Type unitType = entry.Value.Type;
          if (unitType.Equals(DRADATIXUnit_Type.SIMPLE)) {
            DRADATIXSimpleUnit simpleUnit = (DRADATIXSimpleUnit)entry.Value;
            DRADATIXMeasure measure = simpleUnit.Measure;
            String namespaceURI = measure.NamespaceURI;
            String localName = measure.LocalName;
            
            if (namespaceURI != null && namespaceURI.Equals("http://www.xbrl.org/2003/iso4217") &&
                localName.Equals(DRADATIXUnit_StandardMeasure_Util.GetLocalName(DRADATIXUnit_StandardMeasure.ISO4217_AUD))) {
              // Found AUD default
              if (entry.Value.Id.StartsWith(ID_AUD_DEFAULT_MONETARY_UNIT)) {
                defaultUnit = simpleUnit;
                break;
              }
              if (defaultUnit == null) {
                defaultUnit = simpleUnit;
              }
            }
          }
        }
        
        if (defaultUnit == null) {
          // create new default unit
          String monetaryUnitId = ID_AUD_DEFAULT_MONETARY_UNIT;
          int i = 1;
          StringBuilder sb = new StringBuilder(monetaryUnitId);
          while (unitsMap.ContainsKey(sb.ToString())) {
            sb.Append(i);
            i++;
          }
          defaultUnit = CreateSimpleUnit(sb.ToString(), DRADATIXUnit_StandardMeasure.ISO4217_AUD);
        }
      } else {
        defaultUnit = CreateSimpleUnit(ID_AUD_DEFAULT_MONETARY_UNIT, DRADATIXUnit_StandardMeasure.ISO4217_AUD);
      }
      DefaultMonetaryUnit = defaultUnit;
      
      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod);
      }
    }

    /// <summary>
    /// Compare two lists of DRADATIXDimensionDomain objects to see if they are equal or not.
    /// Two lists are considered equal if neither is null, they have the same size and every DRADATIXDimensionDomain object of the second list is found in the first one. 
    /// N.B. The order of the elements in List is ignored here!!
    /// All other cases are considered as not equal.
    /// 
    /// PRIVATE helper method. 
    /// There is no javadoc for this method by design, it is not to be exposed to the users of the SDK.
    /// </summary>
    /// <param name="dimensionDomainList1">The first list we are comparing</param>
    /// <param name="dimensionDomainList2">The second list we are comparing</param>
    /// <returns>Returns true if the lists are equal or false otherwise</returns>
    private static bool dimensionDomainListEqual(IList<DRADATIXDimensionDomain> dimensionDomainList1, IList<DRADATIXDimensionDomain> dimensionDomainList2) {
      String thisMethod = "dimensionDomainListEqual";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "dimensionDomainList1 = " + dimensionDomainList1,
                                    "dimensionDomainList2 = " + dimensionDomainList2);
      }

      bool equal = true;
      // Check size of the lists first and null
      if (dimensionDomainList1 == null || dimensionDomainList2 == null || dimensionDomainList1.Count != dimensionDomainList2.Count) {
        equal = false;
      } else {
        foreach (DRADATIXDimensionDomain dd2 in dimensionDomainList2) {
          String dim2 = dd2.Dimension;
          String dom2 = dd2.Domain;
          
          bool dd2Found = false;
          
          // Find the corresponding DRADATIXDimensionDomain object from List 1
          foreach (DRADATIXDimensionDomain dd1 in dimensionDomainList1) {
            if (dd1.Dimension.Equals(dim2) && dd1.Domain.Equals(dom2)) {
              dd2Found = true;
              break;
            }
          }
          
          if (!dd2Found) {
            // Stop at the first not-found-in-list-1 DRADATIXDimensionDomain
            equal = false;
            break;
          }
        }
      }

      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod, equal);
      }

      return equal;
    }

    /// <summary>
    /// PRIVATE helper method.
    /// There is no javadoc for this method by design, it is not to be exposed to the users of the SDK.
    /// 
    /// For element, the Prefix might be null when it is not overridden by a Document
    /// </summary>
    /// <param name="ed">The ElementDecl object will be processed</param>
    /// <returns>Returns prefix:name or name</returns>
    private static String getElementDeclPrefixedName(ElementDecl ed) {
      if (ed.Prefix != null) {
        return ed.Prefix + ":" + ed.Name;
      }
      return ed.Name;
    }

    private static String getElementDeclQualifiedName(ElementDecl ed) {
      return DRADATIXElementImpl.ConstructQualifiedName(ed.Name, ed.Namespace);
    }
    
    /// <summary>
    /// private helper method for Consume methods
    /// </summary>
    /// <param name="insSource">The Source object represents the Instance we are consuming</param>
    /// <param name="validationErrors">The list of validation errors found during validation</param>
    /// <param name="allowRecoverableErrors">If set to true, the consuming operation will produce an DRADATIXDocument from the Source despite validation errors.
    ///                                      If set to false, validation errors causes no DRADATIXDocument to be produced and consuming operation to stop</param>
    /// <exception cref="DRADATIXInvalidDocumentException">If a validation error occurred and allowRecoverableErrors was false</exception>
    private void ConsumeFromSource(Source insSource, IList<DRADATIXValidationError> validationErrors, bool allowRecoverableErrors) {
      String thisMethod = "ConsumeFromSource";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "insSource = " + insSource, "validationErrors = " + validationErrors, "allowRecoverableErrors = " + allowRecoverableErrors);
      }

      // Load the Instance from the Source
      Instance newIns = LoadInstanceFromSource(insSource, validationErrors, allowRecoverableErrors);

      // Always throw away previously stored data structures when we consume a Document
      // And recreate DRADATIXElements and clear the data maps
      if (unmodifiableElements == null) {
        // If document has not been consumed yet,
        // we need to clear the previously cached data structures so that
        // we only reference data required for the current consumption
        ClearContexts();
        ClearUnits();

        // Build the elements
        BuildElements();
      } else {
        // Reset the document
        ResetDocument();
      }
      
      // Store this fully loaded Instance in this (new DRADATIXDocument)
      instance = newIns;
      
      // Create contexts
      ContextList contexts = instance.Contexts;
      for (int i = 0; i < contexts.size(); i++) {
        Context context = contexts.get(i);
        createItemContext(context);
      }

      // Create Units
      UnitList units = instance.Units;
      for (int i = 0; i < units.size(); i++) {
        Unit unit = units.get(i);
        createItemUnit(unit);
      }

      createAndSetDefaultMonetaryUnit(true);

      ProcessInstanceElements(null, null);
      ProcessUnmatchedElements();
      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod);
      }
    }
    
    public IList<DRADATIXValidationError> Consume(FileInfo document, bool allowRecoverableErrors) {
      long timingId = TimingManager.StartTiming(TIMED_COMPONENT.CONSUME_DOCUMENT_FROM_FILE);
      try {
        String thisMethod = "Consume";
        bool isDebugEnabled = logger.IsDebugEnabled;
        if (isDebugEnabled) {
          ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "document = " + document, "allowRecoverableErrors = " + allowRecoverableErrors);
        }

        throwIllegalStateIfFreed(thisMethod);

        // Check that document is not null
        if (document == null) {
          ResourceHandler.ThrowError(logger, CLASS_NAME, thisMethod, "ERROR_ILLEGAL_ARGUMENT", thisMethod, "document", null);
        }

        //create the file based absolute path if relative path provided (should default to the instance dir)
        FileInfo f = document;
        String filename = f.ToString();
        if (System.IO.Path.IsPathRooted( filename ) == false) {
          // Get the instances folder using the default value
          DirectoryInfo instancesDirectory = FileUtils.GetDirectoryByOptionalPropertyWithDefault(ConfigurationProperty.INSTANCES_DIR, SDK_XBRL_API_INSTANCES_SUBDIR);          
          f = new FileInfo( System.IO.Path.Combine(instancesDirectory.FullName, document.ToString()) );
        }
        Source insSource = new StreamSource(f.FullName);

        // validation error list
        IList<DRADATIXValidationError> validationErrorList = new List<DRADATIXValidationError>();

        ConsumeFromSource(insSource, validationErrorList, allowRecoverableErrors);
          
        if (isDebugEnabled) {
          ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod, validationErrorList);
        }
        return validationErrorList;
      } finally {
        if (timingId != 0L) {
          TimingManager.EndTiming(timingId);
        }
      }
    }

    public IList<DRADATIXValidationError> Consume(ValvoVel.Dradatix.Xbrl.Metadata.Source document, bool allowRecoverableErrors) {
      long timingId = TimingManager.StartTiming(TIMED_COMPONENT.CONSUME_DOCUMENT_FROM_INPUT_SOURCE);
      try {
        String thisMethod = "Consume";
        bool isDebugEnabled = logger.IsDebugEnabled;
        if (isDebugEnabled) {
          ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "document = " + document, "allowRecoverableErrors = " + allowRecoverableErrors);
        }

        throwIllegalStateIfFreed(thisMethod);

        // Check that document is not null
        if (document == null) {
          ResourceHandler.ThrowError(logger, CLASS_NAME, thisMethod, "ERROR_ILLEGAL_ARGUMENT", thisMethod, "document", null);
        }

        // validation error list
        IList<DRADATIXValidationError> validationErrorList = new List<DRADATIXValidationError>();

        // The Jaxp Source used in our XBRL processor
        // This variable is passed into ConsumeFromSource method below
        // which is shared by all the consume methods
        Source insSource;

        if (document is ValvoVel.Dradatix.Xbrl.Metadata.DOMSource) {
          insSource = CreateXWandDOMSource((ValvoVel.Dradatix.Xbrl.Metadata.DOMSource)document);
        } else {
          insSource = CreateXWandStreamSource((ValvoVel.Dradatix.Xbrl.Metadata.StreamSource)document);
        }
        
        ConsumeFromSource(insSource, validationErrorList, allowRecoverableErrors);
          
        if (isDebugEnabled) {
          ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod, validationErrorList);
        }
        return validationErrorList;
      } finally {
        if (timingId != 0L) {
          TimingManager.EndTiming(timingId);
        }
      }
    }

    public IList<DRADATIXValidationError> Consume(XmlDocument document, bool allowRecoverableErrors) {
      long timingId = TimingManager.StartTiming(TIMED_COMPONENT.CONSUME_DOCUMENT_FROM_DOM);
      try {
        String thisMethod = "Consume";
        bool isDebugEnabled = logger.IsDebugEnabled;
        if (isDebugEnabled) {
          ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "document = " + document, "allowRecoverableErrors = " + allowRecoverableErrors);
        }

        throwIllegalStateIfFreed(thisMethod);

        // Check that document is not null
        if (document == null) {
          ResourceHandler.ThrowError(logger, CLASS_NAME, thisMethod, "ERROR_ILLEGAL_ARGUMENT", thisMethod, "document", null);
        }

        // validation error list
        IList<DRADATIXValidationError> validationErrorList = new List<DRADATIXValidationError>();

        // The Jaxp Source used in our XBRL processor
        // This variable is passed into ConsumeFromSource method below
        // which is shared by all the consume methods
        Source insSource = new DOMSource(document.DocumentElement);

        ConsumeFromSource(insSource, validationErrorList, allowRecoverableErrors);
          
        if (isDebugEnabled) {
          ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod, validationErrorList);
        }
        return validationErrorList;
      } finally {
        if (timingId != 0L) {
          TimingManager.EndTiming(timingId);
        }
      }
    }

    /// <summary>
    /// There is no javadoc for this method by design, it is not to be exposed to the users of the SDK.
    /// It is a package level API helper method used by DRADATIXDocumentFactory
    /// </summary>
    /// <exception cref="DRADATIXException">If errors were found while the method was running</exception>
    internal static DRADATIXDocument GetInstance(String reportName) {
      String thisMethod = "GetInstance";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "reportName = " + reportName);
      }

      // Throw an error if the report name does not apply to this session
      DRADATIXReportProperties report = DRADATIXPropertiesAccess.getReportProperties(reportName);
      if (report == null) {
        ResourceHandler.ThrowError(logger, CLASS_NAME, thisMethod, "ERROR_REPORT_NOT_DEFINED", reportName);
      }

      int poolSize = report.PoolSize;
      DRADATIXPoolItem poolItem = null;
      DRADATIXPoolItem tempPoolItem = null;
      DRADATIXPoolItem actualPoolItemToCache = null;      
      DRADATIXDocumentImpl dradatixDocument = null;

      try {
        // The caching logic for each design type is self-contained with no direct impact to any other logic in the cache 
        // or document management.
        if (poolSize == 0) { // create on demand (every invocation instantiates a new instance,taxonomy Set, xbrlProcessor and elements structure)
          // instantiate everything anew                                      
          poolItem = DRADATIXPoolCache.createPoolItemsForReport(report)[0];
          actualPoolItemToCache = poolItem;
        } else {
          tempPoolItem = DRADATIXPoolCache.getPoolItem(reportName);
          actualPoolItemToCache = tempPoolItem;
        }

        IList<ElementDecl> elementDecls = actualPoolItemToCache.GetElements();
        XBRLProcessor xbrlProcessor = actualPoolItemToCache.GetXBRLProcessor();
        TaxonomySet taxonomySet = actualPoolItemToCache.GetTaxonomySet();
        DimensionalTaxonomy dimensionalTaxonomy = actualPoolItemToCache.GetDimensionalTaxonomy();

        Instance instance = null;
        try {
          instance = xbrlProcessor.newInstance(taxonomySet);
        } catch (XBRLProcessorException xpe) {
          ResourceHandler.ThrowError(logger, CLASS_NAME, thisMethod, "ERROR_DOCUMENT_CREATE", null, xpe);
        }

        // Create the wrapper
        dradatixDocument = new DRADATIXDocumentImpl(reportName,
                                          instance,
                                          taxonomySet,
                                          dimensionalTaxonomy,
                                          elementDecls,
                                          poolItem);
      } finally {
        if (tempPoolItem != null) {
          DRADATIXPoolCache.returnPoolItem(tempPoolItem);
        }
      }

      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod, dradatixDocument);
      }
      return dradatixDocument;
    }
    
    /// <summary>
    /// Private helper method used by method CopyDocumentTo
    /// This method is to copy namespaces from this into the other document
    /// 
    /// Namespaces defined in this document override those existing in the other document!!!
    /// If there is a namespace prefix error, if the errorHandler interface is non-null, its namespacePrefixError method will be called.
    ///   If the namespacePrefixError returns true, a DRADATIXException will be thrown. 
    ///   Or if the errorHandler returns false, then a warning Message will be logged, this copying operation will continue just as if there was no errorHandler. 
    /// The overriding namespace prefix will be used when namespace prefix clash happens.
    /// 
    /// Moreover, for namespace Prefix clashes to happen, it should be considered as an error (because assumption is there is only one namespace for each prefix
    /// Because note that namespaces may have different prefixes (Namespaces and prefixes have a one-to-many relationship).
    /// 
    /// PRIVATE helper method.
    /// There is no javadoc for this method by design, it is not to be exposed to the users of the SDK.
    /// 
    /// </summary>
    /// <param name="document">The document that is being copied to, it will need to reflect the change to its Document Data Structure</param>
    /// <param name="errorHandler">A delegate interface to raise errors happened during creation of the new Document</param>
    ///
    private void CopyDocumentNamespacePrefixes(DRADATIXDocumentImpl document, DRADATIXCopyToNewDocumentErrorHandler errorHandler) {
      String thisMethod = "CopyDocumentNamespacePrefixes";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "document = " + document, "errorHandler = " + errorHandler);
      }

      Instance instance = document.GetInstance();

      // Quick lookup of (Prefix, Namespace) pairs.
      IDictionary<String, String> reverseNsMap = new LinkedDictionary<String, String>();

      // First build up a reverse map of Prefix to Namespaces from the new Document's instance
      System.Collections.IEnumerator namespaceIt = instance.NamespaceURIs;
      while (namespaceIt.MoveNext()) {
        String namespaceString = (String)namespaceIt.Current;
        String prefix = instance.getNamespacePrefix(namespaceString);
        reverseNsMap[prefix] = namespaceString;
      }

      namespaceIt = this.instance.NamespaceURIs;
      while (namespaceIt.MoveNext()) {
        String namespaceString = (String)namespaceIt.Current;
        String prefix = this.instance.getNamespacePrefix(namespaceString);
        String namespaceMapped = reverseNsMap[prefix];
        if (namespaceMapped == null) { // no clash
          instance.putNamespacePrefix(namespaceString, prefix);
        } else if (!namespaceMapped.Equals(namespaceString)) { // having namespace prefix mismatch
          bool abort = false;
          if (errorHandler != null) {
            abort = errorHandler.namespacePrefixError(prefix, namespaceString, namespaceMapped, DRADATIXCopyToNewDocumentErrorHandler_ErrorType.NAMESPACE_PREFIX_MISMATCH);
          }
          if (abort) {
            ResourceHandler.ThrowError(logger, CLASS_NAME, thisMethod, "ERROR_DOCUMENT_COPY_NAMESPACE_PREFIX_ERROR", 
                                       prefix, namespaceString, namespaceMapped, DRADATIXCopyToNewDocumentErrorHandler_ErrorType.NAMESPACE_PREFIX_MISMATCH.ToString());                        
          } else {
            ResourceHandler.LogWarning(logger, "WARNING_DOCUMENT_COPY_NAMESPACE_PREFIX_ERROR",
                                       prefix, namespaceString, namespaceMapped, DRADATIXCopyToNewDocumentErrorHandler_ErrorType.NAMESPACE_PREFIX_MISMATCH.ToString());
          }
        }
      }
      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod);
      }
    }

    /// <summary>
    /// Private helper method used by method CopyDocumentTo
    /// This method is to copy all DRADATIXUnits from this document to the source document
    /// 
    /// PRIVATE helper method.
    /// There is no javadoc for this method by design, it is not to be exposed to the users of the SDK.
    /// </summary>
    /// <param name="document">The document that is being copied to, it will need to reflect the change to its Document Data Structure</param>
    /// <exception cref="DRADATIXException">If errors were found while the method is running</exception>
    private void CopyDocumentUnits(DRADATIXDocumentImpl document) {
      String thisMethod = "CopyDocumentUnits";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "document = " + document);
      }

      foreach (DRADATIXUnit su in unitsMap.Values) {
        DRADATIXUnit_Type type = su.Type;
        switch (type) {
          case DRADATIXUnit_Type.SIMPLE:
            DRADATIXSimpleUnit simpleUnit = (DRADATIXSimpleUnit)su;

            if (simpleUnit.Id.Equals(ID_AUD_DEFAULT_MONETARY_UNIT)) {
              DRADATIXMeasure measure = simpleUnit.Measure;
              String namespaceURI = measure.NamespaceURI;
              String localName = measure.LocalName;

              if (namespaceURI != null && namespaceURI.Equals("http://www.xbrl.org/2003/iso4217") &&
                  localName.Equals(DRADATIXUnit_StandardMeasure_Util.GetLocalName(DRADATIXUnit_StandardMeasure.ISO4217_AUD))) {
                // ignore because it may conflict with default unit created during the new document creation
                break;
              }
            }
            document.CreateSimpleUnitImpl(simpleUnit.Id, simpleUnit.Measure);
            break;

          case DRADATIXUnit_Type.DIVIDE:
            DRADATIXDivideUnit divideUnit = (DRADATIXDivideUnit)su;
            document.CreateDivideUnitImpl(divideUnit.Id, divideUnit.NumeratorMeasures, divideUnit.DenominatorMeasures);
            break;

          case DRADATIXUnit_Type.MULTIPLY:
            DRADATIXMultiplyUnit multiplyUnit = (DRADATIXMultiplyUnit)su;
            document.CreateMultiplyUnitImpl(multiplyUnit.Id, multiplyUnit.Measures);
            break;
        }
      }

      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod);
      }
    }

    /// <summary>
    /// Implements the full copy logic for the Period used by a Context
    /// 
    /// </summary>
    /// <param name="document">The destination document</param>
    /// <param name="period">The period to that will be used to create the new copy in method CopyDocumentPeriod</param>
    /// <returns>Returns the new DRADATIXPeriod object</returns>
    /// <exception cref="DRADATIXException">If errors were found while the method is running</exception>
    private DRADATIXPeriod CopyDocumentPeriod(DRADATIXDocumentImpl document, DRADATIXPeriod period) {
      String thisMethod = "CopyDocumentPeriod";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "document = " + document, "period = " + period);
      }

      DRADATIXPeriod targetPeriod = null;
      DRADATIXPeriod_PeriodType periodType = period.PeriodType;
      switch (periodType) {

        case DRADATIXPeriod_PeriodType.INSTANT:
          DRADATIXInstantPeriod instantPeriod = (DRADATIXInstantPeriod)period;
          targetPeriod = document.CreateInstantPeriodImpl(instantPeriod.InstantAsDateObject);
          break;

        case DRADATIXPeriod_PeriodType.DURATION:
          DRADATIXDurationPeriod durationPeriod = (DRADATIXDurationPeriod)period;
          targetPeriod = document.CreateDurationPeriodImpl(durationPeriod.DurationStartAsDateObject, durationPeriod.DurationEndAsDateObject);
          break;

        case DRADATIXPeriod_PeriodType.FOREVER:
          targetPeriod = document.CreateForeverPeriodImpl();
          break;
      }

      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod, targetPeriod);
      }
      return targetPeriod;
    }

    /// <summary>
    /// Implements the full copy logic for the ContextSegment used by a Context
    /// 
    /// </summary>
    /// <param name="document">The destination document</param>
    /// <param name="contextSegment">The context segment to that will be used to create the new copy in method CopyDocumentContextSegment</param>
    /// <returns>Returns the new DRADATIXContextSegment object</returns>
    /// <exception cref="DRADATIXException">If errors were found while the method is running</exception>
    private DRADATIXContextSegment CopyDocumentContextSegment(DRADATIXDocumentImpl document, DRADATIXContextSegment contextSegment) {
      String thisMethod = "CopyDocumentContextSegment";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "document = " + document, "contextSegment = " + contextSegment);
      }

      DRADATIXContextSegment targetSegment = document.CreateContextSegment(contextSegment.DimensionDomains);

      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod, targetSegment);
      }
      return targetSegment;
    }

    /// <summary>
    /// Private helper method used by method CopyDocumentTo
    /// 
    /// This method is to copy all DRADATIXContexts from this document to the source document
    /// 
    /// PRIVATE helper method.
    /// There is no javadoc for this method by design, it is not to be exposed to the users of the SDK.
    /// </summary>
    /// <param name="document">The document that is being copied to, it will need to reflect the change to its Document Data Structure</param>
    /// <exception cref="DRADATIXException">If errors were found while the method is running</exception>
    private void CopyDocumentContexts(DRADATIXDocumentImpl document) {
      String thisMethod = "CopyDocumentContexts";
      bool isDebugEnabled = logger.IsDebugEnabled;
      if (isDebugEnabled) {
        ResourceHandler.LogEntering(logger, CLASS_NAME, thisMethod, "document = " + document);
      }

      foreach (DRADATIXContext context in contextsMap.Values) {
        DRADATIXPeriod copiedPeriod = CopyDocumentPeriod(document, context.Period);
        DRADATIXContext newContext = document.CreateContext(context.Id, context.EntityIdentifier, context.EntityScheme, copiedPeriod);
        XmlDocumentFragment scenario = context.Scenario;
        if (scenario != null) {
          newContext.Scenario = scenario;
        }
        DRADATIXContextSegment segment = context.Segment;
        if (segment != null) {
          DRADATIXContextSegment copiedSegment = CopyDocumentContextSegment(document, segment);
          newContext.Segment = copiedSegment;
        }
      }

      if (isDebugEnabled) {
        ResourceHandler.LogExiting(logger, CLASS_NAME, thisMethod);
      }
    }
  }
}
