/*
 * Turns XBRL role and arcrole declarations and references into data-model objects on schemas and
 * documents. embedRoleTypesAndArcroleTypes hands each link:roleType and link:arcroleType found
 * under a schema's top-level xs:annotation elements to embedRoleTypeOrArcroleType, which builds
 * the object, fills id, definitions and usedOn, deduplicates it against an entry with the same
 * URI, adds it and binds it to the link role registry. embedRoleRefsAndArcroleRefs works the other
 * way: for each roleRef or arcroleRef it resolves the href to a schema, loading and processing one
 * when it is not yet known. It then looks up the declared type by URI, records it on the
 * referencing document, and checks for duplicates and for a fragment that points at the declaring
 * element. embedAnnotation copies an annotation child's content into an Annotation object;
 * problems are sent to errHandler or dataModelCreationError.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Processor.LRR;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.LRR;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XPointer.Processor;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Jaxp.Parsers;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	public sealed partial class XMLSchemaProcessor : ProcessorBase
	{
		/// <exception cref="System.Xml.XmlException"/>
		/// <exception cref="System.SystemException"/>
		/// <exception cref="System.IO.IOException"/>
		private void embedAnnotation(XMLSchema schema, Annotation annotation, XmlElement
			 appOfDocElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
		{
			// The source attribute is optional; when present it is interned before being stored.
			string source = XMLUtils.getAttribute(appOfDocElem, XBRLWords_Fields.W_SOURCE);
			if (source != null)
			{
				// A setter failure is routed to dataModelCreationError with the element, rather
				// than being allowed to escape this method.
				try
				{
					annotation.Source = string.Intern(source);
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, appOfDocElem);
				}
			}
			// Text-only or childless elements are stored as a plain string; the early return skips
			// building a fragment and embedding namespace bindings.
			if (XMLUtils.hasTextOnly(appOfDocElem) || !appOfDocElem.HasChildNodes)
			{
				annotation.AnnotationElementsAsString = XMLUtils.getString
					(appOfDocElem);
				return;
			}
			// The fragment belongs to m_doc, so each child is deep-imported into that document
			// rather than moved out of its source document.
			XmlDocumentFragment frag = m_doc.CreateDocumentFragment();
			// The same binding map is embedded into the schema here and later passed to
			// changePrefixIfNeeded when copied prefixes are rewritten.
			IDictionary nsBindMap = XMLUtils.getNamespaceBindMap(appOfDocElem, true);
			// Embed namespace binders.
			XBRLUtils.embedNamespaceBinds(schema, nsBindMap, errHandler);
			// Copy Annotation nodes.
			for (XmlNode node = appOfDocElem.FirstChild; node != null; node = node.NextSibling
				)
			{
				XmlNode importedNode = m_doc.ImportNode(node, true);
				frag.AppendChild(importedNode);
			}
			// Prefix rewriting runs only for schemas that are not XBRL-ignorable, using the
			// duplicate-prefix set recorded for this schema in the map.
			if (!XBRLUtils.isXbrlIgnorableDocument(schema))
			{
				SetSupport prefixSet = xbrlDocToDupPrefixSetMap.get(schema);
				XBRLValidator xbrlValidator = ((TaxonomySetImpl)schema.OwnerTaxonomySet).Validator;
				XBRLUtils.changePrefixIfNeeded(schema, frag, prefixSet, nsBindMap, xbrlValidator, errHandler
					, m_qNameResolver);
			}
			try
			{
				// The fragment is assigned only after any prefix changes have been applied to it.
				annotation.AnnotationElements = frag;
			}
			catch (SystemException e)
			{
				dataModelCreationError(e, appOfDocElem);
			}
		}

		/// <exception cref="Pelvitia.XML.XPointer.Processor.XPointerException"></exception>
		/// <exception cref="System.Xml.XmlException"></exception>
		/// <exception cref="System.IO.IOException"></exception>
		/// <exception cref="System.SystemException"></exception>
		public void embedRoleRefsAndArcroleRefs(XBRLDocument xbrlDoc, XmlDocument doc, string
			 sysId, ProcessInformation procInfo, ArrayList loopChecker, DocumentCache docCache
			, SetSupport specifiedDocSysIdSet)
		{
			// Making sysId absolute lets relative hrefs resolve against it and lets same-document
			// hrefs be looked up in sysIdToSchemaMap.
			sysId = Utils.toAbsoluteURLString(sysId);
			// Keyed by the parent node of each reference; each value holds the role and arcrole
			// types already referenced under that parent, so duplicates are detected per parent
			// element.
			IDictionary xmlSchemaToRoleOrArcroleRefSetMap = new Hashtable();
			TaxonomySet ts = XBRLUtils.getRelatedTaxonomySet(xbrlDoc);
			XmlElement root = doc.DocumentElement;
			XmlNodeList roleOrArcroleRefs = getRoleRefsAndArcroleRefs(root, xbrlDoc.DocumentType
				);
			for (int i = 0, l = roleOrArcroleRefs.Count; i < l; i++)
			{
				XmlElement roleOrArcroleRef = (XmlElement)roleOrArcroleRefs.Item(i);
				string localName = roleOrArcroleRef.LocalName;
				bool b_roleRef = true;
				// Only an arcroleRef local name switches to arcrole handling; any other element
				// returned by getRoleRefsAndArcroleRefs is treated as a roleRef.
				if (XBRLWords_Fields.W_ARCROLEREF.Equals(localName))
				{
					b_roleRef = false;
				}
				string uriName = b_roleRef ? XBRLWords_Fields.W_ROLEURI : XBRLWords_Fields.W_ARCROLEURI;
				string roleURI = XMLUtils.getAttribute(roleOrArcroleRef, uriName);
				// A missing URI is reported but the href is still resolved; the type lookup below
				// is skipped because roleURI stays null.
				if (roleURI == null)
				{
					if (b_roleRef)
					{
						reportError_ERROR_ROLE_URI_OF_ROLE_REF_NOT_SPECIFIED(xbrlDoc, roleOrArcroleRef);
					}
					else
					{
						reportError_ERROR_ARCROLE_URI_OF_ARCROLE_REF_NOT_SPECIFIED(xbrlDoc, roleOrArcroleRef
							);
					}
				}
				{
					// An absent xlink:role is accepted; a present but blank value is an error.
					XmlAttribute roleAttr = roleOrArcroleRef.GetAttributeNode(XBRLWords_Fields.W_ROLE
						, XBRLNamespaceURIs_Fields.XLINK_NS_URI);
					// Check xlink:role
					if (roleAttr != null)
					{
						string roleAttrValue = Utils.trim(roleAttr.Value);
						if (roleAttrValue.Length == 0)
						{
							if (b_roleRef)
							{
								reportError_ERROR_INVALID_ROLE_ATTRIBUTE_VALUE_OF_ROLE_REF(xbrlDoc, roleOrArcroleRef
									, roleURI, roleAttrValue);
							}
							else
							{
								reportError_ERROR_INVALID_ROLE_ATTRIBUTE_VALUE_OF_ARCROLE_REF(xbrlDoc, roleOrArcroleRef
									, roleURI, roleAttrValue);
							}
						}
					}
				}
				// GetAttribute yields an empty string for a missing href, which falls through to
				// the invalid-format error at the end of the loop.
				string href = Utils.trim(roleOrArcroleRef.GetAttribute(XBRLWords_Fields.W_HREF, 
					XBRLNamespaceURIs_Fields.XLINK_NS_URI));
				if (href.Length > 0)
				{
					// The href needs a '#' followed by at least one character. For "a.xsd#", si is
					// 5 and Length - 1 is 5, so it is rejected; "#rt1" gives si 0 and a
					// same-document reference.
					int si = href.IndexOf('#');
					if (si >= 0 && si < href.Length - 1)
					{
						string xptr = href.Substring(si + 1);
						string orgXpointer = href.Substring(si
							);
						string raw_id = null;
						// A shorthand pointer such as "rt1" is kept in raw_id and rewritten to
						// xpointer(id("rt1")); a scheme-based pointer containing "(" is used as
						// written and raw_id stays null.
						if (xptr.IndexOf("(") < 0)
						{
							raw_id = xptr;
							xptr = "xpointer(id(\"" + xptr + "\"))";
						}
						XMLSchema embXmlSchema;
						XmlDocument embXmlDoc;
						string escapedSysId;
						// A document part before '#' means another schema; si 0 means the current
						// document.
						if (si > 0)
						{
							string sn = href.Substring(0, si);
							// The target URL is resolved against a directory derived from the
							// current document's location and the reference element's base URI.
							string workingDir = Utils.toShortDirectory(XMLUtils.resolveBaseURI(Utils.toShortDirectory
								(sysId), roleOrArcroleRef));
							escapedSysId = Utils.toAbsoluteURLString(workingDir, sn
								);
							// A schema already registered under this escaped URL is reused
							// together with its parsed document.
							if (escapedSysId != null && procInfo.sysIdToSchemaMap.Contains(Utils.toEscapedURIString
								(escapedSysId)))
							{
								embXmlSchema = (XMLSchema)procInfo.sysIdToSchemaMap[Utils.toEscapedURIString(escapedSysId
									)];
								embXmlDoc = procInfo.getDocument(embXmlSchema);
							}
							else
							{
								// Sources are tried in order: document cache, built-in schema
								// files, entity resolver, XBRLFilesNC, then a plain stream on the
								// URL. b_cached is true only for the first two.
								bool b_cached = false;
								Source src2 = docCache != null ? docCache.get(null, escapedSysId) : null;
								if (src2 == null)
								{
									src2 = Pelvitia.XML.XBRL.XWand.Helper.Files.XBRLFiles.getSchemaSource(null, escapedSysId, m_specVersion);
								}
								if (src2 != null)
								{
									b_cached = true;
								}
								if (src2 == null)
								{
									src2 = entResolver.resolveInputEntity(null, escapedSysId);
								}
								if (src2 == null)
								{
									src2 = Pelvitia.XML.XBRL.XWand.Helper.Files.XBRLFilesNC.getSchemaSource(null, escapedSysId
										, m_specVersion);
								}
								if (src2 == null)
								{
									src2 = new StreamSource(escapedSysId);
								}
								if (m_reportMessage)
								{
									string sysIdString = XBRLUtils.getIdString(escapedSysId);
									XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(ExceptionType
										.MESSAGE_PROCESSING_SYSID, new string[0], new object[] { sysIdString }, null, sysIdString
										));
								}
								// Only a freshly opened source is cached, and it is then read back
								// from the cache so the cached copy is the one parsed.
								if (!b_cached && docCache != null && escapedSysId != null && !docCache.contains
									(null, escapedSysId))
								{
									docCache.put(null, escapedSysId, src2);
									src2 = docCache.get(null, escapedSysId);
								}
								DOMResource r = XBRLUtils.getDOMResource(parser, transformer, src2, escapedSysId
									 == null, errHandler);
								r.SystemId = escapedSysId;
								embXmlDoc = r.Document;
								XmlElement schemaElem = embXmlDoc.DocumentElement;
								string tns = XMLUtils.getAttribute(schemaElem, XBRLWords_Fields.W_TARGETNAMESPACE
									);
								// If the loaded schema's target namespace already maps to a
								// schema, that schema is reused instead of processing a second
								// copy, and this document and URL are mapped to it.
								if (tns != null && procInfo.nsURIToSchemaMap.Contains(tns))
								{
									embXmlSchema = (XMLSchema)procInfo.nsURIToSchemaMap[tns];
									if (embXmlSchema != null && embXmlSchema.SystemId != null && escapedSysId != null
										)
									{
										// When the loaded URL was specified by the caller but the
										// existing schema's URL was not, the existing schema is
										// marked as specified as well.
										if (!specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(embXmlSchema
											.SystemId)) && specifiedDocSysIdSet.Contains(Utils.toEscapedAbsoluteURIString(escapedSysId
											)))
										{
											specifiedDocSysIdSet.Add(Utils.toEscapedAbsoluteURIString(embXmlSchema.SystemId));
										}
										procInfo.docToSchemaMap.put(embXmlDoc, embXmlSchema);
										if (escapedSysId != null && escapedSysId.Length > 0)
										{
											procInfo.sysIdToSchemaMap[Utils.toEscapedAbsoluteURIString(escapedSysId)] = embXmlSchema;
										}
										// The document is passed to every link processor only when
										// its namespace is not XBRL-ignorable and the schema is
										// neither read-only nor invalid.
										if (!XBRLStringManager.isXbrlIgnorableNsURI(tns) && !embXmlSchema.ReadOnly &&
											 !((XBRLDocumentInt)embXmlSchema).Invalid)
										{
											DOMResource projectedXmlResource = new DOMResource(embXmlDoc, null, escapedSysId);
											for (int j = 0; j < lbProcList.Count; ++j)
											{
												LinkProcessor lbProc = (LinkProcessor)lbProcList[j];
												lbProc.addDocument(projectedXmlResource);
											}
										}
									}
								}
								else
								{
									// Obtain XMLSchema Object
									embXmlSchema = processTaxonomy(ts, embXmlDoc, escapedSysId, procInfo, loopChecker
										, docCache, specifiedDocSysIdSet);
								}
								// A schema that could not be obtained makes this reference be
								// skipped with no format error.
								if (embXmlSchema == null)
								{
									continue;
								}
							}
						}
						else
						{
							// A same-document reference only works when the current document is
							// already registered as a schema; otherwise the reference is skipped.
							escapedSysId = sysId;
							if (escapedSysId != null && procInfo.sysIdToSchemaMap.Contains(Utils.toEscapedURIString
								(escapedSysId)))
							{
								embXmlSchema = (XMLSchema)procInfo.sysIdToSchemaMap[Utils.toEscapedURIString(escapedSysId
									)];
								embXmlDoc = procInfo.getDocument(embXmlSchema);
							}
							else
							{
								continue;
							}
						}
						// Set roleType.
						if (roleURI != null)
						{
							AbstractRoleTypeInt srcRoleType_new = null;
							if (b_roleRef)
							{
								// An undefined URI is reported against the target schema document,
								// not against the referencing document.
								srcRoleType_new = (AbstractRoleTypeInt)XMLSchemaUtils.getMergedRoleTypeByRoleURI
									(embXmlSchema, roleURI);
								if (srcRoleType_new == null)
								{
									reportError_ERROR_ROLE_TYPE_NOT_DEFINED_IN_XML_SCHEMA(embXmlDoc, escapedSysId, 
										roleURI);
								}
								else
								{
									// Duplicate detection is per parent node, so the same role
									// type referenced from two different parents is not an error.
									XmlNode parenNode = roleOrArcroleRef.ParentNode;
									if (parenNode != null)
									{
										SetSupport roleSetInXsRef = (SetSupport)xmlSchemaToRoleOrArcroleRefSetMap[parenNode
											];
										if (roleSetInXsRef == null)
										{
											roleSetInXsRef = new HashSetSupport();
											xmlSchemaToRoleOrArcroleRefSetMap[parenNode] = roleSetInXsRef;
										}
										if (roleSetInXsRef.Contains(srcRoleType_new))
										{
											// After a duplicate is reported, addReferencedRoleType
											// below still runs for that reference.
											reportError_ERROR_ROLEREF_DUPLICATES_FOUND(xbrlDoc, (RoleType)srcRoleType_new, roleOrArcroleRef
												);
										}
										else
										{
											roleSetInXsRef.Add(srcRoleType_new);
										}
									}
									xbrlDoc.addReferencedRoleType((RoleType)srcRoleType_new);
								}
							}
							else
							{
								// Mirrors the roleRef branch, with the same per-parent map shared
								// between both kinds of reference.
								srcRoleType_new = (AbstractRoleTypeInt)XMLSchemaUtils.getMergedArcroleTypeByArcroleURI
									(embXmlSchema, roleURI);
								if (srcRoleType_new == null)
								{
									reportError_ERROR_ARCROLE_TYPE_NOT_DEFINED_IN_XML_SCHEMA(embXmlDoc, escapedSysId
										, roleURI);
								}
								else
								{
									XmlNode parenNode = roleOrArcroleRef.ParentNode;
									if (parenNode != null)
									{
										SetSupport arcroleSetInXsRef = (SetSupport)xmlSchemaToRoleOrArcroleRefSetMap[parenNode
											];
										if (arcroleSetInXsRef == null)
										{
											arcroleSetInXsRef = new HashSetSupport();
											xmlSchemaToRoleOrArcroleRefSetMap[parenNode] = arcroleSetInXsRef;
										}
										if (arcroleSetInXsRef.Contains(srcRoleType_new))
										{
											reportError_ERROR_ARCROLEREF_DUPLICATES_FOUND(xbrlDoc, (ArcroleType)srcRoleType_new
												, roleOrArcroleRef);
										}
										else
										{
											arcroleSetInXsRef.Add(srcRoleType_new);
										}
									}
									xbrlDoc.addReferencedArcroleType((ArcroleType)srcRoleType_new);
								}
							}
							// Fragment checking is skipped when the shorthand id equals the found
							// type's id: with href "x.xsd#rt1" and a type whose id is "rt1", no
							// XPointer is evaluated.
							if (srcRoleType_new != null && embXmlDoc != null && (raw_id
								 == null || raw_id.Length == 0 || !raw_id.Equals(srcRoleType_new.Id))
								)
							{
								XPointerProcessor xpointer = new XPointerProcessor();
								XLinkProperties xlinkProp = new XLinkProperties();
								// The id-mode property follows looseMode, and the parser is passed
								// on to the XPointer processor.
								if (looseMode)
								{
									xlinkProp.put("http://www.pelvitia.com/xml/xlink/id-mode", "loose"
										);
								}
								else
								{
									xlinkProp.put("http://www.pelvitia.com/xml/xlink/id-mode", "strict"
										);
								}
								xlinkProp.put("http://www.pelvitia.com/xml/xlink/parser", parser);
								xpointer.Properties = xlinkProp;
								XmlNode matchedNode = null;
								try
								{
									// The pointer is evaluated with each top-level xs:annotation
									// as context in turn, and the first match wins.
									XmlNodeList annotations = XMLUtils.getChildElementsByTagNameNS(embXmlDoc.DocumentElement
										, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_ANNOTATION);
									for (int j = 0; j < annotations.Count; j++)
									{
										XmlElement annotationElement = (XmlElement)annotations.Item(j);
										matchedNode = xpointer.retrieveFirstNode(xptr, embXmlDoc, annotationElement, roleOrArcroleRef
											);
										if (matchedNode != null)
										{
											break;
										}
									}
								}
								catch (XPointerException)
								{
								}
								if (matchedNode != null && matchedNode.NodeType == XmlNodeType.Element)
								{
									XmlElement matchedElement = (XmlElement)matchedNode;
									string matchedNodeLocalName = matchedElement.LocalName;
									// A match counts only if it is link:roleType for a roleRef, or
									// link:arcroleType for an arcroleRef, and its trimmed URI
									// attribute equals roleURI; continue then skips the error.
									if (XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI.Equals(matchedElement
										.NamespaceURI) && (b_roleRef && XBRLWords_Fields.W_ROLE_TYPE
										.Equals(matchedNodeLocalName) || !b_roleRef && XBRLWords_Fields.W_ARCROLE_TYPE
										.Equals(matchedNodeLocalName)))
									{
										if (roleURI.Equals(Utils.trim(matchedElement.GetAttribute(uriName))))
										{
											continue;
										}
									}
								}
								// The error carries the original fragment including '#' and the
								// matched node, which may be null.
								if (b_roleRef)
								{
									reportError_ERROR_EXPECTED_ROLE_NOT_DEFINED_IN_ROLE_TYPE(matchedNode, escapedSysId
										, orgXpointer, roleURI);
								}
								else
								{
									reportError_ERROR_EXPECTED_ARCROLE_NOT_DEFINED_IN_ARCROLE_TYPE(matchedNode, escapedSysId
										, orgXpointer, roleURI);
								}
							}
						}
						// Every href with a non-empty fragment ends here, so the format errors
						// below are reached only for an empty href or a missing or empty fragment.
						continue;
					}
				}
				if (b_roleRef)
				{
					reportError_ERROR_INVALID_ROLE_REF_FORMAT(roleOrArcroleRef, sysId, roleURI);
				}
				else
				{
					reportError_ERROR_INVALID_ARCROLE_REF_FORMAT(roleOrArcroleRef, sysId, roleURI);
				}
			}
		}

		private void reportError_ERROR_EXPECTED_ROLE_NOT_DEFINED_IN_ROLE_TYPE(XmlNode matchedNode
			, string sysId, string xptr, string roleURI)
		{
			// SPECS holds the message parameters (the fragment and the URI); args holds the
			// matched node.
			string[] SPECS = new string[] { xptr, roleURI };
			object[] args = new object[1] { matchedNode };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(ExceptionType.ERROR_EXPECTED_ROLE_NOT_DEFINED_IN_ROLE_TYPE
				, SPECS, args, null, sysId));
		}

		private void reportError_ERROR_EXPECTED_ARCROLE_NOT_DEFINED_IN_ARCROLE_TYPE(XmlNode
			 matchedNode, string sysId, string xptr, string roleURI)
		{
			// Same layout as the role variant, reported under the arcrole error type.
			string[] SPECS = new string[] { xptr, roleURI };
			object[] args = new object[1] { matchedNode };
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(ExceptionType.ERROR_EXPECTED_ARCROLE_NOT_DEFINED_IN_ARCROLE_TYPE
				, SPECS, args, null, sysId));
		}

		// Embeds roleType/URI pair or arcroleType/URI pair
		/// <exception cref="System.Xml.XmlException"></exception>
		/// <exception cref="System.IO.IOException"></exception>
		/// <exception cref="System.SystemException"></exception>
		private void embedRoleTypesAndArcroleTypes(XMLSchema schema, XmlDocument xsDoc, string
			 orgXsSysId, bool autoIDCorrection)
		{
			XmlElement root = xsDoc.DocumentElement;
			// Only direct child xs:annotation elements of the schema root are scanned.
			XmlNodeList annotations = XMLUtils.getChildElementsByTagNameNS(root, XBRLNamespaceURIs_Fields
				.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_ANNOTATION);
			for (int i = 0, l1 = annotations.Count; i < l1; i++)
			{
				XmlElement annotationElem = (XmlElement)annotations.Item(i);
				// Collect RoleTypes
				XmlNodeList roleTypes = annotationElem.GetElementsByTagName(XBRLWords_Fields.W_ROLE_TYPE
					, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
				for (int j = 0, l2 = roleTypes.Count; j < l2; j++)
				{
					XmlElement roleTypeElem = (XmlElement)roleTypes.Item(j);
					embedRoleTypeOrArcroleType(schema, orgXsSysId, roleTypeElem, autoIDCorrection);
				}
				// Collect ArcroleTypes
				XmlNodeList arcroleTypes = annotationElem.GetElementsByTagName(XBRLWords_Fields.W_ARCROLE_TYPE
					, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
				for (int j = 0; j < arcroleTypes.Count; j++)
				{
					XmlElement arcroleTypeElem = (XmlElement)arcroleTypes.Item(j);
					embedRoleTypeOrArcroleType(schema, orgXsSysId, arcroleTypeElem, autoIDCorrection);
				}
			}
		}

		/// <exception cref="System.SystemException"></exception>
		/// <exception cref="System.Xml.XmlException"></exception>
		/// <exception cref="System.IO.IOException"></exception>
		private void embedRoleTypeOrArcroleType(XMLSchema schema, string orgXsSysId, XmlElement
			 roleTypeElem, bool autoIDCorrection)
		{
			// Check valid schema document.
			if (!m_xsv)
			{
				// The structural element check runs only when m_xsv is false.
				ElementChecker.check(roleTypeElem, schema.SystemId, errHandler);
			}
			string localName = roleTypeElem.LocalName;
			bool b_roleType = true;
			// Only an arcroleType local name switches to arcrole handling; any other element is
			// treated as a roleType.
			if (XBRLWords_Fields.W_ARCROLE_TYPE.Equals(localName))
			{
				b_roleType = false;
			}
			string uriName = b_roleType ? XBRLWords_Fields.W_ROLEURI : XBRLWords_Fields.W_ARCROLEURI;
			string uri = XMLUtils.getAttribute(roleTypeElem, uriName);
			// With no URI the object is still built and added, but matchedRoleType stays null, so
			// no deduplication happens.
			if (uri == null)
			{
				if (b_roleType)
				{
					reportError_ERROR_ROLE_URI_OF_ROLE_TYPE_NOT_SPECIFIED(schema, roleTypeElem);
				}
				else
				{
					reportError_ERROR_ARCROLE_URI_OF_ARCROLE_TYPE_NOT_SPECIFIED(schema, roleTypeElem
						);
				}
			}
			AbstractRoleTypeInt thisRoleType;
			AbstractRoleTypeInt matchedRoleType = null;
			if (b_roleType)
			{
				// The schema creates the object, but it is added to the schema only at the end of
				// this method.
				thisRoleType = (RoleTypeInt)schema.createRoleType();
				if (uri != null)
				{
					try
					{
						((RoleTypeInt)thisRoleType).RoleURI = uri;
					}
					catch (SystemException e)
					{
						dataModelCreationError(e, roleTypeElem);
					}
					// An entry with the same URI already in the schema is looked up before the new
					// one is added.
					matchedRoleType = (RoleTypeInt)schema.getRoleTypeByRoleURI(uri);
				}
			}
			else
			{
				thisRoleType = (ArcroleTypeInt)schema.createArcroleType();
				if (uri != null)
				{
					try
					{
						((ArcroleTypeInt)thisRoleType).ArcroleURI = uri;
					}
					catch (SystemException e)
					{
						dataModelCreationError(e, roleTypeElem);
					}
					matchedRoleType = (ArcroleTypeInt)schema.getArcroleTypeByArcroleURI(uri);
				}
				// Process cyclesAllowed attribute for ArcroleType
				embedCyclesAllowed((ArcroleTypeInt)thisRoleType, roleTypeElem);
			}
			thisRoleType.OrgOwnerXMLSchema = orgXsSysId;
			// The first call sets the id exactly as written; the optional correcting call comes
			// later.
			embedId(thisRoleType, roleTypeElem, b_roleType, false);
			embedDefinitions(thisRoleType, roleTypeElem);
			embedUsedOns(thisRoleType, roleTypeElem, b_roleType);
			// Directly compare roleType/aracroleType objects to avoid difference of escaping rule.
			if (matchedRoleType != null && matchedRoleType.OrgOwnerXMLSchema != null && matchedRoleType
				.OwnerXMLSchema == schema && matchedRoleType.s_equals(thisRoleType))
			{
				if (b_roleType)
				{
					schema.removeRoleType((RoleType)matchedRoleType);
				}
				else
				{
					schema.removeArcroleType((ArcroleType)matchedRoleType);
				}
			}
			else
			{
				// When the new object is equal to an existing entry and is owned by this schema,
				// nothing is added, so an identical redeclaration is not stored twice.
				if (matchedRoleType != null && thisRoleType.OrgOwnerXMLSchema != null && thisRoleType
					.OwnerXMLSchema == schema && matchedRoleType.s_equals(thisRoleType))
				{
					return;
				}
				// Only types that are not replacing an equal entry get their id checked and made
				// unique.
				if (autoIDCorrection)
				{
					embedId(thisRoleType, roleTypeElem, b_roleType, true);
				}
			}
			// Failures while adding to the schema are reported against the declaring element.
			try
			{
				if (b_roleType)
				{
					schema.addRoleType((RoleType)thisRoleType);
				}
				else
				{
					schema.addArcroleType((ArcroleType)thisRoleType);
				}
			}
			catch (SystemException e)
			{
				dataModelCreationError(e, roleTypeElem);
			}
			try
			{
				// Registry binding happens only when a binder is set; each exception kind it may
				// raise is reported the same way.
				if (m_lrrBinder != null)
				{
					if (b_roleType)
					{
						m_lrrBinder.bindLRR((RoleType)thisRoleType);
					}
					else
					{
						m_lrrBinder.bindLRR((ArcroleType)thisRoleType);
					}
				}
			}
			catch (LinkRoleRegistryException e)
			{
				dataModelCreationError(e, roleTypeElem);
			}
			catch (XmlException e)
			{
				dataModelCreationError(e, roleTypeElem);
			}
			catch (IOException e)
			{
				dataModelCreationError(e, roleTypeElem);
			}
			catch (SystemException e)
			{
				dataModelCreationError(e, roleTypeElem);
			}
		}

		private void reportError_ERROR_ROLE_URI_OF_ROLE_TYPE_NOT_SPECIFIED(XMLSchema schema
			, XmlElement roleTypeElem)
		{
			// There are no message parameters; the roleType element is the only argument.
			string systemId = schema.SystemId;
			string[] SPECS = new string[0];
			object[] args = new object[1] { roleTypeElem };
			// ARG0: RoleType
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(ExceptionType.ERROR_ROLE_URI_OF_ROLE_TYPE_NOT_SPECIFIED
				, SPECS, args, null, systemId));
		}

		private void reportError_ERROR_ARCROLE_URI_OF_ARCROLE_TYPE_NOT_SPECIFIED(XMLSchema
			 schema, XmlElement roleTypeElem)
		{
			// Same layout as the roleType variant, for an arcroleType missing its arcroleURI.
			string systemId = schema.SystemId;
			string[] SPECS = new string[0];
			object[] args = new object[1] { roleTypeElem };
			// ARG0: ArcroleType
			XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(ExceptionType.ERROR_ARCROLE_URI_OF_ARCROLE_TYPE_NOT_SPECIFIED
				, SPECS, args, null, systemId));
		}

		/// <exception cref="System.SystemException"></exception>
		/// <exception cref="System.Xml.XmlException"></exception>
		private void embedId(AbstractRoleTypeInt roleType, XmlElement roleTypeElem, bool 
			b_roleType, bool autoIDCorrection)
		{
			// Without an id attribute nothing is set.
			string id = XMLUtils.getAttribute(roleTypeElem, XBRLWords_Fields.W_ID);
			if (id != null)
			{
				// Process only if @id attribute value is spcified.
				try
				{
					// In correction mode, checkRoleType or checkArcroleType throws
					// XBRLDataException for an id it rejects.
					if (autoIDCorrection)
					{
						XMLSchema ownerXMLSchema = roleType.OwnerXMLSchema;
						// Check @id uniqueness.
						if (b_roleType)
						{
							try
							{
								((XMLSchemaInt)ownerXMLSchema).checkRoleType((RoleTypeImpl)roleType, id);
							}
							catch (XBRLDataException)
							{
								// The rejected id is replaced by getUniqueId, starting from 1, and
								// a warning carries the new id.
								id = XBRLUtils.getUniqueId((RoleType)roleType, id, 1);
								string systemId = ownerXMLSchema.SystemId;
								string[] SPECS = new string[] { id };
								object[] args = new object[1] { roleTypeElem };
								XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(ExceptionType
									.WARNING_AUTOMATIC_CORRECTION_OF_INVALID_ID_ON_ROLETYPE, SPECS, args, null, systemId
									));
							}
						}
						else
						{
							try
							{
								((XMLSchemaInt)ownerXMLSchema).checkArcroleType((ArcroleTypeImpl)roleType, id);
							}
							catch (XBRLDataException)
							{
								id = XBRLUtils.getUniqueId((ArcroleType)roleType, id, 1);
								string systemId = ownerXMLSchema.SystemId;
								string[] SPECS = new string[] { id };
								object[] args = new object[1] { roleTypeElem };
								XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(ExceptionType
									.WARNING_AUTOMATIC_CORRECTION_OF_INVALID_ID_ON_ARCROLETYPE, SPECS, args, null, systemId
									));
							}
						}
					}
					// The possibly corrected id is assigned; a setter failure is reported against
					// the element.
					roleType.Id = id;
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, roleTypeElem);
				}
			}
		}
	}
}
