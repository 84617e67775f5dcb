/*
 * Indexes a document's fact occurrences by context id, reads hypercube structure from the
 * dimensional taxonomy, and maps processor and dimension exceptions to element qualified names.
 * ElementsByContextId first checks that the document has not been freed and builds the elements.
 * It then hands a fresh map to the recursive getElementsByContextId, which descends from the root
 * elements map through each tuple's child map. HypercubeList and GetDimensionDomainsForHypercube
 * both walk dimensionalTaxonomy.HypercubeSet and name declarations through
 * getElementDeclQualifiedName, so a name from the first can be passed to the second. The two
 * exception helpers return null unless the code is one they handle and the chosen object has the
 * expected type.
 */
using ValvoVel.Dradatix.Xbrl.Document;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;
using System;
using System.Collections.Generic;
using System.Xml;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace ValvoVel.Dradatix.Xbrl.Document.Impl
{
	internal partial class DRADATIXDocumentImpl : DRADATIXDocument
	{
		/// <summary>
		/// Recursively fills elementsByContextIdMap with every non-tuple occurrence that has a
		/// context, keyed by context id. Tuples are never stored themselves, only their
		/// descendants, and occurrences with a null context are left out. Within each list,
		/// occurrences follow walk order, so a tuple's children appear at the point where the tuple
		/// occurs.
		/// </summary>
		private void getElementsByContextId(DRADATIXElement parentTuple, IDictionary<String, IList<DRADATIXElement>> elementsByContextIdMap)
		{
			String method = "getElementsByContextId";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method, new Object[] { "parentTuple = " + parentTuple,"elementsByContextIdMap = " + elementsByContextIdMap });
			}
			// A null parent means start from the document's root elements; otherwise the tuple's
			// own child map is used, which requires parentTuple to be an DRADATIXElementImpl.
			IDictionary<String, DRADATIXElement> elementsMap = (parentTuple == null) ? rootElementsMap : ((DRADATIXElementImpl)parentTuple).TupleElementsMap;
			IEnumerator<DRADATIXElement> elementsIter = elementsMap.Values.GetEnumerator();
			while (elementsIter.MoveNext())
			{
				DRADATIXElement element = elementsIter.Current;
				// Each element can occur many times and every occurrence carries its own context,
				// so grouping is done per occurrence rather than per element.
				IList<DRADATIXElement> elementOccurrences = element.Occurrences;
				foreach (DRADATIXElement elementOccurrence in elementOccurrences)
				{
					if (!elementOccurrence.IsTuple)
					{
						DRADATIXContext context = elementOccurrence.Context;
						if (context != null)
						{
							String contextId = context.Id;
							// A null list means this context id has not been seen yet. The new
							// list is stored in the map before the first occurrence is added, so
							// later occurrences with the same id append to it.
							IList<DRADATIXElement> elements = elementsByContextIdMap[(contextId)];
							if (elements == null)
							{
								elements = new List<DRADATIXElement>();
								elementsByContextIdMap[(contextId)] = elements;
							}
							elements.Add(elementOccurrence);
						}
					}
					else // tuple element occurrence
					{
						// The same map is passed down, so facts inside nested tuples of any depth
						// land in the same per-context lists as top-level facts.
						getElementsByContextId(elementOccurrence, elementsByContextIdMap);
					}
				}
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method);
			}
		}

		public IDictionary<String, IList<DRADATIXElement>> ElementsByContextId
		{
			get
			{
				String method = "ElementsByContextId(get)";
				if (logger.IsDebugEnabled)
				{
					ResourceHandler.LogEntering(logger, CLASS_NAME, method);
				}
				// Checked before BuildElements, so a freed document fails without rebuilding
				// anything.
				throwIllegalStateIfFreed(method);
				// A new map is built on every read, so each caller gets an independent result and
				// every read repeats the full walk.
				IDictionary<String, IList<DRADATIXElement>> elementsByContextIdMap = new Session.Impl.Utils.LinkedDictionary<String, IList<DRADATIXElement>>();
				// elements aren't built yet - we need to build the element's map first
				BuildElements();
				getElementsByContextId(null, elementsByContextIdMap);
				if (logger.IsDebugEnabled)
				{
					ResourceHandler.LogExiting(logger, CLASS_NAME, method, elementsByContextIdMap);
				}
				return elementsByContextIdMap;
			}
		}

		/// <summary>
		/// Returns a one-entry list holding the qualified name of the element tied to a dimension
		/// error. It returns null when ex is null, when its code is not one of the two handled, or
		/// when the chosen source object is not of the expected type.
		/// </summary>
		private IList<String> getLocationPathsFromXBRLDimensionException(XBRLDimensionException ex)
		{
			String method = "getLocationPathsFromXBRLDimensionException";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			IList<String> locationPaths = null;
			if (ex != null)
			{
				Object[] sourceObjects = ex.SourceObjects;
				IList<String> locations = new List<String>();
				switch (ex.Code)
				{
					case XBRLDimensionException.XBRLDIE_EXPLICIT_MEMBER_NOT_EXPLICIT_DIMENSION_ERROR:
						// source object array contains: [0] 1st object processed (relevant element), [1] object processed already (other element) 
						Object source = sourceObjects[1];
						if (source is XmlElement)
						{
							XmlElement element = (XmlElement)source;
							locations.Add(DRADATIXElementImpl.ConstructQualifiedName(element.LocalName, element.NamespaceURI));
						}
						break;
					case XBRLDimensionException.XBRLDIE_PRIMARY_ITEM_DIMENSIONALLY_INVALID_ERROR:
						// source object array contains: [0] 1st object processed (relevant element), [1] object processed already (other element)
						Object source2 = sourceObjects[0];
						if (source2 is Pelvitia.XML.XBRL.XWand.Instance.Item)
						{
							Pelvitia.XML.XBRL.XWand.Instance.Item item = (Pelvitia.XML.XBRL.XWand.Instance.Item)source2;
							locations.Add(DRADATIXElementImpl.ConstructQualifiedName(item.Name, item.Namespace));
						}
						break;
				}
				// An empty result is returned as null, never as an empty list.
				if (locations.Count > 0)
				{
					locationPaths = locations;
				}
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, locationPaths);
			}
			return locationPaths;
		}

		/// <summary>
		/// Follows the same pattern for processor errors. Code 12320 takes the first supplement
		/// object and accepts either an XmlElement or an Item. A data-model build error takes the
		/// second object, which may be any XmlNode. Every other code yields null.
		/// </summary>
		private IList<String> getLocationPathsFromXBRLProcessorException(Pelvitia.XML.XBRL.XWand.Processor.XBRLProcessorException ex)
		{
			String method = "getLocationPathsFromXBRLProcessorException";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method, "ex = " + ex);
			}
			IList<String> locationPaths = null;
			if (ex != null)
			{
				Object[] supplementObjects = ex.SupplementObjects;
				IList<String> locations = new List<String>();
				switch (ex.Code)
				{
					case 12320:
						Object supplement = supplementObjects[0];
						if (supplement is XmlElement)
						{
							XmlElement element = (XmlElement)supplement;
							locations.Add(DRADATIXElementImpl.ConstructQualifiedName(element.LocalName, element.NamespaceURI));
						}
						else if (supplement is Pelvitia.XML.XBRL.XWand.Instance.Item)
						{
							Pelvitia.XML.XBRL.XWand.Instance.Item item = (Pelvitia.XML.XBRL.XWand.Instance.Item)supplement;
							locations.Add(DRADATIXElementImpl.ConstructQualifiedName(item.Name, item.Namespace));
						}
						break;
					case Pelvitia.XML.XBRL.XWand.Processor.XBRLProcessorException.DATAMODEL_ERROR_WHILE_BUILDING:
						// supplementObjects array contains: [0] 1st processed object (other element processed later down the line), [1] object processed already (relevant element)
						Object supplement2 = supplementObjects[1];
						if (supplement2 is XmlNode)
						{
							XmlNode element = (XmlNode)supplement2;
							locations.Add(DRADATIXElementImpl.ConstructQualifiedName(element.LocalName, element.NamespaceURI));
						}
						break;
				}
				if (locations.Count > 0)
				{
					locationPaths = locations;
				}
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, locationPaths);
			}
			return locationPaths;
		}

		/// <summary>
		/// Lists the qualified name of every hypercube in the dimensional taxonomy, in the
		/// taxonomy's hypercube order. Unlike ElementsByContextId, it does not check whether the
		/// document has been freed.
		/// </summary>
		public IList<String> HypercubeList
		{
			get
			{
				String method = "HypercubeList(get)";
				if (logger.IsDebugEnabled)
				{
					ResourceHandler.LogEntering(logger, CLASS_NAME, method);
				}
				IList<String> hypercubeList = new List<String>();
				HypercubeSet hypercubeSet = dimensionalTaxonomy.HypercubeSet;
				HypercubeList hypercubes = hypercubeSet.Hypercubes;
				for (int i = 0; i < hypercubes.size(); i++)
				{
					Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl hypercubeElementDecl = hypercubes.get(i).ElementDecl;
					hypercubeList.Add(getElementDeclQualifiedName(hypercubeElementDecl));
				}
				if (logger.IsDebugEnabled)
				{
					ResourceHandler.LogExiting(logger, CLASS_NAME, method, hypercubeList);
				}
				return hypercubeList;
			}
		}

		/// <summary>
		/// Finds the first hypercube whose qualified name equals the argument and flattens its
		/// explicit dimensions into (dimension, domain member) pairs, one entry per domain
		/// relationship. For example, a hypercube with dimension A having two members and dimension
		/// B having three yields five entries, with A's two first. An unknown or null name leaves
		/// found false and returns an empty list.
		/// </summary>
		public IList<DRADATIXDimensionDomain> GetDimensionDomainsForHypercube(String hypercube)
		{
			String method = "GetDimensionDomainsForHypercube";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method, ("hypercube = " + hypercube));
			}
			IList<DRADATIXDimensionDomain> dimensionDomainList = new List<DRADATIXDimensionDomain>();
			bool found = false;
			Hypercube hypercubeMatch = null;
			HypercubeSet hypercubeSet = dimensionalTaxonomy.HypercubeSet;
			HypercubeList hypercubes = hypercubeSet.Hypercubes;
			for (int i = 0; i < hypercubes.size(); i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl hypercubeElementDecl = hypercubes.get(i).ElementDecl;
				String hypercubeElementDeclQualifiedName = getElementDeclQualifiedName(hypercubeElementDecl);
				if (hypercubeElementDeclQualifiedName.Equals(hypercube))
				{
					hypercubeMatch = hypercubes.get(i);
					found = true;
					break;
				}
			}
			if (found)
			{
				HypercubeDimensionRelationshipList hypercubeDimensionRelationships = hypercubeMatch.HypercubeDimensionRelationships;
				for (int i = 0; i < hypercubeDimensionRelationships.size(); i++)
				{
					HypercubeDimensionRelationship hypercubeDimensionRelationship = hypercubeDimensionRelationships.get(i);
					DimensionItem dimensionItem = hypercubeDimensionRelationship.DimensionItem;
					Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl dimensionItemElementDecl = dimensionItem.ElementDecl;
					String dimensionItemElementDeclQualifiedName = getElementDeclQualifiedName(dimensionItemElementDecl);
					// Only explicit dimensions carry domain members. Any other dimension type is
					// passed to ResourceHandler.ThrowError with the hypercube and dimension names.
					if (dimensionItem.Type == DimensionItemType.EXPLICIT)
					{
						ExplicitDimensionItem explicitDimensionItem = (ExplicitDimensionItem)dimensionItem;
						DimensionDomainRelationshipList dimensionDomainRelationships = explicitDimensionItem.DimensionDomainRelationships;
						for (int k = 0; k < dimensionDomainRelationships.size(); k++)
						{
							DomainMember domainMember = dimensionDomainRelationships.get(k).DomainMember;
							String domainMemberQualifiedName = getElementDeclQualifiedName(domainMember.ElementDecl);
							dimensionDomainList.Add(new DRADATIXDimensionDomainImpl(dimensionItemElementDeclQualifiedName, domainMemberQualifiedName));
						}
					}
					else
					{
						ResourceHandler.ThrowError(logger, CLASS_NAME, method, "ERROR_TYPED_HYPERCUBE_DIMENSIONS_NOT_SUPPORTED", new Object[] { hypercube, dimensionItemElementDeclQualifiedName });
					}
				}
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, dimensionDomainList);
			}
			return dimensionDomainList;
		}
	} // end of class DRADATIXDocumentImpl
} // end of namespace valvovel.dradatix.xbrl.document.impl
