/*
 * Builds this document's element tree on first use from its element declarations, and copies the
 * document's contents into a newly created document. BuildElements walks every top-level
 * declaration through ProcessElementDecl, which recurses into tuple content models and fills a
 * flat list, a map keyed by base unique ID and a root map keyed by qualified name; the three
 * read-only properties build on demand and return views of that state. CopyToNewDocument creates
 * the target, then copies namespace prefixes, units, contexts and finally element values, in that
 * order, because the element copy looks up units and contexts by ID in the target. Free clears the
 * built state.
 */
using System;
using System.Collections.Generic;
using log4net;
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

namespace ValvoVel.Dradatix.Xbrl.Document.Impl
{
    internal partial class DRADATIXDocumentImpl : DRADATIXDocument
    {
        /// <summary>
        /// Copies facts level by level: with a null inputParentTuple it pairs this document's root
        /// elements with the target's root elements, otherwise it pairs the children of the two
        /// given tuples. Input elements are matched to target elements by qualified name. Tuple
        /// occurrences recurse with the matching target occurrence as the new parent, so
        /// outputParentTuple is non-null whenever inputParentTuple is.
        /// </summary>
        private void CopyDocumentElementInfo (DRADATIXDocumentImpl document, DRADATIXCopyToNewDocumentErrorHandler errorHandler, DRADATIXElement inputParentTuple, DRADATIXElement outputParentTuple)
        {
            String CLASS_METHOD_NAME = "CopyDocumentElementInfo";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering (
                        logger, CLASS_NAME, CLASS_METHOD_NAME, "document = " + document,
                        "errorHandler = " + errorHandler, "inputParentTuple = " + inputParentTuple,
                        "outputParentTuple = " + outputParentTuple);
            }
            IDictionary<string, DRADATIXElement> inputChildElementsMap;
            IDictionary<string, DRADATIXElement> outputChildElementsMap;
            if (inputParentTuple == null)
            {
                inputChildElementsMap = ChildElementsMap;
                outputChildElementsMap = document.ChildElementsMap;
            }
            else
            {
                inputChildElementsMap = inputParentTuple.ChildElementsMap;
                outputChildElementsMap = outputParentTuple.ChildElementsMap;
            }
            // Each input child element is handled on its own: a mismatch or a missing target
            // element skips only that element, unless the error handler asks for an error to be
            // raised.
            var inputChildElementsMapEnumerator = inputChildElementsMap.Values.GetEnumerator ();
            while (inputChildElementsMapEnumerator.MoveNext ())
            {
                DRADATIXElement inputElement = inputChildElementsMapEnumerator.Current;
                DRADATIXElement outputElement;
                // TryGetValue leaves outputElement null when the target has no element with this
                // qualified name, which sends control to the ELEMENT_DOES_NOT_EXIST branch at the
                // end of the loop.
                outputChildElementsMap.TryGetValue (inputElement.QualifiedName, out outputElement);
                if (outputElement != null)
                {
                    // By default, do not optimize for element's copy; we will override this value for item-elements below
                    // (when (!inputElement.tuple) && ((inputElement.nillable && inputElement.nil) || (inputElement.value!=null))),
                    // which determines whether an item-element should be optimized or not
                    bool optimize = false;
                    // The checks run in order and only the first mismatch is reported; an element
                    // that fails any check has none of its occurrences copied. The next branch
                    // assigns optimize inside its condition, and that is only reached for
                    // non-tuple elements whose tuple flag matches. Example: a numeric item with a
                    // value, whose target is non-numeric, sets optimize to true and then fails the
                    // numeric check; an item with no value and not nil leaves optimize false, so
                    // none of the type checks apply to it.
                    if (inputElement.IsTuple != outputElement.IsTuple)
                    {
                        // A handler that returns true makes the mismatch a raised error; a handler
                        // that returns false, or no handler, only logs a warning and moves to the
                        // next element. The same pattern repeats for every mismatch kind below.
                        bool handled = false;
                        if (errorHandler != null)
                        {
                            handled = errorHandler.elementError (inputElement, outputElement,
                                    DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_TUPLE_MISMATCH);
                        }
                        if (handled)
                        {
                            ResourceHandler.ThrowError (
                                    logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_DOCUMENT_COPY_ELEMENT_ERROR",
                                    inputElement.BaseUniqueID,
                                    DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_TUPLE_MISMATCH);
                        }
                        else
                        {
                            ResourceHandler
                                    .LogWarning ( logger, "WARNING_DOCUMENT_COPY_ELEMENT_ERROR",
                                            inputElement.BaseUniqueID,
                                            DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_TUPLE_MISMATCH);
                        }
                    }
                    else if (!inputElement.IsTuple && (optimize=((inputElement.IsNillable && inputElement.IsNil) || (inputElement.Value!=null))) && (inputElement.IsNumericType != outputElement.IsNumericType))
                    {
                        // Only reached when both sides agree on being items or tuples, and only
                        // checked for items that carry a value or are nil.
                        bool handled = false;
                        if (errorHandler != null)
                        {
                            handled = errorHandler.elementError (inputElement, outputElement,
                                    DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_TYPE_MISMATCH);
                        }
                        if (handled)
                        {
                            ResourceHandler.ThrowError (
                                    logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_DOCUMENT_COPY_ELEMENT_ERROR",
                                    inputElement.BaseUniqueID,
                                    DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_TYPE_MISMATCH);
                        }
                        else
                        {
                            ResourceHandler
                                    .LogWarning ( logger, "WARNING_DOCUMENT_COPY_ELEMENT_ERROR",
                                            inputElement.BaseUniqueID,
                                            DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_TYPE_MISMATCH);
                        }
                    }
                    else if (!inputElement.IsTuple && optimize && (inputElement.IsNumericType) && ((inputElement.IsFractionNumericType) != (outputElement.IsFractionNumericType)))
                    {
                        // For numeric items with data, both sides must agree on being
                        // fraction-typed, because fractions copy a numerator and denominator where
                        // other numerics copy precision or decimals.
                        bool handled = false;
                        if (errorHandler != null)
                        {
                            handled = errorHandler.elementError (inputElement, outputElement,
                                    DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_NUMERIC_TYPE_MISMATCH);
                        }
                        if (handled)
                        {
                            ResourceHandler.ThrowError (
                                    logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_DOCUMENT_COPY_ELEMENT_ERROR",
                                    inputElement.BaseUniqueID,
                                    DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_NUMERIC_TYPE_MISMATCH);
                        }
                        else
                        {
                            ResourceHandler
                                    .LogWarning ( logger, "WARNING_DOCUMENT_COPY_ELEMENT_ERROR",
                                            inputElement.BaseUniqueID,
                                            DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_NUMERIC_TYPE_MISMATCH);
                        }

                    }
                    else if (!inputElement.IsTuple && optimize && inputElement.IsNillable != outputElement.IsNillable)
                    {
                        // The last check: items with data must agree on nillability, since a nil
                        // input is written as nil on the target.
                        bool handled = false;
                        if (errorHandler != null)
                        {
                            handled = errorHandler.elementError (inputElement, outputElement,
                                    DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_NILLABLE_MISMATCH);
                        }
                        if (handled)
                        {
                            ResourceHandler.ThrowError (
                                    logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_DOCUMENT_COPY_ELEMENT_ERROR",
                                    inputElement.BaseUniqueID,
                                    DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_NILLABLE_MISMATCH);
                        }
                        else
                        {
                            ResourceHandler
                                    .LogWarning ( logger, "WARNING_DOCUMENT_COPY_ELEMENT_ERROR",
                                            inputElement.BaseUniqueID,
                                            DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ITEM_NILLABLE_MISMATCH);
                        }
                    }
                    else
                    {
                        // Reaching here means no mismatch was found. The target gets as many
                        // occurrences as the input, and the two lists are walked in step so the
                        // n-th input occurrence is written into the n-th created occurrence.
                        IList<DRADATIXElement> inputOccurrences = inputElement.Occurrences;

                        IList<DRADATIXElement>  outputOccurrences = outputElement.CreateOccurrences (inputOccurrences.Count);

                        IEnumerator<DRADATIXElement> outputOccurrencesEnumerator = outputOccurrences.GetEnumerator();

                        foreach (DRADATIXElement inputOccurrence in inputOccurrences)
                        {
							// The enumerator is advanced once per input occurrence; this pairing
							// depends on CreateOccurrences returning at least
							// inputOccurrences.Count entries.
							outputOccurrencesEnumerator.MoveNext();
							DRADATIXElement outputOccurrence = outputOccurrencesEnumerator.Current;

                            if (!inputOccurrence.IsTuple)
                            {
                                // An item occurrence with no value that is not nil is skipped
                                // entirely: no context, unit or user-defined attributes are set on
                                // its target occurrence.
                                if ((inputOccurrence.IsNillable && inputOccurrence.IsNil) || (inputOccurrence.Value!=null))
                                {
                                    // Contexts are matched by ID in the target's ContextsMap,
                                    // which CopyDocumentContexts has already filled when called
                                    // through CopyToAnotherDocument.
                                    outputOccurrence.Context = document.ContextsMap[inputOccurrence.Context.Id];

                                    if (inputOccurrence.IsNillable && inputOccurrence.IsNil)
                                    {
                                        outputOccurrence.IsNil = true;

                                        if (inputOccurrence.IsNumericType)
                                        {
                                            // A nil numeric item still gets its unit, looked up by
                                            // ID in the target's UnitsMap that CopyDocumentUnits
                                            // filled.
                                            outputOccurrence.Unit = document.UnitsMap[inputOccurrence.Unit.Id];
                                        }
                                    }
                                    else
                                    {
                                        if (inputOccurrence.IsNumericType)
                                        {
                                            outputOccurrence.Unit = document.UnitsMap[inputOccurrence.Unit.Id];
                                            // The numeric value is copied first; then either
                                            // fraction parts or one accuracy attribute are copied
                                            // depending on the type.
                                            outputOccurrence.NumericValue = inputOccurrence.NumericValue;
                                            if (inputOccurrence.IsFractionNumericType)
                                            {
                                                outputOccurrence.Numerator = inputOccurrence.Numerator;
                                                // A zero denominator is not written, so the target
                                                // occurrence keeps whatever denominator it already
                                                // had.
                                                if (inputOccurrence.Denominator != 0)
                                                {
                                                    outputOccurrence.Denominator = inputOccurrence.Denominator;
                                                }
                                            }
                                            else if (inputOccurrence.Precision != null)
                                            {
                                                outputOccurrence.Precision = inputOccurrence.Precision;
                                            }
                                            else if (inputOccurrence.Decimals != null)
                                            {
                                                outputOccurrence.Decimals = inputOccurrence.Decimals;
                                            }
                                        }
                                        else
                                        {
                                            // Non-numeric items carry their value and language as
                                            // given; no unit is copied for them.
                                            outputOccurrence.Value = inputOccurrence.Value;
                                            outputOccurrence.Language = inputOccurrence.Language;
                                        }
                                    }

                                    // User-defined attributes are copied for every item occurrence
                                    // that was copied, whether nil or valued.
                                    IList<DRADATIXUserDefinedAttribute> uda = inputOccurrence.UserDefinedAttributes;
                                    foreach (DRADATIXUserDefinedAttribute udai in uda)
                                    {
                                        outputOccurrence.SetUserDefinedAttribute (udai.NamespaceURI, udai.Name, udai.Value);
                                    }

                                }
                            }
                            else
                            {
                                // A tuple occurrence has no value of its own; only its context for
                                // tuple items is copied, mapped by ID into the target's contexts.
                                DRADATIXContext inputContext = inputOccurrence.ContextForTupleItems;
                                if (inputContext != null)
                                {
                                    DRADATIXContext outputContext = document.ContextsMap[inputContext.Id];
                                    // The setter is called only when the target does not already
                                    // hold this exact context object.
                                    if (!Object.ReferenceEquals(outputOccurrence.ContextForTupleItems, outputContext))
                                    {
                                        outputOccurrence.ContextForTupleItems = outputContext;
                                    }
                                }
                                // Recurse so the tuple's children are copied into the matching
                                // target occurrence's children.
                                CopyDocumentElementInfo (document, errorHandler, inputOccurrence,  outputOccurrence);
                            }

                        }
                    }
                }
                else
                {
                    // No element with this qualified name exists in the target; outputElement is
                    // null when passed to the handler.
                    bool handled = false;
                    if (errorHandler != null)
                    {
                        handled = errorHandler.elementError (inputElement, outputElement,
                                DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ELEMENT_DOES_NOT_EXIST);
                    }
                    if (handled)
                    {
                        ResourceHandler.ThrowError (
                                logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_DOCUMENT_COPY_ELEMENT_ERROR",
                                inputElement.BaseUniqueID,
                                DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ELEMENT_DOES_NOT_EXIST);
                    }
                    else
                    {
                        ResourceHandler
                                .LogWarning ( logger, "WARNING_DOCUMENT_COPY_ELEMENT_ERROR", inputElement.BaseUniqueID,
                                        DRADATIXCopyToNewDocumentErrorHandler_ErrorType.ELEMENT_DOES_NOT_EXIST);
                    }
                }
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME);
            }
        }

        /// <summary>
        /// Namespace prefixes, units and contexts are copied before element values because the
        /// element copy looks up units and contexts in the target by ID. Starting with null tuples
        /// makes the element copy begin at the root elements.
        /// </summary>
        private void CopyToAnotherDocument (DRADATIXDocumentImpl document, DRADATIXCopyToNewDocumentErrorHandler errorHandler)
        {
            String CLASS_METHOD_NAME = "CopyToAnotherDocument";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME, "document = " + document,
                        "errorHandler = " + errorHandler);
            }
            CopyDocumentNamespacePrefixes (document, errorHandler);

            CopyDocumentUnits (document);

            CopyDocumentContexts (document);

            CopyDocumentElementInfo (document, errorHandler, null, null);
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME);
            }
        }

        /// <summary>
        /// Copies with no error handler, so every mismatch or missing element only logs a warning
        /// and the copy goes on.
        /// </summary>
        public DRADATIXDocument CopyToNewDocument (string reportName)
        {
            String CLASS_METHOD_NAME = "CopyToNewDocument";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME, "reportName = " + reportName);
            }

            // Refuses to work on a document that has been freed.
            throwIllegalStateIfFreed (CLASS_METHOD_NAME);

            if (reportName == null)
            {
                ResourceHandler.ThrowError (logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT",
                            CLASS_METHOD_NAME, "reportName", null);
            }

            // Creates an empty target document under the given report name; the cast lets the
            // private copy methods reach its implementation members.
            DRADATIXDocumentImpl document = (DRADATIXDocumentImpl)GetInstance (reportName);

            // Any exception raised during the copy, including errors raised because a handler
            // returned true, is passed on to ResourceHandler.ThrowError as
            // ERROR_DOCUMENT_COPY_ERROR with the original exception attached.
            try
            {
                CopyToAnotherDocument (document, null);
            }
            catch (System.Exception e)
            {
                ResourceHandler.ThrowError (
                        logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_DOCUMENT_COPY_ERROR", null, e);
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME, document);
            }
            return document;
        }

        /// <summary>
        /// Copies as the overload above does, but passes each mismatch or missing element to
        /// errorHandler; a true return from the handler stops the copy with an error.
        /// </summary>
        public DRADATIXDocument CopyToNewDocument (string reportName, DRADATIXCopyToNewDocumentErrorHandler errorHandler)
        {
            String CLASS_METHOD_NAME = "CopyToNewDocument";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME, "reportName = " + reportName,
                        "errorHandler = " + errorHandler);
            }

            throwIllegalStateIfFreed (CLASS_METHOD_NAME);

            if (reportName == null)
            {
                ResourceHandler.ThrowError (logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT",
                            CLASS_METHOD_NAME, "reportName", null);
            }

            DRADATIXDocumentImpl document = (DRADATIXDocumentImpl)GetInstance (reportName);

            try
            {
                CopyToAnotherDocument (document, errorHandler);
            }
            catch (System.Exception e)
            {
                ResourceHandler.ThrowError (
                        logger, CLASS_NAME, CLASS_METHOD_NAME, "ERROR_DOCUMENT_COPY_ERROR", null, e);
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME, document);
            }
            return document;
        }

        /// <summary>
        /// Releases the document's state. The built collections are emptied before their references
        /// are dropped.
        /// </summary>
        public void Free ()
        {
            String CLASS_METHOD_NAME = "Free";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME);
            }

            throwIllegalStateIfFreed (CLASS_METHOD_NAME);

            // Resets the document first, then drops the element tree built by BuildElements and
            // the declarations it was built from.
            ResetDocument ();

            if (elements!=null)
            {
                // Clearing the list also empties any Elements view handed out earlier, because
                // ReadOnlyCollection wraps the list rather than copying it.
                elements.Clear();
                elements=null;
            }

            unmodifiableElements = null;

            if (elementsMap!=null)
            {
                elementsMap.Clear();
                elementsMap=null;
            }

            unmodifiableElementsMap = null;

            if (rootElementsMap != null)
            {
                rootElementsMap.Clear();
                rootElementsMap = null;
            }

            unmodifiableRootElementsMap = null;

            elementDecls = null;

			defaultMonetaryUnit = null;

            instance = null;

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME);
            }
        }

        /// <summary>
        /// Creates one element for a declaration and, for a tuple, recurses into the content model
        /// with the new element as the parent. A non-null elementRef, coming from a tuple's
        /// particle, supplies maxOccurs in place of the declaration's.
        /// </summary>
        private void ProcessElementDecl (ElementDecl elementDecl, ElementRef elementRef, DRADATIXElementImpl parentTuple)
        {
            String CLASS_METHOD_NAME = "ProcessElementDecl";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME, "elementDecl = " + elementDecl,
                        "elementRef = " + elementRef, "parentTuple = " + parentTuple);
            }

            ContentType contentType=null;
            ModelGroup modelGroup=null;
            int maxOccurs = (elementRef != null) ? elementRef.MaxOccurs : elementDecl.MaxOccurs;
            int occurrence;
            // The occurrence index is 0 for root elements. Inside a tuple it is 0 for children
            // that may repeat and -1 for children that occur at most once. Example: a child with
            // maxOccurs 3 gets 0, and a child with maxOccurs 1 gets -1.
            if (parentTuple == null)
            {
                occurrence = 0;
            }
            else
            {
                occurrence =  (maxOccurs > 1) ? 0 : -1;
            }
            bool isUnsupportedTupleComplexType = false;

            // A tuple whose model group may repeat, for example with maxOccurs 2, is only flagged
            // here; the element is still created and its children are still processed, and a
            // warning follows below.
            if (elementDecl.TupleDecl)
            {
                contentType = elementDecl.ContentType;
                modelGroup = ((ComplexContent)contentType).ModelGroup;

                if (modelGroup.MaxOccurs > 1)
                {
                    isUnsupportedTupleComplexType = true;
                }
            }
			// Every element created here starts with an item tuple index of -1.
			int itemTupleIndex = -1;

            DRADATIXElementImpl element = new DRADATIXElementImpl(this, elementDecl, elementRef, parentTuple, occurrence, itemTupleIndex);

            if (isUnsupportedTupleComplexType && logger.IsWarnEnabled)
            {
                ResourceHandler.LogWarning (logger, "WARNING_UNSUPPORTED_TUPLE_COMPLEX_CONTENT_MODEL",
                        element.GetUniqueIDString ());
            }

            String id = element.GetBaseUniqueIDString ();

            // Elements are de-duplicated by base unique ID. A second declaration with an ID
            // already present is dropped without being added to any collection, and its tuple
            // children are not walked.
            if (!elementsMap.ContainsKey (id))
            {
                elementsMap[id] = element;
                elements.Add (element);
                // Children are attached only to their parent tuple, not to rootElementsMap. Only
                // top-level elements are keyed there by qualified name, which is the map that
                // ChildElementsMap returns and the copy starts from.
                if (parentTuple != null)
                {
                    parentTuple.AddChild (element);
                }
                else
                {
                    rootElementsMap[element.GetQualifiedNameString()] = element;
                }

                if (elementDecl.TupleDecl)
                {
                    // Only all, choice and sequence model groups are walked; any other particle
                    // type of the group contributes no children.
                    if ((modelGroup.ParticleType == ParticleEnumType.E_MODEL_GROUP_ALL)
                            || (modelGroup.ParticleType == ParticleEnumType.E_MODEL_GROUP_CHOICE)
                            || (modelGroup.ParticleType == ParticleEnumType.E_MODEL_GROUP_SEQUENCE))
                    {
                        Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleList particles = modelGroup.Particles;
                        if (particles.size() > 0)
                        {
                            for (int j = 0; j < particles.size(); j++)
                            {
                                ParticleEnumType particleEnumType = particles.get(j).ParticleType;

                                // Element particles are treated as element references, and the
                                // reference is passed on so its maxOccurs decides the child's
                                // occurrence index.
                                if (particleEnumType == ParticleEnumType.E_ELEMENT)
                                {
                                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Particle particle = particles.get(j);
                                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ElementRef currentElementRef = (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ElementRef)particle;
                                    Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl currentElementDecl = currentElementRef.ElementDecl;
                                    ProcessElementDecl (currentElementDecl, currentElementRef, element);

                                }
                                else if (particleEnumType == ParticleEnumType.E_GROUP_MODEL_GROUP_DEF)
                                {

                                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Particle particle = particles.get(j);
                                    ElementDecl currentElementDecl = (Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl)particle;

                                    ProcessElementDecl (currentElementDecl, null, element);
                                }
                            }
                        }
                    }
                }
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME);
            }
        }

        /// <summary>
        /// Builds the element tree once. The null check on unmodifiableElements means later calls
        /// do nothing until Free clears the state.
        /// </summary>
        private void BuildElements ()
        {
            String CLASS_METHOD_NAME = "BuildElements";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME);
            }

            throwIllegalStateIfFreed (CLASS_METHOD_NAME);

            if (unmodifiableElements == null)
            {
                // Fresh collections are created before the walk because ProcessElementDecl adds to
                // all three as it goes.
                elements = new List<DRADATIXElement> ();

                elementsMap = new LinkedDictionary<string, DRADATIXElement> ();

                rootElementsMap = new LinkedDictionary<string, DRADATIXElement> ();

                // Only the top-level declarations are passed in here; tuple children are reached
                // through recursion with their parent element.
                foreach (ElementDecl elementDecl in elementDecls)
                {
                    ProcessElementDecl (elementDecl, null, null);
                }

                // The read-only views are created after the walk and wrap the collections that
                // were just filled.
                unmodifiableElements = new System.Collections.ObjectModel.ReadOnlyCollection<DRADATIXElement>(elements);

                unmodifiableElementsMap = new ReadOnlyDictionary<string, DRADATIXElement>(elementsMap);

                unmodifiableRootElementsMap = new ReadOnlyDictionary<string, DRADATIXElement>(rootElementsMap);
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME);
            }
        }

        /// <summary>
        /// Returns only the root elements, keyed by qualified name; tuple children are reached
        /// through their parent elements. CopyDocumentElementInfo uses this map as its top level
        /// for both documents.
        /// </summary>
        public IDictionary<string, DRADATIXElement> ChildElementsMap
        {
            get
            {
                String CLASS_METHOD_NAME = "ChildElementsMap(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME);
                }

                // Builds the tree on the first call to any of the three element properties.
                BuildElements ();

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME, unmodifiableRootElementsMap);
                }
                return unmodifiableRootElementsMap;
            }
        }

        /// <summary>
        /// Returns every element in the order ProcessElementDecl created it, tuple children
        /// included.
        /// </summary>
        public IList<DRADATIXElement> Elements
        {
            get
            {
                String CLASS_METHOD_NAME = "Elements(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME);
                }

                BuildElements ();

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME, unmodifiableElements);
                }
                return unmodifiableElements;
            }
        }

        /// <summary>
        /// Returns every element keyed by its base unique ID, the same key used to drop duplicate
        /// declarations during the build.
        /// </summary>
        public IDictionary<string, DRADATIXElement> ElementsMap
        {
            get
            {
                String CLASS_METHOD_NAME = "GetElementsMap(get)";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering (logger, CLASS_NAME, CLASS_METHOD_NAME);
                }

                BuildElements ();

                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting (logger, CLASS_NAME, CLASS_METHOD_NAME, unmodifiableElementsMap);
                }
                return unmodifiableElementsMap;
            }
        }
    }
}
