/*
 * Reads one XML Schema document into the taxonomy data model. processTaxonomy first checks the
 * root element and returns an already built schema for a system id it has seen. It creates the
 * schema and registers it in the shared maps of procInfo, and pushes the system id on loopChecker
 * so that import and include cycles stop. It then validates the document, embeds imports,
 * includes, root attributes and declarations, and finally hands the document to the link
 * processors and loads its linkbases. Each embed helper reads one attribute and reports a failing
 * setter through dataModelCreationError, so one bad value does not stop the rest of the document.
 */
using System;
using System.Collections;
using System.Xml;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	using LRRBinder = Pelvitia.XML.XBRL.XWand.Processor.LRR.LRRBinder;
	using QNameResolver = Pelvitia.XML.XBRL.XWand.Common.QNameResolver;

	/// <summary>
	/// Reads XML Schema documents into the taxonomy data model: the schema with its root
	/// attributes, element, attribute and type declarations, role and arcrole types, imports,
	/// includes and the linkbases it refers to. Linkbase documents met on the way are handed to
	/// the link processors of lbProcList.
	/// </summary>
	public sealed partial class XMLSchemaProcessor : ProcessorBase
	{
		/// <summary>
		/// Lexical forms read as true; abstract and nillable become true only when their value is
		/// in this set, so any other value, e.g. "false" or "no", gives false.
		/// </summary>
		private static SetSupport trueSet;
		private static SetSupport falseSet;
		/// <summary>
		/// Filters passed to embedAttributesToDM for xs:element; embedElementDecl picks the global
		/// one when the declaration has no model group and the local one otherwise.
		/// </summary>
		private static QNameFilter QNAME_FILTER_GLOBAL_ELEM_ATTR;
		private static QNameFilter QNAME_FILTER_LOCAL_ELEM_ATTR;

		// link processors that get every schema and linkbase document read here
		private IList lbProcList;
		// namespaces whose schemas are not read; references into them get placeholders
		private SetSupport skipSchemaURISet;
		// owner document of the annotation fragments
		private XmlDocument m_doc = new XmlDocument();

		/// <summary>
		/// When set, processTaxonomy validates each document against the validator; when clear, it
		/// only updates the validator's schema corpus with it.
		/// </summary>
		private bool m_xsv;
		private bool m_idAttrDeclCheck;
		/// <summary>
		/// Starts true.
		/// </summary>
		private bool m_mergeIncluded = true;
		/// <summary>
		/// Starts at the latest version; the SpecVersion setter restores this value when given
		/// null.
		/// </summary>
		private string m_specVersion = XBRLPropertiesImpl.SPEC_VERSION_LATEST;
		private LRRBinder m_lrrBinder;

		public XMLSchemaProcessor(DocumentBuilder parser, Transformer transformer, IList lbProcList,
			SetSupport skipSchemaURISet, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver,
			TaxonomySetResolver taxSetResolver, QNameResolver qNameResolver)
			: base(parser, transformer, errHandler, entResolver, taxSetResolver, qNameResolver)
		{
			// Both collections are kept by reference and not copied.
			this.lbProcList = lbProcList;
			this.skipSchemaURISet = skipSchemaURISet;
		}

		/// <summary>Whether each document is validated against its schemas while it is read.</summary>
		public bool SchemaValidationEnabled
		{
			get { return m_xsv; }
			set { m_xsv = value; }
		}

		public bool IdAttrDeclCheckEnabled
		{
			get { return m_idAttrDeclCheck; }
			set { m_idAttrDeclCheck = value; }
		}

		/// <summary>Whether included schema documents are merged into the including schema.</summary>
		public bool MergeIncludedSchemaEnabled
		{
			get { return m_mergeIncluded; }
			set { m_mergeIncluded = value; }
		}

		public string SpecVersion
		{
			get { return m_specVersion; }
			// A null value falls back to the latest version, so the property never holds null.
			set { m_specVersion = value != null ? value : XBRLPropertiesImpl.SPEC_VERSION_LATEST; }
		}

		/// <summary>Binds the role and arcrole types read to the link role registry; null binds none.</summary>
		public LRRBinder LRRBinder
		{
			get { return m_lrrBinder; }
			set { m_lrrBinder = value; }
		}

		private string XbrlLinkbaseNsURI
		{
			get { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI; }
		}

		/// <summary>Drops the nodes kept from the last load.</summary>
		public void clear()
		{
			// Later annotation fragments get a fresh owner document, and nodes made under the old
			// one stay owned by it.
			m_doc = new XmlDocument();
		}

		/// <summary>
		/// Builds the schema of one XML Schema document, with everything it imports, includes and
		/// refers to by linkbaseRef. A document already read under the same system id gives the
		/// schema built for it. Returns null when the document is not an XML Schema.
		/// </summary>
		public XMLSchema processTaxonomy(TaxonomySet taxonomySet, XmlDocument xsDoc, string xsSysId,
			ProcessInformation procInfo, ArrayList loopChecker, DocumentCache docCache, SetSupport specifiedDocSysIdSet)
		{
			XmlElement siElem = xsDoc.DocumentElement;
			// A root that is not an XML Schema ends the call with null before any map is touched.
			if (!checkXMLSchemaRootElement(xsDoc, xsSysId, siElem))
			{
				return null;
			}
			// The escaped absolute form is the key for sysIdToSchemaMap and loopChecker. A null
			// system id skips both the cache lookup and the cycle check.
			string escSysId = xsSysId != null ? Utils.toEscapedAbsoluteURIString(xsSysId) : null;
			if (escSysId != null)
			{
				XMLSchema known = (XMLSchema)procInfo.sysIdToSchemaMap[escSysId];
				// A document already read gives back the same schema object, so each system id is
				// built once per procInfo.
				if (known != null)
				{
					return known;
				}
				// An id still on the loopChecker stack is being read further up the call chain, as
				// when A imports B and B imports A; the schema is then taken from the taxonomy set
				// rather than read again.
				if (loopChecker.Contains(escSysId))
				{
					return XBRLUtils.getXMLSchemaBySystemId(taxonomySet, xsSysId);
				}
			}
			string targetNs = XMLUtils.getAttribute(siElem, XBRLWords_Fields.W_TARGETNAMESPACE);

			if (taxonomySet is TaxonomySetWrapper)
			{
				// A wrapper taxonomy set gets its base taxonomy set bound before the schema is
				// created.
				bindBaseTaxonomySet(taxonomySet, xsDoc, targetNs, xsSysId, procInfo, loopChecker, docCache);
			}

			XMLSchema schema = taxonomySet.createXMLSchema(false);
			try
			{
				schema.SystemId = xsSysId;
			}
			catch (SystemException e)
			{
				// A failing setter is reported and reading goes on with the system id unset.
				dataModelCreationError(e, xsDoc);
			}
			if (targetNs != null)
			{
				try
				{
					schema.TargetNamespace = targetNs;
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, xsDoc);
				}
				// The first schema read for a namespace keeps the entry; a later schema with the
				// same targetNamespace does not replace it.
				if (!procInfo.nsURIToSchemaMap.Contains(targetNs))
				{
					procInfo.nsURIToSchemaMap[targetNs] = schema;
				}
			}
			else
			{
				// A schema without targetNamespace gets a warning naming its unescaped file name,
				// and no namespace entry is made.
				string resourceFile_ = Utils.toUnescapedURIString(Utils.getFileName(xsSysId));
				XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8229, new string[] { resourceFile_ },
					new object[] { xsDoc }, null, xsSysId, -1, -1));
			}
			((XMLSchemaInt)schema).setDocument(xsDoc);
			// Registering the schema before imports and includes are read lets nested calls that
			// reach this document return this schema from the cache.
			procInfo.docToSchemaMap.put(xsDoc, schema);
			if (escSysId != null)
			{
				procInfo.sysIdToSchemaMap[escSysId] = schema;
				loopChecker.Add(escSysId);
			}
			// Documents in ignorable namespaces, or a taxonomy set without a validator, skip both
			// validation and the corpus update.
			XBRLValidator xsv_ = ((TaxonomySetImpl)taxonomySet).Validator;
			try
			{
				if (xsv_ != null && !XBRLStringManager.isXbrlIgnorableNsURI(targetNs))
				{
					if (m_xsv)
					{
						validate(xsDoc, xsSysId, xsv_);
					}
					else
					{
						updateSchemaCorpus(xsDoc, xsSysId, xsv_);
					}
				}
				// Role and arcrole types are embedded before imports and includes are read.
				embedRoleTypesAndArcroleTypes(schema, xsDoc, null, false);
				embedSchemaImports(taxonomySet, schema, xsDoc, xsSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
				embedSchemaIncludes(taxonomySet, schema, xsDoc, xsSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
				checkSchemaRedefines(taxonomySet, schema, xsDoc, xsSysId, procInfo, loopChecker, docCache);
				// A progress message names the file, or the target namespace when there is no
				// system id.
				if (m_reportMessage)
				{
					string fileName_ = xsSysId != null ? XBRLUtils.getIdString(xsSysId) : XBRLUtils.getIdString(targetNs);
					XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(4353, new string[0],
						new object[] { fileName_ }, null, fileName_, -1, -1));
				}
				embedNamespaceDeclarations(schema, siElem.Attributes);
				SetSupport dupPrefixSet_ = null;
				// For ignorable namespaces dupPrefixSet_ stays null.
				if (!XBRLStringManager.isXbrlIgnorableNsURI(schema.TargetNamespace))
				{
					dupPrefixSet_ = embedAllNamespaceDecls(schema, siElem);
					// The prefixes found here are merged into the set kept for this schema, and
					// the merged set is read back so that later steps see the prefixes of every
					// call made for the schema.
					procInfo.xbrlDocToDupPrefixSetMap.addAll(schema, dupPrefixSet_);
					dupPrefixSet_ = procInfo.xbrlDocToDupPrefixSetMap.get(schema);
				}
				embedSchemaLocation(schema, siElem);
				embedId(schema, siElem);
				embedLang(schema, siElem);
				embedBaseURI(schema, siElem);
				embedAttributeFormDefault(schema, siElem);
				embedElementFormDefault(schema, siElem);
				embedBlockDefault(schema, siElem);
				embedFinalDefault(schema, siElem);
				embedVersionDefault(schema, siElem);
				// Extra attributes of the xs:schema root become the schema's user attributes.
				XBRLUtils.embedAttributesToDM(schema, schema.UserAttrs, siElem, dupPrefixSet_, xsv_, errHandler, m_qNameResolver);
				// The two reference maps of procInfo are shared by every document read under it,
				// so the element, content type, group and attribute group steps all add to the
				// same maps.
				embedElementDecls(schema, xsDoc, procInfo.elemRefToElemDeclIdMap,
					procInfo.elemRefToElemRefElemMap, procInfo.xbrlDocToDupPrefixSetMap, false);
				embedAttrDecls(schema, xsDoc, procInfo.xbrlDocToDupPrefixSetMap);
				embedSimpleTypes(schema, xsDoc, procInfo.xbrlDocToDupPrefixSetMap);
				embedContentTypes(schema, xsDoc, procInfo.elemRefToElemDeclIdMap,
					procInfo.elemRefToElemRefElemMap, procInfo.xbrlDocToDupPrefixSetMap);
				embedGroupDecls(schema, xsDoc, procInfo.elemRefToElemDeclIdMap,
					procInfo.elemRefToElemRefElemMap, procInfo.xbrlDocToDupPrefixSetMap);
				embedAttrGroupDecls(schema, xsDoc, procInfo.elemRefToElemDeclIdMap,
					procInfo.elemRefToElemRefElemMap, procInfo.xbrlDocToDupPrefixSetMap);
				embedRoleRefsAndArcroleRefs(schema, xsDoc, xsSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
			}
			finally
			{
				if (escSysId != null)
				{
					// Pops the entry pushed above even when an embed step throws, so the stack
					// holds only documents whose reading has not finished.
					Support.Support.StackPop(loopChecker);
				}
			}
			// Only a writable, valid schema outside the ignorable namespaces is handed on; each
			// link processor gets the same DOMResource.
			if (!XBRLStringManager.isXbrlIgnorableNsURI(targetNs) && !schema.ReadOnly && !((XBRLDocumentInt)schema).Invalid)
			{
				DOMResource domRes = new DOMResource(xsDoc, null, xsSysId);
				for (int i = 0, n = lbProcList.Count; i < n; i++)
				{
					((LinkProcessor)lbProcList[i]).addDocument(domRes);
				}
			}
			// Linkbases are loaded after the loopChecker entry is popped and after the link
			// processors have the document.
			loadLinkbase(schema, xsDoc, xsSysId, procInfo, loopChecker, docCache, specifiedDocSysIdSet);
			return schema;
		}

		/*----------------------------------------------------------------
		 * schema root attributes
		 *----------------------------------------------------------------*/

		private void embedSchemaLocation(XMLSchema schema, XmlElement siElem)
		{
			// xsi:schemaLocation is checked by ValidationUtils before it is stored; if the check
			// throws, the value is not stored and the error is reported.
			string schemaLocation = XMLUtils.getAttributeNS(siElem, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, XBRLWords_Fields.W_SCHEMALOCATION);
			if (schemaLocation != null)
			{
				try
				{
					ValidationUtils.validateSchemaLocation(schema.SystemId, siElem, schemaLocation,
						((TaxonomySetImpl)schema.OwnerTaxonomySet).Validator, errHandler);
					schema.SchemaLocation = schemaLocation;
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, siElem);
				}
			}
		}

		private void embedId(XMLSchema schema, XmlElement siElem)
		{
			string id = XMLUtils.getAttribute(siElem, XBRLWords_Fields.W_ID);
			if (id != null)
			{
				try { schema.Id = id; }
				catch (SystemException e) { dataModelCreationError(e, siElem); }
			}
		}

		private void embedLang(XMLSchema schema, XmlElement siElem)
		{
			string language = XMLUtils.getAttributeNS(siElem, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG);
			if (language != null)
			{
				// Interning makes equal language strings share one instance across the model.
				try { schema.Language = string.Intern(language); }
				catch (SystemException e) { dataModelCreationError(e, siElem); }
			}
		}

		private void embedBaseURI(XMLSchema schema, XmlElement siElem)
		{
			string baseURI = XMLUtils.getAttributeNS(siElem, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_BASE);
			if (baseURI != null)
			{
				try { schema.BaseURI = string.Intern(baseURI); }
				catch (SystemException e) { dataModelCreationError(e, siElem); }
			}
		}

		private void embedAttributeFormDefault(XMLSchema schema, XmlElement siElem)
		{
			string value = XMLUtils.getAttribute(siElem, XBRLWords_Fields.W_ATTR_FORM_DEF);
			if (value != null)
			{
				try { schema.AttributeFormDefault = string.Intern(value); }
				catch (SystemException e) { dataModelCreationError(e, siElem); }
			}
		}

		private void embedElementFormDefault(XMLSchema schema, XmlElement siElem)
		{
			string value = XMLUtils.getAttribute(siElem, XBRLWords_Fields.W_ELEM_FORM_DEF);
			if (value != null)
			{
				try { schema.ElementFormDefault = string.Intern(value); }
				catch (SystemException e) { dataModelCreationError(e, siElem); }
			}
		}

		private void embedBlockDefault(XMLSchema schema, XmlElement siElem)
		{
			string value = XMLUtils.getAttribute(siElem, XBRLWords_Fields.W_BLOCK_DEF);
			if (value != null)
			{
				try { schema.BlockDefault = string.Intern(value); }
				catch (SystemException e) { dataModelCreationError(e, siElem); }
			}
		}

		private void embedFinalDefault(XMLSchema schema, XmlElement siElem)
		{
			string value = XMLUtils.getAttribute(siElem, XBRLWords_Fields.W_FINAL_DEF);
			if (value != null)
			{
				try { schema.FinalDefault = string.Intern(value); }
				catch (SystemException e) { dataModelCreationError(e, siElem); }
			}
		}

		private void embedVersionDefault(XMLSchema schema, XmlElement siElem)
		{
			string value = XMLUtils.getAttribute(siElem, XBRLWords_Fields.W_VERSION);
			if (value != null)
			{
				try { schema.Version = value; }
				catch (SystemException e) { dataModelCreationError(e, siElem); }
			}
		}

		/*----------------------------------------------------------------
		 * element declarations
		 *----------------------------------------------------------------*/

		/// <summary>
		/// Adds every global xs:element of the document to the schema. With autoIDCorrection an
		/// id already taken in the schema is replaced by a unique one and a warning is given.
		/// </summary>
		private void embedElementDecls(XMLSchema schema, XmlDocument xsDoc,
			RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap,
			XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap, bool autoIDCorrection)
		{
			// Only direct children of the root are taken, so element declarations nested inside
			// types are not added here.
			XmlNodeList elemElems = XMLUtils.getChildElementsByTagNameNS(xsDoc.DocumentElement,
				XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_ELEMENT);
			for (int i = 0, n = elemElems.Count; i < n; i++)
			{
				embedElementDecl(schema, null, (XmlElement)elemElems.Item(i), elemRefToElemDeclIdMap,
					elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap, autoIDCorrection);
			}
		}

		/// <summary>
		/// Builds one element declaration from an xs:element. A null model group makes it a
		/// global declaration of the schema; otherwise it is a local particle of that group. Each
		/// value is set on its own, so a failing setter is reported and the rest still go ahead.
		/// </summary>
		private void embedElementDecl(XMLSchema schema, ModelGroup modelGroup, XmlElement elemElem,
			RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap,
			XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap, bool autoIDCorrection)
		{
			// A null model group marks a top-level declaration; anything else is a particle inside
			// that group.
			bool global = modelGroup == null;
			ElementDecl elemDecl = schema.createElementDecl();

			string name = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_NAME);
			if (name != null)
			{
				try { elemDecl.Name = name; }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			if (global)
			{
				try
				{
					// If the schema rejects the declaration, the method returns and none of the
					// other attributes are read.
					schema.addElementDecl(elemDecl);
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elemElem);
					return;
				}
			}
			else
			{
				// Particle attributes are read before the particle is added; the flag tells
				// whether the enclosing group is xs:all.
				embedParticleAttributes(schema, elemDecl, elemElem, modelGroup.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL);
				try
				{
					modelGroup.addParticle(elemDecl);
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elemElem);
				}
			}

			string id = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_ID);
			if (id != null)
			{
				try
				{
					// checkElementDeclId signals a clash by throwing XBRLDataException; the
					// replacement id from getUniqueId is then used and reported. processTaxonomy
					// passes false, so ids from it are set as written.
					if (autoIDCorrection)
					{
						try
						{
							((XMLSchemaInt)schema).checkElementDeclId(elemDecl, id);
						}
						catch (XBRLDataException)
						{
							id = XBRLUtils.getUniqueId(elemDecl, id, 1);
							XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(
								ExceptionType.WARNING_AUTOMATIC_CORRECTION_OF_INVALID_ID_ON_ELEMENT_DECL,
								new string[] { id }, new object[] { elemElem }, null, schema.SystemId));
						}
					}
					elemDecl.Id = id;
				}
				catch (SystemException e)
				{
					// Any other failure, including from the Id setter, is reported here and leaves
					// the declaration without an id.
					dataModelCreationError(e, elemElem);
				}
			}

			// GetAttribute gives an empty string for a missing attribute, so the trimmed length
			// decides whether a type is present.
			string type = Utils.trim(elemElem.GetAttribute(XBRLWords_Fields.W_TYPE));
			if (type.Length > 0)
			{
				string typeLocalName = XMLUtils.getLocalName(type);
				string typePrefix = XMLUtils.getNamespacePrefix(type);
				// The prefix is resolved on this element's in-scope namespaces; e.g.
				// type="xbrli:monetaryItemType" gives prefix xbrli and local name
				// monetaryItemType, and the URI comes from the xmlns:xbrli declaration in scope.
				string typeUri = Utils.nullify(XMLUtils.getNamespaceURI(elemElem, typePrefix));
				if (typeUri == null)
				{
					// An undeclared prefix is reported, yet the type is still set with a null
					// namespace so the local name is kept.
					reportError_ERROR_NO_NAMESPACE_DECL(schema, elemElem, typePrefix);
				}
				try
				{
					elemDecl.setType(typeUri != null ? string.Intern(typeUri) : null, string.Intern(typeLocalName));
					if (typeUri != null)
					{
						// The prefix is recorded with the schema only when it resolved to a
						// namespace.
						registNamespacePrefix(schema, elemElem, typePrefix, typeUri);
					}
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elemElem);
				}
			}

			// substitutionGroup is resolved the same way as the type: an unresolved prefix is
			// reported and the group is kept with a null namespace.
			string subst = Utils.trim(elemElem.GetAttribute(XBRLWords_Fields.W_SUBGROUP));
			if (subst.Length > 0)
			{
				string substLocalName = XMLUtils.getLocalName(subst);
				string substPrefix = XMLUtils.getNamespacePrefix(subst);
				string substUri = Utils.nullify(XMLUtils.getNamespaceURI(elemElem, substPrefix));
				if (substUri == null)
				{
					reportError_ERROR_NO_NAMESPACE_DECL(schema, elemElem, substPrefix);
				}
				try
				{
					elemDecl.setSubstitutionGroup(substUri != null ? string.Intern(substUri) : null, string.Intern(substLocalName));
					if (substUri != null)
					{
						registNamespacePrefix(schema, elemElem, substPrefix, substUri);
					}
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elemElem);
				}
			}

			string abst = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_ABSTRACT);
			if (abst != null)
			{
				try
				{
					elemDecl.Abstract = trueSet.Contains(abst);
					// The Specified flag tells an explicit value apart from an absent attribute,
					// since an absent one leaves Abstract at its default.
					elemDecl.AbstractSpecified = true;
				}
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			string nillable = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_NILLABLE);
			if (nillable != null)
			{
				try
				{
					elemDecl.Nillable = trueSet.Contains(nillable);
					// As with abstract, NillableSpecified records that the attribute was written
					// at all.
					elemDecl.NillableSpecified = true;
				}
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			// periodType and balance are read only in the XBRL instance namespace; unqualified
			// attributes with these names are not taken.
			string periodType = XMLUtils.getAttributeNS(elemElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_PERIODTYPE);
			if (periodType != null)
			{
				try { elemDecl.PeriodType = string.Intern(periodType); }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			string balance = XMLUtils.getAttributeNS(elemElem, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_BALANCE);
			if (balance != null)
			{
				try { elemDecl.Balance = string.Intern(balance); }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			string valDefault = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_DEFAULT);
			if (valDefault != null)
			{
				try { elemDecl.Default = valDefault; }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			string valFixed = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_FIXED);
			if (valFixed != null)
			{
				try { elemDecl.Fixed = valFixed; }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			string block = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_BLOCK);
			if (block != null)
			{
				try { elemDecl.Block = string.Intern(block); }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			string fin = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_FINAL);
			if (fin != null)
			{
				try { elemDecl.Final = string.Intern(fin); }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}
			string form = XMLUtils.getAttribute(elemElem, XBRLWords_Fields.W_FORM);
			if (form != null)
			{
				try { elemDecl.Form = string.Intern(form); }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}

			string baseURI = XMLUtils.getAttributeNS(elemElem, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_BASE);
			if (baseURI != null)
			{
				try { elemDecl.BaseURI = baseURI; }
				catch (SystemException e) { dataModelCreationError(e, elemElem); }
			}

			// The merged duplicate prefix set of this schema, built in processTaxonomy; it is null
			// when none was stored for the schema.
			SetSupport dupPrefixSet = xbrlDocToDupPrefixSetMap.get(schema);
			XBRLUtils.embedAttributesToDM(schema, elemDecl.UserAttrs,
				global ? QNAME_FILTER_GLOBAL_ELEM_ATTR : QNAME_FILTER_LOCAL_ELEM_ATTR, elemElem, dupPrefixSet,
				((TaxonomySetImpl)schema.OwnerTaxonomySet).Validator, errHandler, m_qNameResolver);

			// Annotations are read before the content type, and both run for global and local
			// declarations alike.
			embedAnnotations(schema, elemDecl, elemElem, xbrlDocToDupPrefixSetMap);
			embedContentType(elemDecl, elemElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
		}

		/*----------------------------------------------------------------
		 * attribute declarations
		 *----------------------------------------------------------------*/

		private void embedAttrDecls(XMLSchema schema, XmlDocument xsDoc, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			// As with elements, only attributes directly under the root count as global
			// declarations.
			XmlNodeList attrElems = XMLUtils.getChildElementsByTagNameNS(xsDoc.DocumentElement,
				XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_ATTRIBUTE);
			for (int i = 0, n = attrElems.Count; i < n; i++)
			{
				XmlElement attrElem = (XmlElement)attrElems.Item(i);
				AttrDecl attrDecl = schema.createAttrDecl();
				try
				{
					// The declaration is added before it is filled; if adding throws,
					// embedAttrDecl is skipped and only the error is reported.
					schema.addAttrDecl(attrDecl);
					embedAttrDecl(schema, attrDecl, attrElem, xbrlDocToDupPrefixSetMap);
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, attrElem);
				}
			}
		}

		/// <summary>Adds a local attribute declaration of a complex type.</summary>
		private void addAttrDecl(XMLSchema schema, ContentType conType, XmlElement attrElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			AttrDecl attrDecl = schema.createAttrDecl();
			try
			{
				// Same order as for global attributes, with the complex type instead of the schema
				// as the owner.
				conType.addAttrDecl(attrDecl);
				embedAttrDecl(schema, attrDecl, attrElem, xbrlDocToDupPrefixSetMap);
			}
			catch (SystemException e)
			{
				dataModelCreationError(e, attrElem);
			}
		}

		private void embedAnnotations(GroupDecl group, XmlElement grElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			// The group's owning schema supplies the schema argument of the general overload.
			embedAnnotations(group.OwnerXMLSchema, group, grElem, xbrlDocToDupPrefixSetMap);
		}

		/*----------------------------------------------------------------
		 * errors
		 *----------------------------------------------------------------*/

		private void reportError_ERROR_NO_NAMESPACE_DECL(XMLSchema schema, XmlElement elem, string prefix)
		{
			// The error carries the unresolved prefix and the schema's system id; -1 marks line
			// and column as unknown.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(ExceptionType.ERROR_NO_NAMESPACE_DECL,
				new string[] { prefix }, new object[] { elem }, null, schema.SystemId, -1, -1));
		}

		private void reportError_ERROR_DOCUMENT_IS_NOT_XML_SCHEMA(XmlDocument xsDoc, string xsSysId)
		{
			// Reported with the document itself and its system id, with no line or column.
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(ExceptionType.ERROR_DOCUMENT_IS_NOT_XML_SCHEMA,
				new string[0], new object[] { xsDoc }, null, xsSysId, -1, -1));
		}
	}
}
