/*
 * Static helpers for the XBRL data model. They turn sources into DOM documents and find the
 * taxonomy set, parent schemas and owner objects of documents and links. They copy attributes and
 * documentation between XML elements and model objects, and compare nodes and values by their
 * schema primitive types. They also rewrite QName prefixes that appear in a set of duplicated
 * prefixes, build elements and attributes with suitable namespace prefixes, and repair
 * schemaLocation values and role references. Type questions go to an XBRLValidator and to
 * ExiElement handles when the caller supplies one; with a null validator, comparisons fall back to
 * string checks and node-level prefix rewriting does nothing. Fatal problems are reported to the
 * XBRLErrorHandler and then thrown, while data-model errors and warnings are only reported.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.Math;

using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
	using NamespacePrefixMap = Pelvitia.XML.XBRL.XWand.Common.NamespacePrefixMap;
	using Instance = Pelvitia.XML.XBRL.XWand.Instance.Instance;
	/* xWand用ユーティリティ */

	public abstract class XBRLUtils : XBRLNamespaceURIs, XBRLWords
	{
		/// <summary>
		/// Attribute-list templates, one per kind of model object, each built with a null owner.
		/// The needs/embedAttributesToDM methods cast such a list to UserAttrListImpl and ask
		/// isSettableAttribute which attributes of an element belong to that kind.
		/// embedDocumentationsToDM uses the documentation template this way to decide whether a
		/// documentation element carries any attributes to copy.
		/// </summary>
		public static readonly UserAttrList USER_ATTR_LIST_ARC = new ArcAttrListImpl(null);
		public static readonly UserAttrList USER_ATTR_LIST_PRESENTATION_ARC = new PresentationArcAttrListImpl(null);
		public static readonly UserAttrList USER_ATTR_LIST_CALCULATION_ARC = new CalculationArcAttrListImpl(null);
		public static readonly UserAttrList USER_ATTR_LIST_DOCUMENTATION = new DocumentationAttrListImpl(null, null);
		public static readonly UserAttrList USER_ATTR_LIST_ELEMENT_DECL = new ElementDeclAttrListImpl(null);
		public static readonly UserAttrList USER_ATTR_LIST_NUMERIC_ITEM = new NumericItemAttrListImpl(null);
		public static readonly UserAttrList USER_ATTR_LIST_NON_NUMERIC_ITEM = new NonNumericItemAttrListImpl(null);
		public static readonly UserAttrList USER_ATTR_LIST_TUPLE = new TupleAttrListImpl(null);

		/// <summary>
		/// Version strings returned by estimateVersion: VERSION_2_1 for the namespaces checked
		/// without the "Old" suffix, VERSION_2_0 for the ...Old ones.
		/// </summary>
		public const string VERSION_2_0 = "2.0";
		public const string VERSION_2_1 = "2.1";

		/// <summary>
		/// Placeholder returned by the getIdString overloads when no document, source or system id
		/// is available to identify the input.
		/// </summary>
		private const string UNKNOWN = "UNKNOWN";

		#region DOMResourceの取得

		/**
		 * <code>source</code>から<code>DOMResource</code>を取り出す．
		 * 
		 * @param parser DOMパーザ．
		 * @param transformer 変換ツール．
		 * @param source 変換対象のソース．
		 * @param errHandler エラーハンドラ
		 * @return <code>DOMResource</code>オブジェクト
		 */
		public static DOMResource getDOMResource(DocumentBuilder parser, 
			Transformer transformer, Source source, XBRLErrorHandler errHandler)
		{
			// Uses checkSysId = true, so a source without a system id is a fatal error in this
			// overload.
			return getDOMResource(parser, transformer, source, true, errHandler);
		}

		/**
		 * <code>source</code>から<code>DOMResource</code>を取り出す．
		 * 
		 * @param parser DOMパーザ．
		 * @param transformer 変換ツール．
		 * @param source 変換対象のソース．
		 * @param checkSysId システム識別子の存在チェックを行うならtrue
		 * @param errHandler エラーハンドラ
		 * @return <code>DOMResource</code>オブジェクト
		 */
		public static DOMResource getDOMResource(DocumentBuilder parser, 
			Transformer transformer, Source source, bool checkSysId,
			XBRLErrorHandler errHandler)
		{
			// Works in one of three ways, chosen by the kind of source. A StreamSource is parsed
			// with the DocumentBuilder. A DOMSource whose node is a whole document is reused
			// without parsing. Anything else is run through the transformer into a fresh
			// XmlDocument. In every case the returned DOMResource carries the document and the
			// source's own SystemId; only the stream branch also records the public id.
			DOMResource domResource = new DOMResource();

			String systemId = source.SystemId;

			// A null or empty id is rejected only when checkSysId is set. fatalError reports to
			// the handler and then always throws, so the code below never runs with a missing id
			// in that mode.
			if (checkSysId && (systemId == null || systemId.Length == 0))
			{
				fatalError(errHandler, new XBRLProcessorException(12309,
					null, new Object[] {source}));
			}

			// The absolute form is what the parser input and the DOMResult receive; the
			// DOMResource itself keeps the untouched SystemId of the source.
			systemId = Utils.toAbsoluteURLString(systemId);

			if (source is StreamSource)
			{
				StreamSource streamSource = (StreamSource) source;

				// The StreamSource's byte stream, reader, public id and absolute system id are
				// copied into a SAX InputSource, the input the DocumentBuilder takes.
				Pelvitia.XML.XBRL.Sax.InputSource inputSource = new Pelvitia.XML.XBRL.Sax.InputSource();
				inputSource.setByteStream(streamSource.InputStream);
				inputSource.setCharacterStream(streamSource.Reader);
				inputSource.setPublicId(streamSource.PublicId);
				inputSource.setSystemId(systemId);

				if (inputSource.getByteStream() == null &&
					inputSource.getCharacterStream() == null &&
					systemId != null && systemId.StartsWith("http://"))
				{
					try
					{
						System.Uri url = new System.Uri(systemId, true);
						Stream inStream = new BufferedStream(Utils.openStreamGZIP(url));

						inputSource.setByteStream(inStream);
					}
					catch (System.UriFormatException e)
					{
						// A malformed URL is rethrown as an IOException so that callers deal with
						// a single I/O failure type for network input.
						throw new IOException(e.ToString(), e);
					}
				}

				XmlDocument doc = null;
				Pelvitia.XML.XBRL.Jaxp.Parsers.DocumentBuilder parserCopy;

				try
				{
					// Parsing happens under a lock on the parser, so one DocumentBuilder shared
					// between threads handles one input at a time; parserCopy simply holds the
					// same reference.
					lock(parserCopy = parser)
					{
						doc = parser.parse(inputSource);
					}

					domResource.Document = doc;
					domResource.PublicId = streamSource.PublicId;
					domResource.SystemId = streamSource.SystemId;
				}
				finally
				{
					// The finally block closes both streams even when parsing throws. That
					// includes streams the caller placed in the StreamSource, not only the one
					// opened above, so a StreamSource cannot be reused after this call.
					if (inputSource.getByteStream() != null)
					{
						inputSource.getByteStream().Close();
					}
					
					if (inputSource.getCharacterStream() != null)
					{
						inputSource.getCharacterStream().Close();
					}
				}
			}
			else if (source is DOMSource &&
				((DOMSource) source).Node.NodeType == XmlNodeType.Document)
			{
				// Only a DOMSource holding an XmlDocument node is taken directly. A DOMSource that
				// wraps an element or fragment falls through to the transform branch and is copied
				// into a new document.
				XmlDocument doc = (XmlDocument) ((DOMSource) source).Node;

				domResource.Document = doc;
				domResource.SystemId = source.SystemId;
			}
			else
			{
					// The empty document becomes the DOMResult target, so after transform it holds
					// the converted tree under the absolute system id computed above.
					XmlDocument doc = new XmlDocument();

					DOMResult domResult = new DOMResult(doc, systemId);

				// transform locks the transformer and unwraps I/O failures, so this branch fails
				// the same way as the stream branch does.
				transform(transformer, source, domResult, errHandler);

				domResource.Document = doc;
				domResource.SystemId = source.SystemId;
			}
 
			return domResource;
		}

		/**
		 * <code>transformer</code>を使って<code>source</code>を<code>result</code>に変換する．
		 * 
		 * @param transformer 変換ツール．
		 * @param source 変換対象のソース．
		 * @param result 変換先の変換結果．
		 * @param errHandler エラーハンドラ
		 */
		public static void transform(Transformer transformer, Source source, 
			Result result, XBRLErrorHandler errHandler)
		{
			try
			{
				// The transformer is locked for the call, so a Transformer shared between threads
				// runs one conversion at a time.
				lock(transformer)
				{
					transformer.transform(source, result);
				}
			}
			catch (XmlException e)
			{
				// When an XmlException was caused by an IOException, the inner IOException is
				// thrown instead so I/O failures look the same as in getDOMResource; every other
				// XmlException is rethrown.
				if (e.GetBaseException() is IOException)
				{
					throw (IOException) e.GetBaseException();
				}

				throw e;
			}
		}

		#endregion

		#region 関連クラスの取得メソッド

		/**
		 * <code>TaxonomySet</code>の取得．
		 * 
		 * @param xbrlDoc XBRL文書．
		 * @return <code>TaxonomySet</code>（スキーマまたはリンクベース，インスタンスは属するもの）
		 */
		public static TaxonomySetImpl getRelatedTaxonomySet(XBRLDocument xbrlDoc)
		{
			// Chooses the taxonomy set by document type: linkbases and schemas give their
			// OwnerTaxonomySet, and an instance gives its TaxonomySet. Any other type yields null.
			// The result is cast to TaxonomySetImpl, which getValidator and
			// getArcroleTypeByArcroleURI depend on.
			XBRLDocument doc = xbrlDoc;
			TaxonomySet taxonomySet = null;

			if (doc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_LINKBASE)
			{
				Linkbase linkbase = (Linkbase) doc;
				taxonomySet = linkbase.OwnerTaxonomySet;
			} 
			else if (doc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA)
			{
				XMLSchema schema = (XMLSchema) doc;
				taxonomySet = schema.OwnerTaxonomySet;
			}
			else if (doc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_INSTANCE)
			{
				Instance instance = (Instance) doc;
				taxonomySet = instance.TaxonomySet;
			}

			return (TaxonomySetImpl) taxonomySet;
		}

		/**
		 * @param link
		 * @return TaxonomySet
		 */
		public static TaxonomySet getRelatedTaxonomySet(Link link)
		{
			// Each link type is cast to its own class to reach the owner. Footnote links belong to
			// an instance, so they go through OwnerInstance. A user relation link uses its
			// instance's set when it has an owning instance and its own OwnerTaxonomySet
			// otherwise. Unlisted link types return null.
			switch(link.LinkType)
			{
				case LinkType.LINK_TYPE_PRESENTATION :
					return ((PresentationLink) link).OwnerTaxonomySet;
				case LinkType.LINK_TYPE_CALCULATION :
					return ((CalculationLink) link).OwnerTaxonomySet;
				case LinkType.LINK_TYPE_DEFINITION : 
					return ((DefinitionLink) link).OwnerTaxonomySet;
				case LinkType.LINK_TYPE_LABEL : 
					return ((LabelLink) link).OwnerTaxonomySet;
				case LinkType.LINK_TYPE_REFERENCE : 
					return ((ReferenceLink) link).OwnerTaxonomySet;
				case LinkType.LINK_TYPE_FOOTNOTE : 
					return ((FootnoteLink) link).OwnerInstance.TaxonomySet;
				case LinkType.LINK_TYPE_UNSPECIFIED :
					UserRelationLink userRelationLink = (UserRelationLink) link;
					return ( userRelationLink.OwnerInstance != null ? userRelationLink.OwnerInstance.TaxonomySet : userRelationLink.OwnerTaxonomySet );
			}
			return null;
		}

		/**
		 * @param link
		 * @return OwnerTaxonomySet or OwnerInstance
		 */
		public static Object getOwnerXBRLObject(Link link)
		{
			// Unlike getRelatedTaxonomySet(Link), this returns the owner object itself: the
			// instance for footnote links. For unspecified links the OwnerTaxonomySet is preferred
			// and OwnerInstance is used only when that is null, which is the reverse of the order
			// used in the method above.
			Object ownerXBRLObject = null;
			switch(link.LinkType)
			{
				case LinkType.LINK_TYPE_PRESENTATION :
					ownerXBRLObject = ((PresentationLink) link).OwnerTaxonomySet;
					break;
				case LinkType.LINK_TYPE_CALCULATION :
					ownerXBRLObject = ((CalculationLink) link).OwnerTaxonomySet;
					break;
				case LinkType.LINK_TYPE_DEFINITION : 
					ownerXBRLObject = ((DefinitionLink) link).OwnerTaxonomySet;
					break;
				case LinkType.LINK_TYPE_LABEL : 
					ownerXBRLObject = ((LabelLink) link).OwnerTaxonomySet;
					break;
				case LinkType.LINK_TYPE_REFERENCE : 
					ownerXBRLObject = ((ReferenceLink) link).OwnerTaxonomySet;
					break;
				case LinkType.LINK_TYPE_FOOTNOTE : 
					ownerXBRLObject = ((FootnoteLink) link).OwnerInstance;
					break;
				case LinkType.LINK_TYPE_UNSPECIFIED :
					UserRelationLink userRelationLink = (UserRelationLink) link;
					ownerXBRLObject = userRelationLink.OwnerTaxonomySet;
					if (ownerXBRLObject == null)
					{
						ownerXBRLObject = userRelationLink.OwnerInstance;
					}
					break;
			}
			return ownerXBRLObject;
		}

		/**
		 * @param xbrlDoc<BR>
		 * 親スキーマ取得対象（スキーマまたはインスタンス）
		 * @return XBRLドキュメントの親スキーマ．
		 */
		public static XMLSchema getParentSchema(XBRLDocument xbrlDoc) 
		{
			// The first entry of getParentSchemas is taken as the parent; null when the document
			// has no parent schema.
			XBRLDocumentList schemaList = getParentSchemas(xbrlDoc);
			if ( schemaList.size() > 0 )
			{
				return (XMLSchema) schemaList.get(0);
			}
			
			return null;
		}

		/**
		 * @param xbrlDoc
		 * @return XBRLドキュメントの親スキーマ．
		 */
		public static XBRLDocumentList getParentSchemas(XBRLDocument xbrlDoc)
		{
			// Schemas and linkbases keep their own ParentSchemas lists, which are returned as they
			// are. Any other document, in practice an instance, is matched against every schema of
			// its taxonomy set.
			if (xbrlDoc is XMLSchemaInt)
			{
				XMLSchemaInt schemaDoc = (XMLSchemaInt) xbrlDoc;
				return schemaDoc.ParentSchemas;
			}

			if (xbrlDoc is LinkbaseInt)
			{
				LinkbaseInt linkbaseDoc = (LinkbaseInt) xbrlDoc;
				return linkbaseDoc.ParentSchemas;
			}
		
			//スキーマまたはリンクベース以外
			
			TaxonomySet taxonomySet = getRelatedTaxonomySet(xbrlDoc);
			// Each schema in AllSchemas that isChild accepts is collected in list order, and the
			// contains check keeps one schema from being added twice.
			XBRLDocumentList allSchemas = taxonomySet.AllSchemas;
			XBRLDocumentListImpl parents = new XBRLDocumentListImpl();
		
			for (int i = 0, l = allSchemas.size(); i < l; i++)
			{
				XMLSchema schema = (XMLSchema) allSchemas.get(i);
				if (!parents.contains(schema) && isChild(schema, xbrlDoc))
				{
					parents.add(schema);
				}
			}

			return parents;
		}
		#endregion
	
		/// <summary>
		/// Decides parenthood by the child's type. A schema child must be among the candidate's
		/// included or base schemas. A linkbase child must be among the candidate's linkbases of
		/// some link type. An instance child counts when the candidate is one of the primary
		/// schemas of the instance's taxonomy set.
		/// </summary>
		private static bool isChild(XMLSchema schema, XBRLDocument child)
		{
			if (child.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA)
			{
				//スキーマの場合
			
				XBRLDocumentList includedSchemas = schema.IncludedSchemas;
				if (includedSchemas.contains(child))
				{
					return true;
				}
			
				XBRLDocumentList baseSchemas = schema.BaseSchemas;
				if (baseSchemas.contains(child))
				{
					return true;
				}
			}
		
			if (child.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_LINKBASE)
			{
				//リンクベースの場合
				for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
				{
					// The surrounding loop steps through each LinkType value from
					// LINK_TYPE_UNSPECIFIED through LINK_TYPE_USER_DEFINED, so a linkbase
					// registered under any of those link types makes the schema its parent.
					XBRLDocumentList linkList = schema.getLinkbases(linkType);
					if ( linkList.contains(child) )
					{
						return true;
					}
				}
			}

			if (child.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_INSTANCE)
			{
				//インスタンスの場合
				Instance instance = (Instance) child;
			
				// For an instance, parenthood does not depend on the schema's own lists: any
				// primary schema of the instance's set counts as a parent.
				TaxonomySet taxonomySet = instance.TaxonomySet;
			
				XBRLDocumentList schemas = taxonomySet.PrimarySchemas;
			
				if (schemas.contains(schema))
				{
					return true;
				}
			}
		
			return false;
		}

		#region 各種XBRLドキュメント取得モジュール

		/**
		 * スキーマ
		 * @param taxonomySet
		 * @param sysId
		 * @return XMLSchema
		 */
		public static XMLSchema getXMLSchemaBySystemId(TaxonomySet taxonomySet, String sysId)
		{
			// Both the requested id and each schema's id go through the escaped-absolute
			// conversion, so a relative or differently escaped spelling of the same location still
			// matches. The private wrapper returns the input unchanged if conversion fails, and
			// the first matching schema wins.
			sysId = toEscapedAbsoluteURIString(sysId);

			XBRLDocumentList schemas = taxonomySet.AllSchemas;

			for (int i = 0, l = schemas.size(); i < l; i++)
			{
				XMLSchema schema = (XMLSchema) schemas.get(i);

				if (sysId.Equals(toEscapedAbsoluteURIString(schema.SystemId)))
				{
					return schema;
				}
			}
		
			return null;
		}

		/**
		 * @param taxonomySet
		 * @param sysId
		 * @return XBRLDocument
		 */
		public static XBRLDocument getDocumentBySystemId(TaxonomySet taxonomySet, String sysId)
		{
			// Schemas are searched before linkbases, so an id that matched both would return the
			// schema. The linkbase lookup needs the TaxonomySetImpl cast and receives the raw
			// sysId.
			XBRLDocument doc = getXMLSchemaBySystemId(taxonomySet, sysId);
			if (doc == null)
			{
				doc = ((TaxonomySetImpl) taxonomySet).getLinkbaseBySystemId(sysId);
			}
			return doc;
		}

		#endregion

		/**
		 * xbrlObj内の全てのスキーマ，リンクベース，インスタンスを返すメソッド
		 * 
		 * @param xbrlObj XBRLオブジェクト
		 * @return xbrlObj内の全てのXMLSchema，Linkbase，Instance
		 */
		public static XBRLDocumentList getAllDocuments(Object xbrlObj)
		{
			// Collects, in this order, the instance if xbrlObj is one, then all schemas, then
			// linkbases grouped by link type from LINK_TYPE_UNSPECIFIED to LINK_TYPE_USER_DEFINED.
			// Any object that is neither a TaxonomySet nor an Instance, including null, gives an
			// empty list.
			XBRLDocumentListImpl docList = new XBRLDocumentListImpl();

			TaxonomySet taxonomySet = xbrlObj is TaxonomySet ? (TaxonomySet) xbrlObj : null;
			Instance instance = xbrlObj is Instance ? (Instance) xbrlObj : null;

			if(taxonomySet != null)
			{
				docList.addAll(taxonomySet.AllSchemas);

				for(LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
				{
					docList.addAll(taxonomySet.getAllLinkbases(linkType));
				}
			}
			if (instance != null)
			{
				docList.add(instance);
				docList.addAll(instance.TaxonomySet.AllSchemas);

				for(LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
				{
					docList.addAll(instance.TaxonomySet.getAllLinkbases(linkType));
				}
			}

			return docList;
		}

		#region XMLエレメント>XBRLオブジェクト変換モジュール

		#region 属性の取り出し

		/**
		 * ドキュメント属性用
		 *
		 * @param xbrlDoc
		 * @param atts
		 * @param elem
		 * @param dupPrefixSet
		 * @param errHandler
		 * @param qNameResolver
		 */
		public static void embedAttributesToDM(XBRLDocument xbrlDoc, UserAttrList atts, 
			XmlElement elem, SetSupport dupPrefixSet, 
			XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			// Overload without a filter, so every attribute of the element is a candidate.
			embedAttributesToDM(xbrlDoc, atts, null, elem, dupPrefixSet, validator, errHandler, qNameResolver);
		}

		public static void embedAttributesToDM(XBRLDocument xbrlDoc, UserAttrList atts, QNameFilter filter,
			XmlElement elem, SetSupport dupPrefixSet, 
			XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			// Copies the element's attributes into atts when the list accepts them, after optional
			// filtering. For each copied attribute it may rewrite a QName value whose prefix is in
			// dupPrefixSet, and it records the attribute's prefix on the document. The validator
			// work is set up lazily at the first accepted attribute, and a failure on one
			// attribute is reported without stopping the others.
			bool first = false;
			bool toCheckAttributeModel = false;
			ExiElement exiElem = null;

			XmlAttributeCollection attrs = elem.Attributes;

			for (int i = 0, l = attrs.Count; i < l; i++)
			{
				XmlNode attr = attrs.Item(i);

				String prefix = Utils.getNonNullString(attr.Prefix);
				String namespace_Renamed = Utils.getNonNullString(attr.NamespaceURI);
				String localName = attr.LocalName;
				if ( localName == null ) localName = attr.Name;
				String attributeValue = attr.Value;

				if (filter != null && !filter.accept(namespace_Renamed, localName))
				{
					continue;
				}

				try
				{
					if (((UserAttrListImpl) atts).isSettableAttribute(namespace_Renamed, localName))
					{
						// The setup runs once per element and only after the first settable
						// attribute is found, so an element with nothing to copy never calls
						// validator.getExiElement.
						if ( !first )
						{
							// Type checking is switched off for documents isXbrlIgnorableDocument
							// accepts, that is, schemas whose including schema has an ignorable
							// XBRL target namespace. Their values are stored without any prefix
							// rewriting.
							toCheckAttributeModel = ! isXbrlIgnorableDocument(xbrlDoc) ;

							exiElem = toCheckAttributeModel && validator != null ?
								validator.getExiElement(elem) : null;

							first = true;
						}

						// Empty values are stored as they are: an empty string has no prefix to
						// rewrite.
						if ( toCheckAttributeModel && validator != null &&
							attributeValue.Length > 0 )
						{
							short primitiveType = XBRLValidator.PRIMITIVE_TYPE_UNKNOWN;
							// The attribute is looked up first within the element's own
							// declaration (exiElem.attr). If that gives no type, a global lookup
							// by namespace and local name follows. An exiElem whose elem is -1 did
							// not resolve an element and is skipped.
							if ( exiElem != null && exiElem.elem != -1 )
							{
								int attrIndex = exiElem.attr(Utils.nullify(namespace_Renamed),
								                Utils.nullify(localName));
								if ( attrIndex != -1 )
								{
									primitiveType = validator.getPrimitiveTypeOfAttr(attrIndex);
								}
							}

							if ( primitiveType == XBRLValidator.PRIMITIVE_TYPE_UNKNOWN )
							{
								primitiveType = validator.getPrimitiveTypeOfAttr(namespace_Renamed, localName);
							}
							
							bool isQName = primitiveType == XBRLValidator.PRIMITIVE_TYPE_QNAME;

							// A value that is not of QName type still goes through
							// changePrefixIfNeeded when a QNameResolver is supplied; the resolver
							// then decides whether the value holds something to rewrite.
							if ( isQName || qNameResolver != null )
							{
								attributeValue = changePrefixIfNeeded(
									xbrlDoc, elem, namespace_Renamed, localName, attributeValue, isQName,
									dupPrefixSet, null, errHandler, qNameResolver);
							}
						}

						// Namespace and local name are interned, so the many attributes with the
						// same names share one string instance each.
						atts.setAttribute(String.Intern(namespace_Renamed),
							String.Intern(localName),
							attributeValue);

						// The attribute's prefix is recorded for its namespace only if the
						// document has no prefix for that namespace yet and isPhPrefix does not
						// flag it, so the first usable prefix wins and later ones are ignored.
						if (namespace_Renamed.Length > 0 &&
							xbrlDoc.getNamespacePrefix(namespace_Renamed) == null &&
							!XBRLStringManager.isPhPrefix(prefix))
						{
							xbrlDoc.putNamespacePrefix(namespace_Renamed, prefix);
						}
					}
				}
				catch (SystemException e)
				{
					// A runtime failure on one attribute is reported as a data-model error
					// (ignored when the handler is null) and the loop goes on with the next
					// attribute.
					dataModelCreationError(errHandler, e, attr);
				}
			}
		}

		/**
		 * @param atts
		 * @param elem
		 * @return true if XBRL common attribute was found
		 */
		public static bool needsToEmbedAttributesToDM(UserAttrList atts, XmlElement elem)
		{
			// Overload without a filter.
			return needsToEmbedAttributesToDM(atts, null, elem);
		}

		/// <summary>
		/// Returns true at the first attribute that passes the filter and is settable for atts.
		/// Callers use it to skip creating or touching a UserAttrs list when there is nothing to
		/// copy.
		/// </summary>
		public static bool needsToEmbedAttributesToDM(UserAttrList atts, QNameFilter filter, XmlElement elem)
		{
			XmlAttributeCollection attrs = elem.Attributes;

			for (int i = 0, l = attrs.Count; i < l; i++)
			{
				XmlNode attr = attrs.Item(i);

				String namespace_Renamed = Utils.getNonNullString(attr.NamespaceURI);
				String localName = attr.LocalName;
				if ( localName == null ) localName = attr.Name;

				if (filter != null && !filter.accept(namespace_Renamed, localName))
				{
					continue;
				}

				if (((UserAttrListImpl) atts).isSettableAttribute(namespace_Renamed, localName))
				{
					return true;
				}
			}

			return false;
		}

		/**
		 * UserAttrListの属性情報をエレメントに埋め込む．
		 * @param xbrlDoc
		 * @param atts
		 * @param elem
		 * @param nodeTypeResolver : Node Type を解決する
		 * @param errHandler
		 */
		public static void embedAttributes(XBRLDocument xbrlDoc, UserAttrList atts, XmlElement elem, XMLUtils.NodeTypeResolver nodeTypeResolver,
			 XBRLErrorHandler errHandler)
		{
			 // Defaults: no filter and namespace declarations embedded.
			 embedAttributes(xbrlDoc, atts, elem, nodeTypeResolver, errHandler, true);
		}

		/**
		 * @param xbrlDoc
		 * @param atts
		 * @param elem
		 * @param nodeTypeResolver
		 * @param errHandler
		 * @param embedNsDecl
		 */
		public static void embedAttributes(XBRLDocument xbrlDoc, UserAttrList atts, XmlElement elem, XMLUtils.NodeTypeResolver nodeTypeResolver ,
			XBRLErrorHandler errHandler, bool embedNsDecl)
		{
			embedAttributes(xbrlDoc, atts, null, elem, nodeTypeResolver, errHandler, embedNsDecl);
		}

		public static void embedAttributes(XBRLDocument xbrlDoc, UserAttrList atts, QNameFilter filter,
			XmlElement elem, XMLUtils.NodeTypeResolver nodeTypeResolver, XBRLErrorHandler errHandler)
		{
			embedAttributes(xbrlDoc, atts, filter, elem, nodeTypeResolver, errHandler, true);
		}

		public static void embedAttributes(XBRLDocument xbrlDoc, UserAttrList atts, QNameFilter filter, 
			XmlElement elem, XMLUtils.NodeTypeResolver nodeTypeResolver, XBRLErrorHandler errHandler, bool embedNsDecl)
		{

			// The reverse of embedAttributesToDM: each attribute in atts that passes the filter is
			// written onto elem with setAttributeNS, which picks or invents a prefix. After that,
			// one optimizeNamespace pass tidies the declarations when embedNsDecl is set.
			for (int i = 0, l = atts.Length; i < l; i++)
			{
				String namespace_Renamed = Utils.getNonNullString(atts.getNamespaceURI(i));
				String localName = atts.getLocalName(i);
				String value_Renamed = atts.getValue(i);

				if (filter != null && !filter.accept(namespace_Renamed, localName))
				{
					continue;
				}

				// Entries with a null value are skipped, so missing values never become empty
				// attributes.
				if (value_Renamed == null) continue;

				// This call uses setAttributeNS's default of embedding declarations, so an
				// invented prefix is declared on elem even when embedNsDecl is false. The flag
				// here controls only the final optimizeNamespace pass.
				setAttributeNS(xbrlDoc, elem, namespace_Renamed, 
					localName, value_Renamed, nodeTypeResolver, errHandler);
			}
			// optimizeNamespace returns the element it could not handle, or null. A non-null
			// result is a fatal error that reportError_ERROR_INVALID_NODE throws. The pass is
			// skipped for an empty list.
			if ( embedNsDecl && atts.Length > 0)
			{
				XmlElement errElem = XMLUtils.optimizeNamespace(elem, nodeTypeResolver);
				if (errElem != null)
				{
					reportError_ERROR_INVALID_NODE(xbrlDoc, errElem, errHandler);
				}
			}
		}

		/**
		 * @param xbrlDoc ドキュメントクラス
		 * @param errElem ノード
		 * @param errHandler エラーハンドラ
		 */
		private static void reportError_ERROR_INVALID_NODE(
			XBRLDocument xbrlDoc, XmlElement errElem, XBRLErrorHandler errHandler)
		{
			// The element's namespace and local name become the message parameters, the element
			// itself becomes the supplement object, and the document's system id is the location,
			// with -1 passed for line and column. fatalError then throws.
			String namespaceURI = errElem.NamespaceURI;
			String localName = errElem.LocalName;
			String systemId = xbrlDoc.SystemId;
			fatalError(errHandler, new XBRLProcessorException(
				12289, 
				new String[] { namespaceURI, localName }, 
				new Object[] { errElem }, 
				null, systemId, -1, -1));
		}
		#endregion

		#region ドキュメンテーションの取り出し

		/**
		 * @param xbrlDoc
		 * @param docHolder
		 * @param elem
		 * @param dupPrefixSet
		 * @param errHandler
		 * @param qNameResolver
		 */
		public static void embedDocumentationsToDM(XBRLDocument xbrlDoc, DocumentationHolder docHolder, 
			XmlElement elem, SetSupport dupPrefixSet, 
			XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			// Every documentation child in the linkbase namespace becomes a Documentation object
			// holding its xml:lang, text and settable attributes. The objects are added to
			// docHolder in document order.
			XmlNodeList dsList = XMLUtils.getChildElementsByTagNameNS(elem, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_DOCUMENTATION);
			
			for (int i = 0, l = dsList.Count; i < l; i++)
			{
				XmlElement ds = (XmlElement) dsList.Item(i);

				String language = XMLUtils.getAttributeNS(ds, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG);
				String value_Renamed = XMLUtils.getString(ds);

				Documentation documentation = xbrlDoc.createDocumentation();

				// A runtime error while setting the language is reported, but the Documentation is
				// still filled with its value and added.
				if (language != null)
				{
					try
					{
						documentation.Language = String.Intern(language);
					}
					catch (SystemException e)
					{
						dataModelCreationError(errHandler, e, ds);
					}
				}

				documentation.Value = value_Renamed;

				// The UserAttrs list is only reached when the element has a documentation
				// attribute to copy, so plain documentation elements leave it untouched.
				if (needsToEmbedAttributesToDM(USER_ATTR_LIST_DOCUMENTATION, ds))
				{
					UserAttrList userAttrs = documentation.UserAttrs;
					embedAttributesToDM(xbrlDoc, userAttrs, ds, dupPrefixSet, validator, errHandler, qNameResolver);
				}

				docHolder.addDocumentation(documentation);
			}
		}

		/**
		 * @param xbrlDoc
		 * @param docHolder
		 * @param elem
		 * @param nodeTypeResolver
		 * @param errHandler
		 */
		public static void embedDocumentations(XBRLDocument xbrlDoc, DocumentationHolder docHolder,
			XmlElement elem, XMLUtils.NodeTypeResolver nodeTypeResolver, XBRLErrorHandler errHandler)
		{
			// The reverse of embedDocumentationsToDM: for each Documentation in list order, a
			// documentation element in the linkbase namespace is appended to elem with its
			// language, extra attributes and text.
			DocumentationList dsList = docHolder.Documentations;
			XmlDocument doc = elem.OwnerDocument;
			for (int i = 0, l = dsList.size(); i < l; i++)
			{
				Documentation ds = dsList.get(i);

				String language = ds.Language;
				String value_Renamed = ds.Value;
				UserAttrList userAttrs = ds.UserAttrs;
						
				String namespaceURI = XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI;

				// createElementNS may invent and register a prefix for the linkbase namespace with
				// a warning, or throw a fatal error when none can be found.
				XmlElement child = createElementNS(xbrlDoc, doc, namespaceURI, XBRLWords_Fields.W_DOCUMENTATION, errHandler);
						
				elem.AppendChild(child);

				// A null or empty language writes no xml:lang attribute, so it reads back as null.
				if (language != null && language.Length > 0)
				{
					XMLUtils.SetAttribute(child, XBRLWords_Fields.W_XML_LANG, XBRLNamespaceURIs_Fields.XML_NS_URI, language);
				}

				embedAttributes(xbrlDoc, userAttrs, child, nodeTypeResolver, errHandler);

				// An empty or null value adds no text node, which leaves an empty documentation
				// element.
				if (value_Renamed != null && value_Renamed.Length > 0)
				{
					child.AppendChild(doc.CreateTextNode(value_Renamed));
				}
			}
		}
		#endregion

		/**
		 * エレメントの名前空間，名前空間宣言，子エレメントからXBRLのバージョンを推定する．
		 * 
		 * @param elem
		 * @return 
		 */
		public static String estimateVersion(XmlElement elem)
		{
			// Guesses the version in three steps. First the element's own namespace; then the
			// namespace declarations on the element; then its child elements, depth first. The
			// first hit wins. For example, a root in an unrelated namespace that declares the 2.1
			// instance namespace returns "2.1". Null means nothing XBRL-related was found.
			String namespaceURI = elem.NamespaceURI;
			XmlAttributeCollection atts = elem.Attributes;

			if (namespaceURI != null)
			{        
				if ( XBRLStringManager.isXbrlInsNsURI(namespaceURI) || 
					XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI) )
					return VERSION_2_1;

				if ( XBRLStringManager.isXbrlInsNsURIOld(namespaceURI) || 
					XBRLStringManager.isXbrlLinkbaseNsURIOld(namespaceURI) )
					return VERSION_2_0;
			}
			
			for (int i = 0, l = atts.Count; i < l; i++)
			{
				XmlNode att = atts.Item(i);

				String namespaceURIOfFQAN = att.NamespaceURI;
				String value_Renamed = att.Value;

				// Only namespace declaration attributes count here; their value is the declared
				// namespace URI and is tested against the same four namespace checks as above.
				if ( namespaceURIOfFQAN != null && XBRLStringManager.isXmlnsNsURI(namespaceURIOfFQAN) )
				{
					if ( XBRLStringManager.isXbrlInsNsURI(value_Renamed) ||
						XBRLStringManager.isXbrlLinkbaseNsURI(value_Renamed) )
						return VERSION_2_1;

					if ( XBRLStringManager.isXbrlInsNsURIOld(value_Renamed) ||
						XBRLStringManager.isXbrlLinkbaseNsURIOld(value_Renamed) )
						return VERSION_2_0;
				}
			}
			
			// エレメントの属性になかったら、子エレメントを見る！．
			for (XmlNode child = elem.FirstChild; child != null; 
				child = child.NextSibling)
			{
				if (child.NodeType == XmlNodeType.Element)
				{
					// Recursion visits children in document order and returns the first non-null
					// answer. A tree with no XBRL namespace anywhere is walked completely before
					// null comes back.
					String ret = estimateVersion((XmlElement) child);
					
					if ( ret != null )
					{
						return ret;
					}
				}
			}

			return null;
		}

		public static short getDocumentType(XmlDocument doc)
		{
			// The result is 0 when the root is not recognised or the document has no root element.
			short docType = 0;
			XmlElement docElem = doc.DocumentElement; //XMLドキュメントの大元のエレメント
			//XMLスキーマ
			String namespaceURI = docElem != null ? docElem.NamespaceURI: null;
			String localName = docElem != null ? docElem.LocalName : null;

			// Only the namespace checks that estimateVersion pairs with version 2.1 are used here;
			// none of the ...Old checks appear.
			if(namespaceURI != null && localName != null)
			{
				if (XBRLStringManager.isXmlSchemaNsURI(namespaceURI) &&
					localName.Equals(XBRLWords_Fields.W_SCHEMA) )
				{
					docType = (short) XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA;
				}
				//リンクベース
				else if ( XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI)
					&& localName.Equals(XBRLWords_Fields.W_LINKBASE) )
				{
					docType = (short) XBRLDocumentType.DOCUMENT_TYPE_LINKBASE;
				}
				//インスタンス
				else if ( XBRLStringManager.isXbrlInsNsURI(namespaceURI)
					&& localName.Equals(XBRLWords_Fields.W_XBRL) )
				{
					docType = (short) XBRLDocumentType.DOCUMENT_TYPE_INSTANCE;
				}
			}
			return docType;
		}

		#endregion

		#region XMLエレメント生成モジュール

		/// <summary>
		/// Reports through the handler when there is one and then throws in every case, so callers
		/// can count on the code after a fatalError call not running.
		/// </summary>
		private static void fatalError(XBRLErrorHandler errHandler, XBRLProcessorException exception)
		{
			if (errHandler != null)
			{
				XBRLErrorHandlerUtil.fatalError(errHandler, exception);
			}

			throw exception;
		}

		#endregion

		#region 値の比較モジュール

		#region 文字列

		/**
		 * 2つのオブジェクトの，文字列表現を比較する．2つのオブジェクトのどちらもnullの場合はtrueを返す．
		 * 
		 * @param value1
		 * @param value2
		 * @return 2つのオブジェクトの，文字列表現が等しければtrue，等しくなければfalse．
		 */
		public static bool equals(String value1, String value2)
		{
			// Reference equality comes first, so two nulls, or one interned string passed twice,
			// are equal. The final test is String.Equals, which is ordinal and case-sensitive.
			if ((object) value1 == (object) value2) return true;
			if (value1 == null || value2 == null) return false;
			return value1.Equals(value2);
		}

		/**
		 * 2つのラベルを比較する．2つのラベルのどちらもnullの場合はtrueを返す．
		 * 
		 * @param label1
		 * @param label2
		 * @return 2つのラベルが等しければtrue，等しくなければfalse
		 */
		public static bool equals(Label label1, Label label2)
		{
			// Labels must share a language. The content check follows label1's form: element
			// content is compared as fragments, string content as strings. If label1 has neither,
			// the language alone decides.
			if (label1 == label2) return true;

			if (label1 == null || label2 == null) return false;

			if (!equals(label1.Language, label2.Language))
			{
				return false;
			}

			// The cast to DocumentFragmentHolder tells apart labels stored as elements and labels
			// stored as a string. The fragment comparison here uses no validator, so values are
			// compared as text.
			if (((DocumentFragmentHolder) label1).hasElements())
			{
				if (!s_equals(label1.LabelElements, label2.LabelElements))
				{
					return false;
				}
			}
			else if (((DocumentFragmentHolder) label1).hasString())
			{
				if (!equals(label1.LabelElementsAsString, label2.LabelElementsAsString))
				{
					return false;
				}
			}

			return true;
		}

		/**
		 * 2つのリファレンスを比較する．2つのリファレンスのどちらもnullの場合はtrueを返す．
		 * 
		 * @param ref1
		 * @param ref2
		 * @return 2つのリファレンスが等しければtrue，等しくなければfalse
		 */
		public static bool equals(Reference ref1, Reference ref2)
		{
			// References are equal when the languages match and the parts match pairwise in order.
			// For example, parts [A, B] and [B, A] differ even though they hold the same parts.
			if (ref1 == ref2) return true;

			if (ref1 == null || ref2 == null) return false;

			if (!equals(ref1.Language, ref2.Language))
			{
				return false;
			}

			PartList parts1 = ref1.Parts;
			PartList parts2 = ref2.Parts;

			// A different part count ends the check before any part is compared.
			if (parts1.size() != parts2.size())
			{
				return false;
			}

			for (int i = 0, l = parts1.size(); i < l; i++)
			{
				Part part1 = parts1.get(i);
				Part part2 = parts2.get(i);
				if (!equals(part1, part2))
				{
					return false;
				}
			}

			return true;
		}

		/**
		 * 2つのパートを比較する．2つのパートのどちらもnullの場合はtrueを返す．
		 * 
		 * @param part1
		 * @param part2
		 * @return 2つのパートが等しければtrue，等しくなければfalse
		 */
		public static bool equals(Part part1, Part part2)
		{
			if (part1 == part2) return true;

			if (part1 == null || part2 == null) return false;

			// Parts are compared by value, local name and namespace, each as an ordinal string
			// comparison with nulls equal to each other.
			return equals(part1.Value, part2.Value) &&
				equals(part1.LocalName, part2.LocalName) &&
				equals(part1.NamespaceURI, part2.NamespaceURI);
		}

		/// <summary>
		/// Without a document or validator, the two fragments themselves are compared as nodes
		/// (type, name, attributes, non-comment children), with every value compared as plain text.
		/// </summary>
		public static bool s_equals(XmlDocumentFragment node1, XmlDocumentFragment node2)
		{
			if (node1 == node2) return true;

			if (node1 == null || node2 == null) return false;

			return s_equals_int(null, node1, node2, null, null, null);
		}
		
		/**
		 * @param xbrlDoc
		 * @param node1
		 * @param node2
		 * @param exiElemMap
		 * @param validator
		 * @return boolean
		 */
		public static bool s_equals(XBRLDocument xbrlDoc,
			XmlDocumentFragment node1, XmlDocumentFragment node2,
			ExiElementMap exiElemMap, XBRLValidator validator)
		{
			if (node1 == node2) return true;

			if (node1 == null || node2 == null) return false;

			// Only the element children of the two fragments are compared, by position. Text and
			// comments sitting directly in a fragment do not affect the result.
			XmlNodeList list1 = XMLUtils.getElementNodeList(node1.ChildNodes);
			XmlNodeList list2 = XMLUtils.getElementNodeList(node2.ChildNodes);

			if (list1.Count != list2.Count)
			{
				return false;
			}
      
			for (int i = 0; i < list1.Count; i++)
			{
				XmlNode child1 = list1.Item(i);
				XmlNode child2 = list2.Item(i);

				// Each top-level child starts with no ExiElement, so s_equals_int_other resolves
				// it from exiElemMap or the validator and caches the result there.
				if (!s_equals_int(xbrlDoc, child1, child2, null, exiElemMap, validator))
				{
					return false;
				}
			}

			return true;
		}
		#endregion

		#region 数値

		/// <summary>
		/// Compares two sets as multisets. Each element of set2 must match a different, still
		/// unmatched element of set1 under XBRLComparable.s_equals with the shared compCache, and
		/// nothing may be left over. For example, {a, a} against {a} matches one a, leaves one, and
		/// returns false. The cost grows with the product of the sizes.
		/// </summary>
		public static bool s_equals(XBRLSet set1, XBRLSet set2, IDictionary compCache)
		{
			if (set1 == set2) return true;

			if (set1 == null || set2 == null) return false;

			ArrayList arrayList = new ArrayList();

			IEnumerator iterator1 = set1.iterator();
			while (iterator1.MoveNext())
			{
				arrayList.Add(iterator1.Current);
			}

			IEnumerator iterator2 = set2.iterator();
			while (iterator2.MoveNext())
			{
				bool found = false;

				XBRLComparable comparable2 = (XBRLComparable) iterator2.Current;

				// A matched element is removed so it cannot match a second element of set2.
				for (int i = 0; i < arrayList.Count; i++)
				{
					XBRLComparable comparable1 = (XBRLComparable) arrayList[i];

					if (comparable1.s_equals(comparable2, compCache))
					{
						arrayList.RemoveAt(i);
						found = true;
						break;
					}
				}

				if (!found)
				{
					return false;
				}
			}

			// Leftover elements mean set1 had more than set2, so the sets are unequal.
			return arrayList.Count == 0;
		}

		public static bool s_equals(BigDecimal value1, BigDecimal value2)
		{
			if (value1 == value2) return true;
			if (value1 == null || value2 == null) return false;
			// A compareTo result of zero counts as equal; the two values are never compared as
			// objects here.
			return value1.compareTo(value2) == 0;
		}

		#region private

		private static bool s_equals_int(XBRLDocument xbrlDoc, XmlNode node1, XmlNode node2, 
			ExiElement exiElem, ExiElementMap exiElemMap, XBRLValidator validator)
		{
			// Both nodes must be text nodes for the text path; if only one is, the other path
			// compares node types and returns false.
			if (XMLUtils.isTextNode(node1) && XMLUtils.isTextNode(node2))
			{
				return s_equals_int_text(xbrlDoc, node1, node2, exiElem, validator);
			}
			else
			{
				return s_equals_int_other(xbrlDoc, node1, node2, exiElem, exiElemMap, validator);
			}
		}

		private static bool s_equals_int_text(XBRLDocument xbrlDoc,
			XmlNode node1, XmlNode node2, ExiElement exiElem, XBRLValidator validator)
		{
			// Text is compared exactly, without trimming or typing; exiElem and validator are not
			// used on this path.
			String value1 = node1.Value;
			String value2 = node2.Value;

			return equals(value1, value2);
		}

		private static bool s_equals_int_other(XBRLDocument xbrlDoc,
			XmlNode node1, XmlNode node2, ExiElement exiElem, 
			ExiElementMap exiElemMap, XBRLValidator validator)
		{
			// Node type, local name (or Name when LocalName is null) and namespace must match. For
			// elements with a validator, the schema element is resolved; an element with simple
			// content has its whole text compared by type instead of child by child. Attributes
			// are always compared, and children only when the content is not simple.
			if (node1.NodeType != node2.NodeType)
			{
				return false;
			}

			XmlAttributeCollection attrs1 = node1.Attributes;
			XmlAttributeCollection attrs2 = node2.Attributes;
			XmlNodeList children1 = node1.ChildNodes;
			XmlNodeList children2 = node2.ChildNodes;

			String namespaceURI1 = node1.NamespaceURI;
			String namespaceURI2 = node2.NamespaceURI;
			String name1 = node1.LocalName != null ? node1.LocalName : node1.Name;
			String name2 = node2.LocalName != null ? node2.LocalName : node2.Name;
			String value1 = node1.Value;
			String value2 = node2.Value;
    
			// Matching is by local name and namespace only; different prefixes for the same
			// namespace do not matter.
			if (!equals(name1, name2) || !equals(namespaceURI1, namespaceURI2))
			{
				return false;
			}

			int elem = -1;
			bool isElementContent = false;

			if (validator != null && node1.NodeType == XmlNodeType.Element)
			{
				// exiElemMap caches resolved ExiElement objects by namespace and local name. The
				// key does not include xsi:type, so the first resolution stored for a name is
				// reused for later elements with that name.
				if (exiElem == null)
				{
					if (exiElemMap != null && exiElemMap.containsExiElement(namespaceURI1, name1))
					{
						exiElem = exiElemMap.getExiElement(namespaceURI1, name1);
					}
					else
					{
						exiElem = validator.getExiElement(namespaceURI1, name1, getXsiType(xbrlDoc, (XmlElement) node1, validator));
						if (exiElemMap != null)
						{
							exiElemMap.putExiElement(namespaceURI1, name1, exiElem);
						}
					}
				}

				if ( exiElem != null )
				{
					elem = exiElem.elem;
				}

				// When the ExiElement did not resolve an element, a global lookup by name is the
				// fallback.
				if ( elem == -1 )
				{
					elem = validator.getElem(namespaceURI1, name1);
				}

				// With simple content the text is compared by primitive type, so with a decimal
				// type <a>1.0</a> and <a>1</a> are equal even though their text differs.
				if ( elem != -1 && validator.isSimpleContentElement(elem) )
				{
					value1 = XMLUtils.getString(node1);
					value2 = XMLUtils.getString(node2);
					isElementContent = true;
				}
			}

			// XmlNode.Value is null for elements, so for elements without simple content the final
			// check compares two nulls and passes; for other node types it compares their values.
			return s_equals_int(xbrlDoc, attrs1, attrs2, exiElem, validator)
				&& (isElementContent || s_equals_int(xbrlDoc, children1, children2, exiElem, exiElemMap, validator))
				&& (isElementContent ? x_equalsAsElemContent(xbrlDoc, value1, value2, elem, validator) : equals(value1, value2));
		}

		private static bool s_equals_int(XBRLDocument xbrlDoc,
			XmlNamedNodeMap map1, XmlNamedNodeMap map2, ExiElement exiElem, XBRLValidator validator)
		{
			if (map1 == map2)
			{
				return true;
			}

			if (map1 == null || map2 == null)
			{
				return false;
			}

			// Namespace declarations and id attributes are removed before counting, so different
			// prefix declarations or different ids never make two nodes unequal.
			IList attrs1 = getAttributeNodes(map1, exiElem, validator);
			IList attrs2 = getAttributeNodes(map2, exiElem, validator);

			if (attrs1.Count != attrs2.Count)
			{
				return false;
			}

			for (int i = 0, l = attrs1.Count; i < l; i++)
			{
				XmlNode attr1 = (XmlNode) attrs1[i];
				String namespaceURI = Utils.getNonNullString(attr1.NamespaceURI);
				String localName = attr1.LocalName;
				if ( localName == null ) localName = attr1.Name;

				// Each remaining attribute of node1 is looked up in map2 by local name and
				// namespace; an unqualified one is also tried by its plain name.
				XmlNode attr2 = map2.GetNamedItem(localName, namespaceURI);
				if (attr2 == null && namespaceURI.Length == 0)
				{
					attr2 = map2.GetNamedItem(localName);
				}

				if (attr2 == null)
				{
					return false;
				}
				
				String value1 = attr1.Value;
				String value2 = attr2.Value;
				int attr = -1;
				
				// The attribute's type is looked up within the element's ExiElement first and then
				// globally, matching embedAttributesToDM.
				if (validator != null)
				{
					if (exiElem != null)
					{
						attr = exiElem.attr(Utils.nullify(namespaceURI), Utils.nullify(localName));
					}

					if (attr == -1)
					{
						attr = validator.getAttr(namespaceURI, localName);
					}
				}

				// A typed attribute is compared by its primitive type, for example numerically; an
				// untyped one by exact string.
				if (attr != -1 ?
					!x_equalsAsAttrContent(xbrlDoc, value1, value2, attr, validator) :
					!equals(value1, value2))
				{
					return false;
				}
			}

			return true;
		}

		private static bool s_equals_int(XBRLDocument xbrlDoc, XmlNodeList list1, XmlNodeList list2, 
			ExiElement exiElem, ExiElementMap exiElemMap, XBRLValidator validator)
		{
			// Compares child lists by position after removing nodes that do not count. Children
			// are compared recursively with an ExiElement derived from the parent's.
			if (list1 == list2)
			{
				return true;
			}

			if (list1 == null || list2 == null)
			{
				return false;
			}
			// comment は値としては等価扱い．
			if ( exiElem != null && exiElem.elem != -1 &&
				validator != null && validator.isElementContentElement(exiElem.elem))
			{
				// For element-only content, whitespace and other text between children are dropped
				// as well. Otherwise only comments are dropped, so in mixed content a difference
				// in indentation makes the nodes unequal.
				list1 = XMLUtils.getElementNodeList(list1);
				list2 = XMLUtils.getElementNodeList(list2);
			}
			else
			{
				list1 = XMLUtils.getNonCommentNodeList(list1);
				list2 = XMLUtils.getNonCommentNodeList(list2);
			}
			
			if (list1.Count != list2.Count)
			{
				return false;
			}
			
			for (int i = 0; i < list1.Count; i++)
			{
				XmlNode node1 = list1.Item(i);
				XmlNode node2 = list2.Item(i);

				// An element child gets its ExiElement in the context of its parent
				// (exiElem.start, taking xsi:type into account) when the parent's is known, or
				// from a global lookup otherwise; other child nodes get null.
				ExiElement childExiElem = null;
				if ( node1.NodeType == XmlNodeType.Element &&
					node2.NodeType == XmlNodeType.Element )
				{
					String namespaceURI = node1.NamespaceURI;
					String name = node1.LocalName != null ? node1.LocalName : node1.Name;

					if (exiElem != null)
					{
						childExiElem = exiElem.start(Utils.nullify(namespaceURI),
						    Utils.nullify(name), getXsiType(xbrlDoc, (XmlElement) node1, validator));
					}
					else if (validator != null)
					{
						childExiElem = validator.getExiElement(Utils.nullify(namespaceURI),
						        Utils.nullify(name), getXsiType(xbrlDoc, (XmlElement) node1, validator));
					}
				}

				if (!s_equals_int(xbrlDoc, node1, node2, childExiElem, exiElemMap, validator))
				{
					return false;
				}
			}

			return true;
		}


		private static IList getAttributeNodes(XmlNamedNodeMap map, ExiElement exiElem, XBRLValidator validator)
		{
			// Keeps the attributes that take part in comparison: namespace declarations and id
			// attributes are left out.
			IList list = new ArrayList();

			for (int i = 0, l = map.Count; i < l; i++)
			{
				XmlNode node = map.Item(i);
				
				if (!XBRLStringManager.isXmlnsNsURI(node.NamespaceURI) &&
					!isIdAttribute(node, exiElem, validator))
				{
					list.Add(node);
				}
			}

			return list;
		}

		private static bool isIdAttribute(XmlNode node, ExiElement exiElem, XBRLValidator validator)
		{
			String namespaceURI = Utils.getNonNullString(node.NamespaceURI);
			String localName = node.LocalName;
			if ( localName == null ) localName = node.Name;

			// An unqualified attribute named id is always an id attribute. Other attributes count
			// only when the validator types them as ID.
			if (namespaceURI.Length == 0 && XBRLWords_Fields.W_ID.Equals(localName))
			{
				return true;
			}

			int attr = -1;

			if (validator != null)
			{
				if (exiElem != null)
				{
					attr = exiElem.attr(Utils.nullify(namespaceURI), Utils.nullify(localName));
				}

				if (attr == -1)
				{
					attr = validator.getAttr(namespaceURI, localName);
				}

				if (attr != -1 && 
					validator.getPrimitiveTypeOfAttr(attr) == XBRLValidator.PRIMITIVE_TYPE_ID)
				{
					return true;
				}
			}

			return false;
		}
		/**
		 * @param xbrlDoc
		 * @param elem
		 * @param validator
		 * @return
		 */
		private static int getXsiType(XBRLDocument xbrlDoc, XmlElement elem, XBRLValidator validator)
		{
			// Returns the validator's type index named by the element's xsi:type, or -1 when there
			// is no validator, no attribute, or only whitespace.
			int ret = -1;

			if ( validator != null )
			{
				String xsiTypeQName = elem.GetAttribute(XBRLWords_Fields.W_TYPE, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
				// XmlElement.GetAttribute returns an empty string for a missing attribute, so the
				// length check covers both the missing and the empty case.
				if ( xsiTypeQName.Length > 0 ) 
				{
					xsiTypeQName = xsiTypeQName.Trim();
					if ( xsiTypeQName.Length > 0 )
					{
						// The prefix is resolved first from declarations in scope of the element
						// and then from the document's prefix map, so a type written with a prefix
						// declared only at document level still resolves.
						String typePrefix = XMLUtils.getNamespacePrefix(xsiTypeQName) ;
						String typeNamespaceURI = XMLUtils.getNamespaceURI(elem, typePrefix);
						if ( typeNamespaceURI == null && xbrlDoc != null )
						{
							typeNamespaceURI = xbrlDoc.getNamespaceURI(typePrefix);
						}

						String typeLocalName = XMLUtils.getLocalName(xsiTypeQName);

						ret = validator.getType(typeNamespaceURI, typeLocalName);
					}
				}
			}

			return ret;
		}

		#endregion

		/**
		 * 2つのオブジェクトが共に数値表現ならば，数値として
		 * 比較する。それ以外の時は，文字列として比較する。
		 *
		 * @param value1
		 * @param value2
		 * @return 2つのオブジェクトの，数値表現が等しければtrue，等しくなければfalse．
		 */
		public static bool d_equals(String value1, String value2)
		{
			// When both strings parse as invariant-culture decimals they are compared as numbers,
			// so "1.50" equals "1.5". If either parse throws FormatException, exact string
			// comparison decides: "1e3" and "1000" differ because decimal parsing here does not
			// accept an exponent.
			if ((object) value1 == (object) value2) return true;
			if (value1 == null || value2 == null) return false;

			try
			{
				decimal num1 = Decimal.Parse(value1, NumberFormatInfo.InvariantInfo);
				decimal num2 = Decimal.Parse(value2, NumberFormatInfo.InvariantInfo);

				return num1.CompareTo(num2) == 0;
			}
			catch (FormatException)
			{
				return value1.Equals(value2);
			}
		}

		public static bool x_equals(
			XBRLDocument xbrlDoc, String value1, String value2, 
			String typeNsURI, String typeLocalName, XBRLValidator validator)
		{
			if ((object) value1 == (object) value2) return true;
			if (value1 == null || value2 == null) return false;

			// With no validator the type is unknown, which leads to a trimmed string comparison in
			// x_equals_int2.
			short primitiveType = validator != null ? 
				validator.getPrimitiveType(typeNsURI, typeLocalName) :
				XBRLValidator.PRIMITIVE_TYPE_UNKNOWN;

			return x_equals_int(xbrlDoc, value1, value2, primitiveType);
		}

		private static bool x_equals_int(XBRLDocument xbrlDoc, String value1, String value2, int primitiveType)
		{
			try
			{
				// Tries the raw values first, then trimmed ones; if both typed attempts throw, the
				// trimmed strings are compared exactly. For example, a float comparison of "abc"
				// and "abc " fails to parse twice and then returns true on the trimmed text.
				return x_equals_int2(xbrlDoc, value1, value2, primitiveType);
			}
			catch(Exception)
			{
				value1 = value1.Trim();
				value2 = value2.Trim();

				try
				{
					return x_equals_int2(xbrlDoc, value1, value2, primitiveType);
				}
				catch (Exception)
				{}

				return value1.Equals(value2);
			}
		}

		private static bool x_equals_int2(XBRLDocument xbrlDoc, String value1, String value2, int primitiveType)
		{
			// Each primitive type has its own comparison. Float and double values compare after
			// parsing, so "0.1" and "0.10000000001" are equal as floats because both round to the
			// same single-precision value.
			if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_DECIMAL)
			{
				decimal num1 = Decimal.Parse(value1, NumberFormatInfo.InvariantInfo);
				decimal num2 = Decimal.Parse(value2, NumberFormatInfo.InvariantInfo);

				return num1.CompareTo(num2) == 0;
			}
			else if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_FLOAT)
			{
				float num1 = Single.Parse(value1, NumberFormatInfo.InvariantInfo);
				float num2 = Single.Parse(value2, NumberFormatInfo.InvariantInfo);

				return num1 == num2;
			}
			else if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_DOUBLE)
			{
				double num1 = Double.Parse(value1, NumberFormatInfo.InvariantInfo);
				double num2 = Double.Parse(value2, NumberFormatInfo.InvariantInfo);

				return num1 == num2;
			}
			else if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_BOOLEAN)
			{
				bool bool1 = Utils.toBoolean(value1);
				bool bool2 = Utils.toBoolean(value2);

				return bool1 == bool2;
			}
			else if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_QNAME && xbrlDoc != null)
			{
				// QNames must have the same trimmed local names. Identical prefixes are then
				// enough. Otherwise both prefixes are resolved through the document's prefix map,
				// not element scope, so "a:x" and "b:x" are equal when a and b map to the same
				// URI. Two unbound prefixes both give null and compare equal. Without a document,
				// QNames fall to the string branch.
				String localName1 = XMLUtils.getLocalName(value1).Trim();
				String localName2 = XMLUtils.getLocalName(value2).Trim();
				
				if (!equals(localName1, localName2)) return false;
				
				String prefix1 = XMLUtils.getNamespacePrefix(value1).Trim();
				String prefix2 = XMLUtils.getNamespacePrefix(value2).Trim();

				if (equals(prefix1, prefix2)) return true;
				
				String namespaceURI1 = xbrlDoc.getNamespaceURI(prefix1);
				String namespaceURI2 = xbrlDoc.getNamespaceURI(prefix2);

				return equals(namespaceURI1, namespaceURI2);
			}
			else
			{
				// Unknown and other types compare as trimmed, exact strings.
				value1 = value1.Trim();
				value2 = value2.Trim();
				return value1.Equals(value2);
			}
		}

		private static bool x_equalsAsElemContent(XBRLDocument xbrlDoc,
			String value1, String value2, int elem, 
			XBRLValidator validator)
		{
			if ((object) value1 == (object) value2) return true;
			if (value1 == null || value2 == null) return false;

			// Callers only reach this after a validator lookup produced an element index, so the
			// validator is never null here.
			short primitiveType = validator.getPrimitiveTypeOfElem(elem);

			return x_equals_int(xbrlDoc, value1, value2, primitiveType);
		}

		private static bool x_equalsAsAttrContent(XBRLDocument xbrlDoc,
			String value1, String value2, int attr, 
			XBRLValidator validator)
		{
			if ((object) value1 == (object) value2) return true;
			if (value1 == null || value2 == null) return false;

			// As with element content, this is only called with a non-null validator and a valid
			// attribute index.
			short primitiveType = validator.getPrimitiveTypeOfAttr(attr);

			return x_equals_int(xbrlDoc, value1, value2, primitiveType);
		}
		#endregion

		#region 値の正規化モジュール（主に大文字小文字等の統一用）

		/**
		 * @param xbrlDoc
		 * @param attrNsURI
		 * @param attrLocalName
		 * @param value_Renamed
		 * @param validator
		 * @return
		 */
		public static String getNormalizedAttrValue(XBRLDocument xbrlDoc,
			String attrNsURI, String attrLocalName, String value_Renamed, 
			XBRLValidator validator)
		{
			// Only attributes whose primitive type is known, and not PRIMITIVE_TYPE_OTHER, are
			// normalised; with no validator the value is returned unchanged.
			if ( validator != null )
			{
				short primitiveType = validator.getPrimitiveTypeOfAttr(attrNsURI, attrLocalName);
				if ( primitiveType != XBRLValidator.PRIMITIVE_TYPE_UNKNOWN &&
					primitiveType != XBRLValidator.PRIMITIVE_TYPE_OTHER )
				{
					return getNormalizedValue_int(xbrlDoc, primitiveType, value_Renamed);
				}
			}

			return value_Renamed;
		}

		private static String getNormalizedValue_int(XBRLDocument xbrlDoc, 
			short primitiveType, String value_Renamed)
		{
			// Gives a canonical text for the typed value: decimals go through
			// Utils.ToStringNoTrailingZero, floats and doubles through invariant ToString,
			// booleans to lower case, and QNames to "{namespace}local". Any parse failure returns
			// the original text unchanged.
			if (value_Renamed == null) return null;
			
			try
			{
				if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_DECIMAL)
				{
					decimal num = Decimal.Parse(value_Renamed.Trim(), NumberFormatInfo.InvariantInfo);
					// The decimal is converted to BigDecimal before formatting, which is the type
					// Utils.ToStringNoTrailingZero takes.
					return Utils.ToStringNoTrailingZero((BigDecimal) num);
				}
				else if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_FLOAT)
				{
					Single num = Single.Parse(value_Renamed.Trim(), NumberFormatInfo.InvariantInfo);
					return num.ToString(NumberFormatInfo.InvariantInfo);
				}
				else if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_DOUBLE)
				{
					Double num = Double.Parse(value_Renamed.Trim(), NumberFormatInfo.InvariantInfo);
					return num.ToString(NumberFormatInfo.InvariantInfo);
				}         
				else if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_BOOLEAN)
				{
					// bool.ToString gives "True" or "False", so lowering yields "true" or "false"
					// whatever spelling the input used.
					bool boolValue = Utils.toBoolean(value_Renamed.Trim());
					return boolValue.ToString().ToLower();
				}  
				else if (primitiveType == XBRLValidator.PRIMITIVE_TYPE_QNAME && xbrlDoc != null)
				{
					// For example, "p:x" with p bound to "urn:a" in the document becomes
					// "{urn:a}x"; an unbound prefix gives "{}x".
					String localName = XMLUtils.getLocalName(value_Renamed).Trim();
					String prefix = XMLUtils.getNamespacePrefix(value_Renamed).Trim();
					String namespaceURI = Utils.getNonNullString(xbrlDoc.getNamespaceURI(prefix));
					return "{" + namespaceURI + "}" + localName;
				}
			}
			catch (Exception) {}
			
			return value_Renamed;
		}
		#endregion

		#region 接頭辞修飾モジュール

		/** 
		 * @param xbrlDoc
		 * @param elem
		 * @param attrNsURI
		 * @param attrLName
		 * @param qName
		 * @param isQName
		 * @param dupPrefixSet
		 * @param nsBindMap
		 * @param errHandler
		 * @return
		 */
		public static String changePrefixIfNeeded(XBRLDocument xbrlDoc, 
			XmlElement elem, 
			String attrNsURI, String attrLName, 
			String qName, bool isQName,
			SetSupport dupPrefixSet, 
			IDictionary nsBindMap, 
			XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			// Nothing is rewritten unless dupPrefixSet has entries. QName values are trimmed and
			// checked against the set; a value of another type is offered to the QNameResolver
			// when there is one. A change is reported as a warning.
			if (qName == null) return qName;

			// newQName starts as the untrimmed input, so a value that needs no change comes back
			// exactly as given.
			String newQName = qName;
			if ( dupPrefixSet != null && dupPrefixSet.Count > 0 )
			{
				// QName path, for example: with dupPrefixSet {"a"}, value "a:Foo", element binding
				// a to urn:x, and the document's prefix for urn:x being "b", the result is "b:Foo"
				// with a warning. If the document's prefix is empty, the result is plain "Foo".
				if ( isQName )
				{
					qName = qName.Trim();

					String prefix = XMLUtils.getNamespacePrefix(qName);

					if ( dupPrefixSet.Contains(prefix) )
					{
						// The namespace comes from declarations in scope of the element first;
						// nsBindMap supplies it only when the element has none.
						String namespaceURI = XMLUtils.getNamespaceURI(elem, prefix);
						if (namespaceURI == null && nsBindMap != null)
						{
							namespaceURI = (String) nsBindMap[prefix];
						}
						if ( namespaceURI != null )
						{
							String newPrefix = xbrlDoc.getNamespacePrefix(namespaceURI);

							// No rewrite happens when the document has no prefix for the namespace
							// or already uses the same prefix.
							if ( newPrefix != null && !newPrefix.Equals(prefix) )
							{
								String localName = XMLUtils.getLocalName(qName);
								if ( newPrefix.Length > 0 )
								{
									newQName = newPrefix + XBRLWords_Fields.COLON + localName ;
								}
								else
								{
									newQName = localName;
								}

								reportWarning_WARNING_PREFIX_CHANGED(xbrlDoc,
									elem, attrNsURI, attrLName, qName, prefix, newPrefix, errHandler);
							}
						}
					}
				}
				else if (qNameResolver != null)
				{
					// Resolver path: a null attrLName means element content, which goes to the
					// resolver overload without attribute names. Only a non-null result that
					// differs from the input replaces it.
					String newQNameByResolver = null;
					if (attrLName != null)
					{
						newQNameByResolver =
							qNameResolver.resolveQName(
								xbrlDoc, elem, attrNsURI, attrLName, qName, dupPrefixSet);
					}
					else
					{
						newQNameByResolver =
							qNameResolver.resolveQName(
								xbrlDoc, elem, qName, dupPrefixSet);
					}
					if ( newQNameByResolver != null &&
						!newQNameByResolver.Equals(qName) )
					{
						newQName = newQNameByResolver;

						// For resolver changes, the whole old value and the whole new value are
						// passed in the prefix slots of the warning.
						reportWarning_WARNING_PREFIX_CHANGED(xbrlDoc,
							elem, attrNsURI, attrLName, qName, qName, newQName, errHandler);
					}
				}
			}

			return newQName;
		}

		private static void reportWarning_WARNING_PREFIX_CHANGED(XBRLDocument xbrlDoc, XmlElement elem, 
			String attrNsURI, String attrLName, 
			String qName, String prefix, String newPrefix, XBRLErrorHandler errHandler)
		{
			// An attribute value and element content get different warnings, chosen by whether an
			// attribute local name was given; null names are normalised first.
			String sysId = xbrlDoc.SystemId;
			String elemNsURI = Utils.getNonNullString(elem.NamespaceURI);
			String elemLName = elem.LocalName;
			if ( elemLName == null ) elemLName = elem.Name;
			if ( attrLName != null )
			{
				attrNsURI = Utils.getNonNullString(attrNsURI);
				reportWarning_WARNING_PREFIX_OF_ATTRIBUTE_VALUE_CHANGED(elem, sysId, elemNsURI, elemLName,
					attrNsURI, attrLName, qName, prefix, newPrefix, errHandler);
			}
			else
			{
				reportWarning_WARNING_PREFIX_OF_ELEMENT_VALUE_CHANGED(elem, sysId, elemNsURI, elemLName,
					qName, prefix, newPrefix, errHandler);
			}
		}
						
		public static XmlNode changePrefixIfNeeded(XBRLDocument xbrlDoc, 
			XmlNode node, SetSupport dupPrefixSet, IDictionary nsBindMap, 
			XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			// The node is rewritten in place, and only when there are duplicated prefixes and a
			// validator; otherwise it is returned untouched.
			if ( node != null && dupPrefixSet != null && dupPrefixSet.Count > 0 &&
					validator != null )
			{
				return changePrefixIfNeeded_int(xbrlDoc, node, null, dupPrefixSet, nsBindMap,
						validator, errHandler, qNameResolver);
			}
			else
			{
				return node;
			}
		}

		public static XmlNode changePrefixIfNeeded(XBRLDocument xbrlDoc, 
			XmlElement pElem, XmlDocumentFragment docFrag, 
			SetSupport dupPrefixSet, IDictionary nsBindMap, 
			XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			if ( docFrag != null && dupPrefixSet != null && dupPrefixSet.Count > 0 &&
					validator != null && pElem != null && docFrag.HasChildNodes )
			{
				// The parent element's ExiElement, resolved with its xsi:type, lets the fragment's
				// children be typed in the context of pElem's declaration.
				String namespaceURI = pElem.NamespaceURI;
				String name = pElem.LocalName != null ? pElem.LocalName : pElem.Name;
				ExiElement exiElem = validator.getExiElement(namespaceURI, name, getXsiType(xbrlDoc, pElem, validator));
				return changePrefixIfNeeded_int(xbrlDoc, docFrag, exiElem, dupPrefixSet, nsBindMap,
					validator, errHandler, qNameResolver);
			}
			else
			{
				return docFrag;
			}
		}

		private static XmlNode changePrefixIfNeeded_int(XBRLDocument xbrlDoc, 
			XmlNode node, 
			ExiElement exiElem, 
			SetSupport dupPrefixSet, IDictionary nsBindMap,
			XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			// Walks a node tree. For an element with simple content, its text is rewritten as one
			// value and its children are not visited. For any element, its attributes are
			// rewritten. Children are visited when the node is not an element or lacks simple
			// content. Non-element nodes such as fragments pass their ExiElement on to their
			// children.
			XmlNamedNodeMap attrMap = node.Attributes;
			XmlNodeList children = node.ChildNodes;
			bool found = false;

			if (node.NodeType == XmlNodeType.Element)
			{
				String namespaceURI = node.NamespaceURI;
				String name = node.LocalName != null ? node.LocalName : node.Name;
				int elem = -1;

				if (exiElem == null)
				{
					exiElem = validator.getExiElement(namespaceURI, name, getXsiType(xbrlDoc, (XmlElement) node, validator));
				}

				if ( exiElem != null )
				{
					elem = exiElem.elem;
				}

				if ( elem == -1 )
				{
					elem = validator.getElem(namespaceURI, name);
				}

				// Simple-content elements are handled as a single value; found stops the descent
				// into their children below.
				if ( elem != -1 && validator.isSimpleContentElement(elem) )
				{
					bool isQName = validator.getPrimitiveTypeOfElem(elem) ==
								XBRLValidator.PRIMITIVE_TYPE_QNAME;

					if ( isQName || qNameResolver != null )
					{
						String elemValue = XMLUtils.getString(node);
						String newElemValue = changePrefixIfNeeded(xbrlDoc,
							(XmlElement) node, null, null, elemValue, isQName, 
							dupPrefixSet, nsBindMap, errHandler, qNameResolver);

						if ( !equals(elemValue, newElemValue) )
						{
							// The child list is live, so it is cleared from the end; removing from
							// the front would shift the remaining indices. A changed value
							// replaces all children with one text node.
							for (int i = children.Count - 1; i >= 0; i--)
							{
								node.RemoveChild(children.Item(i));
							}

							node.AppendChild(node.OwnerDocument.CreateTextNode(newElemValue));
						}
					}

					found = true;
				}

				// Attributes are processed for every element, whether or not its content was
				// rewritten.
				changePrefixIfNeeded_int(xbrlDoc, attrMap,
					exiElem, dupPrefixSet, nsBindMap, validator, errHandler, qNameResolver);
			}

			// Children are visited only when the content was not treated as one value.
			if (!found)
			{
				changePrefixIfNeeded_int(xbrlDoc, children,
					exiElem, dupPrefixSet, nsBindMap, validator, errHandler, qNameResolver);
			}

			return node;
		}

		/**
		 * @param xbrlDoc
		 * @param map
		 * @param exiElem
		 * @param dupPrefixSet
		 * @param nsBindMap
		 * @param validator
		 * @param errHandler
		 */
		private static void changePrefixIfNeeded_int(
			XBRLDocument xbrlDoc, XmlNamedNodeMap map, 
			ExiElement exiElem, SetSupport dupPrefixSet, IDictionary nsBindMap,
			XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			if (map == null) return;

			// Each attribute's type comes from the element's ExiElement or a global lookup. QName
			// attributes, or any attribute when a resolver is present, go through the string
			// changePrefixIfNeeded with their owner element as scope.
			for (int i = 0, l = map.Count; i < l; i++)
			{
				XmlNode attrNode = map.Item(i);

				String namespaceURI = attrNode.NamespaceURI;
				String localName = attrNode.LocalName != null ? attrNode.LocalName : attrNode.Name;
				int attr = -1;

				if ( exiElem != null )
				{
					attr = exiElem.attr(Utils.nullify(namespaceURI), Utils.nullify(localName));
				}
				if ( attr == -1 )
				{
					attr = validator.getAttr(namespaceURI, localName);
				}

				bool isQName =
					( attr != -1 && validator.getPrimitiveTypeOfAttr(attr) == 
					XBRLValidator.PRIMITIVE_TYPE_QNAME );

				if ( isQName || qNameResolver != null )
				{
					String attrValue = attrNode.Value;
					String newAttrValue = changePrefixIfNeeded(xbrlDoc,
						((XmlAttribute) attrNode).OwnerElement, namespaceURI, localName, attrValue, isQName,
						dupPrefixSet, nsBindMap, errHandler, qNameResolver);

					// The attribute is assigned only when the value actually changed.
					if ( !equals(attrValue, newAttrValue) )
					{
						attrNode.Value = newAttrValue;
					}
				}
			}
		}

		private static void changePrefixIfNeeded_int(
			XBRLDocument xbrlDoc, XmlNodeList list, ExiElement exiElem, 
			SetSupport dupPrefixSet, IDictionary nsBindMap,
			XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			if (list == null) return;

			// Element children get an ExiElement in their parent's context, or a global one; other
			// nodes pass null and are recursed into as well.
			for (int i = 0, l = list.Count; i < l; i++)
			{
				XmlNode child = list.Item(i);
				ExiElement childExiElem = null;

				if (child.NodeType == XmlNodeType.Element)
				{
					String namespaceURI = child.NamespaceURI;
					String name = child.LocalName != null ? child.LocalName : child.Name;

					if (exiElem != null)
					{
						childExiElem = exiElem.start(Utils.nullify(namespaceURI),
							Utils.nullify(name), getXsiType(xbrlDoc, (XmlElement) child, validator));
					}
					else if (validator != null)
					{
						childExiElem = validator.getExiElement(Utils.nullify(namespaceURI),
							Utils.nullify(name), getXsiType(xbrlDoc, (XmlElement) child, validator));
					}
				}

				changePrefixIfNeeded_int(xbrlDoc, child,
					childExiElem, dupPrefixSet, nsBindMap, validator, errHandler, qNameResolver);
			}
		}

		/**
		 * @param xbrlDoc
		 * @return 取り込んだスキーマのターゲット名前空間がXBRLの無視できる名前空間ならtrue
		 */
		public static bool isXbrlIgnorableDocument(XBRLDocument xbrlDoc)
		{
			// True only for schemas whose including schema's target namespace is one of the
			// ignorable XBRL namespaces; every other document gives false.
			return xbrlDoc is XMLSchema &&
				XBRLStringManager.isXbrlIgnorableNsURI(((XMLSchema) xbrlDoc).getTargetNamespaceOfIncludingSchema());
		}

		private static void reportWarning_WARNING_PREFIX_OF_ELEMENT_VALUE_CHANGED(XmlElement elem,
			String sysId, String elemNsURI, String elemLName,
			String qName, String prefix, String newPrefix, XBRLErrorHandler errHandler)
		{
			// Without a handler the warning is dropped.
			if (errHandler != null)
			{
				XBRLErrorHandlerUtil.warning(errHandler,
					new XBRLProcessorException(
					8231,
					new String[] { elemNsURI, elemLName, qName, prefix, newPrefix },
					new Object[] { elem },
					null, sysId, -1, -1));
			}
		}

		private static void reportWarning_WARNING_PREFIX_OF_ATTRIBUTE_VALUE_CHANGED(XmlElement elem,
			String sysId, String elemNsURI, String elemLName,
			String attrNsURI, String attrLName,
			String qName, String prefix, String newPrefix, XBRLErrorHandler errHandler)
		{
			if (errHandler != null)
			{
				// The attribute node is looked up so the warning can point at it: by namespace
				// first, then by plain name for unqualified attributes.
				XmlAttribute attrNode = elem.GetAttributeNode(attrLName, attrNsURI);
				if (attrNode == null && (attrNsURI == null || attrNsURI.Length == 0))
				{
					attrNode = elem.GetAttributeNode(attrLName);
				}

				XBRLErrorHandlerUtil.warning(errHandler,
					new XBRLProcessorException(
					8232,
					new String[] { elemNsURI, elemLName, attrNsURI, attrLName, qName, prefix, newPrefix },
					new Object[] { attrNode },
					null, sysId, -1, -1));
			}
		}

		/**
		 * fromListの要素のうちtoListに含まれないものをtoListに追加する．
		 * 
		 * @param toList
		 * @param fromList
		 */
		public static void addAll(IList toList, IList fromList)
		{
			// Order-preserving merge: an item is added only if toList does not already hold it,
			// and this also drops repeats within fromList. For example, toList [a] and fromList
			// [b, a, b] give [a, b]. Each Contains is a linear search.
			for (int i = 0, l = fromList.Count; i < l; i++)
			{
				Object item = fromList[i];
				if (!toList.Contains(item))
				{
					toList.Add(item);
				}
			}
		}

		#endregion

		#region IDの取得モジュール

		public static String getUniqueId(
			ElementDecl elemDecl, String baseId, int num)
		{
			// Candidate ids take the form baseId + "_" + num. The owning schema's check throws
			// XBRLDataException when an id is taken, and the next number is tried. For example,
			// with baseId "x" and num 1, if "x_1" is taken the result is "x_2". Each taken id adds
			// one level of recursion.
			String id = baseId + "_" + num;

			try
			{
				((XMLSchemaInt) elemDecl.OwnerXMLSchema).checkElementDeclId(elemDecl, id);
			}
			catch (XBRLDataException)
			{
				// Only XBRLDataException means the id is taken; any other exception from the check
				// propagates to the caller.
				return getUniqueId(elemDecl, baseId, num + 1);
			}

			return id;
		}

		/**
		 * @param roleType
		 * @param baseId
		 * @param num
		 * @return
		 */
		public static String getUniqueId(
			RoleType roleType, String baseId, int num)
		{
			// Same numbering scheme as the element-declaration overload, checked against the role
			// types of the owning schema.
			String id = baseId + "_" + num;

			try
			{
				((XMLSchemaInt) roleType.OwnerXMLSchema).checkRoleType(roleType, id);
			}
			catch (XBRLDataException)
			{
				return getUniqueId(roleType, baseId, num + 1);
			}

			return id;
		}

		/**
		 * @param arcroleType
		 * @param baseId
		 * @param num
		 * @return
		 */
		public static String getUniqueId(
			ArcroleType arcroleType, String baseId, int num)
		{
			// Same numbering scheme, checked against the arcrole types of the owning schema.
			String id = baseId + "_" + num;

			try
			{
				((XMLSchemaInt) arcroleType.OwnerXMLSchema).checkArcroleType(arcroleType, id);
			}
			catch (XBRLDataException)
			{
				return getUniqueId(arcroleType, baseId, num + 1);
			}

			return id;
		}
		#endregion

		#region XMLファイルに書き込むモジュール

		/**
		 * @param xbrlDoc
		 * @param doc
		 * @param namespaceURI
		 * @param localName
		 * @param errHandler
		 * @return
		 */
		public static XmlElement createElementNS(
			XBRLDocument xbrlDoc, 
			XmlDocument doc, String namespaceURI, String localName, 
			XBRLErrorHandler errHandler)
		{
			// Default: namespace declarations for invented prefixes are written on the new
			// element.
			return createElementNS(xbrlDoc, doc, namespaceURI, localName, errHandler, true);
		}

		/**
		 * @param xbrlDoc
		 * @param doc
		 * @param namespaceURI
		 * @param localName
		 * @param errHandler
		 * @param embedNsDecl
		 * @return
		 */
		public static XmlElement createElementNS(
			XBRLDocument xbrlDoc, 
			XmlDocument doc, String namespaceURI, String localName, 
			XBRLErrorHandler errHandler, bool embedNsDecl)
		{
			// Chooses the element name in this order. An empty namespace gives an unqualified
			// name. A prefix the document already has is used, empty meaning default. The xml and
			// xmlns namespaces use their fixed prefixes. Otherwise a preferred prefix is invented,
			// registered on the document and announced with a warning. For example, namespace
			// "urn:a" with preferred prefix "a" gives "a:local" with xmlns:a declared when
			// embedNsDecl is set.
			String prefix = xbrlDoc.getNamespacePrefix(namespaceURI);
			XmlElement elem = null;

			if (namespaceURI.Length == 0)
			{
				elem = doc.CreateElement(localName, XBRLWords_Fields.W_EMPTY);
			}
			else if (prefix != null)
			{
				if (prefix.Length == 0)
				{
					elem = doc.CreateElement(localName, namespaceURI);
				}
				else
				{
					elem = doc.CreateElement(prefix + XBRLWords_Fields.COLON + localName, namespaceURI);
				}
			}
			else if (XBRLStringManager.isXmlNsURI(namespaceURI))
			{
				elem = doc.CreateElement(XBRLWords_Fields.W_XMLC + localName, namespaceURI);
			}
			else if (XBRLStringManager.isXmlnsNsURI(namespaceURI))
			{
				elem = doc.CreateElement(XBRLWords_Fields.W_XMLNSC + localName, namespaceURI);
			}
			else
			{
				// getPreferredPrefix tries XBRLStringManager's default prefix for this document
				// type, then any prefix another document in the taxonomy set uses for the
				// namespace.
				prefix = getPreferredPrefix(xbrlDoc, namespaceURI);

				if (prefix != null)
				{
					reportWarning_WARNING_PREFIX_ADDED(xbrlDoc, 
						namespaceURI, prefix, errHandler);

					xbrlDoc.putNamespacePrefix(namespaceURI, prefix);

					// An empty invented prefix produces a default-namespace element, declared with
					// a plain xmlns attribute.
					if (prefix.Length == 0)
					{
						elem = doc.CreateElement(localName, namespaceURI);
						if ( embedNsDecl )
						{
							XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNS, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, namespaceURI);
						}
					}
					else
					{
						elem = doc.CreateElement(prefix + XBRLWords_Fields.COLON + localName, namespaceURI);
						if ( embedNsDecl )
						{
							XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNSC + prefix, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, namespaceURI);
						}
					}
				}
				else
				{
					String systemId = xbrlDoc.SystemId;
					// No prefix could be found: fatalError throws, so this path never returns a
					// null element.
					fatalError(errHandler, new XBRLProcessorException(
						12352, 
						new String[] { namespaceURI },
						new Object[] { xbrlDoc, namespaceURI }, 
						null, systemId, -1, -1));
				}
			}

			return elem;
		}

		/**
		 * @param xbrlDoc
		 * @param elem
		 * @param namespaceURI
		 * @param localName
		 * @param value_Renamed
		 * @param nodeTypeResolver
		 * @param errHandler
		 */
		public static void setAttributeNS(
			XBRLDocument xbrlDoc, XmlElement elem,
			String namespaceURI, String localName, String value_Renamed, XMLUtils.NodeTypeResolver nodeTypeResolver,
			XBRLErrorHandler errHandler)
		{
			setAttributeNS(xbrlDoc, elem, namespaceURI, localName, value_Renamed, nodeTypeResolver, errHandler, true);
		}

		/**
		 * @param xbrlDoc
		 * @param elem
		 * @param namespaceURI
		 * @param localName
		 * @param value_Renamed
		 * @param nodeTypeResolver
		 * @param errHandler
		 * @param embedNsDecl
		 */
		public static void setAttributeNS(
			XBRLDocument xbrlDoc, XmlElement elem,
			String namespaceURI, String localName, String value_Renamed, XMLUtils.NodeTypeResolver nodeTypeResolver,
			XBRLErrorHandler errHandler,
			bool embedNsDecl)
		{
			// Writes a namespaced attribute, choosing its prefix the way createElementNS chooses
			// an element's. An empty namespace is written unqualified. A namespace declaration is
			// never overwritten. The document's own prefix is used when it has one. The xml and
			// xmlns namespaces use their fixed forms. Otherwise a preferred prefix is registered,
			// declared and cleaned up with optimizeNamespace.
			if (namespaceURI.Length == 0)
			{
				XMLUtils.SetAttribute(elem, localName, XBRLWords_Fields.W_EMPTY, value_Renamed);
				return;
			}

			bool isXMLNSAtt = XBRLStringManager.isXmlnsNsURI(namespaceURI);

			// If the element already has this namespace declaration, the first one is kept and the
			// new value is ignored.
			if (isXMLNSAtt && elem.HasAttribute(localName, namespaceURI))
			{
				return;
			}
			
			// Declarations skip the document prefix lookup because they are written in their fixed
			// xmlns form below.
			String prefix = isXMLNSAtt ? null : xbrlDoc.getNamespacePrefix(namespaceURI);

			if (prefix != null)
			{
				if (prefix.Length == 0)
				{
					XMLUtils.SetAttribute(elem, localName, XBRLWords_Fields.W_EMPTY, value_Renamed);
				}
				else
				{
					XMLUtils.SetAttribute(elem, prefix + XBRLWords_Fields.COLON + localName, 
						namespaceURI, value_Renamed);
				}
			}
			else if (XBRLStringManager.isXmlNsURI(namespaceURI))
			{
				XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLC + localName, XBRLNamespaceURIs_Fields.XML_NS_URI, value_Renamed);
			}
			else if (isXMLNSAtt)
			{
				// An xmlns-namespace attribute with an empty, null or xmlns local name becomes the
				// default declaration; any other local name becomes xmlns:localName.
				if (localName == null || localName.Length == 0 || 
					XBRLStringManager.isXmlns(localName))
				{
					XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNS, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, value_Renamed);
				}
				else 
				{
					XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNSC + localName, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, value_Renamed);
				}
			}
			else
			{
				// When no prefix is found here, the fatal error below throws, as in
				// createElementNS.
				prefix = getPreferredPrefix(xbrlDoc, namespaceURI);

				if (prefix != null)
				{
					reportWarning_WARNING_PREFIX_ADDED(xbrlDoc, 
						namespaceURI, prefix, errHandler);

					// A failure to register the prefix is reported, but the attribute is still
					// written with that prefix.
					try
					{
						xbrlDoc.putNamespacePrefix(namespaceURI, prefix);
					}
					catch (Exception e)
					{
						dataModelCreationError(errHandler, e, elem);
					}
					
					if (prefix.Length == 0)
					{
						XMLUtils.SetAttribute(elem, localName, XBRLWords_Fields.W_EMPTY, value_Renamed);
					
						if ( embedNsDecl )
						{
							XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNS, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, namespaceURI);

							// Each newly declared prefix triggers an optimizeNamespace pass, and
							// an element it cannot handle is a fatal error.
							XmlElement errElem = XMLUtils.optimizeNamespace(elem, nodeTypeResolver);
							if (errElem != null)
							{
								reportError_ERROR_INVALID_NODE(xbrlDoc, errElem, errHandler);
							}
						}
					}
					else
					{
						XMLUtils.SetAttribute(elem, prefix + XBRLWords_Fields.COLON + localName, namespaceURI, value_Renamed);

						if ( embedNsDecl )
						{
							XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNSC + prefix, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, namespaceURI);

							XmlElement errElem = XMLUtils.optimizeNamespace(elem, nodeTypeResolver);
							if (errElem != null)
							{
								reportError_ERROR_INVALID_NODE(xbrlDoc, errElem, errHandler);
							}
						}
					}
				}
				else
				{
					String systemId = xbrlDoc.SystemId;
					fatalError(errHandler, new XBRLProcessorException(
						12352,
						new String[] { namespaceURI },
						new Object[] { xbrlDoc, namespaceURI }, 
						null, systemId, -1, -1));
				}
			}
		}
		#endregion

		#region システムIDの取得

		public static String getIdString(XBRLDocument xbrlDoc)
		{
			// Gives a readable identifier for messages: the system id when present. A schema
			// without one falls back to the target namespace of its including schema. Everything
			// else, including a null document, gives UNKNOWN.
			if (xbrlDoc == null)
			{
				return UNKNOWN;
			}

			if (xbrlDoc.SystemId == null)
			{
				// Only schemas have a fallback; other documents without a system id are reported
				// as UNKNOWN.
				if (xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA)
				{
					XMLSchema schema = (XMLSchema) xbrlDoc;
					if (schema.getTargetNamespaceOfIncludingSchema() == null)
					{
						return UNKNOWN;
					}
					return schema.getTargetNamespaceOfIncludingSchema();
				}
				return UNKNOWN;
			}

			return xbrlDoc.SystemId;
		}

		/// <summary>
		/// Same rule for a Source: its system id, or UNKNOWN when the source or its id is null.
		/// </summary>
		public static String getIdString(Source source)
		{
			if (source == null)
			{
				return UNKNOWN;
			}

			if (source.SystemId == null)
			{
				return UNKNOWN;
			}

			return source.SystemId;
		}

		/// <summary>
		/// Null becomes UNKNOWN; any other string, even an empty one, is returned as it is.
		/// </summary>
		public static String getIdString(String sysId)
		{
			if (sysId == null)
			{
				return UNKNOWN;
			}

			return sysId;
		}

		#endregion

		#region 属性の数を求める

		/**
		 * @param taxonomySet
		 * @return
		 */
		public static int getTotalElementDeclCount(TaxonomySet taxonomySet)
		{
			// Adds up the element declaration counts of every schema in AllSchemas.
			int count = 0;

			XBRLDocumentList schemaList = taxonomySet.AllSchemas;
			
			for (int i = 0, l = schemaList.size(); i < l; i++)
			{
				XMLSchema schema = (XMLSchema) schemaList.get(i);

				count += schema.ElementDecls.size();
			}
			
			return count;
		}

		/**
		 * @param taxonomySet
		 * @return
		 */
		public static int getTotalLinkInformationCount(TaxonomySet taxonomySet)
		{
			// Counts the link information entries of every schema, then of every linkbase.
			// procDocSet makes a linkbase listed under several link types count once; schemas are
			// not deduplicated this way.
			SetSupport procDocSet = new HashSetSupport();

			int count = 0;

			XBRLDocumentList schemaList = taxonomySet.AllSchemas;
			
			for (int i = 0, l = schemaList.size(); i < l; i++)
			{
				XMLSchema schema = (XMLSchema) schemaList.get(i);
				count += getLinkInformationCount(schema);
			}

			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
			{
				XBRLDocumentList linkList = taxonomySet.getAllLinkbases(linkType);
				for (int i = 0, l = linkList.size(); i < l; i++)
				{
					Linkbase linkbase = (Linkbase) linkList.get(i);
					// A linkbase is counted the first time it appears and skipped after that.
					if (!procDocSet.Contains(linkbase))
					{
						count += getLinkInformationCount(linkbase);
						procDocSet.Add(linkbase);
					}
				}
			}

			return count;
		}

		public static int getLinkInformationCount(XBRLDocument xbrlDoc)
		{
			int count = 0;

			// The count is the sum of the LinkInformationList sizes over the document's XLink
			// declarations.
			XLinkDeclList xlinkList = xbrlDoc.XLinkDecls;
			for (int i = 0, l = xlinkList.size(); i < l; i++)
			{
				XLinkDecl xlink = xlinkList.get(i);

				count += xlink.LinkInformationList.size();
			}

			return count;
		}

		#endregion

		/** 
		 * @param elem
		 * @return
		 */
		public static bool isXBRL21InstanceRootElement(XmlElement elem)
		{
			// A root matches when its namespace passes the 2.1 instance namespace check and its
			// local name is exactly the xbrl word; a null local name never matches.
			return XBRLStringManager.isXbrlInsNsURI(elem.NamespaceURI) &&
						elem.LocalName != null &&
						elem.LocalName.Equals(XBRLWords_Fields.W_XBRL);
		}

		/**
		 * @param elem
		 * @return
		 */
		public static bool isXMLSchemaRootElement(XmlElement elem)
		{
			// Same test for an XML Schema root: schema namespace plus the schema local name.
			return XBRLStringManager.isXmlSchemaNsURI(elem.NamespaceURI) &&
						elem.LocalName != null &&
						elem.LocalName.Equals(XBRLWords_Fields.W_SCHEMA);
		}

		/**
		 * @param elem
		 * @return
		 */
		public static bool isXBRL21LinkbaseRootElement(XmlElement elem)
		{
			// Same test for a 2.1 linkbase root.
			return XBRLStringManager.isXbrlLinkbaseNsURI(elem.NamespaceURI) &&
						elem.LocalName != null &&
						elem.LocalName.Equals(XBRLWords_Fields.W_LINKBASE);
		}

		#region TaxonomySet

		/**
		 * @param schema
		 * @param linkbase
		 * @return boolean
		 */
		public static bool containsAsLinkbase(XMLSchema schema, Linkbase linkbase)
		{
			// True when the schema lists the linkbase under any link type from
			// LINK_TYPE_UNSPECIFIED through LINK_TYPE_USER_DEFINED.
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
			{
				if (schema.getLinkbases(linkType).contains(linkbase))
				{
					return true;
				}
			}
			return false;
		}

		/**
		 * @param schema
		 * @param linkbase
		 * @return boolean
		 */
		public static bool containsAsLinkbaseDescendantOfSelf(XMLSchema schema, Linkbase linkbase)
		{
			// Searches the schema and all its descendants, skipping any whose target namespace is
			// an ignorable XBRL namespace.
			XBRLDocumentList descAndSelf = schema.DescendantAndSelfSchemas;
	  
			for (int i = 0, l = descAndSelf.size(); i < l; i++)
			{
				XMLSchema curSchema = (XMLSchema) descAndSelf.get(i);
	  	
				// Schemas in ignorable namespaces never count, even when they list the linkbase.
				if (!XBRLStringManager.isXbrlIgnorableNsURI(curSchema.TargetNamespace) && 
					containsAsLinkbase(curSchema, linkbase))
				{
					return true;
				}
			}
			return false;
		}

		/**
		 * @param linkbase
		 * @return boolean
		 */
		public static bool containsAsPrimaryLinkbase(Linkbase linkbase)
		{
			// True when the linkbase is among its taxonomy set's primary linkbases for some link
			// type.
			TaxonomySet taxonomySet = linkbase.OwnerTaxonomySet;
      
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
			{
				if (taxonomySet.getPrimaryLinkbases(linkType).contains(linkbase))
				{
					return true;
				}
			}
			return false;	
		}

		/**
		 * @param linkbase
		 * @return boolean
		 */
		public static bool containsAsLinkbase(Linkbase linkbase)
		{
			// True when the linkbase appears among all linkbases of its own taxonomy set under any
			// link type.
			TaxonomySet taxonomySet = linkbase.OwnerTaxonomySet;
	
			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
			{
				if (taxonomySet.getAllLinkbases(linkType).contains(linkbase))
				{
					return true;
				}
			}
			return false;	
		}

		/**
		 * @param linkbase
		 * @return boolean
		 */
		public static bool containsAsNonPrimaryLinkbase(Linkbase linkbase)
		{
			// True when some schema in the set, outside the ignorable namespaces, lists the
			// linkbase; this decides whether a schema pulls it in, as opposed to it being only
			// primary.
			TaxonomySet taxonomySet = linkbase.OwnerTaxonomySet;
			XBRLDocumentList schemas = taxonomySet.AllSchemas;
      
			for (int i = 0, l = schemas.size(); i < l; i++)
			{
				XMLSchema curSchema = (XMLSchema) schemas.get(i);
      	
				if (!XBRLStringManager.isXbrlIgnorableNsURI(curSchema.TargetNamespace) && 
					containsAsLinkbase(curSchema, linkbase))
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region ロール型

		/**
		 * @param taxonomySet
		 * @param priSchema
		 * @param errHandler
		 */
		public static void addPrimarySchemaFixRoleTypes(TaxonomySet taxonomySet, XMLSchema priSchema, 
			XBRLErrorHandler errHandler, XmlNode node)
		{
			// Adds the primary schema, retrying after each XBRLDataException. Every failure is
			// reported first. The code whose supplement object is a RoleType, 4199, clears that
			// role type's URI, and 4200 does the same for an ArcroleType; the add is then tried
			// again. Any other code ends the loop without adding.
			bool added = false;

			while (!added)
			{
				try
				{
					taxonomySet.addPrimarySchema(priSchema);
					added = true;
				}
				catch (XBRLDataException e)
			{
					dataModelCreationError(errHandler, e, node);

					// The conflicting type is taken from SupplementObjects[0], and clearing its
					// URI changes what the next add attempt sees.
					if ( e.Code == 4199 )
					{
						RoleType roleType = (RoleType) e.SupplementObjects[0];
						roleType.RoleURI = null;
					}
					else if ( e.Code == 4200 )
					{
						ArcroleType arcroleType = (ArcroleType) e.SupplementObjects[0];
						arcroleType.ArcroleURI = null;
					}
					else
					{
						// Another error code stops the retries; the error has already been
						// reported above.
						added = true;
					}
				}
			}
		}

		/**
		 * 登録に失敗した場合，重複したロール型（アークロール型）のURIの値をnullにして
		 * 再度登録します。
		 * 
		 * @param schema
		 * @param baseSchema
		 * @param errHandler
		 * @param node
		 *
		 */
		public static void addBaseSchemaFixRoleTypes(XMLSchema schema, XMLSchema baseSchema, 
			XBRLErrorHandler errHandler, XmlNode node)
		{
			// The same retry loop as addPrimarySchemaFixRoleTypes, applied to adding a base
			// schema.
			bool added = false;

			while (!added)
			{
				try
				{
					schema.addBaseSchema(baseSchema);
					added = true;
				}
				catch (XBRLDataException e)
				{
					dataModelCreationError(errHandler, e, node);

					if (e.Code == 4199)
					{
						RoleType roleType = (RoleType) e.SupplementObjects[0];
						roleType.RoleURI = null;
					}
					else if (e.Code == 4200)
					{
						ArcroleType arcroleType = (ArcroleType) e.SupplementObjects[0];
						arcroleType.ArcroleURI = null;
					}
					else
					{
						added = true;
					}
				}
			}
		}

		/// <param name="schema"></param>
		/// <param name="incSchema"></param>
		/// <param name="errHandler"></param>
		/// <param name="node"></param>
		public static void addIncludedSchemaFixRoleTypes(XMLSchema schema, XMLSchema incSchema, 
			XBRLErrorHandler errHandler, XmlNode node)
		{
			// The same retry loop again, applied to adding an included schema.
			bool added = false;

			while (!added)
			{
				try
				{
					schema.addIncludedSchema(incSchema);
					added = true;
				}
				catch (XBRLDataException e)
				{
					dataModelCreationError(errHandler, e, node);

					if ( e.Code == 4199 )
					{
						RoleType roleType = (RoleType) e.SupplementObjects[0];
						roleType.RoleURI = null;
					}
					else if ( e.Code == 4200 )
					{
						ArcroleType arcroleType = (ArcroleType) e.SupplementObjects[0];
						arcroleType.ArcroleURI = null;
					}
					else
					{
						added = true;
					}
				}
			}
		}
		
		/**
		 * @param e
		 * @param node
		 */
		private static void dataModelCreationError(XBRLErrorHandler errHandler, Exception e,
			XmlNode node)
		{
			// Wraps any exception in an error that carries its message, the exception and the
			// offending node; without a handler it does nothing, so callers simply carry on.
			if ( errHandler != null )
			{
				XBRLErrorHandlerUtil.error(errHandler,
					new XBRLProcessorException(39321,
					new String[] { e.Message } ,
					new Object[] { e, node }));
			}
		}

		#endregion

		#region 名前空間プレフィックスについて

		/**
		 * @param xbrlDoc
		 * @param namespaceURI
		 * @return
		 */
		public static String getPreferredPrefix(XBRLDocument xbrlDoc, String namespaceURI)
		{
			// The default prefix XBRLStringManager knows for this document type wins. Otherwise
			// the first prefix any document of the related taxonomy set uses for the namespace is
			// taken. A document with no taxonomy set gets null from that search.
			String prefix = XBRLStringManager.getDefaultPrefix(xbrlDoc.DocumentType, namespaceURI);

			if (prefix == null)
			{
				prefix = getFirstPrefix(getRelatedTaxonomySet(xbrlDoc), namespaceURI);
			}

			return prefix;
		}

		/**
		 * @param taxonomySet
		 * @param namespace_Renamed
		 * @return
		 */
		private static String getFirstPrefix(TaxonomySet taxonomySet, String namespace_Renamed)
		{
			// Documents are searched in getAllDocuments order (schemas, then linkbases by link
			// type); a null taxonomy set gives an empty list and so null.
			XBRLDocumentList xbrlDocs = getAllDocuments(taxonomySet);

			for (int i = 0, l = xbrlDocs.size(); i < l; i++)
			{
				XBRLDocument xbrlDoc = xbrlDocs.get(i);
				
				if (xbrlDoc.getNamespacePrefix(namespace_Renamed) != null)
				{
					return xbrlDoc.getNamespacePrefix(namespace_Renamed);
				}
			}

			return null;
		}

		/**
		 * @param xbrlDoc
		 * @param nsBindMap
		 * @param errHandler
		 */
		public static void embedNamespaceBinds(XBRLDocument xbrlDoc, IDictionary nsBindMap,
			XBRLErrorHandler errHandler)
		{
			// Copies prefix-to-namespace bindings onto the document without replacing any existing
			// mapping.
			IEnumerator mapIte = nsBindMap.GetEnumerator();
			while ( mapIte.MoveNext() )
			{
				DictionaryEntry entry = (DictionaryEntry) mapIte.Current;
				String prefix = (String) entry.Key;
				String nsURI = ((String) entry.Value) ;

				// A namespace that already has a prefix keeps it; this binding's prefix is ignored
				// for it.
				if ( xbrlDoc.getNamespacePrefix( nsURI ) == null )
				{
					try
					{
						xbrlDoc.putNamespacePrefix(nsURI, prefix);
					}
					catch (SystemException e)
					{
						dataModelCreationError(errHandler, e, null);
					}
				}
			}  
		}

		/**
		 * @param xbrlDoc
		 * @return Map for name space bind 
		 */
		public static IDictionary getNamespaceBindMap(XBRLDocument xbrlDoc)
		{
			// Builds the inverse view, prefix to namespace, from the document's
			// namespace-to-prefix mapping.
			IDictionary map =new Hashtable();
			IEnumerator nsuris = xbrlDoc.NamespaceURIs;
			while ( nsuris.MoveNext() )
			{
				String nsuri = (String) nsuris.Current;
				String prefix = xbrlDoc.getNamespacePrefix(nsuri);
				// A namespace with no prefix is entered under the empty prefix.
				if (prefix == null)
					prefix = "";
				// When two namespaces share a prefix, the first enumerated keeps it and the later
				// one is left out.
				if ( !map.Contains(prefix) )
				{
					map[prefix] = nsuri;
				}
			}

			return map;
		}
		#endregion

		#region function to  check type safety of cast

		/**
		 * @param xbrlDoc
		 * @param arcroleURI
		 * @return
		 */
		public static ArcroleType getArcroleTypeByArcroleURI(XBRLDocument xbrlDoc,
			String arcroleURI)
		{
			// The search is scoped by the document itself if it is a schema, or else by its first
			// parent schema. If there is none, the search has no base schemas.
			XMLSchema schema = xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA ?
				(XMLSchema) xbrlDoc : XBRLUtils.getParentSchema(xbrlDoc);

			XMLSchema [] baseSchemas = schema == null ?
				new XMLSchema[0] : new XMLSchema[] { schema };

			ArcroleTypeList arcroleTypes = XBRLUtils.getRelatedTaxonomySet(xbrlDoc)
				.getArcroleTypesByArcroleURI(arcroleURI, baseSchemas);

			// No match gives null and a single match is returned; several matches go through the
			// preference rules below.
			if (arcroleTypes.size() == 0)
			{
				return null;
			}
			else if (arcroleTypes.size() == 1)
			{
				return arcroleTypes.get(0);
			}
			else
			{
				// First preference: an arcrole type the document already references.
				ArcroleTypeList referencedArcroleTypes = xbrlDoc.ReferencedArcroleTypes;

				for (int i = 0, l = arcroleTypes.size(); i < l; i++)
				{
					ArcroleType arcroleType = arcroleTypes.get(i);
					if (referencedArcroleTypes.contains(arcroleType))
					{
						return arcroleType;
					}
				}

				// Second preference: one owned by the scope schema or one of its descendants;
				// failing both, the first match is returned.
				if (schema != null)
				{
					for (int i = 0, l = arcroleTypes.size(); i < l; i++)
					{
						ArcroleType arcroleType = arcroleTypes.get(i);
						XMLSchema os = arcroleType.OwnerXMLSchema;
						if (schema.DescendantAndSelfSchemas.contains(os))
						{
							return arcroleType;
						}
					}
				}

				// Fallback when neither preference matched.
				return arcroleTypes.get(0);
			}
		}

		/**
		 * @param xbrlDoc
		 * @param roleURI
		 * @return
		 */
		public static RoleType getRoleTypeByRoleURI(XBRLDocument xbrlDoc,
			String roleURI)
		{
			// Same selection as getArcroleTypeByArcroleURI: scope schema, single match, then one
			// already referenced, then one owned under the scope schema, else the first.
			XMLSchema schema = xbrlDoc.DocumentType == XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA ?
				(XMLSchema) xbrlDoc : XBRLUtils.getParentSchema(xbrlDoc);

			XMLSchema [] baseSchemas = schema == null ?
				new XMLSchema[0] : new XMLSchema[] { schema };

			RoleTypeList roleTypes = XBRLUtils.getRelatedTaxonomySet(xbrlDoc)
				.getRoleTypesByRoleURI(roleURI, baseSchemas);

			if (roleTypes.size() == 0)
			{
				return null;
			}
			else if (roleTypes.size() == 1)
			{
				return roleTypes.get(0);
			}
			else
			{
				RoleTypeList referencedRoleTypes = xbrlDoc.ReferencedRoleTypes;

				for (int i = 0, l = roleTypes.size(); i < l; i++)
				{
					RoleType roleType = roleTypes.get(i);
					if (referencedRoleTypes.contains(roleType))
					{
						return roleType;
					}
				}

				if (schema != null)
				{
					for (int i = 0, l = roleTypes.size(); i < l; i++)
					{
						RoleType roleType = roleTypes.get(i);
						XMLSchema os = roleType.OwnerXMLSchema;
						if (schema.DescendantAndSelfSchemas.contains(os))
						{
							return roleType;
						}
					}
				}
				return roleTypes.get(0);
			}
		}

		#endregion

		#region リレーションリンクの取得

		/**
		 * リレーションリンクからanchorを取得するユーティリティメソッド
		 * 
		 * @param anchor anchorオブジェクト
		 * @return リレーションリンクが参照する名前空間
		 */
		public static String getNamespace(Anchor anchor)
		{
			// Gives the namespace an anchor stands for. Element declarations and user elements
			// give their own namespace. Standard label, reference and footnote resources give the
			// linkbase namespace, and user resources give their namespace URI. An element wrapped
			// by a UserNode gives its namespace. Anything else gives null.
			if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
			{
				return ((ElementDecl) anchor).Namespace;
			}
			else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
			{
				return ((UserElement) anchor).Namespace;
			}
			else if (anchor is ResourceAnchor)
			{
				Resource resource = ((ResourceAnchor) anchor).Resource;
				if (resource == null)
				{
					return null;
				}
				// Standard resources are all elements in the linkbase namespace, so they share
				// that namespace regardless of content.
				if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL ||
					resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_REFERENCE ||
					resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_FOOTNOTE)
				{
					return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI;
				}
				if (resource is UserResource)
				{
					return ((UserResource) resource).NamespaceURI;
				}
			}
			else if (anchor is UserNode)
			{
				XmlNode node = ((UserNode) anchor).Node;
				if (node == null)
				{
					return null;
				}
				if (node.NodeType == XmlNodeType.Element)
				{
					return node.NamespaceURI;
				}
			}
			return null;
		}

		/**
		 *@param anchor Anchorオブジェクト
		 * @return リレーションリンクが参照する名前
		 */
		public static String getName(Anchor anchor)
		{
			// Gives the local name matching getNamespace. Standard resources map to the label,
			// reference and footnote words; a user node gives its LocalName, or its Name when
			// LocalName is null.
			if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
			{
				return ((ElementDecl) anchor).Name;				
			}
			else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
			{
				return ((UserElement) anchor).Name;
			}
			else if (anchor is ResourceAnchor)
			{
				Resource resource = ((ResourceAnchor) anchor).Resource;
				if (resource == null)
				{
					return null;
				}
				if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL)
				{
					return XBRLWords_Fields.W_LABEL;
				}
				if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_REFERENCE)
				{
					return XBRLWords_Fields.W_REFERENCE;
				}
				if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_FOOTNOTE)
				{
					return XBRLWords_Fields.W_FOOTNOTE;
				}
				if (resource is UserResource)
				{
					return ((UserResource) resource).LocalName;
				}
			}
			else if (anchor is UserNode)
			{
				XmlNode node = ((UserNode) anchor).Node;
				if (node == null)
				{
					return null;
				}

		      String nodeName = node.LocalName;
	    	  if (nodeName == null) nodeName = node.Name;
		      return nodeName;
			}

			return null;
		}

		/**
		 * @param anchor Anchor型のインターフェース
		 * @return リレーションリンクが参照するプレフィックス情報
		 */
		public static String getPrefix(Anchor anchor)
		{
			// Prefixes come from the document's prefix map for the anchor's namespace, with one
			// exception: a user element takes the prefix stored on its element declaration.
			if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
			{
				return ((ElementDecl) anchor).Prefix;
			}
			else if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_USER_ELEMENT)
			{
				// The prefix here comes from the declaration, not from the document holding the
				// user element.
				return ((UserElement) anchor).ElementDecl.Prefix;
			}
			else if (anchor is ResourceAnchor)
			{
				ResourceAnchor resAnchor = (ResourceAnchor) anchor;
				XBRLDocument xbrlDoc = resAnchor.OwnerDocument;
				Resource resource = resAnchor.Resource;
				if (resource == null)
				{
					return null;
				}
				if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL ||
					resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_REFERENCE ||
					resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_FOOTNOTE)
				{
					// Resource prefixes are looked up in the anchor's owner document, so the same
					// resource can show different prefixes in different documents.
					return xbrlDoc.getNamespacePrefix(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
				}
				if (resource is UserResource)
				{
					UserResource userResource = (UserResource) resource;
					return xbrlDoc.getNamespacePrefix(userResource.NamespaceURI);
				}
			}
			else if (anchor is UserNode)
			{
				UserNode userNode = (UserNode) anchor;
				XBRLDocument xbrlDoc = userNode.OwnerDocument;
				XmlNode node = userNode.Node;
				if (node == null)
				{
					return null;
				}
				if (node.NodeType == XmlNodeType.Element)
				{
					return xbrlDoc.getNamespacePrefix(node.NamespaceURI);
				}
			}
			return null;
		}

		/**
		 * @param resource Resource型のインターフェース
		 * @return リレーションリンクが参照する名前
		 */
		public static String getName(Resource resource)
		{
			// A readable name for a resource: a label's text, the reference parts joined by
			// getName(Reference), a footnote's text, or a user resource's child nodes as a string.
			if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL)
			{
				return ((Label) resource).LabelElementsAsString;
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_REFERENCE)
			{
				return getName((Reference) resource);
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_FOOTNOTE)
			{
				return ((Footnote)resource).FootnoteElementsAsString;
			}
			else if (resource is UserResource)
			{
				return ((UserResource)resource).ChildNodesAsString;
			}
			
			return null;
		}

		/**
		 * @param resource Resource型のインターフェース
		 * @return リレーションリンクが参照する名前
		 */
		public static String getName(Reference resource)
		{
			// Joins each part as {namespace}local=value, with null parts written as empty,
			// separated by commas.
			PartList parts = resource.Parts;
			String[] strings = new String[parts.size()];

			for (int i = 0, l = parts.size(); i < l; i++)
			{
				Part part = parts.get(i);
				String ns = part.NamespaceURI != null ? part.NamespaceURI : XBRLWords_Fields.W_EMPTY;
				String localName = part.LocalName != null ? part.LocalName : XBRLWords_Fields.W_EMPTY;
				String value_Renamed = part.Value != null ? part.Value : XBRLWords_Fields.W_EMPTY;
				// For example, parts (urn:r, Name, IAS) and (urn:r, Number, 1) give
				// "{urn:r}Name=IAS,{urn:r}Number=1".
				strings[i] = "{" + ns + "}" + localName + "=" + value_Renamed;
			}

			return Utils.join(strings, ",");
		}

		/**
		 * @param relLink リレーションリンク
		 * @return リレーションリンクが参照する名前空間
		 */
		public static String getNamespace(RelationLink relLink)
		{
			// Delegates to the anchor overload.
			Anchor anchor = relLink.Anchor;
			return getNamespace(anchor);
		}

		/**
		 * @param relLink
		 * @return リレーションリンク
		 */
		public static String getName(RelationLink relLink)
		{
			// Delegates to the anchor overload.
			Anchor anchor = relLink.Anchor;
			return getName(anchor);
		}

		#endregion

		#region スキーマロケーションの修正

		/**
		 * @param taxonomySet
		 * @param errHandler
		 */
		public static void fixSchemaLocation(TaxonomySet taxonomySet,
			XBRLErrorHandler errHandler)
		{
			// Applies the per-document fix to every schema and linkbase in the set, skipping
			// read-only documents.
			XBRLDocumentList xsList = taxonomySet.AllSchemas;
			
			for (int i = 0, l = xsList.size(); i < l; i++)
			{
				XMLSchema schema = (XMLSchema) xsList.get(i);
				
				if (!schema.ReadOnly)
				{
					fixSchemaLocation(schema, errHandler);
				}
			}

			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
			{
				XBRLDocumentList lbsList = taxonomySet.getAllLinkbases(linkType);
				
				for (int i = 0, l = lbsList.size(); i < l; i++)
				{
					Linkbase linkbase = (Linkbase) lbsList.get(i);
					if (!linkbase.ReadOnly)
					{
						fixSchemaLocation(linkbase, errHandler);
					}
				}
			}
		}

		/**
		 * 文書のスキーマロケーション属性値を，タクソノミセット内の
		 * スキーマの実際のシステムIDに合わせて修正する．
		 * 
		 * @param xbrlDoc
		 * @param errHandler
		 */
		public static void fixSchemaLocation(XBRLDocument xbrlDoc,
			XBRLErrorHandler errHandler)
		{
			// Rebuilds the document's schemaLocation. Existing namespace/location pairs are read
			// into an ordered map. Namespaces used by reference parts but missing from it are
			// added with their schema's location. Each entry is then corrected to point at the
			// schema the taxonomy set actually holds, and the attribute is written back in the
			// original order.
			TaxonomySet taxonomySet = getRelatedTaxonomySet(xbrlDoc);

			if ( taxonomySet == null )
			{
				//xbrlDocがtaxonomySetに属していない
				return;
			}
			// procNsSet makes each part namespace be considered once, even when many reference
			// parts use it.
			SetSupport procNsSet = new HashSetSupport();
			OrderedHashMap nsToSysIdMap = new OrderedHashMap();
      
			// Tokens are paired as namespace, location; an odd trailing token is dropped. For
			// example, "ns1 a.xsd ns2" keeps only ns1.
			String[] sl = Utils.split(xbrlDoc.SchemaLocation);
			int i=0;
			for (int limit = sl.Length / 2; i < limit; i++)
			{
				String ns = sl[i * 2];
				String systemId = sl[i * 2 + 1];

				nsToSysIdMap.put(ns, systemId);
			}

			XLinkDeclList xlinkDecls = xbrlDoc.XLinkDecls;
			i = 0;
			for (int limit = xlinkDecls.size(); i < limit; i++)
			{
				XLinkDecl xlinkDecl = xlinkDecls.get(i);

				// Only reference links are inspected, because their parts may use namespaces that
				// need a schemaLocation entry.
				if (((XLinkDeclInt) xlinkDecl).LinkType ==
					LinkType.LINK_TYPE_REFERENCE)
				{
					LinkInformationList linkInfos = xlinkDecl.LinkInformationList;
					for (int j = 0, jCnt = linkInfos.size(); j < jCnt; j++)
					{
						LinkInformation linkInfo = linkInfos.get(j);

						ResourceLinkModel resourceLinkModel =
							(ResourceLinkModel) linkInfo.OwnerLinkModel;

						if (resourceLinkModel != null)
						{
							Reference reference = (Reference) resourceLinkModel.Resource;
							PartList pl = reference.Parts;
							for (int k = 0, lk = pl.size(); k < lk; k++)
							{
								Part part = pl.get(k);
								String namespaceURI = part.NamespaceURI;

								// Unqualified parts and namespaces already handled are skipped.
								if (namespaceURI == null || procNsSet.Contains(namespaceURI))
								{
									continue;
								}
								procNsSet.Add(namespaceURI);

								// A namespace the document already lists is left for the
								// correction pass below; only missing ones are added here.
								if ( !nsToSysIdMap.containsKey(namespaceURI) )
								{
									XMLSchema refSchema = taxonomySet.getXMLSchema(namespaceURI);

									if (refSchema != null)
									{
										String refSysId = refSchema.SystemId;

										if (refSysId != null)
										{
											// The new location is relative to the document's own
											// system id when it has one, otherwise an escaped
											// absolute URI.
											String refSysIdSuffix = xbrlDoc.SystemId != null ?
												Utils.toEscapedRelativeURLString(xbrlDoc.SystemId, refSysId) :
												Utils.toEscapedAbsoluteURIString(refSysId);

											nsToSysIdMap.put(namespaceURI, refSysIdSuffix);

											// The document also gets the schema's prefix for the
											// namespace if it has none, and an xsi prefix, which
											// the schemaLocation attribute needs.
											if (xbrlDoc.getNamespacePrefix(namespaceURI) == null)
											{
												String prefix = refSchema.getNamespacePrefix(namespaceURI);
												if ( prefix != null )
												{
													xbrlDoc.putNamespacePrefix(namespaceURI, prefix);
												}
											}

											// The xsi prefix is added only when the document has
											// none; an existing one is kept.
											if (xbrlDoc.getNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI) == null)
											{
												xbrlDoc.putNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI, XBRLWords_Fields.W_XSI);
											}

											if (errHandler != null)
											{
												String[] parameters = new String[] {namespaceURI, refSysIdSuffix };
												XBRLErrorHandlerUtil.warning(errHandler, 
													new XBRLProcessorException(
													8233,
													parameters, null,
													null, xbrlDoc.SystemId, -1, -1));
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// Every entry, including those just added, is checked against the schema held by the
			// taxonomy set.
			IEnumerator nsIte = nsToSysIdMap.keys();
			while (nsIte.MoveNext())
			{
				String namespaceURI = (String) nsIte.Current;
				fixSchemaLocation_int(taxonomySet, xbrlDoc, 
					namespaceURI,  nsToSysIdMap, errHandler);
			}
			// The map keeps insertion order, so existing entries keep their position and new ones
			// follow.
			sl = new String[nsToSysIdMap.size() * 2];
			nsIte = nsToSysIdMap.keys();
			i = 0;
			while (nsIte.MoveNext())
			{
				String namespaceURI = (String) nsIte.Current;
				String refSysIdSuffix = (String) nsToSysIdMap.get(namespaceURI);
				
				sl[i * 2] = namespaceURI;
				sl[i * 2 + 1] = refSysIdSuffix;

				i++;
			}
			// With no entries the attribute is left as it was rather than set to an empty string.
			if ( sl.Length > 0 )
			{
				xbrlDoc.SchemaLocation = Utils.join(sl, " ");
			}
		}

		private static void fixSchemaLocation_int(TaxonomySet taxonomySet,
			XBRLDocument xbrlDoc, String nsURI, OrderedHashMap schemaLocationMap,
			XBRLErrorHandler errHandler)
		{
			// Namespaces without a schema in the set are left alone.
			XMLSchema schema = taxonomySet.getXMLSchema(nsURI);
			if (schema != null)
			{
				String xsSysId = schema.SystemId;
				String xbrlSchemaLocation = (String) schemaLocationMap.get(nsURI);
				String sysId = xbrlDoc.SystemId;
				
				if (xsSysId != null && xbrlSchemaLocation != null)
				{
					// Both sides are resolved to absolute URIs (the listed location against the
					// document's id when it has one) before comparison.
					String xsAbsUri = Utils.toAbsoluteURIString(xsSysId);
					String xbrlAbsUri = sysId != null ?
						Utils.toAbsoluteURIString(sysId, xbrlSchemaLocation) :
						Utils.toAbsoluteURIString(xbrlSchemaLocation);

					// Entries pointing at ignorable system ids, or already at the same place as
					// the schema, are not changed.
					if (!XBRLStringManager.isXbrlIgnorableSysId(xbrlAbsUri) &&
						!Utils.isSameURI(xsAbsUri, xbrlAbsUri))
					{
						// A file: schema is written relative to a document that has its own id, as
						// computed by Utils.toEscapedRelativeURLString; otherwise the schema's
						// escaped absolute URI is written. The warning lists the old and new
						// locations.
						String xbrlSysId = sysId != null && xsAbsUri.StartsWith("file:/") ?
							Utils.toEscapedRelativeURLString(sysId, xsSysId) :
							Utils.toEscapedAbsoluteURIString(xsSysId);
						
						schemaLocationMap.put(nsURI, xbrlSysId);

						if (errHandler != null)
						{
							String[] parameters = new String[] { nsURI, xbrlSchemaLocation, xbrlSysId };
							XBRLErrorHandlerUtil.warning(errHandler,
								new XBRLProcessorException(
								8234,
								parameters, null,
								null, sysId, -1, -1));
						}
					}
				}
			}
		}

		/**
		 * @param taxonomySet
		 * @param errHandler
		 */
		public static void fixXbrlStdSchemaSystemId(TaxonomySet taxonomySet,
			XBRLErrorHandler errHandler)
		{
			// Repairs standard XBRL schema locations across the set. Writable schemas fix the
			// system ids of their base schemas and their own schemaLocation; writable linkbases
			// fix only their schemaLocation. procDocSet is shared across all schemas so each base
			// schema is handled once.
			SetSupport procDocSet = new HashSetSupport();

			XBRLDocumentList xsList = taxonomySet.AllSchemas;
			
			for (int i = 0, l = xsList.size(); i < l; i++)
			{
				XMLSchema schema = (XMLSchema) xsList.get(i);
				
				if (!schema.ReadOnly)
				{
					// The shared set carries over between schemas, so a base schema imported by
					// several schemas is fixed only at its first importer.
					fixXbrlStdSchemaSystemId(schema, errHandler, procDocSet);
				}
			}

			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
			{
				XBRLDocumentList lbsList = taxonomySet.getAllLinkbases(linkType);
				
				for (int i = 0, l = lbsList.size(); i < l; i++)
				{
					Linkbase linkbase = (Linkbase) lbsList.get(i);
					if (!linkbase.ReadOnly)
					{
						fixXbrlStdSchemaLocation(linkbase, errHandler);
					}
				}
			}
		}

		/**
		 * @param schema
		 * @param errHandler
		 */
		public static void fixXbrlStdSchemaSystemId(XMLSchema schema,
			XBRLErrorHandler errHandler)
		{
			// Called alone, this overload has no shared set, so every base schema is handled.
			fixXbrlStdSchemaSystemId(schema, errHandler, null);
		}

		/**
		 * @param linkbase
		 * @param errHandler
		 */
		public static void fixXbrlStdSchemaSystemId(Linkbase linkbase,
			XBRLErrorHandler errHandler)
		{
			fixXbrlStdSchemaLocation(linkbase, errHandler);
		}

		/**
		 * @param instance
		 * @param errHandler
		 */
		public static void fixXbrlStdSchemaSystemId(Instance instance,
			XBRLErrorHandler errHandler)
		{
			// Each schema the instance uses has its system id fixed, with the instance named in
			// the warning, before the instance's own schemaLocation is fixed.
			XBRLDocumentList schemaList = instance.Schemas;
			for (int i = 0, l = schemaList.size(); i < l; i++)
			{
				XMLSchema schema = (XMLSchema) schemaList.get(i);

				fixXbrlStdSchemaImport(instance, schema, errHandler);
			}

			fixXbrlStdSchemaLocation(instance, errHandler);
		}

		/**
		 * @param schema
		 * @param errHandler
		 * @param procDocSet
		 */
		private static void fixXbrlStdSchemaSystemId(
			XMLSchema schema, XBRLErrorHandler errHandler, SetSupport procDocSet)
		{
			// Each base schema not yet handled gets its system id fixed; procDocSet, when given,
			// records it so later calls skip it.
			XBRLDocumentList bsList = schema.BaseSchemas;
			for (int i = 0, l = bsList.size(); i < l ; i++)
			{
				XMLSchema baseSchema = (XMLSchema) bsList.get(i);

				// A null procDocSet disables the skipping entirely.
				if ((procDocSet != null) && procDocSet.Contains(baseSchema))
				{
					continue;
				}
				else if (procDocSet != null)
				{
					procDocSet.Add(baseSchema);
				}

				fixXbrlStdSchemaImport(schema, baseSchema, errHandler);
			}
			
			// Schemas in ignorable namespaces keep their schemaLocation unchanged.
			if (!XBRLStringManager.isXbrlIgnorableNsURI(schema.TargetNamespace))
			{
				fixXbrlStdSchemaLocation(schema, errHandler);
			}
		}
		
		/**
		 * @param pXbrlDoc
		 * @param cSchema
		 * @param errHandler
		 */
		private static void fixXbrlStdSchemaImport(XBRLDocument pXbrlDoc, 
			XMLSchema cSchema, XBRLErrorHandler errHandler)
		{
			// Replaces the schema's own system id when getFixedXbrlStdSchemaSystemId supplies one,
			// and warns with unescaped old and new values, naming the importing document.
			String tns = cSchema.TargetNamespace;
			String xsSysId = cSchema.SystemId;
			String fixedXsSysId = getFixedXbrlStdSchemaSystemId(tns, xsSysId);
			
			if (fixedXsSysId != null)
			{
				// This changes the shared schema object, so every document using it sees the new
				// id.
				cSchema.SystemId = fixedXsSysId;

				if (errHandler != null)
				{
					String sysId = pXbrlDoc.SystemId;
					String[] parameters = new String[] { 
						Utils.toUnescapedURIString(xsSysId), 
						Utils.toUnescapedURIString(fixedXsSysId) };
					XBRLErrorHandlerUtil.warning(errHandler,
						new XBRLProcessorException(
						8241,
						parameters, new Object[] { pXbrlDoc },
						null, sysId, -1, -1));
				}
			}
		}
		
		/**
		 * @param xbrlDoc
		 * @param errHandler
		 */
		private static void fixXbrlStdSchemaLocation(
			XBRLDocument xbrlDoc, XBRLErrorHandler errHandler)
		{
			// Rewrites only the location halves of the schemaLocation pairs, and only for
			// namespaces that getFixedXbrlStdSchemaSystemId covers.
			String[] sl = Utils.split(xbrlDoc.SchemaLocation);
			bool modified = false;

			// As in fixSchemaLocation, an odd trailing token is outside the pairs and is kept as
			// it is when the list is joined again.
			for (int i = 0, limit = sl.Length / 2; i < limit; i++)
			{
				String ns = sl[i * 2];
				String xsSysId = sl[i * 2 + 1];
				String fixedXsSysId = getFixedXbrlStdSchemaSystemId(ns, xsSysId);

				if (fixedXsSysId != null)
				{
					sl[i * 2 + 1] = fixedXsSysId;

					if (errHandler != null)
					{
						String sysId = xbrlDoc.SystemId;
						String[] parameters = new String[] { 
							Utils.toUnescapedURIString(xsSysId), 
							Utils.toUnescapedURIString(fixedXsSysId) };
						XBRLErrorHandlerUtil.warning(errHandler,
							new XBRLProcessorException(
							8242,
							parameters, new Object[] { xbrlDoc },
							null, sysId, -1, -1));
					}
		
					modified = true;
				}
			}
			
			// The attribute is written back only when at least one location changed, so untouched
			// documents keep their original spacing.
			if (modified)
			{
				xbrlDoc.SchemaLocation = Utils.join(sl, " ");
			}
		}
		
		/**
		 * @param namespace_Renamed
		 * @param xsSysId
		 * @return
		 */
		private static String getFixedXbrlStdSchemaSystemId(String namespace_Renamed, 
			String xsSysId)
		{
			if (namespace_Renamed != null && xsSysId != null)
			{
				if (XBRLStringManager.isXbrlIgnorableNsURI(namespace_Renamed))
				{
					String fixedXsSysId = XBRLStringManager.getDefaultSystemId(namespace_Renamed);
					if ( fixedXsSysId != null && fixedXsSysId.StartsWith("http://") &&
									!Utils.isSameURI(xsSysId, fixedXsSysId))
					{
						return fixedXsSysId;
					}
				}
			}
			
			return null;
		}
		
		/**
		 * @param sysId
		 */
		private static String toEscapedAbsoluteURIString(String sysId)
		{
			// Same conversion as the Utils method, but a URI or I/O failure returns the input
			// unchanged, so comparisons with unusual ids still run.
			try
			{
				sysId = Utils.toEscapedAbsoluteURIString(sysId);
			}
			catch (System.UriFormatException)
			{}
			catch (IOException) 
			{}
    
			return sysId;
		}

		/**
		 * @param xbrlDoc
		 * @param namespace_Renamed
		 * @param prefix
		 * @param errHandler
		 */
		public static void reportWarning_WARNING_PREFIX_ADDED(XBRLDocument xbrlDoc, 
			String namespace_Renamed, String prefix, XBRLErrorHandler errHandler)
		{
			// Warns that a prefix was added for a namespace; without a handler it does nothing.
			if (errHandler != null)
			{
				String systemId = xbrlDoc.SystemId;
				
				XBRLErrorHandlerUtil.warning(errHandler, 
					new XBRLProcessorException(
					8243,
					new String[] { namespace_Renamed, prefix },
					new Object[] { xbrlDoc }, 
					null, systemId, -1, -1));
			}
		}

		#endregion

		/**
		 * @param xbrlDoc
		 * @param sysId
		 * @param procInfo
		 * @return
		 */
		public static bool isContainedInInstanceOrTaxonomySet(
			XBRLDocument xbrlDoc, String sysId, ProcessInformation procInfo)
		{
			// The process maps, keyed by system id, are checked first. After that come the
			// document itself and the documents of its taxonomy set, compared with isSameURI using
			// procInfo's cache of escaped absolute URIs.
			if (procInfo.sysIdToInstanceMap.Contains(sysId) ||
				procInfo.sysIdToSchemaMap.Contains(sysId) ||
				procInfo.sysIdToLbMap.Contains(sysId))
			{
				return true;
			}
			
			// The document's own id counts as contained.
			if (Utils.isSameURI(xbrlDoc.SystemId, sysId, procInfo.orgUriToEscapedAbsoluteUriMap))
			{
				return true;
			}
			
			// A document without a taxonomy set is passed on as a null set to the overload below.
			TaxonomySet taxonomySet = getRelatedTaxonomySet(xbrlDoc);
			return isContainedInInstanceOrTaxonomySet(taxonomySet, sysId, procInfo);
		}

		/**
		 * @param taxonomySet
		 * @param sysId
		 * @param procInfo
		 * @return
		 */
		public static bool isContainedInInstanceOrTaxonomySet(
			TaxonomySet taxonomySet, String sysId, ProcessInformation procInfo)
		{
			// This overload checks only the schema and linkbase maps, not the instance map, before
			// comparing against every schema and linkbase of the set.
			if (procInfo.sysIdToSchemaMap.Contains(sysId) ||
				procInfo.sysIdToLbMap.Contains(sysId))
			{
				return true;
			}
			
			XBRLDocumentList schemaList = taxonomySet.AllSchemas;
			
			for (int i = 0, l = schemaList.size(); i < l; i++)
			{
				XBRLDocument schema = schemaList.get(i);
				if (Utils.isSameURI(schema.SystemId, sysId, procInfo.orgUriToEscapedAbsoluteUriMap))
				{
					return true;
				}
			}

			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
			{
				XBRLDocumentList linkList = taxonomySet.getAllLinkbases(linkType);
				for (int i = 0, l = linkList.size(); i < l; i++)
				{
					XBRLDocument linkbase = linkList.get(i);
					if (Utils.isSameURI(linkbase.SystemId, sysId, procInfo.orgUriToEscapedAbsoluteUriMap))
					{
						return true;
					}
				}
			}
			return false;
		}

		#endregion

		/**
		 * @param taxonomySet
		 * @param errHandler
		 */
		public static void removeUnusedRoleRefs(TaxonomySet taxonomySet,
			XBRLErrorHandler errHandler)
		{
			// Applies the per-document cleanup to every writable schema and linkbase of the set.
			XBRLDocumentList xsList = taxonomySet.AllSchemas;
			
			for (int i = 0, l = xsList.size(); i < l; i++)
			{
				XMLSchema schema = (XMLSchema) xsList.get(i);
				
				if (!schema.ReadOnly)
				{
					removeUnusedRoleRefs(schema, errHandler);
				}
			}

			for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_USER_DEFINED; linkType++)
			{
				XBRLDocumentList lbsList = taxonomySet.getAllLinkbases(linkType);
				
				for (int i = 0, l = lbsList.size(); i < l; i++)
				{
					Linkbase linkbase = (Linkbase) lbsList.get(i);
					if (!linkbase.ReadOnly)
					{
						removeUnusedRoleRefs(linkbase, errHandler);
					}
				}
			}
		}

		/**
		 * @param xbrlDoc
		 * @param errHandler
		 */
		public static void removeUnusedRoleRefs(XBRLDocument xbrlDoc,
			XBRLErrorHandler errHandler)
		{
			// Iterates over a copy, so removals through removeReferencedRoleType do not disturb
			// the loop indices.
			ArrayList roleTypes = asList(xbrlDoc.ReferencedRoleTypes);
			
			for (int i = 0, l = roleTypes.Count; i < l; i++)
			{
				RoleType roleType = (RoleType) roleTypes[i];
				String roleURI = roleType.RoleURI;
				
				// Role types with a null URI, such as those cleared by the FixRoleTypes methods,
				// are never removed here. Each removal is reported as a warning naming the role
				// URI.
				if (roleURI != null && !xbrlDoc.isRoleUsed(roleURI))
				{
					xbrlDoc.removeReferencedRoleType(roleType);

					if (errHandler != null)
					{
						String systemId = xbrlDoc.SystemId;
						String[] parameters = new String[] { roleURI };
						XBRLErrorHandlerUtil.warning(errHandler,
							new XBRLProcessorException(
							8244,
							parameters, new Object[] { xbrlDoc, roleURI }, 
							null, systemId, -1, -1));
					}
				}
			}
			
			// Same cleanup and warning for arcrole types that the document references but does not
			// use.
			ArrayList arcroleTypes = asList(xbrlDoc.ReferencedArcroleTypes);
			for (int i = 0, l = arcroleTypes.Count; i < l; i++)
			{
				ArcroleType arcroleType = (ArcroleType) arcroleTypes[i];
				String arcroleURI = arcroleType.ArcroleURI;
				
				if (arcroleURI != null && !xbrlDoc.isArcroleUsed(arcroleURI))
				{
					xbrlDoc.removeReferencedArcroleType(arcroleType);

					if (errHandler != null)
					{
						String systemId = xbrlDoc.SystemId;
						String[] parameters = new String[] { arcroleURI };
						XBRLErrorHandlerUtil.warning(errHandler,
							new XBRLProcessorException(
							8245,
							parameters, new Object[] { xbrlDoc, arcroleURI }, 
							null, systemId, -1, -1));
					}
				}
			}
		}

		/**
		 * @param roleTypeList
		 * @return
		 */
		private static ArrayList asList(RoleTypeList roleTypeList)
		{
			//RoleTypeListをArrayListの形に変換する作業
			ArrayList al = new ArrayList(roleTypeList.size());
			// Copies the entries into a new ArrayList in list order.
			for (int i = 0, l = roleTypeList.size(); i < l; i++)
			{
				RoleType roleType = roleTypeList.get(i);
				al.Add(roleType);
			}
			return al;
		}

		/**
		 * @param arcroleTypeList
		 * @return
		 */
		private static ArrayList asList(ArcroleTypeList arcroleTypeList)
		{
			//ArcroleTypeListをArrayListの形に変換する作業
			ArrayList al = new ArrayList(arcroleTypeList.size());
			// Copies the arcrole types into a new ArrayList in list order.
			for (int i = 0, l = arcroleTypeList.size(); i < l; i++)
			{
				ArcroleType arcroleType = arcroleTypeList.get(i);
				al.Add(arcroleType);
			}
			return al;
		}

		/**
		 * @param xbrlDoc
		 * @param elem
		 * @param dupPrefixSet
		 * @return null if nothing to embed
		 */
		public static NamespacePrefixMap getNamespacePrefixMapForDuplication(
			XBRLDocument xbrlDoc, XmlElement elem, SetSupport dupPrefixSet)
		{
			// Collects the bindings in scope of elem whose prefix is duplicated and which differ
			// from the document's own binding for that prefix, or which the document lacks. These
			// are the declarations a copy of the element would need. Null means nothing to embed.
			Common.Impl.NamespacePrefixMapImpl map = null;

			// The bindings come from XMLUtils.getNamespaceBindMap for the element, keyed by
			// prefix.
			IDictionary xdMap = XMLUtils.getNamespaceBindMap(elem, true);
			IEnumerator prefixes = xdMap.Keys.GetEnumerator();
			while ( prefixes.MoveNext() )
			{
				String prefix = (String) prefixes.Current;
				String namespace_Renamed = (String) xdMap[prefix];

				if ( dupPrefixSet.Contains(prefix) )
				{
					String loadNamespace = xbrlDoc.getNamespaceURI(prefix);
					// Recorded when the document has no binding for the prefix, when the element
					// undeclares it (empty) while the document binds it, or when the two
					// namespaces differ. For example, an element binding a to urn:x, with a bound
					// to urn:y in the document, records a to urn:x.
					if (loadNamespace == null ||
					    ( namespace_Renamed.Length == 0 && loadNamespace.Length > 0 ) ||
					    !namespace_Renamed.Equals(loadNamespace))
					{
						if ( map == null )
						{ 
							map = new Common.Impl.NamespacePrefixMapImpl();
						}
						map.putNamespace(prefix, namespace_Renamed);
					}
				}
			}

			// The map is created only at the first difference, which is why a null result means
			// none.
			return map;
		}

		/**
		 * @param elem
		 * @param prefixMap
		 */
		public static void embedNamespacePrefixMapForDuplication(XmlElement elem, NamespacePrefixMap prefixMap)
		{
			// Writes each collected binding onto elem as a namespace declaration.
			IEnumerator prefixes = prefixMap.Prefixes;
      
			while ( prefixes.MoveNext() )
			{
				String prefix = (String) prefixes.Current;
				String namespace_Renamed = prefixMap.getNamespace(prefix);

				// The empty prefix becomes a default namespace declaration; other prefixes become
				// xmlns:prefix.
				if (prefix.Length == 0)
				{
					XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNS, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, namespace_Renamed);
				}
				else
				{
					XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XMLNSC + prefix, XBRLNamespaceURIs_Fields.XMLNS_NS_URI, namespace_Renamed);
				}
			}
		}

		#region DMから外部ファイルを作成するとき用の便利メソッド

		/**
		 * @param xbrlDoc
		 * @return
		 */
		public static XBRLValidator getValidator(XBRLDocument xbrlDoc)
		{
			// The validator belongs to the related taxonomy set; a document without one, or of an
			// unrecognised type, yields null.
			TaxonomySetImpl taxonomySet = getRelatedTaxonomySet(xbrlDoc);

			XBRLValidator validator = taxonomySet != null ? taxonomySet.Validator : null;

			return validator;
		}

		#endregion

	}
}
