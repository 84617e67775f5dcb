/*
 * Builds the schema object model for the content models of complex types and named groups, and
 * loads the linkbases that a schema or an instance points to through link:linkbaseRef. The
 * content-model methods recurse depth-first over xsd:choice, xsd:sequence, xsd:element, xsd:any
 * and xsd:group children. Every particle's bounds pass through embedParticleAttributes. Each
 * element or group reference particle is stored in the two maps passed down the recursion, keyed
 * by the particle object: once with its namespace and local name, and once with its DOM element.
 * Linkbase loading is deduplicated by escaped absolute URI through procInfo.sysIdToLbMap, which
 * the loaders share across calls.
 */
namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	using System;
	using System.Collections;
	using System.Globalization;

	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Internal;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
	using Pelvitia.XML.XBRL.XWand.Instance;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Processor.Common;
	using Pelvitia.XML.XBRL.XWand.Util;

	using System.Xml;
	using Pelvitia.XML.XBRL.Support;

	using XBRLNamespaceURIs = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;
	using XBRLWords = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;

	public sealed partial class XMLSchemaProcessor : ProcessorBase
	{
		/// <summary>
		/// Reads minOccurs and maxOccurs from the element and writes them to the particle only when
		/// the attribute was present and accepted. A bad value is reported and its string is
		/// nulled, so the particle keeps whatever bound it was created with. For example,
		/// minOccurs="x" inside xsd:all reports one format error, and the particle's minimum is
		/// left alone. isParentAll adds the stricter xsd:all limits.
		/// </summary>
		private void embedParticleAttributes(XMLSchema schema, Particle particle, XmlElement particleElem, bool isParentAll)
		{
			string minOccursStr = XMLUtils.getAttribute(particleElem, XBRLWords.W_MIN_OCCURS);
			string maxOccursStr = XMLUtils.getAttribute(particleElem, XBRLWords.W_MAX_OCCURS);
			int minOccurs = 1;
			int maxOccurs = 1;
			try
			{
				// An absent attribute counts as 1, the schema default, for the checks below. The
				// string stays null, so nothing is written.
				minOccurs = minOccursStr != null ? int.Parse(minOccursStr, NumberFormatInfo.InvariantInfo) : 1;
			}
			catch (FormatException)
			{
				reportError_ERROR_MIN_OCCURS_MUST_BE_NON_NEGATIVE_INTEGER(schema, particleElem);
				minOccurs = 1;
				minOccursStr = null; // disregard minOccurs
			}
			try
			{
				// The literal "unbounded" maps to the unbounded marker, and anything else must
				// parse as an invariant-culture integer. For example, "3" gives 3 and "many" gives
				// a FormatException.
				maxOccurs = maxOccursStr != null ? maxOccursStr.Equals(XBRLWords.W_UNBOUNDED) ? Particle_Fields.MAX_OCCURS_UNBOUNDED : int.Parse(maxOccursStr, NumberFormatInfo.InvariantInfo) : 1;
			}
			catch (FormatException)
			{
				reportError_ERROR_MAX_OCCURS_MUST_BE_NON_NEGATIVE_INTEGER(schema, particleElem);
				maxOccurs = 1;
				maxOccursStr = null; // disregard maxOccurs
			}
			// An unbounded maximum is never compared with minOccurs, so minOccurs="5"
			// maxOccurs="unbounded" passes. With min 3 and max 2 the error is reported, but both
			// values are still written below.
			if (maxOccurs != Particle_Fields.MAX_OCCURS_UNBOUNDED)
			{
				if (minOccurs > maxOccurs)
				{
					reportError_ERROR_MIN_OCCURS_MUST_NOT_BE_LARGER_THAN_MAX_OCCURS(schema, particleElem);
				}
			}
			// Inside xsd:all each bound is limited to 0 or 1. For example, minOccurs="2" is
			// reported and reset to 1, and the attribute is then ignored, so the particle keeps
			// its own default.
			if (isParentAll) // in <xsd:all>
			{
				if (minOccurs != 0 && minOccurs != 1)
				{
					reportError_ERROR_MIN_OCCURS_MUST_BE_ZERO_OR_ONE_IN_ALL(schema, particleElem);
					minOccurs = 1;
					minOccursStr = null; // disregard minOccurs
				}
				if (maxOccurs != 0 && maxOccurs != 1)
				{
					reportError_ERROR_MAX_OCCURS_MUST_BE_ONE_IN_ALL(schema, particleElem);
					maxOccurs = 1;
					maxOccursStr = null; // disregard maxOccurs
				}
			}
			// The setter may reject a value, for example a negative integer that parsed without
			// error. Any SystemException it throws becomes a data-model creation error tied to
			// this element rather than aborting the walk.
			if (minOccursStr != null)
			{
				try
				{
					particle.MinOccurs = minOccurs;
				}
				catch (SystemException ex)
				{
					dataModelCreationError(ex, particleElem);
				}
			}
			if (maxOccursStr != null)
			{
				try
				{
					particle.MaxOccurs = maxOccurs;
				}
				catch (SystemException ex)
				{
					dataModelCreationError(ex, particleElem);
				}
			}
		}
		/// <summary>
		/// Each reportError_ helper sends one XBRLProcessorException with its own numeric code to
		/// errHandler. The offending element is the only parameter, the schema's system ID is the
		/// location, and line and column are unknown (-1).
		/// </summary>
		private void reportError_ERROR_MIN_OCCURS_MUST_BE_NON_NEGATIVE_INTEGER(XMLSchema schema, XmlElement particleElem)
		{
			string schemaSysId = schema.SystemId;
			string[] paramNames = { };
			object[] paramValues = { particleElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12840, paramNames, paramValues, null, schemaSysId, -1, -1));
		}

		private void reportError_ERROR_MAX_OCCURS_MUST_BE_NON_NEGATIVE_INTEGER(XMLSchema schema, XmlElement particleElem)
		{
			string schemaSysId = schema.SystemId;
			string[] paramNames = { };
			object[] paramValues = { particleElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12841, paramNames, paramValues, null, schemaSysId, -1, -1));
		}

		private void reportError_ERROR_MIN_OCCURS_MUST_NOT_BE_LARGER_THAN_MAX_OCCURS(XMLSchema schema, XmlElement particleElem)
		{
			string schemaSysId = schema.SystemId;
			string[] paramNames = { };
			object[] paramValues = { particleElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12818, paramNames, paramValues, null, schemaSysId, -1, -1));
		}

		private void reportError_ERROR_MIN_OCCURS_MUST_BE_ZERO_OR_ONE_IN_ALL(XMLSchema schema, XmlElement particleElem)
		{
			string schemaSysId = schema.SystemId;
			string[] paramNames = { };
			object[] paramValues = { particleElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12820, paramNames, paramValues, null, schemaSysId, -1, -1));
		}

		private void reportError_ERROR_MAX_OCCURS_MUST_BE_ONE_IN_ALL(XMLSchema schema, XmlElement particleElem)
		{
			string schemaSysId = schema.SystemId;
			string[] paramNames = { };
			object[] paramValues = { particleElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12821, paramNames, paramValues, null, schemaSysId, -1, -1));
		}

		/// <summary>
		/// Attaches the top-level model group of complex content. It fills the group's bounds and
		/// children first and assigns it last, so conType.ModelGroup is only set once the group is
		/// complete. The top-level parent is never xsd:all, so false is passed.
		/// </summary>
		private void embedComplexContent_modelGroup(XMLSchema schema, ComplexContent conType, ModelGroup particle, XmlElement particleElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			embedParticleAttributes(schema, particle, particleElem, false);
			embedComplexContent_sub(schema, particle, particleElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
			conType.ModelGroup = particle;
		}

		/// <summary>
		/// Does the same as the overload above for the model group of a named xsd:group
		/// declaration.
		/// </summary>
		private void embedComplexContent_modelGroup(XMLSchema schema, GroupDecl group, ModelGroup particle, XmlElement particleElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			embedParticleAttributes(schema, particle, particleElem, false);
			embedComplexContent_sub(schema, particle, particleElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
			group.ModelGroup = particle;
		}

		/// <summary>
		/// Walks the direct children in document order and turns each schema-namespace child into a
		/// particle of modelGroup. Only choice, sequence, element, any and group produce particles.
		/// Any other child, including text, comments, annotation and other schema-namespace names,
		/// adds nothing.
		/// </summary>
		private void embedComplexContent_sub(XMLSchema schema, ModelGroup modelGroup, XmlElement particleElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			for (XmlNode child = particleElem.FirstChild; child != null; child = child.NextSibling)
			{
				if (child.NamespaceURI != null && child.LocalName != null && XBRLStringManager.isXmlSchemaNsURI(child.NamespaceURI))
				{
					XmlElement elem = (XmlElement)child;
					if (elem.LocalName.Equals(XBRLWords.W_CHOICE))
					{
						Choice c = schema.createChoice();
						// The nested group's bounds are checked under the xsd:all limits only when
						// modelGroup itself is an all group; see the overload at 187.
						embedComplexContent_modelGroup(schema, modelGroup, c, elem , elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
					}
					else if (elem.LocalName.Equals(XBRLWords.W_SEQUENCE))
					{
						Sequence c = schema.createSequence();
						embedComplexContent_modelGroup(schema, modelGroup, c, elem , elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
					}
					else if (elem.LocalName.Equals(XBRLWords.W_ELEMENT))
					{
						embedComplexContent_element(schema, modelGroup, elem , elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
					}
					else if (elem.LocalName.Equals(XBRLWords.W_ANY))
					{
						embedComplexContent_any(schema, modelGroup, elem , elemRefToElemDeclIdMap, elemRefToElemRefElemMap);
					}
					else if (elem.LocalName.Equals(XBRLWords.W_GROUP))
					{
						embedComplexContent_groupRef(schema, modelGroup, elem , elemRefToElemDeclIdMap, elemRefToElemRefElemMap);
					}
					else if (elem.LocalName.Equals(XBRLWords.W_ANNOTATION))
					{
						// ignore
					}
				}
			}
		}

		/// <summary>
		/// Handles a nested choice or sequence. The recursion into c runs before c is added to its
		/// parent, so the parent receives an already populated subtree. If addParticle fails, the
		/// error is reported, but the children already built under c stay in c.
		/// </summary>
		private void embedComplexContent_modelGroup(XMLSchema schema, ModelGroup modelGroup, ModelGroup c, XmlElement cElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			embedParticleAttributes(schema, c, cElem, modelGroup.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL);
			embedComplexContent_sub(schema, c, cElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
			try
			{
				modelGroup.addParticle(c);
			}
			catch (SystemException ex)
			{
				dataModelCreationError(ex, cElem);
			}
		}

		/// <summary>
		/// name takes precedence over ref, so an element carrying both is treated as a local
		/// declaration. GetAttribute returns an empty string for a missing attribute, so an element
		/// with neither adds no particle and reports nothing here.
		/// </summary>
		private void embedComplexContent_element(XMLSchema schema, ModelGroup modelGroup, XmlElement cElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			string name = Utils.trim(cElem.GetAttribute(XBRLWords.W_NAME));
			string @ref = Utils.trim(cElem.GetAttribute(XBRLWords.W_REF));
			if (name.Length > 0)
			{
				// The name argument is not used further. embedElementDecl reads the element
				// itself, with its final flag set to false.
				embedComplexContent_elementDecl(schema, modelGroup, cElem, name, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
			}
			else
			{
				if (@ref.Length > 0)
				{
					embedComplexContent_elementRef(schema, modelGroup, cElem, @ref, elemRefToElemDeclIdMap, elemRefToElemRefElemMap);
				}
			}
		}

		/// <summary>
		/// Builds an element reference particle. For ref="p:item", the local part is "item" and the
		/// prefix "p" is looked up in the scope of cElem; a prefix with no declaration yields an
		/// empty namespace and an error. When the local part is empty, the namespace is forced to
		/// empty and no error is raised.
		/// </summary>
		private void embedComplexContent_elementRef(XMLSchema schema, ModelGroup modelGroup, XmlElement cElem, string refQName, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap)
		{
			ElementRef er = schema.createElementRef();
			string localPart = XMLUtils.getLocalName(refQName);
			string prefix = XMLUtils.getNamespacePrefix(refQName);
			string namespaceURI = localPart.Length > 0 ? Utils.getNonNullString(XMLUtils.getNamespaceURI(cElem, prefix)) : XBRLWords.W_EMPTY;
			// Report the error only for a QName which has a non-empty local part.
			if ((namespaceURI.Length == 0) && (localPart.Length > 0))
			{
				reportError_ERROR_NO_NAMESPACE_DECL(schema, cElem, prefix);
			}
			// The prefix is registered even when its namespace could not be resolved.
			registNamespacePrefix(schema, cElem, prefix, namespaceURI);
			embedParticleAttributes(schema, er, cElem, modelGroup.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL);
			try
			{
				modelGroup.addParticle(er);
			}
			catch (SystemException ex)
			{
				dataModelCreationError(ex, cElem);
			}
			// Both maps are filled even if addParticle failed above, so the reference is still
			// recorded against its QName and source element.
			elemRefToElemDeclIdMap.putQName(er, namespaceURI, localPart);
			elemRefToElemRefElemMap[er] = cElem;
		}


		private void embedComplexContent_elementDecl(XMLSchema schema, ModelGroup modelGroup, XmlElement cElem, string name, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			embedElementDecl(schema, modelGroup, cElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap, false);
		}

		/// <summary>
		/// Builds a wildcard particle. The namespace and processContents attributes are copied only
		/// when present, and they are interned so that equal values share one string instance. An
		/// absent attribute leaves the Any object's own default in place.
		/// </summary>
		private void embedComplexContent_any(XMLSchema schema, ModelGroup modelGroup, XmlElement cElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap)
		{
			string @namespace = XMLUtils.getAttribute(cElem, XBRLWords.W_NAMESPACE);
			string processContents = XMLUtils.getAttribute(cElem, XBRLWords.W_PROCESS_CONTENTS);
			Any any = schema.createAny();
			if (@namespace != null)
			{
				try
				{
					any.Namespace = string.Intern(@namespace);
				}
				catch (SystemException ex)
				{
					dataModelCreationError(ex, cElem);
				}
			}
			if (processContents != null)
			{
				try
				{
					any.ProcessContents = string.Intern(processContents);
				}
				catch (SystemException ex)
				{
					dataModelCreationError(ex, cElem);
				}
			}
			// Bounds are set after the wildcard properties, and the particle is added to the group
			// last.
			embedParticleAttributes(schema, any, cElem, modelGroup.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL);
			try
			{
				modelGroup.addParticle(any);
			}
			catch (SystemException ex)
			{
				dataModelCreationError(ex, cElem);
			}
		}

		/// <summary>
		/// Follows the same steps as the element-reference path for xsd:group ref="...". GroupRef
		/// particles go into the same maps as ElementRef particles; the particle object itself
		/// tells them apart.
		/// </summary>
		private void embedComplexContent_groupRef(XMLSchema schema, ModelGroup modelGroup, XmlElement cElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap)
		{
			GroupRef er = schema.createGroupRef();
			string @ref = Utils.trim(cElem.GetAttribute(XBRLWords.W_REF));
			string localPart = XMLUtils.getLocalName(@ref);
			string prefix = XMLUtils.getNamespacePrefix(@ref);
			string namespaceURI = localPart.Length > 0 ? Utils.getNonNullString(XMLUtils.getNamespaceURI(cElem, prefix)) : XBRLWords.W_EMPTY;
			// Report the error only for a QName which has a non-empty local part.
			if ((namespaceURI.Length == 0) && (localPart.Length > 0))
			{
				reportError_ERROR_NO_NAMESPACE_DECL(schema, cElem, prefix);
			}
			registNamespacePrefix(schema, cElem, prefix, namespaceURI);
			embedParticleAttributes(schema, er, cElem, modelGroup.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL);
			try
			{
				modelGroup.addParticle(er);
			}
			catch (SystemException ex)
			{
				dataModelCreationError(ex, cElem);
			}
			elemRefToElemDeclIdMap.putQName(er, namespaceURI, localPart);
			elemRefToElemRefElemMap[er] = cElem;
		}

		/// <summary>
		/// A group reference that is the whole content model is assigned to conType.GroupRef
		/// instead of being added to a model group. Its bounds are checked without the xsd:all
		/// limits.
		/// </summary>
		private void embedComplexContent_groupRef(XMLSchema schema, ComplexContent conType, XmlElement cElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap)
		{
			GroupRef er = schema.createGroupRef();
			string @ref = Utils.trim(cElem.GetAttribute(XBRLWords.W_REF));
			string localPart = XMLUtils.getLocalName(@ref);
			string prefix = XMLUtils.getNamespacePrefix(@ref);
			string namespaceURI = localPart.Length > 0 ? Utils.getNonNullString(XMLUtils.getNamespaceURI(cElem, prefix)) : XBRLWords.W_EMPTY;
			// Report the error only for a QName which has a non-empty local part.
			if ((namespaceURI.Length == 0) && (localPart.Length > 0))
			{
				reportError_ERROR_NO_NAMESPACE_DECL(schema, cElem, prefix);
			}
			registNamespacePrefix(schema, cElem, prefix, namespaceURI);
			embedParticleAttributes(schema, er, cElem, false);
			conType.GroupRef = er;
			elemRefToElemDeclIdMap.putQName(er, namespaceURI, localPart);
			elemRefToElemRefElemMap[er] = cElem;
		}


		/// 
		/// <summary> * Loads <code><linkbaseRef></code> specified in the given document and
		/// * construct XBRL object model representing a linkbase using the given linkbase
		/// * processor.
		/// * 
		/// * @param schema schema in which to resolve URI.
		/// * @param doc DOM document.
		/// * @param sysId system ID of the document.
		/// * @param procInfo
		/// * @param loopChecker
		/// * </summary>
		public void loadLinkbase(XMLSchema schema, XmlDocument doc, string sysId, ProcessInformation procInfo, ArrayList loopChecker, DocumentCache docCache, SetSupport specifiedDocSysIdSet)
		{
			// Only link:linkbaseRef elements reached through root-level xsd:annotation and then
			// xsd:appinfo are visited. Each resulting linkbase is tagged with the 1-based
			// positions of its annotation and appinfo; for example, the first appinfo of the
			// second annotation gives 2 and 1.
			sysId = Utils.toAbsoluteURLString(sysId);
			XmlElement rootElem = doc.DocumentElement;
			XmlNodeList annotationElems = XMLUtils.getChildElementsByTagNameNS(rootElem, XBRLNamespaceURIs.XML_SCHEMA_NS_URI, XBRLWords.W_ANNOTATION);
			for (int j = 0, m = annotationElems.Count; j < m; j++)
			{
				XmlElement annotationElem = (XmlElement)annotationElems.Item(j);
				// foreach appinfo
				XmlNodeList appinfoElems = XMLUtils.getChildElementsByTagNameNS(annotationElem, XBRLNamespaceURIs.XML_SCHEMA_NS_URI, XBRLWords.W_APPINFO);
				for (int k = 0, n = appinfoElems.Count; k < n; k++)
				{
					XmlElement appinfoElem = (XmlElement)appinfoElems.Item(k);
					// foreach link:linkbaseRef
					XmlNodeList lrElems = XMLUtils.getChildElementsByTagNameNS(appinfoElem, XbrlLinkbaseNsURI, XBRLWords.W_LINKBASEREF);
					for (int l = 0, o = lrElems.Count; l < o; l++)
					{
						XmlElement lrElem = (XmlElement)lrElems.Item(l);
						string roleURI = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs.XLINK_NS_URI, XBRLWords.W_ROLE);
						LinkType ltType = LinkbaseUtils.getLinkType(roleURI);
						Linkbase lb = loadLinkbase_sub(schema, lrElem, sysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
						// loadLinkbase_sub returns null both when the href is missing and when the
						// linkbase was already in sysIdToLbMap. In either case no annotation or
						// appinfo number is recorded.
						if (lb != null)
						{
							schema.setAnnotationNumber(ltType, lb, j + 1);
							schema.setAppinfoNumber(ltType, lb, k + 1);
						}
					}
				}
			}
		}

		/// 
		/// <summary> * Loads <code><link:linkbaseRef></code> specified in the given document and
		/// * construct XBRL object model representing a linkbase using the given linkbase
		/// * processor.
		/// * 
		/// * @param instance instance in which to resolve URI.
		/// * @param doc DOM document.
		/// * @param sysId system ID of the document.
		/// * @param procInfo
		/// * @param loopChecker
		/// * </summary>
		public void loadLinkbase(Instance instance, XmlDocument doc, string sysId, ProcessInformation procInfo, ArrayList loopChecker, DocumentCache docCache, SetSupport specifiedDocSysIdSet)
		{
			// For an instance, only linkbaseRef elements that are direct children of the root
			// element are processed, and the returned linkbases are not used here.
			sysId = Utils.toAbsoluteURLString(sysId);
			XmlElement rootElem = doc.DocumentElement;
			// foreach link:linkbaseRef
			XmlNodeList lrElems = XMLUtils.getChildElementsByTagNameNS(rootElem, XbrlLinkbaseNsURI, XBRLWords.W_LINKBASEREF);
			for (int i = 0, n = lrElems.Count; i < n; i++)
			{
				XmlElement lrElem = (XmlElement)lrElems.Item(i);
				loadLinkbase_sub(instance, lrElem, sysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
			}
		}

		/// 
		/// <summary> * @param xbrlDoc XBRL document to use for document URI resolution.
		/// * @param lrElem <code><link:linkbaseRef></code> element;
		/// * @param sysId system ID of the document which contains given <code><link:linkbaseRef></code> element;
		/// * @param procInfo hash map which stores linkbase processors which can process each link role URI;
		/// * @param loopChecker 
		/// * @return XBRL object model representing linkbase which is referenced by given <code><link:linkbaseRef></code> element.
		/// </summary>
		public Linkbase loadLinkbase_sub(XBRLDocument xbrlDoc, XmlElement lrElem, string sysId, ProcessInformation procInfo, ArrayList loopChecker, DocumentCache docCache, SetSupport specifiedDocSysIdSet)
		{
			// Resolves one linkbaseRef to a Linkbase. A missing href is fatal for this reference.
			// A wrong arcrole is reported, but loading continues. A URI already in sysIdToLbMap is
			// reused rather than reloaded. Every other case returns a linkbase, which is then
			// cached under its escaped URI.
			TaxonomySet ts = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);
			string arcroleURI = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs.XLINK_NS_URI, XBRLWords.W_ARCROLE);
			string roleURI = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs.XLINK_NS_URI, XBRLWords.W_ROLE);
			string href = XMLUtils.getAttributeNS(lrElem, XBRLNamespaceURIs.XLINK_NS_URI, XBRLWords.W_HREF);
			if (href == null || href.Length == 0)
			{
				reportError_ERROR_HREF_OF_LINKBASE_REF_NOT_SPECIFIED(sysId, lrElem);
				return null; // ここでreturn。以下の処理は行わない。
			}

			// The fragment is removed before resolving, so "lab.xml#x" loads "lab.xml". The href
			// is resolved against the directory of sysId, as adjusted by resolveBaseURI for this
			// element.
			int idx = href.IndexOf('#');
			string uriFrag = idx < 0 ? href : href.Substring(0, idx);
			string baseURI = Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory(sysId), lrElem));
			string resolvedURI = Utils.toAbsoluteURLString(baseURI, uriFrag);
			if (!XBRLNamespaceURIs.LINKBASE_ARCROLE_URI.Equals(arcroleURI))
			{
				reportError_ERROR_INVALID_LINKBASE_REF_FORMAT(sysId, lrElem);
			}
			string key = Utils.toEscapedAbsoluteURIString(resolvedURI);
			// This is the cache path. The existing linkbase is linked to this document, and when
			// its DOM is still held, it is not read-only and it is not marked invalid, the DOM is
			// handed again to every link processor that accepts this role and href. The method
			// then returns null instead of the cached linkbase.
			if (key != null && procInfo.sysIdToLbMap.Contains(key))
			{
				Linkbase lb = (Linkbase)procInfo.sysIdToLbMap[key];
				embedLinkbaseRef(xbrlDoc, lb, lrElem);
				// Query over referenced linkbase can start after resolving linkbases in
				// this XMLSchemaProcessor.
				XmlDocument linkbInDoc = procInfo.getDocument(lb);
				if (linkbInDoc != null && !lb.ReadOnly && !((XBRLDocumentInt)lb).Invalid)
				{
					Common.DOMResource lbRes = new Common.DOMResource(linkbInDoc, null, resolvedURI);
					for (int i = 0, n = lbProcList.Count; i < n; i++)
					{
						LinkProcessor lbProc = (LinkProcessor)lbProcList[i];
						// If href contains no fragment, empty String is given.
						if (lbProc.canProcess(roleURI, href, XBRLWords.W_EMPTY))
						{
							lbProc.addDocument(lbRes);
						}
					}
				}
				return null;
			}
			Linkbase result = null;
			// Only hrefs this processor can handle are loaded. If loading is skipped or yields
			// null, an empty linkbase carrying the resolved URI is created, so the reference still
			// points to an object. That placeholder is cached too, so later references to the same
			// URI take the cache path.
			if (canProcess(roleURI, href))
			{
				result = loadLinkbase_sub(ts, xbrlDoc, resolvedURI, lrElem, roleURI, href, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
			}
			if (result == null)
			{
				result = ts.createLinkbase(false);
				try
				{
					result.SystemId = resolvedURI;
				}
				catch (SystemException ex)
				{
					dataModelCreationError(ex, lrElem);
				}
			}
			// The reference is linked to the document before caching, and the cache entry is
			// skipped only when the URI could not be escaped into a key.
			embedLinkbaseRef(xbrlDoc, result, lrElem);
			if (key != null)
			{
				procInfo.sysIdToLbMap[key] = result;
			}
			return result;
		}

		/// <summary>
		/// Unlike the schema-based reporters, the location comes from the sysId passed in, because
		/// a linkbaseRef may sit in an instance rather than a schema.
		/// </summary>
		private void reportError_ERROR_HREF_OF_LINKBASE_REF_NOT_SPECIFIED(string sysId, XmlElement lrElem)
		{
			string[] paramNames = { };
			object[] paramValues = { lrElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12864, paramNames, paramValues, null, sysId, -1, -1));
		}
	}
}
