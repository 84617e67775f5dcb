#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;

using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Logging;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;

using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Instance;
using Taxonomy = Pelvitia.XML.XBRL.XWand.Taxonomy;
using Contentmodel = Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

using XmlException= System.Xml.XmlException;

#endregion

namespace ValvoVel.Dradatix.Xbrl.Document.Impl
{
	/// <summary>
	/// Implementation of {@link Document} interface.
	/// </summary>
	internal partial class DRADATIXDocumentImpl: DRADATIXDocument
	{
		#region Parsing Functions

		/// <summary>
        /// static function to extract elements and indexes from a uniqueID string.
		/// </summary>
		/// <exception cref="XBRLException"> If uniqueID is null or has incorrect format. </exception>
		public static void ParseUniqueID(string uniqueID,
			IList<string> elementNames,
			IList<IList<int>> elementIndexes)
		{
			// Accepts null for either output list, so callers can use this just to validate an id.
			// Each list is cleared first, so after a successful call it holds only the names and
			// indexes of this id.
			string methodName = "ParseUniqueID";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
					"uniqueID = " + uniqueID, "elementNames = " + elementNames,
					"elementIndexes = " + elementIndexes);
			if (uniqueID == null)
				ResourceHandler.ThrowError(
					logger, CLASS_NAME, methodName,
					"ERROR_ILLEGAL_ARGUMENT", methodName, "uniqueID", null);
			if (elementNames != null && elementNames.Count > 0)
				elementNames.Clear();
			if (elementIndexes != null && elementIndexes.Count > 0)
				elementIndexes.Clear();
			// The first piece must be empty, so a well-formed id starts with the delimiter. Piece
			// ii therefore fills slot ii - 1 of the output lists, which is why errors report ii -
			// 1 as the position.
			String[] allElements = getUniqueIDElements(uniqueID);
			if (allElements.Length == 0)
				ResourceHandler.ThrowError(
					logger, CLASS_NAME, methodName,
					"ERROR_UNIQUEID_PARSE", uniqueID, 0, "");
            // For pieces "", "a" and "b[2][0]", elementNames becomes [a, b] and elementIndexes
            // becomes [[], [2, 0]].
            for (int ii = 0; ii < allElements.Length; ii++)
            {
                string item = allElements[ii];
                // item cannot be null since we proactively found all delims above
                int itemOrEntireLength = item.Length;
                if (ii == 0)
                {
                    // there shouldn't be any elements in the front
                    if (itemOrEntireLength != 0)
                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_UNIQUEID_PARSE", uniqueID, ii, "");
                }
                else
                {
                    // intermediate element names, with maybe their own indexes, shouldn't be empty
                    if (itemOrEntireLength == 0)
                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_UNIQUEID_PARSE", uniqueID, ii, "");
                }
                // Counts the bracket groups already taken from this piece. Once it is above zero,
                // the piece may not continue with plain text and may start directly with "[".
                int lastOpenBracketIndex = 0;
                // Each pass takes off one leading name or one "[n]" group and keeps the remainder,
                // so "b[2][0]" takes two passes.
                while (itemOrEntireLength != 0)
                {
                    int openBracketIndex = item.IndexOf("[");
                    int closeBracketIndex = item.IndexOf("]");
                    if (openBracketIndex < 0)
                    {
                        // A "]" with no "[" before it is malformed.
                        if (closeBracketIndex >= 0)
                        {
                            ResourceHandler.ThrowError(
                                logger, CLASS_NAME, methodName,
                                "ERROR_UNIQUEID_PARSE", uniqueID, ii - 1, item);
                        }
                        // Text after a bracket group, as in "b[2]x", is rejected. A name may only
                        // come before the first group.
                        if (lastOpenBracketIndex > 0)
                        {
                            ResourceHandler.ThrowError(
                                logger, CLASS_NAME, methodName,
                                "ERROR_UNIQUEID_PARSE", uniqueID, ii - 1, item);
                        }
                        string elementName = item;
                        if (elementNames != null)
                            elementNames.Add(elementName);
                        if (elementIndexes != null)
                        {
                            List<int> indexes = new List<int>();
                            // for consistency -- if no indexes, it has an empty list
                            elementIndexes.Add(indexes);
                        }
                        // A piece with no brackets is a bare name and adds exactly one entry to
                        // each list.
                        break;
                    }
                    // A "[" at the start is valid only when it follows an earlier group. A piece
                    // such as "[2]" with no name is rejected.
                    if (openBracketIndex == 0)
                    {
                        // there shouldn't be any elements in the front
                        if (lastOpenBracketIndex == 0)
                        {
                            ResourceHandler.ThrowError(
                                logger, CLASS_NAME, methodName,
                                "ERROR_UNIQUEID_PARSE", uniqueID, ii - 1, item);
                        }
                    }
                    else
                    {
                        // The name ends at the first "["; its index list is filled in by this and
                        // the following passes.
                        String elementName = item.Substring(0, openBracketIndex);
                        if (elementNames != null)
                            elementNames.Add(elementName);
                        if (elementIndexes != null)
                        {
                            List<int> indexes = new List<int>();
                            // for consistency -- if no indexes, it has an empty list
                            elementIndexes.Add(indexes);
                        }
                    }
                    if (closeBracketIndex < 0)
                    {
                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_UNIQUEID_PARSE", uniqueID, ii - 1, item);
                    }
                    // Rejects "]" before "[" and the empty index "[]".
                    if ((openBracketIndex > closeBracketIndex) || (openBracketIndex == closeBracketIndex - 1))
                    {
                        // earlier open should be before the close
                        // index cannot be empty
                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_UNIQUEID_PARSE", uniqueID, ii - 1, item);
                    }
                    // get index
                    int indexLength = closeBracketIndex - (openBracketIndex + 1);
                    string indexStr = item.Substring(openBracketIndex + 1, indexLength);
                    int index = 0;
                    try
                    {
                        // Any text that is not an integer becomes a parse error. Negative numbers
                        // are refused just below, so indexes are always zero or greater.
                        index = Int32.Parse(indexStr);
                    }
                    catch (FormatException)
                    {
                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_UNIQUEID_PARSE", uniqueID, ii - 1, item);
                    }
                    if (index < 0)
                    {
                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_UNIQUEID_PARSE", uniqueID, ii - 1, item);
                    }
                    if (elementIndexes != null)
                    {
                        // Slot ii - 1 already exists because the name was added when the first
                        // group of this piece was read.
                        IList<int> indexes = elementIndexes[ii - 1];
                        indexes.Add(index);
                    }
                    lastOpenBracketIndex++;
                    // Continues with the text after this "]" so that later groups are read in
                    // order.
                    item = item.Substring(closeBracketIndex + 1);
                    itemOrEntireLength = item.Length;
                }
            }
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
		}

