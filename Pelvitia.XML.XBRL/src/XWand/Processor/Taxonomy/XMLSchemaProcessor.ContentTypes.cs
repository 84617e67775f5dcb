/*
 * Builds parts of an XBRL taxonomy data model from parsed schema XML: the definition and usedOn
 * children of role and arcrole type elements, the cyclesAllowed attribute, and the content or
 * simple type of element declarations. After parsing, embedReferencedElementDecls links element,
 * group and attribute-group references to declarations found in maps built from the taxonomy set.
 * For namespaces in skipSchemaURISet it falls back to placeholder declarations held in synthesized
 * schemas. Problems go to errHandler through XBRLErrorHandlerUtil.error with numeric codes, and a
 * SystemException from a model setter goes to dataModelCreationError. In both cases processing
 * moves on to the next item. The placeholder helpers share caller-owned dictionaries, so every
 * reference to the same namespace and local name gets one object.
 */
using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Processor.Common;

using C_SCHEMA        = Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema;
using C_ARCROLETYPE   = Pelvitia.XML.XBRL.XWand.Taxonomy.Role.ArcroleType;
using W               = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;
using X               = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy {
	public sealed partial class XMLSchemaProcessor : ProcessorBase {

		/// <summary>
		/// Adds the text of each definition element in the XBRL linkbase namespace, in document
		/// order. GetElementsByTagName searches all descendants of roleTypeElem, not only its
		/// direct children. With no matches nothing is added and nothing is reported.
		/// </summary>
		private void embedDefinitions(AbstractRoleTypeInt roleType, XmlElement roleTypeElem) {
			XmlNodeList definitionNodeLst = roleTypeElem.GetElementsByTagName(W.W_DEFINITION,
			                                                                       X.XBRL_LINKBASE_NS_URI);
			int definitionLen = definitionNodeLst.Count;
			for (int defIdx = 0; defIdx < definitionLen; defIdx ++) {
				XmlNode defNode = definitionNodeLst.Item(defIdx);
				roleType.addDefinition(XMLUtils.getString(defNode));
			}
		}

		/// <summary>
		/// Parses the text of each usedOn element as a prefixed name, resolves the prefix against
		/// namespace declarations seen from that element, and adds the result to roleType.
		/// b_roleType decides whether roleType is cast to RoleType or to an arcrole type, so it
		/// must match the actual object or the cast throws.
		/// </summary>
		private void embedUsedOns(AbstractRoleTypeInt roleType, XmlElement roleTypeElem, bool b_roleType) {
			C_SCHEMA schema = roleType.OwnerXMLSchema;

			XmlNodeList usedOnNodeLst =
				roleTypeElem.GetElementsByTagName(W.W_USED_ON,
				                                       X.XBRL_LINKBASE_NS_URI);
			int usedOnLen;
			// A missing usedOn is reported but not fatal: the loop below then runs zero times and
			// the role type is left with no usedOn entries.
			if ((usedOnLen = usedOnNodeLst.Count) == 0) {
				// The URI is read only to fill in the error message.
				String roleURI = b_roleType ?
						((RoleType)roleType).RoleURI :
						((C_ARCROLETYPE)roleType).ArcroleURI;
				if (b_roleType)
					reportError_ERROR_USED_ON_OF_ROLE_TYPE_NOT_SPECIFIED(
						schema, roleTypeElem, roleURI);
				else
					reportError_ERROR_USED_ON_OF_ARCROLE_TYPE_NOT_SPECIFIED(
						schema, roleTypeElem, roleURI);
			}
			for (int i = 0; i < usedOnLen; i ++) {
				XmlElement usedOnElem = (XmlElement)usedOnNodeLst.Item(i);

				String prefix;
				String localName;
				String qualifiedName = XMLUtils.getString(usedOnElem);
				// Trimming first keeps surrounding whitespace out of both the prefix and the local
				// name.
				qualifiedName = Utils.trim(qualifiedName);
				int colonIndex;
				// Splits at the first colon only. For example, "xbrli:item" gives prefix "xbrli"
				// and local name "item", "item" gives the W.W_EMPTY prefix, and "xbrli:" gives the
				// W.W_EMPTY local name.
				if ((colonIndex = qualifiedName.IndexOf(':')) < 0) {
					prefix = W.W_EMPTY;
					localName = qualifiedName;
				} else {
					prefix = qualifiedName.Substring(0, colonIndex);
					localName = (colonIndex < qualifiedName.Length - 1) ?
						qualifiedName.Substring(colonIndex + 1,
						     qualifiedName.Length - (colonIndex + 1)) :
						W.W_EMPTY;
				}

				// The prefix is resolved from usedOnElem itself, so a declaration on the usedOn
				// element or any of its ancestors counts.
				String namespaceURI = XMLUtils.getNamespaceURI(
					usedOnElem, prefix);
				// An empty namespace URI is turned into null, so an undeclared prefix and an empty
				// declaration take the same path below.
				if (namespaceURI != null && namespaceURI.Length == 0)
					namespaceURI = null;

				// The error is raised only for non-empty text. Even after reporting it, the code
				// still goes on to create a usedOn entry with a null namespace.
				if ((namespaceURI == null) && (qualifiedName.Length > 0))
					reportError_ERROR_NO_NAMESPACE_DECL(
						schema, usedOnElem, prefix);

				// Interning makes equal namespace and local-name strings share one instance across
				// all usedOn entries.
				try {
					if (namespaceURI != null)
						namespaceURI = String.Intern(namespaceURI);

					if (localName != null)
						localName = String.Intern(localName);

					roleType.addUsedOn(schema.createUsedOn(namespaceURI, localName));
				} catch (SystemException se) {
					// Any SystemException from creating or adding the entry is reported against
					// the role type element, and the loop continues with the next usedOn.
					dataModelCreationError(se, roleTypeElem);
				}
			}
		}

		/// <summary>
		/// Reports a role type that has no usedOn. The role URI is the only message argument, the
		/// role type element is the related object, and the schema's SystemId identifies the
		/// document.
		/// </summary>
		void reportError_ERROR_USED_ON_OF_ROLE_TYPE_NOT_SPECIFIED(C_SCHEMA schema, XmlElement roleTypeElem, String roleURI) {
			String systemId = schema.SystemId;
			String[] args = { roleURI };
			Object[] relatedObjs = { roleTypeElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(
			                           12801,
			                           args, relatedObjs, null, systemId, -1, -1));
		}

		/// <summary>
		/// Works like the role type report but with its own code, for arcrole types that have no
		/// usedOn.
		/// </summary>
		void reportError_ERROR_USED_ON_OF_ARCROLE_TYPE_NOT_SPECIFIED(C_SCHEMA schema, XmlElement roleTypeElem, String roleURI) {
			String systemId = schema.SystemId;
			String[] args = { roleURI };
			Object[] relatedObjs = { roleTypeElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(
			                           12804,
			                           args, relatedObjs, null, systemId, -1, -1));
		}

		/// <summary>
		/// A missing cyclesAllowed attribute is reported and the property is left unset. A present
		/// value is passed to the setter as-is, and any SystemException the setter throws for it is
		/// routed to dataModelCreationError.
		/// </summary>
		private void embedCyclesAllowed(C_ARCROLETYPE art, XmlElement roleTypeElem) {
			String cyclesAllowed = XMLUtils.getAttribute(roleTypeElem, W.W_CYCLES_ALLOWED);
			if (cyclesAllowed == null) {
				reportError_ERROR_CYCLES_ALLOWED_OF_ARCROLE_TYPE_NOT_SPECIFIED(
					art, roleTypeElem);
			}

			if (cyclesAllowed != null) {
				try {
					art.CyclesAllowed = (cyclesAllowed);
				} catch (SystemException se) {
					dataModelCreationError(se, roleTypeElem);
				}
			}
		}

		/// <summary>
		/// Takes both the owning schema and the arcrole URI from art itself, so only the element is
		/// needed from the caller.
		/// </summary>
		void reportError_ERROR_CYCLES_ALLOWED_OF_ARCROLE_TYPE_NOT_SPECIFIED(C_ARCROLETYPE art, XmlElement roleTypeElem) {
			C_SCHEMA schema = art.OwnerXMLSchema;
			String systemId = schema.SystemId;
			String arcroleURI = art.ArcroleURI;
			String[] args = { arcroleURI };
			Object[] relatedObjs = { roleTypeElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(
			                           12803,
			                           args, relatedObjs, null, systemId, -1, -1));
		}

		/// <summary>
		/// Resolves every element, group and attribute-group reference in elemRefToElemDeclIdMap
		/// and sets its declaration. The caller's elemDeclMap is changed: the taxonomy set's
		/// element declarations are merged into it first. Each declaration map is keyed by
		/// namespace, with null turned into a non-null key by Utils.getNonNullString, and then by
		/// local name.
		/// </summary>
		public void embedReferencedElementDecls(TaxonomySet taxonomySet, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, IDictionary elemDeclMap) {
			Pelvitia.XML.XBRL.Support.Support.PutAll(elemDeclMap, XMLSchemaUtils.createElementDeclMap(taxonomySet, true, m_specVersion));
			// These caches live for one call only. idToUriToSchemaMap is shared by all three
			// passes, so each namespace gets at most one synthesized schema. Each kind of
			// declaration keeps its own placeholder map.
			IDictionary idToUriToSchemaMap = new Hashtable();
			IDictionary schemaAndLnToElemMap = new Hashtable();
			IDictionary schemaAndLnToGroupMap = new Hashtable();
			IDictionary schemaAndLnToAttrGroupMap = new Hashtable();

			IDictionary groupDeclMap = XMLSchemaUtils.createGroupDeclMap(taxonomySet);
			IDictionary attrGroupDeclMap = XMLSchemaUtils.createAttrGroupDeclMap(taxonomySet);

			IEnumerator elemRefs = elemRefToElemDeclIdMap.ElementRefs;
			while (elemRefs.MoveNext()) {
				Object key = elemRefs.Current;
				ElementRef er = (ElementRef)key;

				String ns = elemRefToElemDeclIdMap.getNamespaceURI(er);
				String ln = elemRefToElemDeclIdMap.getLocalName(er);
				// This is a two-level lookup. An unknown namespace yields null without looking at
				// the local name.
				IDictionary lnToElem = (IDictionary)elemDeclMap[Utils.getNonNullString(ns)];
				ElementDecl rf = lnToElem != null ? (ElementDecl)lnToElem[ln] : null;

				// The placeholder fallback applies only to a non-null namespace listed in
				// skipSchemaURISet. For any other namespace, a declaration not found in the maps
				// stays unresolved.
				if (rf == null && ns != null && skipSchemaURISet.Contains(ns)) {
					rf = getElementDecl(taxonomySet, ns, ln,
					                    idToUriToSchemaMap,
					                    schemaAndLnToElemMap);
				}

				// An unresolved reference is reported against the XML element that made the
				// reference, as recorded in elemRefToElemRefElemMap.
				if (rf == null) {
					XmlElement elemRefElem = (XmlElement)elemRefToElemRefElemMap[er];
					reportError_ERROR_ELEMENT_DECL_REFERRED_BY_ELEMENT_REF_NOT_FOUND(
							elemRefElem, ns, ln);
				}
				// The assignment happens even when rf is null, so a failed reference ends up with
				// an explicit null declaration.
				er.ElementDecl = rf;
			}

			// Same resolution for group references, using the group declaration map and the group
			// placeholder cache.
			IEnumerator groupRefs = elemRefToElemDeclIdMap.GroupRefs;
			while (groupRefs.MoveNext()) {
				Object key = groupRefs.Current;
				GroupRef gr = (GroupRef)key;

				String ns = elemRefToElemDeclIdMap.getNamespaceURI(gr);
				String ln = elemRefToElemDeclIdMap.getLocalName(gr);
				IDictionary lnToGroup = (IDictionary)groupDeclMap[Utils.getNonNullString(ns)];
				GroupDecl rf = lnToGroup != null ? (GroupDecl)lnToGroup[ln] : null;

				if (rf == null && ns != null && skipSchemaURISet.Contains(ns)) {
					rf = getGroupDecl(taxonomySet, ns, ln,
					                  idToUriToSchemaMap,
					                  schemaAndLnToGroupMap);
				}

				if (rf == null) {
					XmlElement groupRefElem = (XmlElement)elemRefToElemRefElemMap[gr];
					reportError_ERROR_GROUP_DECL_REFERRED_BY_GROUP_REF_NOT_FOUND(
							groupRefElem, ns, ln);
				}
				gr.GroupDecl = rf;
			}
			// Same resolution for attribute-group references.
			IEnumerator attrGroupRefs = elemRefToElemDeclIdMap.AttrGroupRefs;
			while (attrGroupRefs.MoveNext()) {
				Object key = attrGroupRefs.Current;
				AttrGroupRef agr = (AttrGroupRef)key;

				String ns = elemRefToElemDeclIdMap.getNamespaceURI(agr);
				String ln = elemRefToElemDeclIdMap.getLocalName(agr);
				IDictionary lnToAttrGroup = (IDictionary)attrGroupDeclMap[Utils.getNonNullString(ns)];
				AttrGroupDecl rf = lnToAttrGroup != null ? (AttrGroupDecl)lnToAttrGroup[ln] : null;

				if (rf == null && ns != null && skipSchemaURISet.Contains(ns)) {
					rf = getAttrGroupDecl(taxonomySet, ns, ln,
					                      idToUriToSchemaMap,
					                      schemaAndLnToAttrGroupMap);
				}

				if (rf == null) {
					XmlElement attrGroupRefElem = (XmlElement)elemRefToElemRefElemMap[agr];
					reportError_ERROR_ATTR_GROUP_DECL_REFERRED_BY_ATTR_GROUP_REF_NOT_FOUND(
							attrGroupRefElem, ns, ln);
				}
				agr.AttrGroupDecl = rf;
			}
		}

		/// <summary>
		/// Looks for the schema in this order: the taxonomy set's schema for the namespace, then
		/// the per-call cache, then a newly created schema. The new schema is cached only after its
		/// target namespace has been set, so if that setter throws, a later call creates a new
		/// schema again.
		/// </summary>
		C_SCHEMA getXMLSchema(TaxonomySet taxonomySet, String namespaceURI, IDictionary uriToSchemaMap) {
			C_SCHEMA schema = taxonomySet.getXMLSchema(namespaceURI);
			if (schema == null) {
				schema = (C_SCHEMA)uriToSchemaMap[namespaceURI];
			}
			if (schema == null) {
				schema = taxonomySet.createXMLSchema();
				try {
					schema.TargetNamespace = namespaceURI;
					uriToSchemaMap[namespaceURI] = schema;
					// The default system id is derived from the namespace and is set after
					// caching, so a failure here still leaves the schema in the cache.
					schema.SystemId = XBRLStringManager.getDefaultSystemId(namespaceURI);
				} catch (SystemException se) {
					dataModelCreationError(se, null);
				}
			}
			return schema;
		}

		/// <summary>
		/// Returns the schema's real declaration when it has one. Otherwise it returns a named
		/// placeholder cached by schema and then local name. For example, two references to the
		/// same namespace and name get the same placeholder object on the second call.
		/// </summary>
		ElementDecl getElementDecl(TaxonomySet taxonomySet, String namespaceURI, String localName, IDictionary uriToSchemaMap, IDictionary schemaAndLnToElemMap) {
			C_SCHEMA schema = getXMLSchema(taxonomySet, namespaceURI, uriToSchemaMap);
			ElementDecl elemDecl = schema.getElementDeclByName(localName);
			if (elemDecl == null) {
				IDictionary lnToElem = (IDictionary)schemaAndLnToElemMap[schema];
				if (lnToElem == null) {
					lnToElem = new Hashtable();
					schemaAndLnToElemMap[schema] = lnToElem;
				}
				elemDecl = (ElementDecl)lnToElem[localName];
				if (elemDecl == null) {
					// The placeholder is cached even if setting its name fails, so later lookups
					// do not create it again.
					elemDecl = schema.createElementDecl();
					try {
						elemDecl.Name = localName;
					} catch (SystemException se) {
						dataModelCreationError(se, null);
					}
					lnToElem[localName] = elemDecl;
				}
			}
			return elemDecl;
		}

		/// <summary>
		/// Same pattern as getElementDecl for group declarations. The last parameter receives the
		/// group placeholder cache despite its name.
		/// </summary>
		GroupDecl getGroupDecl(TaxonomySet taxonomySet, String namespaceURI, String localName, IDictionary uriToSchemaMap, IDictionary schemaAndLnToElemMap) {
			C_SCHEMA schema = getXMLSchema(taxonomySet, namespaceURI, uriToSchemaMap);
			GroupDecl groupDecl = schema.getGroupDeclByName(localName);
			if (groupDecl == null) {
				IDictionary lnToElem = (IDictionary)schemaAndLnToElemMap[schema];
				if (lnToElem == null) {
					lnToElem = new Hashtable();
					schemaAndLnToElemMap[schema] = lnToElem;
				}
				groupDecl = (GroupDecl)lnToElem[localName];
				if (groupDecl == null) {
					groupDecl = schema.createGroupDecl();
					try {
						groupDecl.Name = localName;
					} catch (SystemException se) {
						dataModelCreationError(se, null);
					}
					lnToElem[localName] = groupDecl;
				}
			}
			return groupDecl;
		}

		/// <summary>
		/// Same pattern again for attribute-group declarations, using the attribute-group
		/// placeholder cache.
		/// </summary>
		AttrGroupDecl getAttrGroupDecl(TaxonomySet taxonomySet, String namespaceURI, String localName, IDictionary uriToSchemaMap, IDictionary schemaAndLnToElemMap) {
			C_SCHEMA schema = getXMLSchema(taxonomySet, namespaceURI, uriToSchemaMap);
			AttrGroupDecl attrGroupDecl = schema.getAttrGroupDeclByName(localName);
			if (attrGroupDecl == null) {
				IDictionary lnToElem = (IDictionary)schemaAndLnToElemMap[schema];
				if (lnToElem == null) {
					lnToElem = new Hashtable();
					schemaAndLnToElemMap[schema] = lnToElem;
				}
				attrGroupDecl = (AttrGroupDecl)lnToElem[localName];
				if (attrGroupDecl == null) {
					attrGroupDecl = schema.createAttrGroupDecl();
					try {
						attrGroupDecl.Name = localName;
					} catch (SystemException se) {
						dataModelCreationError(se, null);
					}
					lnToElem[localName] = attrGroupDecl;
				}
			}
			return attrGroupDecl;
		}

		/// <summary>
		/// Unlike the role type reports, this one carries no system id, only the namespace, the
		/// local name and the referring element.
		/// </summary>
		void reportError_ERROR_ELEMENT_DECL_REFERRED_BY_ELEMENT_REF_NOT_FOUND(XmlElement elemRefElem, String refNsURI, String refLocalName) {
			String[] args = { refNsURI, refLocalName };
			Object[] relatedObjs = { elemRefElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(
			                           12848,
			                           args, relatedObjs));
		}

		void reportError_ERROR_GROUP_DECL_REFERRED_BY_GROUP_REF_NOT_FOUND(XmlElement groupRefElem, String refNsURI, String refLocalName) {
			String[] args = { refNsURI, refLocalName };
			Object[] relatedObjs = { groupRefElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(
			                           12850,
			                           args, relatedObjs));
		}

		void reportError_ERROR_ATTR_GROUP_DECL_REFERRED_BY_ATTR_GROUP_REF_NOT_FOUND(XmlElement attrGroupRefElem, String refNsURI, String refLocalName) {
			String[] args = { refNsURI, refLocalName };
			Object[] relatedObjs = { attrGroupRefElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(
			                           12858,
			                           args, relatedObjs));
		}

		/// <summary>
		/// Looks only at direct xs:complexType and xs:simpleType children. A complexType wins when
		/// both are present, and only the first of each is used. With neither present, elemDecl is
		/// left unchanged.
		/// </summary>
		private void embedContentType(ElementDecl elemDecl, XmlElement elemElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
			C_SCHEMA schema = elemDecl.OwnerXMLSchema;

			XmlNodeList simpleTypeNodeLst =
				XMLUtils.getChildElementsByTagNameNS(elemElem,
				                   XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI,
				                   W.W_SIMPLE_TYPE);
			XmlNodeList complexTypeNodeLst =
				XMLUtils.getChildElementsByTagNameNS(elemElem,
				                   XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI,
				                   W.W_COMPLEX_TYPE);

			if (complexTypeNodeLst.Count > 0) {
				XmlElement complexTypeElem = (XmlElement)complexTypeNodeLst.Item(0);
				// A null result, for instance a rejected derivation, leaves the ContentType unset.
				ContentType ct = createContentType(schema, elemDecl, elemElem, complexTypeElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
				if (ct != null) {
					try {
						elemDecl.ContentType = ct;
					} catch (SystemException se) {
						dataModelCreationError(se, elemElem);
					}
				}
			} else if (simpleTypeNodeLst.Count > 0) {
				XmlElement simpleTypeElem = (XmlElement)simpleTypeNodeLst.Item(0);
				SimpleType st = createSimpleType(schema, simpleTypeElem, xbrlDocToDupPrefixSetMap);
				if (st != null) {
					try {
						elemDecl.SimpleType = st;
					} catch (SystemException se) {
						dataModelCreationError(se, elemElem);
					}
				}
			}
		}

		/// <summary>
		/// Handles three shapes: simpleContent, complexContent, or content placed directly in the
		/// complexType. It returns null when the derivation is not accepted, and in that case no
		/// name, attributes or annotations are embedded.
		/// </summary>
		private ContentType createContentType(C_SCHEMA schema, ElementDecl elemDecl, XmlElement elemElem, XmlElement complexTypeElem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
			ContentType contentType = null;

			String typeName = XMLUtils.getAttribute(complexTypeElem, W.W_NAME);

			XmlNodeList simpleContentNodeLst =
				XMLUtils.getChildElementsByTagNameNS(complexTypeElem,
				                   X.XML_SCHEMA_NS_URI,
				                   W.W_SIMPLE_CONTENT);
			XmlNodeList complexContentNodeLst =
				XMLUtils.getChildElementsByTagNameNS(complexTypeElem,
				                   X.XML_SCHEMA_NS_URI,
				                   W.W_COMPLEX_CONTENT);

			if (simpleContentNodeLst.Count > 0) {
				XmlElement simpleContentElem = (XmlElement)simpleContentNodeLst.Item(0);
				XmlNodeList restrictionNodeLst =
					XMLUtils.getChildElementsByTagNameNS(simpleContentElem,
					                   X.XML_SCHEMA_NS_URI,
					                   W.W_RESTRICTION);
				XmlNodeList extensionNodeLst =
					XMLUtils.getChildElementsByTagNameNS(simpleContentElem,
					                   X.XML_SCHEMA_NS_URI,
					                   W.W_EXTENSION);
				// A restriction is always accepted. An extension is accepted only when there is no
				// declaration or the declaration is not an item. For example, an item declaration
				// whose simpleContent has only an extension goes to the else branch, is reported,
				// and yields null. When both children exist, the restriction is used.
				if (restrictionNodeLst.Count > 0 || (extensionNodeLst.Count > 0 && (elemDecl == null || elemDecl.ItemDecl == false))) {
					XmlElement derivationElem =
						restrictionNodeLst.Count > 0 ?
						(XmlElement)restrictionNodeLst.Item(0) :
						(XmlElement)extensionNodeLst.Item(0);
					SimpleContent sc = schema.createSimpleContent();
					// Extension is true exactly when the chosen derivation element is the
					// extension.
					sc.Extension = restrictionNodeLst.Count == 0;
					embedSimpleContent(schema, sc, derivationElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
					contentType = sc;
				} else {
					// A non-item declaration whose simpleContent has neither child yields null
					// without an error.
					if (elemDecl != null) {
						if (elemDecl.ItemDecl) {
							reportError_ERROR_DERIVING_TYPES_BY_RESTRICTION_NOT_PERMITTED(schema, elemDecl, elemElem);
						}
					}
				}
			} else if (complexContentNodeLst.Count > 0) {
				XmlElement complexContentElem = (XmlElement)complexContentNodeLst.Item(0);
				XmlNodeList restrictionNodeLst =
					XMLUtils.getChildElementsByTagNameNS(complexContentElem,
					                   X.XML_SCHEMA_NS_URI,
					                   W.W_RESTRICTION);
				XmlNodeList extensionNodeLst =
					XMLUtils.getChildElementsByTagNameNS(complexContentElem,
					                   X.XML_SCHEMA_NS_URI,
					                   W.W_EXTENSION);
				// A complexContent with neither restriction nor extension yields null and no
				// error.
				if (restrictionNodeLst.Count > 0 || extensionNodeLst.Count > 0) {
					XmlElement derivationElem =
						restrictionNodeLst.Count > 0 ?
						(XmlElement)restrictionNodeLst.Item(0) :
						(XmlElement)extensionNodeLst.Item(0);
					ComplexContent cc = schema.createComplexContent();
					cc.Extension = restrictionNodeLst.Count == 0;
					// The mixed attribute is read from both the complexType and the
					// complexContent, in that order.
					embedMixedAttributeOfComplexType(schema, cc, complexTypeElem);
					embedMixedAttributeOfComplexContent(schema, cc, complexContentElem);
					// The final true marks derivationElem as a restriction or extension element.
					// The shorthand branch below passes false together with the complexType
					// element itself.
					embedComplexContent(schema, cc, derivationElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap, true);
					contentType = cc;
				}
			} else {
				ComplexContent cc = schema.createComplexContent();
				embedMixedAttributeOfComplexType(schema, cc, complexTypeElem);
				embedComplexContent(schema, cc, complexTypeElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap, false);
				contentType = cc;
			}

			if (contentType != null) {
				// A missing name is reported only for global types. Anonymous local types stay
				// unnamed without error.
				if (typeName == null && XMLSchemaUtils.isGlobal(complexTypeElem)) {
					reportError_ERROR_NAME_OF_DERIVED_TYPE_NOT_SPECIFIED(schema, complexTypeElem);
				}
				if (typeName != null) {
					try {
						contentType.Name = typeName;
					} catch (SystemException se) {
						dataModelCreationError(se, complexTypeElem);
					}
				}

				// embed attributes
				UserAttrList userAttrList = contentType.UserAttrs;
				// The schema's entry in the duplicate-prefix map, its validator and the shared
				// QName resolver are passed so that attributes on the complexType element are
				// added to UserAttrs.
				SetSupport safeDupPrefix = xbrlDocToDupPrefixSetMap.get(schema);
				XBRLValidator validator = ((TaxonomySetImpl)schema.OwnerTaxonomySet).Validator;
				XBRLUtils.embedAttributesToDM(schema, userAttrList, complexTypeElem, safeDupPrefix, validator, errHandler, m_qNameResolver);

				// Annotations are embedded after the attributes, onto the same content type
				// object.
				embedAnnotations(contentType, complexTypeElem, xbrlDocToDupPrefixSetMap);
			}

			return contentType;
		}

		/// <summary>
		/// The message arguments are the target namespace of the including schema and the
		/// declaration's name.
		/// </summary>
		void reportError_ERROR_DERIVING_TYPES_BY_RESTRICTION_NOT_PERMITTED(C_SCHEMA schema, ElementDecl elemDecl, XmlElement elemElem) {
			String systemId = schema.SystemId;
			String[] args = { schema.getTargetNamespaceOfIncludingSchema(), elemDecl.Name };
			Object[] relatedObjs = { elemElem };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(
			                           12838,
			                           args, relatedObjs, null, systemId, -1, -1));
		}

		/// <summary>
		/// Only a restriction child is handled. A simpleType without one returns null, so
		/// embedContentType leaves SimpleType unset. Naming, attributes and annotations then follow
		/// the same rules as in createContentType.
		/// </summary>
		private SimpleType createSimpleType(C_SCHEMA schema, XmlElement simpleTypeElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
			SimpleType simpleType = null;

			String typeName = XMLUtils.getAttribute(simpleTypeElem, W.W_NAME);

			XmlNodeList restrictionNodeLst =
				XMLUtils.getChildElementsByTagNameNS(simpleTypeElem,
				                   X.XML_SCHEMA_NS_URI,
				                   W.W_RESTRICTION);
			if (restrictionNodeLst.Count > 0) {
				XmlElement restrictionElem = (XmlElement)restrictionNodeLst.Item(0);
				SimpleType st = schema.createSimpleType();
				// Only the first restriction child is passed on to embedSimpleType.
				embedSimpleType(schema, st, restrictionElem, xbrlDocToDupPrefixSetMap);
				simpleType = st;
			}

			if (simpleType != null) {
				if (typeName == null && XMLSchemaUtils.isGlobal(simpleTypeElem)) {
					reportError_ERROR_NAME_OF_DERIVED_TYPE_NOT_SPECIFIED(schema, simpleTypeElem);
				}
				if (typeName != null) {
					try {
						simpleType.Name = typeName;
					} catch (SystemException se) {
						dataModelCreationError(se, simpleTypeElem);
					}
				}

				// embed attributes
				UserAttrList userAttrList = simpleType.UserAttrs;
				SetSupport safeDupPrefix = xbrlDocToDupPrefixSetMap.get(schema);
				XBRLValidator validator = ((TaxonomySetImpl)schema.OwnerTaxonomySet).Validator;
				// Attributes on the simpleType element are added to the new type's UserAttrs,
				// using the same duplicate-prefix entry, validator and resolver as for content
				// types.
				XBRLUtils.embedAttributesToDM(schema, userAttrList, simpleTypeElem, safeDupPrefix, validator, errHandler, m_qNameResolver);

				embedAnnotations(simpleType, simpleTypeElem, xbrlDocToDupPrefixSetMap);
			}

			return simpleType;
		}
	}
}