		/// <summary>
		/// static function to construct element reference &lt;name&gt;[&lt;indexes&gt;] string
		/// </summary>
		private static string ConstructElementRef(string elementName,
			IList<int> indexes)
		{
			// Rebuilds a name with its indexes for error messages, for example "b" with [2, 0]
			// gives "b[2][0]". An empty index list gives the bare name.
			string methodName = "ConstructElementRef";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
					"elementName = " + elementName, "indexes = " + indexes);
            StringBuilder buf = new StringBuilder();
			buf.Append(elementName);
            foreach (int index in indexes)
            {
                buf.Append("[");
                buf.Append(index);
                buf.Append("]");
			}
			string newRef = buf.ToString();
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, newRef);
			return newRef;
		}

		#endregion

		#region DRADATIXDocument Functions

		/// <remarks>
		/// Returns the element with the given unique id.
		/// </remarks>
		/// <param name="uniqueID">
		/// @param @uniqueID uniqueID the unique identifier of the element to get.
		/// It has following format: <element name>|<element name>[<indexes>]...[<indexes>]...
		/// Where element name is the local part of the "FilerThing" taxonomy schema name eg. frthg_4227_Tel.
		/// Element name can be followed by indexes of the element as this denotes
		/// that elements are repeating. Hence occurrences of a repeating element are
		/// differentiated by element name and indexes.
		/// </param>
		/// <returns>returns the element with the given unique id.</returns>
		/// <exception cref="XBRLException">If given unique id is not valid or if element with the
		///  unique id doesnt't exist.</exception>
		/// @Override
		public DRADATIXElement GetElement(string uniqueID)
		{
			string methodName = "GetElement";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
					"uniqueID = " + uniqueID);
			throwIllegalStateIfFreed(methodName);
			if (uniqueID == null)
				ResourceHandler.ThrowError(
					logger, CLASS_NAME, methodName,
					"ERROR_ILLEGAL_ARGUMENT", methodName, "uniqueID", null);
			IList<String> elementNames = new List<String>();
			IList<IList<int>> elementIndexes = new List<IList<int>>();
			// Throws on a malformed id, so the loop below always gets matching name and index
			// lists of equal length.
			ParseUniqueID(uniqueID, elementNames, elementIndexes);
			int elementNamesCount = elementNames.Count;
			DRADATIXElement currentElement = null;
			// The lookup starts from the document's top-level map and goes one level down for each
			// name in the id.
			IDictionary<string, DRADATIXElement> parentElements = ChildElementsMap;
			// parentElement will eventually be a tuple element, so no Occurrences
			for (int ii = 0; ii < elementNamesCount; ii++)
			{
				string elementName = elementNames[ii];
				IList<int> indexes = elementIndexes[ii];
				if (parentElements != null)
					currentElement = parentElements[elementName];
				// A null parentElements means the previous name resolved to a non-tuple. Any
				// further name then fails here with ERROR_NO_SUCH_ELEMENT.
				if ((parentElements == null) || (currentElement == null))
					ResourceHandler.ThrowError(
						logger, CLASS_NAME, methodName,
						"ERROR_NO_SUCH_ELEMENT", uniqueID, elementName);
                if (indexes.Count > 0)
                {
                    // Only the first index selects an occurrence. A second index is accepted only
                    // when it is 0, and indexes after the second are not checked.
                    if ((indexes.Count > 1) && (indexes[1] > 0))
                    {
                        // can only use indexes for the last element name.
                        // all preceding elements must use the default index 0 anyways.
                        ResourceHandler.ThrowError(
                            logger, CLASS_NAME, methodName,
                            "ERROR_NO_SUCH_ELEMENT", uniqueID, ConstructElementRef(elementName, indexes));
                    }
                    // Index 0 keeps the element found in the map. Only a positive index selects an
                    // entry from the occurrences list, so index 2 needs at least three
                    // occurrences.
                    int index = indexes[0];
                    IList<DRADATIXElement> elementOccurrences
                        = ((DRADATIXElementImpl)currentElement).GetElementOccurrences();
                    // occurrences list can be null for non-repeating element
                    if (index > 0)
					{
                        if ((elementOccurrences == null) || (index > elementOccurrences.Count - 1))
                        {
                            ResourceHandler.ThrowError(
                                logger, CLASS_NAME, methodName,
                                "ERROR_NO_SUCH_ELEMENT", uniqueID, ConstructElementRef(elementName, indexes));
                        }
						currentElement = elementOccurrences[index];
					}
				}
				// Nothing is looked up after the last name, so the final element may be an item or
				// a tuple.
				if (ii < (elementNamesCount - 1))
				{
					// parents are expected to be only tuples
                    if (!currentElement.IsTuple)
                    {
                        // Clearing the map here makes the next name fail in the check above,
                        // instead of looking into children of an item.
                        parentElements = null;
                    }
					else
					{
                        parentElements = currentElement.ChildElementsMap;
					}
				}
			}
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, currentElement);
			return currentElement;
		}

		/// <summary>
		/// Returns the list of root og document elements.
		/// </summary>
		/// <returns>returns the root elements list.</returns>
		/// @Override
		public IDictionary<string, DRADATIXElement> GetDocumentRootElements()
		{
			string methodName = "GetDocumentRootElements";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, rootElementsMap);
			return rootElementsMap;
		}

		/// <summary>
		/// Returns the list of tuple context information.
		/// </summary>
		/// <returns>returns the tuple context information list.</returns>
		public IDictionary<string, TupleContextInfo> GetTupleContextInfoMap()
		{
			string methodName = "GetTupleContextInfoMap";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, tupleContextInfoMap);
			return tupleContextInfoMap;
		}

		/// <returns>
		/// @return
		/// returns TRUE if auto setting of context for tuple elements is
		/// enabled.
		/// </returns>
		/// @Override
		/// @throws XBRLException
		public bool IsAutoTupleElementContextsEnabled()
		{
			string methodName = "IsAutoTupleElementContextsEnabled";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			throwIllegalStateIfFreed(methodName);
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName,
					autoContextSettingForTupleItemsEnabled);
			return autoContextSettingForTupleItemsEnabled;
		}

		/// <remarks>
		/// Auto setting of context for tuple elements is disabled by
		/// default. Use this function to enable setting of contexts for items in
		/// tuples.
		/// </remarks>
		/// <exception cref="XBRLException">
		/// If document is not created or if the document
		/// is closed or if document has been freed.
		/// </exception>
		/// @Override
		public void EnableAutoContextSettingForTupleItems()
		{
			string methodName = "EnableAutoContextSettingForTupleItems";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			throwIllegalStateIfFreed(methodName);
			autoContextSettingForTupleItemsEnabled = true;
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
		}

		/// <remarks>Auto setting of context for tuple elements is disabled by
		/// default. Use this function to disable setting of contexts for items in
		/// tuples.</remarks>
		/// @throws XBRLException
		/// @Override
		public void DisableAutoContextSettingForTupleItems()
		{
			string methodName = "DisableAutoContextSettingForTupleItems";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			throwIllegalStateIfFreed(methodName);
			autoContextSettingForTupleItemsEnabled = false;
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
		}

        /// <returns>
        /// @return returns TRUE if single use of 1 context for tuple items is
        /// enabled.
        /// </returns>
        /// @Override
        /// @throws XBRLException
		public bool isSingleContextUseForTupleItemsEnabled()
		{
			string methodName = "isSingleContextUseForTupleItemsEnabled";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			throwIllegalStateIfFreed(methodName);
			if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, singleContextUseForTupleItemsEnabled);
			}
            return singleContextUseForTupleItemsEnabled;
		}

        /// <summary>
        /// private function to check if 1 context ref is used per tuple
        /// </summary>
        /// <exception cref="XBRLException"></exception>
        private void checkSingleContextUseForTupleItems(DRADATIXElement parentTuple,
			IDictionary<DRADATIXContext, DRADATIXElement> contextElementMap)
		{
			string methodName = "checkSingleContextUseForTupleItems";
			if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
						"parentTuple = " + parentTuple,
						"contextElementMap = " + contextElementMap);
			}
			// A null parentTuple means the top level is scanned. At that level only tuples are
			// visited, and items are visited only inside a tuple.
			IDictionary<string, DRADATIXElement> elements = (parentTuple == null) ? rootElementsMap
					: ((DRADATIXElementImpl)parentTuple).TupleElementsMap;
			foreach (DRADATIXElement elem in elements.Values)
			{
                // go for tuples only as don't want to mess up the existing context setting for non-tuple items
                if ((elem.IsTuple) || (parentTuple != null))
                {
                    IList<DRADATIXElement> occurrences = elem.Occurrences;
                    // Every occurrence of a repeating element is checked, not just the first.
                    foreach (DRADATIXElement occur in occurrences)
                    {
                        if (occur.IsTuple)
                        {
                            // recursion on the child
                            checkSingleContextUseForTupleItems(occur, (contextElementMap != null) ? contextElementMap
                                    : new ExceptionlessDictionary<DRADATIXContext, DRADATIXElement>());
                        }
                        else
                        {
                            DRADATIXContext itemContext = occur.Context;
                            // Items with no context are not counted toward the one-context rule.
                            if (itemContext != null)
                            {
                                // The map holds at most one entry. The first item with a context
                                // stores it, and every later item must use a context that is
                                // already a key, otherwise the call throws.
                                if (contextElementMap.Count == 1)
                                {
                                    // check if ctx has already been used
                                    if (!contextElementMap.ContainsKey(itemContext))
                                    {
                                        // this means there are two tuple item elements which are using different context
                                        IEnumerator<KeyValuePair<DRADATIXContext, DRADATIXElement>> entries = contextElementMap.GetEnumerator();
                                        // With exactly one entry present, the first entry is the
                                        // context that was stored first, so the error can name
                                        // both contexts and both elements.
                                        entries.MoveNext();
                                        KeyValuePair<DRADATIXContext, DRADATIXElement> firstEntry = entries.Current;
                                        ResourceHandler.ThrowError(
                                            logger, CLASS_NAME, methodName,
                                            "ERROR_MULTIPLE_CONTEXTS_SET_WITHIN_TUPLE",
                                            firstEntry.Key.Id,
                                            ((DRADATIXElementImpl)firstEntry.Value).GetUniqueIDString(),
                                            itemContext.Id,
                                            ((DRADATIXElementImpl)occur).GetUniqueIDString());
                                    }
                                }
                                else
                                {
                                    // mapping might be overwritten if another context has already been stored, so enforces just 1
                                    contextElementMap[itemContext] = occur;
                                }
                            }
                        }
                    }
                }
			}
            if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
		}

		/// <summary>
		/// private function to check if tuple context and item context matches
		/// </summary>
		private void checkTupleContextsMatchItemContexts()
		{
			string methodName = "checkTupleContextsMatchItemContexts";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			foreach (KeyValuePair<string, TupleContextInfo> ee in tupleContextInfoMap) {
				string tupleUniqueID = ee.Key;
				TupleContextInfo tupleContextInfo = ee.Value;
				DRADATIXContext tupleContext = tupleContextInfo.getFirstContextSet();
				DRADATIXElementImpl itemContextElement = (DRADATIXElementImpl) tupleContextInfo
						.getFirstElementContextSet();
				DRADATIXContext itemContext = tupleContextInfo.getContextForTupleItems();
                // Compares references, so two distinct context objects count as a mismatch even
                // when they are equivalent. A null on either side skips the check.
                if ((itemContext != null) && (tupleContext != null) && (itemContext != tupleContext))
                {
                    ResourceHandler.ThrowError(
                        logger, CLASS_NAME, methodName,
                        "ERROR_TUPLE_AND_ITEMS_CONTEXT_MISMATCH",
                        itemContext.Id, tupleUniqueID,
                        tupleContext.Id, itemContextElement.GetUniqueIDString());
				}
			}
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
		}

		/// <summary>
		/// Enables single use of 1 context for tuple items.
		/// </summary>
		/// <exception cref="XBRLException">If auto context setting for tuple items is also enabled or
		/// if there are ambiguous context settings per tuple.
		///</exception>
		public void EnableSingleContextUseForTupleItems()
		{
			string methodName = "EnableSingleContextUseForTupleItems";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }
            throwIllegalStateIfFreed(methodName);
			// The checks run only when the setting changes from off to on; calling this again
			// while it is on does nothing. If a check throws, the flag stays false.
			if (!singleContextUseForTupleItemsEnabled)
			{
				// this enforces that there is only 1 context ref used per tuple, if needed
				// this is a validation rule
				checkSingleContextUseForTupleItems(null, null);
				checkTupleContextsMatchItemContexts();
				// Set last, so a failed validation leaves single-context use turned off.
				singleContextUseForTupleItemsEnabled = true;
			}
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// Single use of 1 context for tuple items only is disabled by
        /// default. Use this function to disable single use of 1 context for tuple
        /// items.
        /// </summary>
        /// <exception cref="XBRLException"></exception>
        /// @Override
        public void DisableSingleContextUseForTupleItems()
		{
			string methodName = "DisableSingleContextUseForTupleItems";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			throwIllegalStateIfFreed(methodName);
			singleContextUseForTupleItemsEnabled = false;
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
		}
		#endregion

		#region Getters and Setters

		/// <summary>
		/// Returns the name of the this document
		/// </summary>
		/// <returns> name of the document </returns>
		public string GetReportName()
		{
			string methodName = "GetReportName";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, reportName);
			return reportName;
		}

		/// <summary>
		/// returns a read-only view of the contexts map.
		/// </summary>
		/// <returns>returns a read-only view of contexts map.</returns>
		public IDictionary<String, DRADATIXContext> ContextsMap
		{
			get
			{
				string methodName = "ContextsMap(get)";
				if (logger.IsDebugEnabled)
					ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
				throwIllegalStateIfFreed(methodName);
				// The view is created on first use and the same object is returned afterwards. It
				// is built over contextsMap, not over a copy made here.
				if (unmodifiableContextsMap == null)
					unmodifiableContextsMap = new ReadOnlyDictionary<string, DRADATIXContext>(contextsMap);
				if (logger.IsDebugEnabled)
					ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, unmodifiableContextsMap);
				return unmodifiableContextsMap;
			}
		}

		/// <summary>
		/// returns a read-only view of the units map.
		/// </summary>
		/// <returns>returns a read-only view of units map.</returns>
		public IDictionary<string, DRADATIXUnit> UnitsMap
		{
			get
			{
				string methodName = "UnitsMap(get)";
				if (logger.IsDebugEnabled)
					ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
				throwIllegalStateIfFreed(methodName);
				// Built once and cached in the same way as the contexts view.
				if (unmodifiableUnitsMap == null)
					unmodifiableUnitsMap = new ReadOnlyDictionary<string, DRADATIXUnit>(
						unitsMap);
				if (logger.IsDebugEnabled)
					ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, unmodifiableUnitsMap);
				return unmodifiableUnitsMap;
			}
		}

        #endregion

        #region Package Access Functions

        /// <summary>
        /// Registers namespaces from the element and from each attribute declaration of its content
        /// type.
        /// </summary>
        public void RegisterElementNamespacePrefix(Taxonomy.ElementDecl elementDecl)
        {
            string methodName = "RegisterElementNamespacePrefix";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
                    "elementDecl = " + elementDecl);
            string elemNamespace = elementDecl.Namespace;
            string elemPrefix = elementDecl.Prefix;
            if ((elemNamespace != null) && (elemPrefix != null))
            {
                // The first prefix registered for a namespace is kept. Later prefixes for the same
                // namespace are ignored, so the local map and the instance always hold the same
                // pair.
                if (!namespacePrefixes.ContainsKey(elemNamespace))
                {
                    namespacePrefixes[elemNamespace] = elemPrefix;
                    // The instance is given the same pair, so both always agree on the prefix for
                    // a namespace.
                    instance.putNamespacePrefix(elemNamespace, elemPrefix);
                }
            }
            Contentmodel.ContentType contentType = elementDecl.ContentType;
            // element can be abstract and yet have attribute decl, hence null ptr checks are needed
            if (contentType != null)
            {
                Contentmodel.AttrDeclList attrDeclList = contentType.AttrDecls;
                int attrDeclCount = attrDeclList.size();
                // Attribute namespaces go through the same first-one-wins rule as the element
                // namespace.
                for (int ii = 0; ii < attrDeclCount; ii++)
                {
                    Contentmodel.AttrDecl attrDecl = attrDeclList.get(ii);
                    elemNamespace = attrDecl.Namespace;
                    elemPrefix = attrDecl.Prefix;
                    if ((elemNamespace != null) && (elemPrefix != null))
                    {
                        if (!namespacePrefixes.ContainsKey(elemNamespace))
                        {
                            namespacePrefixes[elemNamespace] = elemPrefix;
                            instance.putNamespacePrefix(elemNamespace, elemPrefix);
                        }
                    }
                }
            }
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="itemContext">Item context.</param>
        /// <returns>The DRADATIX context implementation.</returns>
        public DRADATIXContext createItemContext(Context itemContext)
        {
            string methodName = "createItemContext";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
                    "itemContext = " + itemContext);

            DRADATIXContext dradatixContext = new DRADATIXContextImpl(itemContext);
            // The new context is recorded under its Id, so ContextsMap can find it by Id.
            addContextToContextsMap(dradatixContext.Id, dradatixContext);
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, dradatixContext);
            return dradatixContext;
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="itemUnit">Item unit.</param>
        /// <returns>The DRADATIX unit implementation.</returns>
        public DRADATIXUnit createItemUnit(Unit itemUnit)
        {
            string methodName = "createItemUnit";
			if (logger.IsDebugEnabled)
				ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
					"itemUnit = " + itemUnit);
			DRADATIXUnit dradatixUnit = null;
			if (itemUnit.UnitType == UnitType.DIVIDE)
			{
				Divide divideUnit = (Divide) itemUnit;
				dradatixUnit = new DRADATIXDivideUnitImpl(divideUnit);
			}
			else if (itemUnit.UnitType == UnitType.MULTIPLY)
			{
				// A MULTIPLY unit with exactly one measure is treated as a simple unit. Only two
				// or more measures give a multiply unit.
				Multiply simpleOrMultiplyUnit = (Multiply) itemUnit;
				// if there is only one measure under MULTIPLY, then
				// process as a simple unit
				if (simpleOrMultiplyUnit.Measures.size() > 1)
				{
					dradatixUnit = new DRADATIXMultiplyUnitImpl(simpleOrMultiplyUnit);
				}
				else
				{
					dradatixUnit = new DRADATIXSimpleUnitImpl(simpleOrMultiplyUnit);
				}
			}
			// The unit is stored under its Id, so UnitsMap can find it by Id.
			addUnitToUnitsMap(dradatixUnit.Id, dradatixUnit);
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, dradatixUnit);
			return dradatixUnit;
		}
        #endregion
    }
}
