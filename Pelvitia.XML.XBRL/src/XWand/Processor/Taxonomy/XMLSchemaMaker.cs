/*
 * Turns an in-memory XMLSchema model into a DOM document holding the matching xs:schema, checking
 * the model as it goes and reporting problems through the inherited error handler. process binds a
 * node type resolver taken from the schema's validator. process_sub then builds the root element,
 * its attributes and namespace declarations, and appends content in a fixed order: the annotation
 * with linkbase references, role and arcrole types and embedded links; then imports and includes;
 * then element, attribute, type, group and attribute group declarations; and last, foreign
 * top-level elements copied from the parsed source. This class owns six link makers, one per link
 * kind, passes every configuration change on to them, and has them write the links placed inside
 * the schema's appinfo. When a QName's namespace has no prefix, a preferred prefix is registered
 * on the schema with a warning, so namespace declarations are embedded on the root both before and
 * after the content.
 */
using static Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;
using static Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;
using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Processor.user;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Util;
using static Pelvitia.XML.XBRL.XWand.Util.XMLUtils;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	/// <summary>
	/// make an XML Schema.
	/// </summary>
	public sealed class XMLSchemaMaker : MakerBase, XBRLNamespaceURIs, XBRLWords
	{
		//
		// inner classes
		//
		/// <summary>
		/// Internal class only used to accept global elements/attributes.
		/// </summary>
		private class AnonymousClassQNameFilter : QNameFilter
		{
			/// <summary>
			/// Local names that are rejected when they carry no namespace. The set is built once in
			/// the static constructor, and this filter never changes it.
			/// </summary>
			private SetSupport ngAttrSet;
			
			public AnonymousClassQNameFilter(SetSupport ngAttrSet)
			{
				this.ngAttrSet = ngAttrSet;
			}
			
			/// <summary>
			/// Rejects an attribute only when its namespace is null or empty and its local name is
			/// in the set. For example, an unqualified maxOccurs is dropped, while an attribute
			/// with that same local name in any non-empty namespace is accepted.
			/// </summary>
			public bool accept(string namespaceURI, string localName)
			{
				bool ng = ((System.Object) namespaceURI == null || namespaceURI.Length == 0) && ngAttrSet.Contains(localName);
				return !ng;
			}
		}
		
		//
		// fields
		//
		private static QNameFilter QNAME_FILTER_GLOBAL_ELEM_ATTR;
		/// <summary>
		/// Child makers, one per link kind, all built from the same parser, transformer, error
		/// handler and entity resolver as this maker. The overriding setters below forward their
		/// values to these makers, and embedLinks_sub calls them in a fixed order.
		/// </summary>
		private PresentationLinkMaker plMaker;
		private CalculationLinkMaker clMaker;
		private DefinitionLinkMaker dlMaker;
		private LabelLinkMaker llMaker;
		private ReferenceLinkMaker rlMaker;
		private UserRelationLinkMaker ulMaker;
		/// <summary>
		/// Turns on the warning in embedElementDecl for item or tuple declarations that lack an id
		/// attribute declaration. It stays false until IdAttrDeclCheckEnabled is set.
		/// </summary>
		private bool m_idAttrDeclCheck;
		/// <summary>
		/// Resolver handed to the XMLUtils helpers while a document is being built. process sets it
		/// from the schema's validator and clears it in a finally block, so it is null between
		/// calls and also during a call that finds no validator. Because it lives on the instance,
		/// calls to process on one maker must not overlap.
		/// </summary>
		private XMLUtils.NodeTypeResolver m_nodeTypeResolver;
		
		//
		// implementation of inner classes
		//
		static XMLSchemaMaker()
		{
			{
				// These are the unqualified attribute names that a global element declaration must
				// not carry. embedElementDecl uses the filter built from them when it copies user
				// attributes onto a top-level xs:element.
				SetSupport ngAttrSet = new HashSetSupport();
				ngAttrSet.Add(W_FORM);
				ngAttrSet.Add(W_MAX_OCCURS);
				ngAttrSet.Add(W_MIN_OCCURS);
				QNAME_FILTER_GLOBAL_ELEM_ATTR = new AnonymousClassQNameFilter(ngAttrSet);
			}
		}
		
		//
		// constructors
		//
		public XMLSchemaMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver):base(parser, transformer, errHandler, entResolver)
		{
			// The same four objects are shared with all six link makers. Replacing one of them
			// later needs the matching setter below, which keeps every maker aligned.
			plMaker = new PresentationLinkMaker(parser, transformer, errHandler, entResolver);
			clMaker = new CalculationLinkMaker(parser, transformer, errHandler, entResolver);
			dlMaker = new DefinitionLinkMaker(parser, transformer, errHandler, entResolver);
			llMaker = new LabelLinkMaker(parser, transformer, errHandler, entResolver);
			rlMaker = new ReferenceLinkMaker(parser, transformer, errHandler, entResolver);
			ulMaker = new UserRelationLinkMaker(parser, transformer, errHandler, entResolver);
			// The id attribute declaration check is off by default.
			m_idAttrDeclCheck = false;
		}
		
		//
		// methods
		//
		
		// doc$ inherit
		public override DocumentBuilder DocumentBuilder
		{
			// Sets the base and all six link makers together, so every part of the output is built
			// with the same document builder.
			set
			{
				base.DocumentBuilder = value;
				plMaker.DocumentBuilder = value;
				clMaker.DocumentBuilder = value;
				dlMaker.DocumentBuilder = value;
				llMaker.DocumentBuilder = value;
				rlMaker.DocumentBuilder = value;
				ulMaker.DocumentBuilder = value;
			}
			
		}
		// doc$ inherit
		public override Transformer Transformer
		{
			set
			{
				// Kept in step across the base and all link makers, in the same way as
				// DocumentBuilder.
				base.Transformer = value;
				plMaker.Transformer = value;
				clMaker.Transformer = value;
				dlMaker.Transformer = value;
				llMaker.Transformer = value;
				rlMaker.Transformer = value;
				ulMaker.Transformer = value;
			}
			
		}
		// doc$ inherit
		public override XBRLErrorHandler ErrorHandler
		{
			set
			{
				// Every maker reports through the same handler, so warnings and errors from the
				// embedded links end up alongside those raised here.
				base.ErrorHandler = value;
				plMaker.ErrorHandler = value;
				clMaker.ErrorHandler = value;
				dlMaker.ErrorHandler = value;
				llMaker.ErrorHandler = value;
				rlMaker.ErrorHandler = value;
				ulMaker.ErrorHandler = value;
			}
			
		}
		// doc$ inherit
		public override XBRLEntityResolver EntityResolver
		{
			set
			{
				// Forwarded to the base and all six link makers.
				base.EntityResolver = value;
				plMaker.EntityResolver = value;
				clMaker.EntityResolver = value;
				dlMaker.EntityResolver = value;
				llMaker.EntityResolver = value;
				rlMaker.EntityResolver = value;
				ulMaker.EntityResolver = value;
			}
			
		}
		// doc$ inherit
		public override bool XMLBase
		{
			set
			{
				// Forwarded to the base and all six link makers, in the same order as the other
				// setters.
				base.XMLBase = value;
				plMaker.XMLBase = value;
				clMaker.XMLBase = value;
				dlMaker.XMLBase = value;
				llMaker.XMLBase = value;
				rlMaker.XMLBase = value;
				ulMaker.XMLBase = value;
			}
			
		}
		/// <summary>
		/// Sets the flag which controls whether cycles in extension relationships are checked.
		/// </summary>
		/// <value>
		/// a boolean value which controls whether cycles in extension relationships are checked.
		/// </value>
		public bool CheckCycles
		{
			set
			{
				// Only the presentation, calculation, definition and user relation makers receive
				// this flag. The label and reference makers and the base are left unchanged.
				plMaker.CheckCycles = value;
				clMaker.CheckCycles = value;
				dlMaker.CheckCycles = value;
				ulMaker.CheckCycles = value;
			}
			
		}
		// doc$ inherit
		public override IList Comments
		{
			set
			{
				// The same list object goes to the base and to every link maker; no copy is made
				// here.
				base.Comments = value;
				plMaker.Comments = value;
				clMaker.Comments = value;
				dlMaker.Comments = value;
				llMaker.Comments = value;
				rlMaker.Comments = value;
				ulMaker.Comments = value;
			}
			
		}
		// doc$ inherit
		public override bool OutputRelativePath
		{
			set
			{
				// Forwarded everywhere, so import and include schemaLocation values and the link
				// makers' output follow the same relative-or-absolute choice.
				base.OutputRelativePath = value;
				plMaker.OutputRelativePath = value;
				clMaker.OutputRelativePath = value;
				dlMaker.OutputRelativePath = value;
				llMaker.OutputRelativePath = value;
				rlMaker.OutputRelativePath = value;
				ulMaker.OutputRelativePath = value;
			}
			
		}
		// doc$ inherit
		public override bool OutputVerboseXML
		{
			set
			{
				// Forwarded to the base and all link makers. embedContentType separately tests
				// m_outputVerboseXML when it picks the explicit complexContent form.
				base.OutputVerboseXML = value;
				plMaker.OutputVerboseXML = value;
				clMaker.OutputVerboseXML = value;
				dlMaker.OutputVerboseXML = value;
				llMaker.OutputVerboseXML = value;
				rlMaker.OutputVerboseXML = value;
				ulMaker.OutputVerboseXML = value;
			}
			
		}
		/// <summary>
		/// Sets the flag which controls whether the <code>Id</code> attribute declaration check is enabled.
		/// </summary>
		/// <value>
		/// specify <code>true</code> to enable the check.
		/// specify <code>false</code> to disable it.
		/// </value>
		public bool IdAttrDeclCheckEnabled
		{
			set
			{
				// Only this class reads the flag; the link makers have no counterpart for it.
				m_idAttrDeclCheck = value;
			}
		}
		// doc$ inherit
		public override bool ReportMessage
		{
			set
			{
				// Forwarded to the base and all six link makers.
				base.ReportMessage = value;
				plMaker.ReportMessage = value;
				clMaker.ReportMessage = value;
				dlMaker.ReportMessage = value;
				llMaker.ReportMessage = value;
				rlMaker.ReportMessage = value;
				ulMaker.ReportMessage = value;
			}
			
		}
		// doc$ inherit
		public override bool EmbedCopyrightEnabled
		{
			set
			{
				// Forwarded to the base and all six link makers.
				base.EmbedCopyrightEnabled = value;
				plMaker.EmbedCopyrightEnabled = value;
				clMaker.EmbedCopyrightEnabled = value;
				dlMaker.EmbedCopyrightEnabled = value;
				llMaker.EmbedCopyrightEnabled = value;
				rlMaker.EmbedCopyrightEnabled = value;
				ulMaker.EmbedCopyrightEnabled = value;
			}
			
		}
		// doc$ inherit
		public override bool OmitDefaultAttribute
		{
			set
			{
				// Forwarded to every maker. In this class, the m_omitDefAttr tests make the same
				// kind of choice: an attribute holding its default value is written only when it
				// is marked as specified and m_omitDefAttr is false.
				base.OmitDefaultAttribute = value;
				plMaker.OmitDefaultAttribute = value;
				clMaker.OmitDefaultAttribute = value;
				dlMaker.OmitDefaultAttribute = value;
				llMaker.OmitDefaultAttribute = value;
				rlMaker.OmitDefaultAttribute = value;
				ulMaker.OmitDefaultAttribute = value;
			}
			
		}
		// doc$ inherit
		override protected internal XMLUtils.NodeTypeResolver NodeTypeResolver
		{
			get
			{
				// Null outside process, and null during a call whose schema yields no validator.
				return m_nodeTypeResolver;
			}
			
		}
		// doc$ inherit
		public override short XLinkElementOrder
		{
			get
			{
				// Reads back only the base value; the setter keeps all seven makers in step.
				return base.XLinkElementOrder;
			}
			set
			{
				short xLinkElementOrder = value;
				
				base.XLinkElementOrder = xLinkElementOrder;
				plMaker.XLinkElementOrder = xLinkElementOrder;
				clMaker.XLinkElementOrder = xLinkElementOrder;
				dlMaker.XLinkElementOrder = xLinkElementOrder;
				llMaker.XLinkElementOrder = xLinkElementOrder;
				rlMaker.XLinkElementOrder = xLinkElementOrder;
				ulMaker.XLinkElementOrder = xLinkElementOrder;
			}
			
		}
		
		/// <summary>
		/// XMLスキーマをあらわす文書を生成する。
		/// </summary>
		/// <param name="schema">出力するXMLスキーマ</param>
		/// <exception cref="XBRLProcessorException">XMLスキーマの作成に失敗した場合はスローされます。
		/// </exception>
		/// <returns>XMLスキーマをあらわすXMLの文書オブジェクトモデル (DOM)。
		/// </returns>
		public System.Xml.XmlDocument process(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema)
		{
			// Reports informational messages by default. The two-argument overload does the work.
			return process(schema, true);
		}
		
		/// <summary>
		/// XMLスキーマをあらわす文書を生成する。
		/// </summary>
		/// <param name="schema">出力するXMLスキーマ</param>
		/// <param name="informative">情報メッセージを報告するかどうかのフラグ</param>
		/// <exception cref="XBRLProcessorException">XMLスキーマの作成に失敗した場合はスローされます。
		/// </exception>
		/// <returns>XMLスキーマをあらわすXMLの文書オブジェクトモデル (DOM)。
		/// </returns>
		public System.Xml.XmlDocument process(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, bool informative)
		{
			// A resolver is created only when the schema yields a validator. Otherwise the field
			// keeps the null left by the previous call's finally block.
			XBRLValidator validator = XBRLUtils.getValidator(schema);
			if (validator != null)
			{
				m_nodeTypeResolver = new NodeTypeResolverImpl(validator);
			}
			try
			{
				// Clearing the resolver in finally means a build that throws does not leave a
				// resolver bound to this schema for the next call.
				return process_sub(schema, informative);
			}
			finally
			{
				m_nodeTypeResolver = null;
			}
		}
		
		/// <summary>
		/// Builds the whole document. It checks the system id, creates the root with its attributes
		/// and namespace declarations, then appends the content in a fixed order in which imports
		/// and includes come before all declarations.
		/// </summary>
		private System.Xml.XmlDocument process_sub(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, bool informative)
		{
			System.String schemaSystemId = schema.SystemId;
			System.String targetNamespace = schema.TargetNamespace;
			System.String attrFormDef = schema.AttributeFormDefault;
			System.String elemFormDef = schema.ElementFormDefault;
			System.String blockDef = schema.BlockDefault;
			System.String finalDef = schema.FinalDefault;
			System.String version = schema.Version;
			UserAttrList attrs = schema.UserAttrs;
			
			// check
			if (((System.Object) schemaSystemId == null) || (schemaSystemId.Length == 0))
			{
				// A schema with no system id is reported as fatal, because the import and include
				// paths are computed from it.
				System.String[] args = null;
				System.Object[] generalNodeInfo = new System.Object[]{schema};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_UNKNOWN_XMLSTREAM_PRODUCER, args, generalNodeInfo));
			}
			
			// document
			System.Xml.XmlDocument doc;
			// The parser object is shared with all six link makers, so document creation on it is
			// serialized.
			lock(parser)
			{
				doc = parser.newDocument();
			}
			
			// prolog
			embedProlog(doc, schema);
			
			// root element
			System.Xml.XmlElement root =
					createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_SCHEMA);
			// The root is attached before its attributes are set, and all later steps append under
			// it.
			doc.AppendChild(root);
			
			// attrs
			if (((System.Object) targetNamespace != null) && (targetNamespace.Length > 0))
			{
				// The target namespace is written when non-empty. Otherwise a warning is raised
				// that names only the file part of the system id, unescaped.
				setAttributeNS(schema, root, W_EMPTY, W_TARGETNAMESPACE, targetNamespace);
			}
			else
			{
				System.String fileNameWithDotXml = Utils.toUnescapedURIString(Utils.getFileName(schemaSystemId));
				System.String[] args = new System.String[]{fileNameWithDotXml};
				System.Object[] generalNodeInfo = new System.Object[]{schema};
				XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(XBRLCodeAndSeverity.WARNING_NO_TARGET_NAMESPACE, args, generalNodeInfo, null, schemaSystemId, - 1, - 1));
			}

            System.String schemaLocation = schema.SchemaLocation;
			// Only when the model has a schemaLocation: the value is validated, an xsi prefix
			// declaration is added to the root, and the value is normalized and escaped before
			// being written as xsi:schemaLocation.
			if (schema.SchemaLocation != null)
			{
				ValidationUtils.validateSchemaLocation(schema, schemaLocation, errHandler);				
				System.String xmlSchemaNsPrefix = getXmlSchemaInstancePrefix(schema);
				setAttributeNS(schema, root, XMLNS_NS_URI, xmlSchemaNsPrefix, XML_SCHEMA_INSTANCE_NS_URI);
				setAttributeNS(schema, root, XML_SCHEMA_INSTANCE_NS_URI, W_SCHEMALOCATION, XMLUtils.normalizeAndEscapeSchemaLocation(schemaLocation));
			}
			if (schema.Id != null)
			{
				setAttributeNS(schema, root, W_EMPTY, W_ID, schema.Id);
			}
			if (schema.Language != null)
			{
				// xml:lang and xml:base go into the XML namespace through XMLUtils.SetAttribute,
				// and the base URI is escaped first.
				XMLUtils.SetAttribute(root, W_XML_LANG, XML_NS_URI, schema.Language);
			}
			if (schema.BaseURI != null)
			{
				XMLUtils.SetAttribute(root, W_XML_BASE, XML_NS_URI, Utils.toEscapedURIString(schema.BaseURI));
			}
			// attributeFormDefault is written when it differs from unqualified, or when it is
			// specified and defaults are not omitted. For example, qualified is always written, an
			// explicit unqualified is written only while m_omitDefAttr is false, and an
			// unspecified unqualified is never written.
			if (!XMLSchema_Fields.FORM_UNQUALIFIED.Equals(attrFormDef) || (schema.AttributeFormDefaultSpecified && !m_omitDefAttr))
			{
				setAttributeNS(schema, root, W_EMPTY, W_ATTR_FORM_DEF, attrFormDef);
			}
			// elementFormDefault follows the same rule as attributeFormDefault.
			if (!XMLSchema_Fields.FORM_UNQUALIFIED.Equals(elemFormDef) || (schema.ElementFormDefaultSpecified && !m_omitDefAttr))
			{
				setAttributeNS(schema, root, W_EMPTY, W_ELEM_FORM_DEF, elemFormDef);
			}
			// blockDefault, finalDefault and version are each written only when non-empty.
			if ((System.Object) blockDef != null && blockDef.Length > 0)
			{
				setAttributeNS(schema, root, W_EMPTY, W_BLOCK_DEF, blockDef);
			}
			if ((System.Object) finalDef != null && finalDef.Length > 0)
			{
				setAttributeNS(schema, root, W_EMPTY, W_FINAL_DEF, finalDef);
			}
			if ((System.Object) version != null && version.Length > 0)
			{
				setAttributeNS(schema, root, W_EMPTY, W_VERSION, version);
			}
			// The root's user attributes are copied without the global element filter.
			XBRLUtils.embedAttributes(schema, attrs, root, m_nodeTypeResolver, errHandler);
			// Declares the schema's namespace prefixes on the root before any content exists. The
			// call is repeated at the end because the content steps can register more prefixes
			// through putNamespacePrefix.
			embedNamespaceDeclarations(schema, root);
			
			// content
			embedAnnotation(schema, root);
			// The annotation is already in place as the root's first child. Imports and includes
			// must precede every declaration in an XML Schema, so they come before the element,
			// attribute and type steps.
			embedImports(schema, root);
			embedIncludes(schema, root);
			// The informative flag reaches only top-level element declarations; nested ones always
			// receive false.
			embedElementDecls(schema, root, informative);
			embedAttrDecls(schema, root);
			embedSimpleTypes(schema, root);
			embedContentTypes(schema, root);
			embedGroupDecls(schema, root);
			embedAttrGroupDecls(schema, root);
			// Foreign or unsupported top-level elements from the parsed source come last, after
			// every component this maker writes itself.
			embedOtherElements(schema, root);
			// The second pass declares prefixes that the content steps added to the schema.
			embedNamespaceDeclarations(schema, root);
			
			return doc;
		}
		
		/// <summary>
		/// Creates the schema-level xs:annotation with one xs:appinfo, fills it with linkbase
		/// references, role and arcrole types and embedded links, then removes whatever stayed
		/// empty.
		/// </summary>
		private void  embedAnnotation(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement ann = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ANNOTATION);
			elem.AppendChild(ann);
			System.Xml.XmlElement aiTgt = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_APPINFO);
			ann.AppendChild(aiTgt);
			// Two sorted sets collect URIs while linkbase references and links are written. The
			// first goes to embedLinkbaseRefs and then becomes the role URI set of embedLinks; the
			// second becomes its arcrole URI set.
			SetSupport nonetSet = new TreeSetSupport();
			SetSupport roleURIs = new TreeSetSupport();
			bool addedLinkbaseAi = embedLinkbaseRefs(schema, elem, aiTgt, nonetSet);
			embedRoleTypesAndArcroleTypes(schema, aiTgt);
			embedLinks(schema, aiTgt, nonetSet, roleURIs);
			// If the default appinfo received nothing, the whole annotation is removed when no
			// linkbase reference went elsewhere. When one was placed through getAppinfo, only the
			// empty default appinfo is removed, so that content survives.
			if (!aiTgt.HasChildNodes)
			{
				if (!addedLinkbaseAi)
				{
					elem.RemoveChild(ann);
				}
				else
				{
					ann.RemoveChild(aiTgt);
				}
			}
		}
		
		/// <summary>
		/// Places each linkbase reference of the schema in the appinfo that its recorded annotation
		/// and appinfo numbers point to. Returns whether any reference went through getAppinfo
		/// rather than to the default appinfo.
		/// </summary>
		private bool embedLinkbaseRefs(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem, System.Xml.XmlElement defAiElem, SetSupport roleURIs)
		{
			bool addedLinkbaseAi = false;
			// Visits every LinkType from LINK_TYPE_UNSPECIFIED to LINK_TYPE_GENERIC inclusive, in
			// enum order, so references come out grouped by link type.
			for (LinkType i = LinkType.LINK_TYPE_UNSPECIFIED; !(i > LinkType.LINK_TYPE_GENERIC); i++)
			{
				XBRLDocumentList linkbases = schema.getLinkbases(i);
				int idx = 0, n = linkbases.size();
				for (; idx < n; idx++)
				{
					Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase impLB = (Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase) linkbases.get(idx);
					// Both numbers are 1-based positions. The pair 1 and 1 means the first appinfo
					// of the first annotation, which is the defAiElem created by embedAnnotation,
					// so no search is needed.
					int annNum = schema.getAnnotationNumber(i, impLB);
					int appinfoNum = schema.getAppinfoNumber(i, impLB);
					System.Xml.XmlElement aiElem = null;
					if (annNum == 1 && appinfoNum == 1)
					{
						aiElem = defAiElem;
					}
					else
					{
						// Any other position is found or created by getAppinfo. The flag tells
						// embedAnnotation that content may exist outside the default appinfo.
						aiElem = getAppinfo(schema, elem, annNum, appinfoNum);
						addedLinkbaseAi = true;
					}
					embedLinkbaseRef(schema, impLB, i, aiElem, roleURIs);
				}
			}
			return addedLinkbaseAi;
		}
		
		/// <summary>
		/// Returns the appNum-th xs:appinfo of the annNum-th xs:annotation under elem, both
		/// 1-based, appending any missing annotations and appinfos as it walks. For example, if
		/// only the default annotation with one appinfo exists, annNum 1 and appNum 2 reuse that
		/// annotation and its first appinfo at j 0, then create and return a second appinfo at j 1.
		/// With annNum 2, a new annotation is appended after every existing child of elem.
		/// </summary>
		private System.Xml.XmlElement getAppinfo(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem, int annNum, int appNum)
		{
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlNodeList annList = XMLUtils.getChildElementsByTagNameNS(elem, XML_SCHEMA_NS_URI, W_ANNOTATION);
			for (int i = 0; i < annNum; i ++)
			{
				System.Xml.XmlElement ann;
				if (annList.Count > i)
				{
					ann = ((System.Xml.XmlElement) annList.Item(i));
				}
				else
				{
					ann = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ANNOTATION);
					elem.AppendChild(ann);
				}
				// Earlier annotations are only made to exist. Appinfos are looked up in the last
				// requested annotation alone.
				if (i < annNum - 1)
				{
					// 指定された annotation は、存在する annotation でない場合がある
					continue;
				}
				System.Xml.XmlNodeList aiList = XMLUtils.getChildElementsByTagNameNS(ann, XML_SCHEMA_NS_URI, W_APPINFO);
				for (int j = 0; j < appNum; j++)
				{
					System.Xml.XmlElement ai;
					if (aiList.Count > j)
					{
						ai = ((System.Xml.XmlElement) aiList.Item(j));
					}
					else
					{
						ai = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_APPINFO);
						ann.AppendChild(ai);
					}
					if ((i == annNum - 1) && (j == appNum - 1))
					{
						return ai;
					}
				}
			}
			// Reached only when annNum or appNum is below 1, since otherwise the inner loop
			// returns on its final step. Debug builds assert here and release builds return null.
			System.Diagnostics.Debug.Assert(false);
			return null;
		}
		
		/// <summary>
		/// Role types come first, then arcrole types, each in list order, all inside the default
		/// appinfo.
		/// </summary>
		private void embedRoleTypesAndArcroleTypes(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			RoleTypeList roleTypes = schema.RoleTypes;
			int i = 0, n = roleTypes.size();
			for (; i < n; i++)
			{
				RoleType rt = roleTypes.get(i);
				embedRoleType(schema, rt, elem);
			}
			ArcroleTypeList arcroleTypes = schema.ArcroleTypes;
			int j = 0; n = arcroleTypes.size();
			for (; j < n; j++)
			{
				ArcroleType at = arcroleTypes.get(j);
				embedArcroleType(schema, at, elem);
			}
		}
		
		/// <summary>
		/// Writes one roleType element in the linkbase namespace with roleURI, an optional id, an
		/// optional definition and one usedOn per entry. A missing roleURI or an empty usedOn list
		/// is reported as fatal.
		/// </summary>
		private void embedRoleType(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, RoleType roleType, System.Xml.XmlElement elem)
		{
			System.String roleURI = roleType.RoleURI;
			if (((System.Object) roleURI == null) || roleURI.Length == 0)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{roleType};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ROLETYPE_DOES_NOT_HAVE_ROLEURI_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			UsedOnList usedOns = roleType.UsedOns;
			if (usedOns.size() == 0)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{roleURI};
				System.Object[] generalNodeInfo = new System.Object[]{roleType};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ROLETYPE_DOES_NOT_HAVE_USEDON_CHILD, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			
			System.String id = roleType.Id;
			
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			// The element is appended before its attributes are set. The definition, when present,
			// comes before the usedOn children.
			System.Xml.XmlElement rtElem = createElementNS(schema, doc, XbrlLinkbaseNsURI, W_ROLE_TYPE);
			elem.AppendChild(rtElem);
			setAttributeNS(schema, rtElem, W_EMPTY, W_ROLEURI, roleURI);
			if (((System.Object) id != null) && id.Length > 0)
			{
				setAttributeNS(schema, rtElem, W_EMPTY, W_ID, id);
			}
			
			Definition def = roleType.Definition;
			if (def != null)
			{
				System.Xml.XmlElement defElem = createElementNS(schema, doc, XbrlLinkbaseNsURI, W_DEFINITION);
				// The definition value is written as plain text, so any markup in it is escaped on
				// output.
				defElem.AppendChild(doc.CreateTextNode(def.Value));
				rtElem.AppendChild(defElem);
			}
		
			int i = 0, n = usedOns.size();
			for (; i < n; i++)
			{
				UsedOn usedOn = usedOns.get(i);
				System.String localName = usedOn.LocalName;
				// A null local name is fatal. An empty local name is not caught here.
				if (localName == null)
				{
					System.String systemId = schema.SystemId;
					System.String[] args = new System.String[]{};
					System.Object[] generalNodeInfo = new System.Object[]{usedOn};
					fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_INVALID_XSD, args, generalNodeInfo, null, systemId, - 1, - 1));
				}
				// A null namespace becomes the empty string, so the prefix lookups below always
				// receive a string.
				System.String namespaceURI = Utils.getNonNullString(usedOn.NamespaceURI);
				
				System.Xml.XmlElement uoElem = createElementNS(schema, doc, XbrlLinkbaseNsURI, W_USED_ON);
				// This is the prefix rule used for every QName in this class. The schema's own
				// registration is tried first; then a preferred prefix, which is registered on the
				// schema with a warning; and an error is reported when neither exists. Registering
				// the prefix lets later lookups and the final namespace declarations on the root
				// see it.
				System.String prefix = schema.getNamespacePrefix(namespaceURI);
				if (prefix == null)
				{
					prefix = XBRLUtils.getPreferredPrefix(schema, namespaceURI);
					if (prefix != null)
					{
						XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, namespaceURI, prefix, errHandler);
						schema.putNamespacePrefix(namespaceURI, prefix);
					}
				}
				if (prefix != null)
				{
					// The prefix is declared on the usedOn element itself, so its text content is
					// a resolvable QName there.
					setAttributeNS(schema, uoElem, XMLNS_NS_URI, prefix, namespaceURI);
				}
				else
				{
					reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, namespaceURI);
				}
				// The text is prefix:localName, or the bare local name when the prefix is empty or
				// missing. For example, prefix link and local name calculationLink give
				// link:calculationLink.
				System.String s = (prefix != null && prefix.Length > 0) ? (prefix + COLON + localName) : localName;
				uoElem.AppendChild(doc.CreateTextNode(s));
				rtElem.AppendChild(uoElem);
				
				// Runs once the usedOn is in the tree. A non-null return is reported as an invalid
				// node.
				System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(uoElem, m_nodeTypeResolver);
				if (invalidNode != null)
				{
					reportError_ERROR_INVALID_NODE(schema, invalidNode);
				}
			}
		}
		
		/// <summary>
		/// Uses the same construction as embedRoleType, except that cyclesAllowed is also required
		/// and is always written right after arcroleURI.
		/// </summary>
		private void embedArcroleType(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, ArcroleType arcroleType, System.Xml.XmlElement elem)
		{
			System.String arcroleURI = arcroleType.ArcroleURI;
			if (((System.Object) arcroleURI == null) || arcroleURI.Length == 0)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{arcroleType};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ARCROLETYPE_DOES_NOT_HAVE_ARCROLEURI_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			UsedOnList usedOns = arcroleType.UsedOns;
			if (usedOns.size() == 0)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{arcroleURI};
				System.Object[] generalNodeInfo = new System.Object[]{arcroleType};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ARCROLETYPE_DOES_NOT_HAVE_USEDON_CHILD, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			// A null cyclesAllowed is fatal. Its value is not compared against any allowed list
			// here.
			System.String cyclesAllowed = arcroleType.CyclesAllowed;
			if (cyclesAllowed == null)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{arcroleURI};
				System.Object[] generalNodeInfo = new System.Object[]{arcroleType};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ARCROLETYPE_DOES_NOT_HAVE_CYCLESALLOWED_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			
			System.String id = arcroleType.Id;
			
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement atElem = createElementNS(schema, doc, XbrlLinkbaseNsURI, W_ARCROLE_TYPE);
			elem.AppendChild(atElem);
			setAttributeNS(schema, atElem, W_EMPTY, W_ARCROLEURI, arcroleURI);
			setAttributeNS(schema, atElem, W_EMPTY, W_CYCLES_ALLOWED, cyclesAllowed);
			if (((System.Object) id != null) && id.Length > 0)
			{
				setAttributeNS(schema, atElem, W_EMPTY, W_ID, id);
			}
			
			Definition def = arcroleType.Definition;
			if (def != null)
			{
				System.Xml.XmlElement defElem = createElementNS(schema, doc, XbrlLinkbaseNsURI, W_DEFINITION);
				defElem.AppendChild(doc.CreateTextNode(def.Value));
				atElem.AppendChild(defElem);
			}
		
			// The usedOn children are built exactly as for role types, with the same prefix rule
			// and text form.
			int i = 0, n = usedOns.size();
			for (; i < n; i++)
			{
				UsedOn usedOn = usedOns.get(i);
				System.String localName = usedOn.LocalName;
				if (localName == null)
				{
					System.String systemId = schema.SystemId;
					System.String[] args = new System.String[]{};
					System.Object[] generalNodeInfo = new System.Object[]{usedOn};
					fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_INVALID_XSD, args, generalNodeInfo, null, systemId, - 1, - 1));
				}
				System.String namespaceURI = Utils.getNonNullString(usedOn.NamespaceURI);
				
				System.Xml.XmlElement uoElem = createElementNS(schema, doc, XbrlLinkbaseNsURI, W_USED_ON);
				System.String prefix = schema.getNamespacePrefix(namespaceURI);
				if (prefix == null)
				{
					prefix = XBRLUtils.getPreferredPrefix(schema, namespaceURI);
					if (prefix != null)
					{
						XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, namespaceURI, prefix, errHandler);
						schema.putNamespacePrefix(namespaceURI, prefix);
					}
				}
				if (prefix != null)
				{
					setAttributeNS(schema, uoElem, XMLNS_NS_URI, prefix, namespaceURI);
				}
				else
				{
					reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, namespaceURI);
				}
				System.String s = (prefix != null && prefix.Length > 0) ? (prefix + COLON + localName) : localName;
				uoElem.AppendChild(doc.CreateTextNode(s));
				atElem.AppendChild(uoElem);
				
				System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(uoElem, m_nodeTypeResolver);
				if (invalidNode != null)
				{
					reportError_ERROR_INVALID_NODE(schema, invalidNode);
				}
			}
		}
		
		/// <summary>
		/// Creates a linkbase only when something could go into it: XLink declarations, referenced
		/// role or arcrole types, or URIs the linkbase reference step already collected in the two
		/// sets.
		/// </summary>
		private void embedLinks(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem, SetSupport roleURIs, SetSupport arcroleURIs)
		{
			if (schema.XLinkDecls.size() > 0 || schema.ReferencedRoleTypes.size() > 0 || schema.ReferencedArcroleTypes.size() > 0 || roleURIs.Count > 0 || arcroleURIs.Count > 0)
			{
				embedLinks_sub(schema, elem, roleURIs, arcroleURIs);
			}
		}
		
		/// <summary>
		/// Builds a linkbase inside the appinfo, lets the six link makers add their links, then
		/// adds roleRef and arcrole references and drops the linkbase if it ended up empty.
		/// </summary>
		private void embedLinks_sub(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem, SetSupport roleURIs, SetSupport arcroleURIs)
		{
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.String uri = XbrlLinkbaseNsURI;
			System.Xml.XmlElement linkbase = createElementNS(schema, doc, uri, W_LINKBASE);
			elem.AppendChild(linkbase);
			// A placeholder comment is passed to the roleRef and arcroleRef steps and then
			// removed, so it never reaches the output.
			System.Xml.XmlNode comment = doc.CreateComment("remove me");
			linkbase.AppendChild(comment);
			if (schema.XLinkDecls.size() > 0)
			{
				// One locator set is shared by all six makers, which run in this fixed order. The
				// role and arcrole sets gather the URIs that the links use for the reference steps
				// below.
				SetSupport pltseLocs = new HashSetSupport();
				plMaker.embedLinks(schema, linkbase, roleURIs, arcroleURIs, pltseLocs);
				clMaker.embedLinks(schema, linkbase, roleURIs, arcroleURIs, pltseLocs);
				dlMaker.embedLinks(schema, linkbase, roleURIs, arcroleURIs, pltseLocs);
				llMaker.embedLinks(schema, linkbase, roleURIs, arcroleURIs, pltseLocs);
				rlMaker.embedLinks(schema, linkbase, roleURIs, arcroleURIs, pltseLocs);
				ulMaker.embedLinks(schema, linkbase, roleURIs, arcroleURIs, pltseLocs);
			}
			
			embedRoleRefs(schema, linkbase, comment, roleURIs); // embed roleRef elements that reference referenced roleTypes
			embedArcroleRefs(schema, linkbase, comment, arcroleURIs); // embed arcroleRef elements that reference referenced arcroleTypes
			
			// The placeholder is removed before the test, so a linkbase that held only the
			// placeholder counts as empty and is dropped from the appinfo.
			linkbase.RemoveChild(comment);
			if (! linkbase.HasChildNodes)
			{
				elem.RemoveChild(linkbase);
			}
		}
		
		/// <summary>
		/// Writes one xs:import per base schema, in list order.
		/// </summary>
		private void embedImports(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			XBRLDocumentList baseSchemas = schema.BaseSchemas;
			int i = 0, n = baseSchemas.size();
			for (; i < n; i ++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema baseSchema = (Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema) baseSchemas.get(i);
				embedImport(schema, baseSchema, elem);
			}
		}
		
		/// <summary>
		/// Writes an xs:import carrying the base schema's namespace and, when its system id is
		/// known, a schemaLocation.
		/// </summary>
		private void embedImport(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema baseSchema, System.Xml.XmlElement elem)
		{
			System.String absBaseURI = schema.SystemId;
			if (((System.Object) absBaseURI == null) || absBaseURI.Length == 0)
			{
				System.String[] args = null;
				System.Object[] generalNodeInfo = new System.Object[]{schema};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_UNKNOWN_XMLSTREAM_PRODUCER, args, generalNodeInfo));
			}
			System.String systemId = baseSchema.SystemId;
			System.String impNamespace = baseSchema.TargetNamespace;
			// The imported schema must have a target namespace, taken from its including schema if
			// it is itself included; an absent one is fatal.
			checkTargetNamespaceOfXMLSchema(baseSchema);
			// logicalSchemaSubtreeRoot is the directory that relative paths start from. Normally
			// it is the directory of this schema's absolute URL. When the xmlbase flag is on and
			// the schema has a BaseURI, it is instead the directory of that BaseURI resolved
			// against the first one.
			absBaseURI = Utils.toAbsoluteURLString(absBaseURI);
			System.String logicalSchemaSubtreeRoot = (xmlbase && ((System.Object) schema.BaseURI != null))?
					Utils.toShortDirectory(Utils.toAbsoluteURLString(Utils.toShortDirectory(absBaseURI), schema.BaseURI)):
					Utils.toShortDirectory(absBaseURI);

			// Relative mode writes an escaped path from that directory to the imported schema's
			// system id; otherwise the escaped absolute URI is written. A null system id leaves
			// schemaLocation out, so the import carries only its namespace.
			System.String relativeURI = (systemId != null)?
					(m_outputRelativePath?
							Utils.toEscapedRelativeURLString(logicalSchemaSubtreeRoot, systemId):
							Utils.toEscapedAbsoluteURIString(systemId)):
					null;

			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement imp = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_IMPORT);

			elem.AppendChild(imp);
			// The namespace attribute is always written, from the base schema's own target
			// namespace.
			setAttributeNS(schema, imp, W_EMPTY, W_NAMESPACE, impNamespace);
			if (relativeURI != null)
			{
				setAttributeNS(schema, imp, W_EMPTY, W_SCHEMALOCATION, relativeURI);
			}
		}
		
		/// <summary>
		/// Writes one xs:include per included schema, in list order.
		/// </summary>
		private void embedIncludes(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			XBRLDocumentList includedSchemas = schema.IncludedSchemas;
			int i = 0, n = includedSchemas.size();
			for (; i < n; i ++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema incSchema = (Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema) includedSchemas.get(i);
				embedInclude(schema, incSchema, elem);
			}
		}
		
		/// <summary>
		/// Unlike an import, an include requires the included schema's system id, because
		/// schemaLocation is its only attribute. The path is computed the same way as in
		/// embedImport.
		/// </summary>
		private void embedInclude(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema incSchema, System.Xml.XmlElement elem)
		{
			System.String absBaseURI = schema.SystemId;
			if (((System.Object) absBaseURI == null) || absBaseURI.Length == 0)
			{
				System.String[] args = null;
				System.Object[] generalNodeInfo = new System.Object[]{schema};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_UNKNOWN_XMLSTREAM_PRODUCER, args, generalNodeInfo));
			}
			System.String systemId = incSchema.SystemId;
			// An empty or missing system id on the included schema is fatal.
			if (((System.Object) systemId == null) || systemId.Length == 0)
			{
				System.String[] args = null;
				System.Object[] generalNodeInfo = new System.Object[]{incSchema};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_UNKNOWN_XMLSTREAM_PRODUCER, args, generalNodeInfo));
			}
			absBaseURI = Utils.toAbsoluteURLString(absBaseURI);
			System.String logicalSchemaSubtreeRoot = (xmlbase && ((System.Object) schema.BaseURI != null))?
					Utils.toShortDirectory(Utils.toAbsoluteURLString(Utils.toShortDirectory(absBaseURI), schema.BaseURI)):
					Utils.toShortDirectory(absBaseURI);

			System.String relativeURI = (systemId != null)?
					(m_outputRelativePath?
							Utils.toEscapedRelativeURLString(logicalSchemaSubtreeRoot, systemId):
							Utils.toEscapedAbsoluteURIString(systemId)):
					null;

			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement inc = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_INCLUDE);

			elem.AppendChild(inc);
			// schemaLocation is the include's only attribute; no namespace is written.
			setAttributeNS(schema, inc, W_EMPTY, W_SCHEMALOCATION, relativeURI);
		}
		
		/// <summary>
		/// Handles only top-level declarations. Local ones are written by embedModelGroup with
		/// informative set to false.
		/// </summary>
		private void embedElementDecls(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem, bool informative)
		{
			ElementDeclList elemDecls = schema.ElementDecls;
			int i = 0, n = elemDecls.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl = elemDecls.get(i);
				embedElementDecl(elemDecl, elem, false, informative);
			}
		}
		
		/// <summary>
		/// Checks one element declaration, global or local, then writes its xs:element with
		/// attributes and its annotation, complexType and simpleType children.
		/// </summary>
		private void embedElementDecl(Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl, System.Xml.XmlElement elem, bool isParentAll, bool informative)
		{
			Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema = elemDecl.OwnerXMLSchema;
			
			// get attributes
			System.String elemName = elemDecl.Name;
			System.String elemId = elemDecl.Id;
			System.String elemType = elemDecl.TypeLocalName;
			System.String substitutionGroup = elemDecl.SubstitutionGroupLocalName;
			bool elemAbstract = elemDecl.Abstract;
			bool elemNillable = elemDecl.Nillable;
			System.String elemBlock = elemDecl.Block;
			System.String elemDefault = elemDecl.Default;
			System.String elemFinal = elemDecl.Final;
			System.String elemFixed = elemDecl.Fixed;
			System.String elemForm = elemDecl.Form;
			System.String elemBaseURI = elemDecl.BaseURI;
			System.String balance = elemDecl.Balance;
			System.String periodType = elemDecl.PeriodType;
			
			// get children
            AnnotationList anns = elemDecl.Annotations;
            XSDocumentationList xsDocs = elemDecl.Documentations;
			ContentType conType = elemDecl.ContentType;
			SimpleType simpleType = elemDecl.SimpleType;
			
			// A declaration is global when it is listed among the schema's top-level element
			// declarations. This decides which checks apply and whether form and occurrence
			// attributes are written.
			bool global = schema.ElementDecls.contains(elemDecl);
			
			// check attributes and children
			System.String systemId = schema.SystemId;
			// A missing or empty name is fatal.
			if (((System.Object) elemName == null) || elemName.Length == 0)
			{
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{elemDecl};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ELEMENT_DOES_NOT_HAVE_NAME_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			// An item declaration without periodType is fatal, unless the including schema's
			// namespace is the XBRL instance namespace.
			if ((System.Object) periodType == null && elemDecl.ItemDecl && ! XBRLStringManager.isXbrlInsNsURI(schema.getTargetNamespaceOfIncludingSchema()))
			{
                System.String ns = schema.getTargetNamespaceOfIncludingSchema();
				System.String name = elemDecl.Name;
				System.String[] args = new System.String[]{ns, name};
				System.Object[] generalNodeInfo = new System.Object[]{elemDecl};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ELEMENT_DECL_DOES_NOT_HAVE_PERIODTYPE_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
            // Documentation on items or tuples raises a warning unless the including schema's
            // namespace is the XBRL instance namespace.
            if (xsDocs.size() > 0 && (elemDecl.ItemDecl || elemDecl.TupleDecl) && !XBRLStringManager.isXbrlInsNsURI(schema.getTargetNamespaceOfIncludingSchema()))
            {
                System.String ns = schema.getTargetNamespaceOfIncludingSchema();
                System.String name = elemDecl.Name;
                System.String[] args = new System.String[]{ns, name};
                System.Object[] generalNodeInfo = new System.Object[]{elemDecl};
                XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(XBRLCodeAndSeverity.WARNING_XSD_DOCUMENTATION_IGNORED, args, generalNodeInfo, null, systemId, -1, -1));
            }
			// An informational message only, and sent only when reporting and the informative
			// argument are both on.
			if (m_reportMessage && informative && XMLSchemaUtils.containsAbstractElementsInTuple(elemDecl))
			{
                System.String ns = schema.getTargetNamespaceOfIncludingSchema();
				System.String name = elemDecl.Name;
				System.String[] args = new System.String[]{ns, name};
				System.Object[] generalNodeInfo = new System.Object[]{elemDecl};
				XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLCodeAndSeverity.MESSAGE_TUPLE_CONTAINS_ABSTRACT_ELEMENTS, args, generalNodeInfo, null, systemId, -1, -1));
			}
			// A global declaration may not carry form, nor a specified minOccurs or maxOccurs
			// other than 1. These cases are reported as errors, and the checks and filter further
			// down also keep those attributes off the output.
			if (global)
			{
				if ((System.Object) elemForm != null && elemForm.Length > 0)
				{
					reportError_ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_FORM_ATTR(elemDecl);
				}
				if (elemDecl.MinOccursSpecified && elemDecl.MinOccurs != 1)
				{
					reportError_ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_MIN_OCCURS_ATTR(elemDecl);
				}
				if (elemDecl.MaxOccursSpecified && elemDecl.MaxOccurs != 1)
				{
					reportError_ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_MAX_OCCURS_ATTR(elemDecl);
				}
			}
			// Item and tuple declarations must be global, so a local one is fatal.
			if (! global)
			{
				if (elemDecl.ItemDecl || elemDecl.TupleDecl)
				{
                    System.String ns = schema.getTargetNamespaceOfIncludingSchema();
					System.String name = elemName;
					System.String[] args = new System.String[]{ns, name};
					System.Object[] generalNodeInfo = new System.Object[]{elemDecl};
					fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_XSD_ITEM_DECL_OR_TUPLE_DECL_MUST_BE_GLOBAL, args, generalNodeInfo, null, systemId, - 1, - 1));
				}
			}
			// With the check enabled, a warning goes out for item or tuple declarations that
			// neither isItemElementDecl nor isTupleElementDecl matches and that have no id
			// attribute declaration.
			if (m_idAttrDeclCheck && (elemDecl.ItemDecl || elemDecl.TupleDecl) && !XMLSchemaUtils.isItemElementDecl(elemDecl) && !XMLSchemaUtils.isTupleElementDecl(elemDecl) && !XMLSchemaUtils.hasIdAttrDecl(elemDecl))
			{
                System.String ns = schema.getTargetNamespaceOfIncludingSchema();
				System.String name = elemName;
                System.String[] args = new System.String[] { ns, name };
				System.Object[] generalNodeInfo = new System.Object[]{elemDecl};
				XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(XBRLCodeAndSeverity.WARNING_ITEM_OR_TUPLE_DOES_NOT_HAVE_ID_ATTR_DECL, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			System.String firstLocalAttrDeclName = null;
			// The assignment inside the condition keeps the first local attribute declaration
			// other than id for the warning text. It runs only for tuple declarations that
			// isTupleElementDecl does not match.
			if (elemDecl.TupleDecl && !XMLSchemaUtils.isTupleElementDecl(elemDecl) && ((System.Object) (firstLocalAttrDeclName = XMLSchemaUtils.getFirstLocalAttrDeclOtherThanIdAttrDecl(elemDecl)) != null))
			{
                System.String ns = schema.getTargetNamespaceOfIncludingSchema();
				System.String name = elemDecl.Name;
				System.String[] args = new System.String[]{ns, name, firstLocalAttrDeclName};
				System.Object[] generalNodeInfo = new System.Object[]{elemDecl};
				XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(XBRLCodeAndSeverity.WARNING_TUPLE_HAS_ATTR_DECL_OTHER_THAN_ID_ATTR_DECL, args, generalNodeInfo, null, systemId, - 1, - 1));
			}

			// create element
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			// The element is appended to its parent first, then its attributes are added.
			System.Xml.XmlElement elemElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ELEMENT);
			elem.AppendChild(elemElem);
			
			// set attributes
			setAttributeNS(schema, elemElem, W_EMPTY, W_NAME, elemName);
			if ((System.Object) elemId != null && elemId.Length > 0)
			{
				setAttributeNS(schema, elemElem, W_EMPTY, W_ID, elemId);
			}
			// The type attribute is written as a QName using the shared prefix rule.
			if ((System.Object) elemType != null && elemType.Length > 0)
			{
				System.String namespaceURI = Utils.getNonNullString(elemDecl.TypeNamespaceURI);
				System.String prefix = schema.getNamespacePrefix(namespaceURI);
				if (prefix == null)
				{
					prefix = XBRLUtils.getPreferredPrefix(schema, namespaceURI);
					if (prefix != null)
					{
						XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, namespaceURI, prefix, errHandler);
						schema.putNamespacePrefix(namespaceURI, prefix);
					}
				}
				// An empty type namespace gives the bare name. Otherwise an empty prefix also
				// gives the bare name, and a non-empty one gives prefix:name plus an xmlns
				// declaration on this element. For example, prefix p for the type namespace and
				// local name amountType give type="p:amountType".
				if (namespaceURI.Length == 0)
				{
					setAttributeNS(schema, elemElem, W_EMPTY, W_TYPE, elemType);
				}
				else
				{
					if (prefix != null)
					{
						if (prefix.Length == 0)
						{
							setAttributeNS(schema, elemElem, W_EMPTY, W_TYPE, elemType);
						}
						else
						{
							setAttributeNS(schema, elemElem, W_EMPTY, W_TYPE, prefix + COLON + elemType);
						}
						setAttributeNS(schema, elemElem, XMLNS_NS_URI, prefix, namespaceURI);
					}
					else
					{
						reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, namespaceURI);
					}
				}
			}
			// substitutionGroup follows the same namespace and prefix rules as type.
			if ((System.Object) substitutionGroup != null && substitutionGroup.Length > 0)
			{
				System.String namespaceURI = Utils.getNonNullString(elemDecl.SubstitutionGroupNamespaceURI);
				System.String prefix = schema.getNamespacePrefix(namespaceURI);
				if (prefix == null)
				{
					prefix = XBRLUtils.getPreferredPrefix(schema, namespaceURI);
					if (prefix != null)
					{
						XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, namespaceURI, prefix, errHandler);
						schema.putNamespacePrefix(namespaceURI, prefix);
					}
				}
				if (namespaceURI.Length == 0)
				{
					setAttributeNS(schema, elemElem, W_EMPTY, W_SUBGROUP, substitutionGroup);
				}
				else
				{
					if (prefix != null)
					{
						if (prefix.Length == 0)
						{
							setAttributeNS(schema, elemElem, W_EMPTY, W_SUBGROUP, substitutionGroup);
						}
						else
						{
							setAttributeNS(schema, elemElem, W_EMPTY, W_SUBGROUP, prefix + COLON + substitutionGroup);
						}
						setAttributeNS(schema, elemElem, XMLNS_NS_URI, prefix, namespaceURI);
					}
					else
					{
						reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, namespaceURI);
					}
				}
			}
			// User attributes are copied only when the declaration holds some. For a global
			// declaration, the static filter drops unqualified form, minOccurs and maxOccurs from
			// them.
			if (((ElementDeclInt) elemDecl).hasUserAttrs())
			{
				UserAttrList userAttrs = elemDecl.UserAttrs;
				if (global)
				{
					// omit "form" attribute, "minOccurs" attribute and "maxOccurs" attribute if it is global
					XBRLUtils.embedAttributes(schema, userAttrs, QNAME_FILTER_GLOBAL_ELEM_ATTR, elemElem, m_nodeTypeResolver, errHandler);
				}
				else
				{
					XBRLUtils.embedAttributes(schema, userAttrs, elemElem, m_nodeTypeResolver, errHandler);
				}
			}
			// Namespace optimization runs once the QName-bearing attributes and their xmlns
			// declarations are in place.
			System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(elemElem, m_nodeTypeResolver);
			if (invalidNode != null)
			{
				reportError_ERROR_INVALID_NODE(schema, invalidNode);
			}
			// abstract is written when true, or when specified and defaults are not omitted.
			// bool.ToString gives True or False, so the value is lowercased to the XML Schema
			// spelling.
			if (elemAbstract || (elemDecl.AbstractSpecified && !m_omitDefAttr))
			{
				setAttributeNS(schema, elemElem, W_EMPTY, W_ABSTRACT, elemAbstract.ToString().ToLower());
			}
			// nillable follows the same rule as abstract.
			if (elemNillable || (elemDecl.NillableSpecified && !m_omitDefAttr))
			{
				setAttributeNS(schema, elemElem, W_EMPTY, W_NILLABLE, elemNillable.ToString().ToLower());
			}
			// block, default, final and fixed are each written only when non-empty.
			if ((System.Object) elemBlock != null && elemBlock.Length > 0)
			{
				setAttributeNS(schema, elemElem, W_EMPTY, W_BLOCK, elemBlock);
			}
			if ((System.Object) elemDefault != null && elemDefault.Length > 0)
			{
				setAttributeNS(schema, elemElem, W_EMPTY, W_DEFAULT, elemDefault);
			}
			if ((System.Object) elemFinal != null && elemFinal.Length > 0)
			{
				setAttributeNS(schema, elemElem, W_EMPTY, W_FINAL, elemFinal);
			}
			if ((System.Object) elemFixed != null && elemFixed.Length > 0)
			{
				setAttributeNS(schema, elemElem, W_EMPTY, W_FIXED, elemFixed);
			}
			// form is written only on local declarations, matching the global checks above.
			if ((System.Object) elemForm != null && elemForm.Length > 0 && ! global)
			{
				setAttributeNS(schema, elemElem, W_EMPTY, W_FORM, elemForm);
			}
			if ((System.Object) elemBaseURI != null && elemBaseURI.Length > 0)
			{
				// The declaration's base URI becomes an attribute in the XML namespace.
				setAttributeNS(schema, elemElem, XML_NS_URI, W_BASE, elemBaseURI);
			}
			// Occurrence attributes go only on local declarations, and isParentAll adds the xs:all
			// limits.
			if (! global)
			{
				embedParticleAttributes(schema, elemDecl, elemElem, isParentAll, false);
			}
			// balance and periodType are written whenever the model has a value, including an
			// empty one.
			if (balance != null)
			{
				System.String xbrlInstanceNSPrefix = XbrlInstanceNsURI;
                setAttributeNS(schema, elemElem, xbrlInstanceNSPrefix, W_BALANCE, balance); // 属性値が QName でないため
            }
			if (periodType != null)
			{
                setAttributeNS(schema, elemElem, XBRL_INSTANCE_NS_URI, W_PERIODTYPE, periodType);
			}
			// Children go in the order annotation, complexType, simpleType.
			if (anns.size() > 0)
			{
				embedAnnotations(schema, anns, elemElem);
			}
            if (conType != null)
			{
				embedContentType(schema, conType, elemElem);
			}
			if (simpleType != null)
			{
				embedSimpleType(schema, simpleType, elemElem);
			}
		}

        /// <summary>
        /// These three helpers report non-fatal errors for a global declaration, naming the
        /// including schema's namespace and the element name.
        /// </summary>
        private void reportError_ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_FORM_ATTR(ElementDecl elemDecl)
        {
            Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema = elemDecl.OwnerXMLSchema;
            System.String name = elemDecl.Name;
            System.String ns = schema.getTargetNamespaceOfIncludingSchema();
            System.String systemId = schema.SystemId;
            System.String[] args = new System.String[] { ns, name };
            System.Object[] generalNodeInfo = new System.Object[] { elemDecl };
            XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_FORM_ATTR, args, generalNodeInfo, null, systemId, -1, -1));
        }
        /// <summary>
        /// Same report as the form helper, for a minOccurs other than 1.
        /// </summary>
        private void reportError_ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_MIN_OCCURS_ATTR(ElementDecl elemDecl)
        {
            Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema = elemDecl.OwnerXMLSchema;
            System.String name = elemDecl.Name;
            System.String ns = schema.getTargetNamespaceOfIncludingSchema();
            System.String systemId = schema.SystemId;
            System.String[] args = new System.String[] { ns, name };
            System.Object[] generalNodeInfo = new System.Object[] { elemDecl };
            XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_MIN_OCCURS_ATTR, args, generalNodeInfo, null, systemId, -1, -1));
        }
        /// <summary>
        /// Same report as the form helper, for a maxOccurs other than 1.
        /// </summary>
        private void reportError_ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_MAX_OCCURS_ATTR(ElementDecl elemDecl)
        {
            Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema = elemDecl.OwnerXMLSchema;
            System.String name = elemDecl.Name;
            System.String ns = schema.getTargetNamespaceOfIncludingSchema();
            System.String systemId = schema.SystemId;
            System.String[] args = new System.String[] { ns, name };
            System.Object[] generalNodeInfo = new System.Object[] { elemDecl };
            XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_GLOBAL_ELEMENT_MUST_NOT_HAVE_MAX_OCCURS_ATTR, args, generalNodeInfo, null, systemId, -1, -1));
        }

        /// <summary>
        /// Wraps every entry of the list in one xs:annotation appended to elem, writing appinfo and
        /// documentation entries in list order.
        /// </summary>
        private void embedAnnotations(XMLSchema schema, AnnotationList annList, System.Xml.XmlElement elem)
		{
			// create "annotation" element and embed it into elem
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement ann = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ANNOTATION);
			elem.AppendChild(ann);
			
			// embed annotationa
			int i = 0, n = annList.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Annotation ann1 = annList.get(i);
				if (ann1.AnnotationType == AnnotationType.ANNOTATION_TYPE_APPINFO)
				{
					embedAppinfo(schema, (Pelvitia.XML.XBRL.XWand.Taxonomy.Appinfo) ann1, ann);
				}
				else if (ann1.AnnotationType == AnnotationType.ANNOTATION_TYPE_DOCUMENTATION)
				{
					embedDocumentation(schema, (Pelvitia.XML.XBRL.XWand.Taxonomy.XSDocumentation) ann1, ann);
				}
				else
				{
					// Any other annotation type asserts in debug builds and is skipped in release
					// builds.
					System.Diagnostics.Debug.Assert(false);
				}
			}
		}
		
		/// <summary>
		/// Writes an xs:appinfo whose source and content come from the shared annotation step.
		/// </summary>
		private void embedAppinfo(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Appinfo appinfo, System.Xml.XmlElement elem)
		{
			// create "appinfo" element and embed it into elem
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement appinfoElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_APPINFO);
			elem.AppendChild(appinfoElem);
			
			embedAnnotation(schema, appinfo, appinfoElem);
		}
		
		/// <summary>
		/// Writes an xs:documentation. Its xml:lang is added after the content and only when
		/// non-empty.
		/// </summary>
		private void embedDocumentation(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.XSDocumentation documentation, System.Xml.XmlElement elem)
		{
			// 共通属性
			System.String lang = documentation.Language;
			
			// create "documentation" element and embed it into elem
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement documentationElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_DOCUMENTATION);
			elem.AppendChild(documentationElem);
			
			embedAnnotation(schema, documentation, documentationElem);
			
			// embed attributes
			if ((System.Object) lang != null && lang.Length > 0)
			{
				XMLUtils.SetAttribute(documentationElem, W_XML_LANG, XML_NS_URI, lang);
			}
		}
		
		/// <summary>
		/// Fills an appinfo or documentation element: first the source attribute, then either the
		/// held element nodes or the held string. Elements take precedence when the holder reports
		/// both.
		/// </summary>
		private void embedAnnotation(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Annotation annotation, System.Xml.XmlElement elem)
		{
			System.String source = annotation.Source;
			
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			
			if ((System.Object) source != null && source.Length > 0)
			{
				setAttributeNS(schema, elem, W_EMPTY, W_SOURCE, source);
			}
			
			if (((DocumentFragmentHolder)annotation).hasElements())
			{
				System.Xml.XmlDocumentFragment annotationElements = annotation.AnnotationElements;
				// hasElements can be true while the fragment is null, in which case nothing is
				// written.
				if (annotationElements != null)
				{
					for (System.Xml.XmlNode subelem = annotationElements.FirstChild; subelem != null; subelem = subelem.NextSibling)
					{
						// The nodes belong to another document, so each is imported deeply before
						// being appended, then namespace-optimized in place.
						System.Xml.XmlNode newSubelem = doc.ImportNode(subelem, true);
						elem.AppendChild(newSubelem);
						System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(newSubelem, m_nodeTypeResolver);
						if (invalidNode != null)
						{
							reportError_ERROR_INVALID_NODE(schema, invalidNode);
						}
					}
				}
			}
			else if (((DocumentFragmentHolder)annotation).hasString())
			{
				// The string is added as a text node, so any markup in it is escaped on output.
				System.Xml.XmlText subelem = doc.CreateTextNode(annotation.AnnotationElementsAsString);
				elem.AppendChild(subelem);
			}
		}
		
		/// <summary>
		/// Writes each top-level complex type, in list order.
		/// </summary>
		private void embedContentTypes(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			ContentTypeList conTypes = schema.ContentTypes;
			int i = 0, n = conTypes.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ContentType conType = conTypes.get(i);
				embedContentType(schema, conType, elem);
			}
		}
		
        /// <summary>
        /// Writes an xs:complexType under elemElem. It picks between simpleContent, the explicit
        /// complexContent form and the shorthand form where the model group sits directly under
        /// complexType.
        /// </summary>
        private void embedContentType(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, ContentType conType, System.Xml.XmlElement elemElem)
		{
			// complex content declをあらわす "complexType" element を elemElem に追加
			System.Xml.XmlDocument doc = elemElem.OwnerDocument;
			System.Xml.XmlElement conElem;
			conElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_COMPLEX_TYPE);
			// The complexType is appended before its name and attributes are set.
			elemElem.AppendChild(conElem);
			
			// 共通属性
			System.String name = conType.Name;
			UserAttrList attrs = conType.UserAttrs;
			
			// 子要素
			AnnotationList anns = conType.Annotations;
			
			// name属性がない場合はanonymousなconstraintである。maskable elementには適用できないはず。
			if (((System.Object) name == null || name.Length == 0) && XMLSchemaUtils.isGlobal((DerivedType) conType))
			{
				// A global complex type without a name is fatal; a local anonymous one is
				// accepted.
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{conType};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_TYPE_DOES_NOT_HAVE_NAME_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			// 属性
			if ((System.Object) name != null && name.Length > 0)
			{
				setAttributeNS(schema, conElem, W_EMPTY, W_NAME, name);
			}
			// User attributes are copied without any filtering.
			XBRLUtils.embedAttributes(schema, attrs, conElem, m_nodeTypeResolver, errHandler);
			if (anns.size() > 0)
			{
				embedAnnotations(schema, anns, conElem);
			}
			// Simple content is always written as simpleContent holding an extension or a
			// restriction.
			if (conType.getContentType() == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ContentTypeType.CONTENT_TYPE_SIMPLE)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleContent simpleConType = (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleContent) conType;
				System.Xml.XmlElement conElem2 = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_SIMPLE_CONTENT);
				conElem.AppendChild(conElem2);
				System.Xml.XmlElement conElem3 = (conType.Extension)?
						createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_EXTENSION):
						createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_RESTRICTION);
				conElem2.AppendChild(conElem3);
                embedSimpleContent(schema, simpleConType, conElem3);
			}
			else if (conType.getContentType() == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ContentTypeType.CONTENT_TYPE_COMPLEX)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ComplexContent complexConType = (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ComplexContent) conType;
				System.String baseURI = complexConType.BaseNamespaceURI;
				System.String baseName = complexConType.BaseLocalName;
				
				// The explicit complexContent form is chosen when verbose output is on, when a
				// base other than xs:anyType is named, or when the mixed flags of complexType and
				// complexContent differ. For example, a type with base xs:anyType, both mixed
				// flags false and verbose off takes the else branch.
				if (m_outputVerboseXML || (((System.Object) baseName != null) && baseName.Length > 0 && (!XBRLStringManager.isXmlSchemaNsURI(baseURI) || !W_ANY_TYPE.Equals(baseName))) || complexConType.MixedOfComplexType != complexConType.MixedOfComplexContent)
				{
					System.Xml.XmlElement conElem2 = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_COMPLEX_CONTENT);
					conElem.AppendChild(conElem2);
					if (complexConType.MixedOfComplexType)
					{
						setAttributeNS(schema, conElem, W_EMPTY, W_MIXED, W_TRUE);
					}
					if (complexConType.MixedOfComplexContent)
					{
						setAttributeNS(schema, conElem2, W_EMPTY, W_MIXED, W_TRUE);
					}
					System.Xml.XmlElement conElem3 = (conType.Extension)?
							createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_EXTENSION):
							createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_RESTRICTION);
					conElem2.AppendChild(conElem3);
					// true makes embedComplexContent write the base attribute on the extension or
					// restriction element.
					embedComplexContent(schema, complexConType, conElem3, true);
				}
				else
				{
					// In the shorthand form only complexType can carry mixed. false means no base
					// attribute is written.
					if (complexConType.MixedOfComplexType)
					{
						setAttributeNS(schema, conElem, W_EMPTY, W_MIXED, W_TRUE);
					}
					embedComplexContent(schema, complexConType, conElem, false);
				}
			}
			else
			{
				// An unknown content type is reported with code 0 and a text that names the type.
				XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, new System.String[]{"Unknown content type: " + conType.getContentType()}, null));
			}
		}
		
		/// <summary>
		/// Writes the base. For a restriction it then adds the optional child simpleType and the
		/// checked facets. Attribute group references, attribute declarations and anyAttribute
		/// follow in that order; extensions never receive a child simpleType or facets.
		/// </summary>
		private void embedSimpleContent(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleContent conType, System.Xml.XmlElement elem)
		{
			FacetList facets = conType.Facets;
			AttrGroupRefList attrGroupRefs = conType.AttrGroupRefs;
			AttrDeclList attrs = conType.AttrDecls;
			AnyAttr anyAttr = conType.AnyAttr;
			embedDerivedType(schema, conType, elem);
			if (! conType.Extension)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleType childSimpleType = conType.ChildSimpleType;
				if (childSimpleType != null)
				{
					embedSimpleType(schema, childSimpleType, elem);
				}
			}
			if (! conType.Extension)
			{
				checkFacets(schema, conType);
				int i = 0, n = facets.size();
				for (; i < n; i++)
				{
					Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet facet = facets.get(i);
					embedFacet(schema, facet, elem);
				}
			}
			int j = 0, m = attrGroupRefs.size();
			for (; j < m; j++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrGroupRef attrGroupRef = attrGroupRefs.get(j);
				embedAttrGroupRef(schema, attrGroupRef, elem);
			}
			j = 0; m = attrs.size();
			for (; j < m; j++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl attr = attrs.get(j);
				embedAttrDecl(schema, attr, elem);
			}
			if (anyAttr != null)
			{
				embedAnyAttribute(schema, anyAttr, elem);
			}
		}
		
        /// <summary>
        /// Runs the type's own facet check and turns an XBRLDataException into a fatal processor
        /// error. Other exceptions are not caught here.
        /// </summary>
        private void checkFacets(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, DerivedType type)
        {
            try
            {
                ((DerivedTypeInt)type).checkFacets();
            }
            catch (XBRLDataException e)
            {
                // For code 4218, the first supplement object is taken as the failing facet and its
                // name becomes the argument. Any other code reports the exception message against
                // the type, under a code chosen by whether the type is a simple type or simple
                // content.
                if (e.Code == 4218)
                {
                    Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal.FacetInt facet = ((FacetInt)e.SupplementObjects[0]);
                    System.String systemId = schema.SystemId;
                    System.String[] args = new System.String[] { facet.FacetName };
                    System.Object[] generalNodeInfo = new System.Object[] { facet };
                    fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_VALIDATION_BASE_FACET_INVALID, args, generalNodeInfo, null, systemId, -1, -1));
                }
                else
                {
                    int code = ((type is SimpleType) ? XBRLCodeAndSeverity.ERROR_VALIDATION_SIMPLE_TYPE_FACET_INVALID : XBRLCodeAndSeverity.ERROR_VALIDATION_SIMPLE_CONTENT_FACET_INVALID);
                    System.String systemId = schema.SystemId;
                    System.String[] args = new System.String[] { e.Message };
                    System.Object[] generalNodeInfo = new System.Object[] { type };
                    fatalError(new XBRLProcessorException(code, args, generalNodeInfo, null, systemId, -1, -1));
                }
            }
        }
		
		/// <summary>
		/// Writes each top-level simple type, in list order.
		/// </summary>
		private void embedSimpleTypes(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			SimpleTypeList simpleTypes = schema.SimpleTypes;
			int i = 0, n = simpleTypes.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleType simpleType = simpleTypes.get(i);
				embedSimpleType(schema, simpleType, elem);
			}
		}
		
		/// <summary>
		/// Always writes an xs:restriction; no list or union form is produced here. The base, an
		/// optional nested simpleType and the checked facets go into that restriction in that
		/// order.
		/// </summary>
		private void embedSimpleType(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleType simpleType, System.Xml.XmlElement elem)
		{
			// create "simpleType" element and embed it into elem
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement simpleTypeElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_SIMPLE_TYPE);
			elem.AppendChild(simpleTypeElem);
			
			// common attributes
			System.String name = simpleType.Name;
			UserAttrList attrs = simpleType.UserAttrs;
			
			// child
			AnnotationList anns = simpleType.Annotations;
			
			// name属性がない場合はanonymousなconstraintである。maskable elementには適用できないはず。
			if (((System.Object) name == null || name.Length == 0) && XMLSchemaUtils.isGlobal((DerivedType) simpleType))
			{
				// A global simple type without a name is fatal; a local anonymous one is accepted.
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{simpleType};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_TYPE_DOES_NOT_HAVE_NAME_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			// attrs
			if ((System.Object) name != null && name.Length > 0)
			{
				setAttributeNS(schema, simpleTypeElem, W_EMPTY, W_NAME, name);
			}
			XBRLUtils.embedAttributes(schema, attrs, simpleTypeElem, m_nodeTypeResolver, errHandler);
			
			// child
			if (anns.size() > 0)
			{
				embedAnnotations(schema, anns, simpleTypeElem);
			}
			System.Xml.XmlElement conElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_RESTRICTION);
			simpleTypeElem.AppendChild(conElem);
			embedDerivedType(schema, simpleType, conElem);
			Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleType childSimpleType = simpleType.ChildSimpleType;
			if (childSimpleType != null)
			{
				embedSimpleType(schema, childSimpleType, conElem); // xsd:simpleType型の要素を持つ場合がある
			}
			// Facets are checked before any facet element is written into the restriction.
			checkFacets(schema, simpleType);
			FacetList facets = simpleType.Facets;
			int i = 0, n = facets.size();
			for (; i < n; i ++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet facet = facets.get(i);
				embedFacet(schema, facet, conElem);
			}
		}
		
		/// <summary>
		/// Writes each named model group, in list order.
		/// </summary>
		private void embedGroupDecls(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			GroupDeclList groupDecls = schema.GroupDecls;
			int i = 0, n = groupDecls.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.GroupDecl groupDecl = groupDecls.get(i);
				embedGroupDecl(groupDecl, elem);
			}
		}
		
		/// <summary>
		/// Writes a named xs:group with optional annotations and its model group; a missing name is
		/// fatal.
		/// </summary>
		private void embedGroupDecl(Pelvitia.XML.XBRL.XWand.Taxonomy.GroupDecl group, System.Xml.XmlElement elem)
		{
			// get parent
			Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema = group.OwnerXMLSchema;
			
			//  get attributes
			System.String name = group.Name;
			
			// get children
			Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ModelGroup modelGroup = group.ModelGroup;
			AnnotationList anns = group.Annotations;
			
			// check
			if (((System.Object) name == null) || name.Length == 0)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{group};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_GROUP_DOES_NOT_HAVE_NAME_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}

			// attributes
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement gdElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_GROUP);
			elem.AppendChild(gdElem);
			setAttributeNS(schema, gdElem, W_EMPTY, W_NAME, name);
			// The element is optimized once its name is set, before any children are added.
			System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(gdElem, m_nodeTypeResolver);
			if (invalidNode != null)
			{
				reportError_ERROR_INVALID_NODE(schema, invalidNode);
			}
			// children
			if (anns.size() > 0)
			{
				embedAnnotations(schema, anns, gdElem);
			}
			if (modelGroup != null)
			{
				// true marks the model group as a group's direct child, so embedParticleAttributes
				// writes no minOccurs or maxOccurs on it.
				embedModelGroup(schema, modelGroup, gdElem, true);
			}
		}
	
		/// <summary>
		/// Writes each named attribute group, in list order.
		/// </summary>
		private void embedAttrGroupDecls(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			AttrGroupDeclList attrGroupDecls = schema.AttrGroupDecls;
			int i = 0, n = attrGroupDecls.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.AttrGroupDecl attrGroupDecl = attrGroupDecls.get(i);
				embedAttrGroupDecl(attrGroupDecl, elem);
			}
		}
		
		/// <summary>
		/// Writes a named xs:attributeGroup; a missing name is fatal.
		/// </summary>
		private void embedAttrGroupDecl(Pelvitia.XML.XBRL.XWand.Taxonomy.AttrGroupDecl attrGroup, System.Xml.XmlElement elem)
		{
			// get parent
			Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema = attrGroup.OwnerXMLSchema;
			
			// get attributes
			System.String name = attrGroup.Name;
			
			// get children
			AttrGroupRefList attrGroupRefs = attrGroup.AttrGroupRefs;
			AttrDeclList attrDecls = attrGroup.AttrDecls;
			AnyAttr anyAttr = attrGroup.AnyAttr;
			AnnotationList anns = attrGroup.Annotations;
			
			// check
			if (((System.Object) name == null) || name.Length == 0)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{attrGroup};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ATTRGROUP_DOES_NOT_HAVE_NAME_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}

			// attributes
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement agdElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ATTRIBUTE_GROUP);
			elem.AppendChild(agdElem);
			setAttributeNS(schema, agdElem, W_EMPTY, W_NAME, name);
			System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(agdElem, m_nodeTypeResolver);
			if (invalidNode != null)
			{
				reportError_ERROR_INVALID_NODE(schema, invalidNode);
			}
			// children
			if (anns.size() > 0)
			{
				embedAnnotations(schema, anns, agdElem);
			}
			// References come before declarations and anyAttribute comes last, which matches XML
			// Schema's content model for attributeGroup.
			int i = 0, n = attrGroupRefs.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrGroupRef attrGroupRef = attrGroupRefs.get(i);
				embedAttrGroupRef(schema, attrGroupRef, agdElem);
			}
			i = 0; n = attrDecls.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl attrDecl = attrDecls.get(i);
				embedAttrDecl(schema, attrDecl, agdElem);
			}
			if (anyAttr != null)
			{
				embedAnyAttribute(schema, anyAttr, agdElem);
			}
		}
		
		/// <summary>
		/// Creates the element for the facet's type, adds fixed where that facet type supports it,
		/// and appends the element with its value only after the value check. fixed is written when
		/// true, or when specified and defaults are not omitted; enumeration and pattern never
		/// carry it.
		/// </summary>
		private void embedFacet(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet facet, System.Xml.XmlElement elem)
		{
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement factElem = null;
			if (facet.FacetType == FacetType.FACET_TYPE_ENUMERATION)
			{
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ENUMERATION);
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_FRACTION_DIGITS)
			{
				FractionDigits fdFact = (FractionDigits) facet;
				bool fixedFlag = fdFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_FRACTION_DIGITS);
				if (fixedFlag || (fdFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_LENGTH)
			{
				Length lenFact = (Length) facet;
				bool fixedFlag = lenFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_LENGTH);
				if (fixedFlag || (lenFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_MAX_EXCLUSIVE)
			{
				MaxExclusive meFact = (MaxExclusive) facet;
				bool fixedFlag = meFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_MAX_EXCLUSIVE);
				if (fixedFlag || (meFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_MAX_INCLUSIVE)
			{
				MaxInclusive miFact = (MaxInclusive) facet;
				bool fixedFlag = miFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_MAX_INCLUSIVE);
				if (fixedFlag || (miFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_MAX_LENGTH)
			{
				MaxLength mlFact = (MaxLength) facet;
				bool fixedFlag = mlFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_MAX_LENGTH);
				if (fixedFlag || (mlFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_MIN_EXCLUSIVE)
			{
				MinExclusive meFact = (MinExclusive) facet;
				bool fixedFlag = meFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_MIN_EXCLUSIVE);
				if (fixedFlag || (meFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_MIN_INCLUSIVE)
			{
				MinInclusive miFact = (MinInclusive) facet;
				bool fixedFlag = miFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_MIN_INCLUSIVE);
				if (fixedFlag || (miFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_MIN_LENGTH)
			{
				MinLength mlFact = (MinLength) facet;
				bool fixedFlag = mlFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_MIN_LENGTH);
				if (fixedFlag || (mlFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_PATTERN)
			{
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_PATTERN);
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_TOTAL_DIGITS)
			{
				TotalDigits tdFact = (TotalDigits) facet;
				bool fixedFlag = tdFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_TOTAL_DIGITS);
				if (fixedFlag || (tdFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else if (facet.FacetType == FacetType.FACET_TYPE_WHITE_SPACE)
			{
				WhiteSpace wsFact = (WhiteSpace) facet;
				bool fixedFlag = wsFact.Fixed;
				
				factElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_WHITE_SPACE);
				if (fixedFlag || (wsFact.FixedSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, factElem, W_EMPTY, W_FIXED, fixedFlag.ToString().ToLower());
				}
			}
			else
			{
				// An unknown facet type is reported and nothing is appended.
				XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, new System.String[]{"Unknown facet type: " + facet.FacetType}, null));
				return ;
			}
			System.String @value = facet.Value;
			// A null value is fatal; an empty value is accepted and written.
			if (@value == null)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{((Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal.FacetInt) facet).FacetName};
				System.Object[] generalNodeInfo = new System.Object[]{facet};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_VALIDATION_BASE_FACET_INVALID, args, generalNodeInfo, null, systemId, - 1, - 1));
			}

			// embed
			elem.AppendChild(factElem);
			setAttributeNS(schema, factElem, W_EMPTY, W_VALUE, @value);
		}
		
		/// <summary>
		/// Writes the base attribute on elem as a QName, using the same prefix rules as element
		/// types, then namespace-optimizes elem.
		/// </summary>
		private void embedDerivedType(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.DerivedType type, System.Xml.XmlElement elem)
		{
			System.String namespaceURI = Utils.getNonNullString(type.BaseNamespaceURI);
			System.String name = type.BaseLocalName;
			
			// A complex content type without a base asserts in debug builds and falls back to
			// xs:anyType.
			if (((System.Object) name == null || name.Length == 0) && type is ComplexContent)
			{
                System.Diagnostics.Debug.Assert(false);
                namespaceURI = XML_SCHEMA_NS_URI;
				name = W_ANY_TYPE;
			}
			
			System.String prefix = schema.getNamespacePrefix(namespaceURI);
			// Without a base name no base attribute is written, but elem is still optimized below.
			if ((System.Object) name != null && name.Length > 0)
			{
				if (prefix == null)
				{
					prefix = XBRLUtils.getPreferredPrefix(schema, namespaceURI);
					if (prefix != null)
					{
						XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, namespaceURI, prefix, errHandler);
						schema.putNamespacePrefix(namespaceURI, prefix);
					}
				}
				if (namespaceURI.Length == 0)
				{
					setAttributeNS(schema, elem, W_EMPTY, W_BASE, name);
				}
				else
				{
					if (prefix != null)
					{
						if (prefix.Length == 0)
						{
							setAttributeNS(schema, elem, W_EMPTY, W_BASE, name);
						}
						else
						{
							setAttributeNS(schema, elem, W_EMPTY, W_BASE, prefix + ':' + name);
						}
						setAttributeNS(schema, elem, XMLNS_NS_URI, prefix, namespaceURI);
					}
					else
					{
						reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, namespaceURI);
					}
				}
			}
			System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(elem, m_nodeTypeResolver);
			if (invalidNode != null)
			{
				reportError_ERROR_INVALID_NODE(schema, invalidNode);
			}
		}
		
		/// <summary>
		/// Writes the model group or, failing that, a group reference, then attribute group
		/// references, attribute declarations and anyAttribute. The restriction flag only decides
		/// whether the base attribute is written, on either an extension or a restriction element.
		/// </summary>
		private void embedComplexContent(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ComplexContent conType, System.Xml.XmlElement elem, bool restriction)
		{
			ModelGroup modelGroup = conType.ModelGroup;
			GroupRef groupRef = conType.GroupRef;
			AttrGroupRefList attrGroupRefs = conType.AttrGroupRefs;
			AttrDeclList attrs = conType.AttrDecls;
			AnyAttr anyAttr = conType.AnyAttr;
			if (restriction)
			{
				embedDerivedType(schema, conType, elem);
			}
			if (modelGroup != null)
			{
				embedModelGroup(schema, modelGroup, elem, false);
			}
			else if (groupRef != null)
			{
				embedGroupRef(schema, groupRef, elem);
			}
			int i = 0, n = attrGroupRefs.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrGroupRef attrGroupRef = attrGroupRefs.get(i);
				embedAttrGroupRef(schema, attrGroupRef, elem);
			}
			i = 0; n = attrs.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl attr = attrs.get(i);
				embedAttrDecl(schema, attr, elem);
			}
			if (anyAttr != null)
			{
				embedAnyAttribute(schema, anyAttr, elem);
			}
		}
		
		/// <summary>
		/// Checks occurrence bounds and writes minOccurs and maxOccurs on elem unless isParentGroup
		/// is true. A maxOccurs below minOccurs is fatal unless maxOccurs is the unbounded value,
		/// and inside xs:all both must be 0 or 1. For example, minOccurs 0 with unbounded maxOccurs
		/// gives minOccurs="0" maxOccurs="unbounded", while both at 1 and unspecified give neither
		/// attribute.
		/// </summary>
		private void embedParticleAttributes(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Particle particle, System.Xml.XmlElement elem, bool isParentAll, bool isParentGroup)
		{
			int maxOccurs = particle.MaxOccurs;
			int minOccurs = particle.MinOccurs;
			if (maxOccurs != Particle_Fields.MAX_OCCURS_UNBOUNDED && maxOccurs < minOccurs)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{particle};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_MAX_OCCURS_IS_LESS_THAN_MIN_OCCURS, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			if (isParentAll && minOccurs != 0 && minOccurs != 1)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{particle};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ALL_MIN_OCCURS_NOT_0_OR_1, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			if (isParentAll && maxOccurs != 0 && maxOccurs != 1)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{particle};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ALL_MAX_OCCURS_NOT_0_OR_1, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			// The checks run even for a group's model group; only the writing is skipped.
			if (! isParentGroup)
			{
				if (maxOccurs == Particle_Fields.MAX_OCCURS_UNBOUNDED)
				{
					setAttributeNS(schema, elem, W_EMPTY, W_MAX_OCCURS, W_UNBOUNDED);
				}
				else if (maxOccurs != 1 || (particle.MaxOccursSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, elem, W_EMPTY, W_MAX_OCCURS, maxOccurs.ToString());
				}
				// minOccurs follows the same written-when-not-default rule as maxOccurs.
				if (minOccurs != 1 || (particle.MinOccursSpecified && !m_omitDefAttr))
				{
					setAttributeNS(schema, elem, W_EMPTY, W_MIN_OCCURS, minOccurs.ToString());
				}
			}
		}
		
		/// <summary>
		/// Writes a choice, sequence or all element, then recurses into its particles in order.
		/// </summary>
		private void embedModelGroup(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ModelGroup modelGroup, System.Xml.XmlElement elem, bool isParentGroup)
		{
			ParticleList particles = modelGroup.ParticlesEx;
			
			// ModelGroup をあらわす element (choice, all, sequence) を elem に追加
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement mgElem = null;
			if (modelGroup.ParticleType == ParticleEnumType.PARTICLE_TYPE_CHOICE)
			{
				mgElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_CHOICE);
			}
			else if (modelGroup.ParticleType == ParticleEnumType.PARTICLE_TYPE_SEQUENCE)
			{
				mgElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_SEQUENCE);
			}
			else if (modelGroup.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL)
			{
				mgElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ALL);
			}
			else
			{
				XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, new System.String[]{"Unknown particle type: " + modelGroup.ParticleType}, null));
				return ;
			}
			elem.AppendChild(mgElem);
			// The model group's own occurrences are checked without the xs:all limits. Its
			// element, element reference and any children inside an xs:all are checked with those
			// limits through the flag passed below.
			embedParticleAttributes(schema, modelGroup, mgElem, false, isParentGroup);
			
			// embed child
			int i = 0, n = particles.size();
			for (; i < n; i ++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Particle particle = particles.get(i);
				
				// embed child particle
				if (particle.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_CHOICE)
				{
					// Nested model groups are never a group's direct child, so they keep their
					// occurrence attributes.
					embedModelGroup(schema, (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Choice) particle, mgElem, false);
				}
				else if (particle.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_SEQUENCE)
				{
					embedModelGroup(schema, (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Sequence) particle, mgElem, false);
				}
				else if (particle.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_ALL)
				{
					embedModelGroup(schema, (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.All) particle, mgElem, false);
				}
				else if (particle.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_ELEMENT_REF)
				{
					embedElementRef(schema, (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ElementRef) particle, mgElem, modelGroup.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_ALL);
				}
				else if (particle.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL)
				{
					embedElementDecl((Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl) particle, mgElem, modelGroup.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_ALL, false);
				}
				else if (particle.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_ANY)
				{
					embedAny(schema, (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Any) particle, mgElem, modelGroup.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_ALL);
				}
				else if (particle.ParticleType == Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ParticleEnumType.PARTICLE_TYPE_GROUP_REF)
				{
					embedGroupRef(schema, (Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.GroupRef) particle, mgElem);
				}
				else
				{
					// An unknown child type ends the loop, so the remaining siblings are not
					// written.
					XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(0, new System.String[]{"Unknown particle type: " + particle.ParticleType}, null));
					return ;
				}
			}
		}
		
		/// <summary>
		/// Writes an xs:anyAttribute. namespace and processContents appear when they differ from
		/// the AnyAttr_Fields defaults, or when they are specified and defaults are not omitted.
		/// </summary>
		private void embedAnyAttribute(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AnyAttr anyAttr, System.Xml.XmlElement elem)
		{
			// 共通属性
			System.String namespace_Renamed = anyAttr.Namespace;
			System.String processContents = anyAttr.ProcessContents;
			
			// AnyAttributeをあらわす "anyAttribute" element を elem に追加
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement anyAttrElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ANYATTRIBUTE);
			elem.AppendChild(anyAttrElem);
			
			// 共通属性の出力
			if (!namespace_Renamed.Equals(AnyAttr_Fields.NAMESPACE_ANY) || (anyAttr.NamespaceSpecified && !m_omitDefAttr))
			{
				setAttributeNS(schema, anyAttrElem, W_EMPTY, W_NAMESPACE, namespace_Renamed);
			}
			if (!processContents.Equals(AnyAttr_Fields.PROCESS_CONTENTS_STRICT) || (anyAttr.ProcessContentsSpecified && !m_omitDefAttr))
			{
				setAttributeNS(schema, anyAttrElem, W_EMPTY, W_PROCESS_CONTENTS, processContents);
			}
		}
		
		/// <summary>
		/// Writes an xs:any with occurrence attributes and the same namespace and processContents
		/// rule as anyAttribute.
		/// </summary>
		private void embedAny(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Any any, System.Xml.XmlElement elem, bool isParentAll)
		{
			// 共通属性
			System.String namespace_Renamed = any.Namespace;
			System.String processContents = any.ProcessContents;
			
			// Anyをあらわす "any" element を elem に追加
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement anyElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ANY);
			elem.AppendChild(anyElem);
			embedParticleAttributes(schema, any, anyElem, isParentAll, false);
			
			if (!namespace_Renamed.Equals(Any_Fields.NAMESPACE_ANY) || (any.NamespaceSpecified && !m_omitDefAttr))
			{
				setAttributeNS(schema, anyElem, W_EMPTY, W_NAMESPACE, namespace_Renamed);
			}
			if (!processContents.Equals(Any_Fields.PROCESS_CONTENTS_STRICT) || (any.ProcessContentsSpecified && !m_omitDefAttr))
			{
				setAttributeNS(schema, anyElem, W_EMPTY, W_PROCESS_CONTENTS, processContents);
			}
		}

		/// <summary>
		/// Writes each top-level attribute declaration, in list order.
		/// </summary>
		private void embedAttrDecls(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			AttrDeclList attrDecls = schema.AttrDecls;
			int i = 0, n = attrDecls.size();
			for (; i < n; i++)
			{
				Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl attrDecl = attrDecls.get(i);
				embedAttrDecl(schema, attrDecl, elem);
			}
		}

		/// <summary>
		/// Writes one xs:attribute, global or local, with its attributes, then its annotations and
		/// inline simpleType.
		/// </summary>
		private void embedAttrDecl(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrDecl attrDecl, System.Xml.XmlElement elem)
		{
			// 子要素
			Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.SimpleType simpleType = attrDecl.SimpleType;
			
			// get attributes
			System.String attrDefault = attrDecl.Default;
			System.String attrFixed = attrDecl.Fixed;
			System.String attrForm = attrDecl.Form;
			System.String attrName = attrDecl.Name;
			System.String attrId = attrDecl.Id;
			// The prefixes for ref and type are looked up up front, and empty strings stand for no
			// namespace.
			System.String attrRef = Utils.getNonNullString(attrDecl.RefNamespaceURI);
			System.String attrRefLN = attrDecl.RefLocalName;
			System.String attrRefPrefix = schema.getNamespacePrefix(attrRef);
			System.String attrTypeURI = Utils.getNonNullString(attrDecl.TypeNamespaceURI);
			System.String attrTypeLN = attrDecl.TypeLocalName;
			System.String attrTypePrefix = schema.getNamespacePrefix(attrTypeURI);
			System.String attrUse = attrDecl.Use;
			// A declaration is global when it is listed among the schema's top-level attribute
			// declarations. That decides whether form, use and ref are written.
			bool global = schema.AttrDecls.contains(attrDecl);
			
			AnnotationList anns = attrDecl.Annotations;
			
			// check
			if (((System.Object) attrName == null || attrName.Length == 0) && ((System.Object) attrRefLN == null || attrRefLN.Length == 0 || global))
			{
				// Fatal when neither name nor ref is given. A global declaration counts as unnamed
				// even with a ref, since ref is not written at top level.
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{attrDecl};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ATTRIBUTEDECL_HAS_NEITHER_NAME_NOR_REF_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}

			// create (embed) "attributeDecl" element
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement attrElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ATTRIBUTE);
			elem.AppendChild(attrElem);

			// attributes
			if ((System.Object) attrDefault != null && attrDefault.Length > 0)
			{
				setAttributeNS(schema, attrElem, W_EMPTY, W_DEFAULT, attrDefault);
			}
			if ((System.Object) attrFixed != null && attrFixed.Length > 0)
			{
				setAttributeNS(schema, attrElem, W_EMPTY, W_FIXED, attrFixed);
			}
			// form is written only on local declarations.
			if ((System.Object) attrForm != null && attrForm.Length > 0 && ! global)
			{
				setAttributeNS(schema, attrElem, W_EMPTY, W_FORM, attrForm);
			}
			if ((System.Object) attrName != null && attrName.Length > 0)
			{
				setAttributeNS(schema, attrElem, W_EMPTY, W_NAME, attrName);
			}
			if ((System.Object) attrId != null && attrId.Length > 0)
			{
				setAttributeNS(schema, attrElem, W_EMPTY, W_ID, attrId);
			}
			// use is left off on global declarations, and when it is the optional default that
			// was either not given explicitly or is being omitted as a default. A non-default use
			// is always written on local declarations.
			if ((XBRLStringManager.isUseOptional(attrUse) && (! attrDecl.UseSpecified || m_omitDefAttr)) || global)
			{
				//  default ⇒ none
			}
			else
			{
				setAttributeNS(schema, attrElem, W_EMPTY, W_USE, attrUse);
			}
			// ref is written only on local declarations, using the shared prefix rule.
			if ((System.Object) attrRefLN != null && attrRefLN.Length > 0 && ! global)
			{
				if (attrRefPrefix == null)
				{
					attrRefPrefix = XBRLUtils.getPreferredPrefix(schema, attrRef);
					if (attrRefPrefix != null)
					{
						XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, attrRef, attrRefPrefix, errHandler);
						schema.putNamespacePrefix(attrRef, attrRefPrefix);
						// If the newly registered prefix also covers the type's namespace, the
						// type lookup below finds it and does not warn a second time. For example,
						// if ref and type are both in namespace N with no prefix, the ref step
						// registers p for N, attrTypePrefix becomes p, and type is written as
						// p:localName.
						if (attrTypePrefix == null)
						{
							attrTypePrefix = schema.getNamespacePrefix(attrTypeURI);
						}
					}
				}
				if (attrRef.Length == 0)
				{
					setAttributeNS(schema, attrElem, W_EMPTY, W_REF, attrRefLN);
				}
				else
				{
					if (attrRefPrefix != null)
					{
						if (attrRefPrefix.Length == 0)
						{
							setAttributeNS(schema, attrElem, W_EMPTY, W_REF, attrRefLN);
						}
						else
						{
							setAttributeNS(schema, attrElem, W_EMPTY, W_REF, attrRefPrefix + COLON + attrRefLN);
						}
						setAttributeNS(schema, attrElem, XMLNS_NS_URI, attrRefPrefix, attrRef);
					}
					else
					{
						reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, attrRef);
					}
				}
			}
			// The type attribute is written as a QName using the same rules as ref.
			if ((System.Object) attrTypeLN != null && attrTypeLN.Length > 0)
			{
				if (attrTypePrefix == null)
				{
					attrTypePrefix = XBRLUtils.getPreferredPrefix(schema, attrTypeURI);
					if (attrTypePrefix != null)
					{
						XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, attrTypeURI, attrTypePrefix, errHandler);
						schema.putNamespacePrefix(attrTypeURI, attrTypePrefix);
					}
				}
				if (attrTypeURI.Length == 0)
				{
					setAttributeNS(schema, attrElem, W_EMPTY, W_TYPE, attrTypeLN);
				}
				else
				{
					if (attrTypePrefix != null)
					{
						if (attrTypePrefix.Length == 0)
						{
							setAttributeNS(schema, attrElem, W_EMPTY, W_TYPE, attrTypeLN);
						}
						else
						{
							setAttributeNS(schema, attrElem, W_EMPTY, W_TYPE, attrTypePrefix + COLON + attrTypeLN);
						}
						setAttributeNS(schema, attrElem, XMLNS_NS_URI, attrTypePrefix, attrTypeURI);
					}
					else
					{
						reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, attrTypeURI);
					}
				}
			}
			// Runs after ref, type and their xmlns declarations are set.
			System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(attrElem, m_nodeTypeResolver);
			if (invalidNode != null)
			{
				reportError_ERROR_INVALID_NODE(schema, invalidNode);
			}

			// child
			if (anns.size() > 0)
			{
				// Annotations come before the inline simpleType.
				embedAnnotations(schema, anns, attrElem);
			}
			if (simpleType != null)
			{
				embedSimpleType(schema, simpleType, attrElem);
			}
		}
		
		/// <summary>
		/// Writes a local xs:element with a ref to the referenced global declaration's QName. The
		/// namespace comes from the declaration's including schema.
		/// </summary>
		private void embedElementRef(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.ElementRef elemRef, System.Xml.XmlElement elem, bool isParentAll)
		{
			Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl = elemRef.ElementDecl;
			// A reference with no declaration behind it is fatal.
			if (elemDecl == null)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{elemRef};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ELEMENTREF_DOES_NOT_HAVE_REF_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}

			// get location of elemDecl and convert it to relative path
			Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema elemDeclSchema = elemDecl.OwnerXMLSchema;
			System.String elemDeclNamespace = elemDeclSchema.getTargetNamespaceOfIncludingSchema();
			// No prefix lookup is attempted for a null namespace; the preferred-prefix step below
			// then runs with that null.
			System.String elemDeclPrefix = (elemDeclNamespace == null)? null : schema.getNamespacePrefix(elemDeclNamespace);
			System.String elemDeclName = elemDecl.Name;
			checkTargetNamespaceOfXMLSchema(elemDeclSchema);
			if (((System.Object) elemDeclName == null) || elemDeclName.Length == 0)
			{
				System.String systemId = elemDeclSchema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{elemDecl};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ELEMENT_DOES_NOT_HAVE_NAME_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement erElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ELEMENT);
			elem.AppendChild(erElem);
			// Occurrence attributes are written before ref, with the xs:all limits when the parent
			// is all.
			embedParticleAttributes(schema, elemRef, erElem, isParentAll, false);
			if (elemDeclPrefix == null)
			{
				elemDeclPrefix = XBRLUtils.getPreferredPrefix(schema, elemDeclNamespace);
				if (elemDeclPrefix != null)
				{
					XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, elemDeclNamespace, elemDeclPrefix, errHandler);
					schema.putNamespacePrefix(elemDeclNamespace, elemDeclPrefix);
				}
			}
			if (elemDeclPrefix != null)
			{
				if (elemDeclPrefix.Length == 0)
				{
					setAttributeNS(schema, erElem, W_EMPTY, W_REF, elemDeclName);
				}
				else
				{
					setAttributeNS(schema, erElem, W_EMPTY, W_REF, elemDeclPrefix + COLON + elemDeclName);
				}
				setAttributeNS(schema, erElem, XMLNS_NS_URI, elemDeclPrefix, elemDeclNamespace);
			}
			else
			{
				reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, elemDeclNamespace);
			}
			System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(erElem, m_nodeTypeResolver);
			if (invalidNode != null)
			{
				reportError_ERROR_INVALID_NODE(schema, invalidNode);
			}
		}
		
		/// <summary>
		/// Writes an xs:group with a ref to the named group's QName, resolved the same way as
		/// element references.
		/// </summary>
		private void embedGroupRef(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.GroupRef groupRef, System.Xml.XmlElement elem)
		{
			Pelvitia.XML.XBRL.XWand.Taxonomy.GroupDecl groupDecl = groupRef.GroupDecl;
			if (groupDecl == null)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{groupRef};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_GROUPREF_DOES_NOT_HAVE_REF_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}

			// get location of groupDecl and convert it to relative path
            Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema groupDeclSchema = groupDecl.OwnerXMLSchema;
			System.String groupDeclNamespace = groupDeclSchema.getTargetNamespaceOfIncludingSchema();
			System.String groupDeclPrefix = (groupDeclNamespace == null)? null : schema.getNamespacePrefix(groupDeclNamespace);
			System.String groupDeclName = groupDecl.Name;
			checkTargetNamespaceOfXMLSchema(groupDeclSchema);
			if (((System.Object) groupDeclName == null) || groupDeclName.Length == 0)
			{
				System.String systemId = groupDeclSchema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{groupDecl};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_GROUP_DOES_NOT_HAVE_NAME_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement grElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_GROUP);
			elem.AppendChild(grElem);
			// isParentAll is always false here, whatever the parent model group is.
			embedParticleAttributes(schema, groupRef, grElem, false, false);
			if (groupDeclPrefix == null)
			{
				groupDeclPrefix = XBRLUtils.getPreferredPrefix(schema, groupDeclNamespace);
				if (groupDeclPrefix != null)
				{
					XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, groupDeclNamespace, groupDeclPrefix, errHandler);
					schema.putNamespacePrefix(groupDeclNamespace, groupDeclPrefix);
				}
			}
			if (groupDeclPrefix != null)
			{
				if (groupDeclPrefix.Length == 0)
				{
					setAttributeNS(schema, grElem, W_EMPTY, W_REF, groupDeclName);
				}
				else
				{
					setAttributeNS(schema, grElem, W_EMPTY, W_REF, groupDeclPrefix + COLON + groupDeclName);
				}
				setAttributeNS(schema, grElem, XMLNS_NS_URI, groupDeclPrefix, groupDeclNamespace);
			}
			else
			{
				reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, groupDeclNamespace);
			}
			System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(grElem, m_nodeTypeResolver);
			if (invalidNode != null)
			{
				reportError_ERROR_INVALID_NODE(schema, invalidNode);
			}
		}

		/// <summary>
		/// Fatal when the schema, or the schema that includes it, has no target namespace, since
		/// the QName references need one.
		/// </summary>
		private void checkTargetNamespaceOfXMLSchema(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema)
		{
			System.String ns = schema.getTargetNamespaceOfIncludingSchema();
			if (ns == null || ns.Length == 0)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{schema};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_TARGETNAMESPACE_DOES_NOT_EXIST, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
		}

		/// <summary>
		/// Writes an xs:attributeGroup reference, resolved like group references but with no
		/// occurrence attributes.
		/// </summary>
		private void embedAttrGroupRef(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.AttrGroupRef attrGroupRef, System.Xml.XmlElement elem)
		{
			Pelvitia.XML.XBRL.XWand.Taxonomy.AttrGroupDecl attrGroupDecl = attrGroupRef.AttrGroupDecl;
			if (attrGroupDecl == null)
			{
				System.String systemId = schema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{attrGroupRef};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ATTRGROUPREF_DOES_NOT_HAVE_REF_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}

			// get location of attrGroupDecl and convert it to relative path
			Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema attrGroupDeclSchema = attrGroupDecl.OwnerXMLSchema;
			System.String attrGroupDeclNamespace = attrGroupDeclSchema.getTargetNamespaceOfIncludingSchema();
			System.String attrGroupDeclPrefix = (attrGroupDeclNamespace == null)? null : schema.getNamespacePrefix(attrGroupDeclNamespace);
			System.String attrGroupDeclName = attrGroupDecl.Name;
			checkTargetNamespaceOfXMLSchema(attrGroupDeclSchema);
			if (((System.Object) attrGroupDeclName == null) || attrGroupDeclName.Length == 0)
			{
				System.String systemId = attrGroupDeclSchema.SystemId;
				System.String[] args = new System.String[]{};
				System.Object[] generalNodeInfo = new System.Object[]{attrGroupDecl};
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_ATTRGROUP_DOES_NOT_HAVE_NAME_ATTR, args, generalNodeInfo, null, systemId, - 1, - 1));
			}
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlElement agrElem = createElementNS(schema, doc, XML_SCHEMA_NS_URI, W_ATTRIBUTE_GROUP);
			elem.AppendChild(agrElem);
			if (attrGroupDeclPrefix == null)
			{
				attrGroupDeclPrefix = XBRLUtils.getPreferredPrefix(schema, attrGroupDeclNamespace);
				if (attrGroupDeclPrefix != null)
				{
					XBRLUtils.reportWarning_WARNING_PREFIX_ADDED(schema, attrGroupDeclNamespace, attrGroupDeclPrefix, errHandler);
					schema.putNamespacePrefix(attrGroupDeclNamespace, attrGroupDeclPrefix);
				}
			}
			if (attrGroupDeclPrefix != null)
			{
				if (attrGroupDeclPrefix.Length == 0)
				{
					setAttributeNS(schema, agrElem, W_EMPTY, W_REF, attrGroupDeclName);
				}
				else
				{
					setAttributeNS(schema, agrElem, W_EMPTY, W_REF, attrGroupDeclPrefix + COLON + attrGroupDeclName);
				}
				setAttributeNS(schema, agrElem, XMLNS_NS_URI, attrGroupDeclPrefix, attrGroupDeclNamespace);
			}
			else
			{
				reportError_ERROR_NO_PREFIX_REGISTERED_FOR_NAMESPACE(schema, attrGroupDeclNamespace);
			}
			System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(agrElem, m_nodeTypeResolver);
			if (invalidNode != null)
			{
				reportError_ERROR_INVALID_NODE(schema, invalidNode);
			}
		}
		
		/// <summary>
		/// Copies top-level elements of the parsed source document that this maker does not write
		/// from the model itself.
		/// </summary>
		private void embedOtherElements(Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema schema, System.Xml.XmlElement elem)
		{
			System.Xml.XmlDocument doc = elem.OwnerDocument;
			System.Xml.XmlDocument schemaDoc = ((XMLSchemaInt) schema).Document;
			
			// When the schema has no source document, nothing is copied.
			if (schemaDoc != null)
			{
				System.Xml.XmlElement root = schemaDoc.DocumentElement;
				for (System.Xml.XmlNode node = root.FirstChild; node != null; node = node.NextSibling)
				{
					if (node.NodeType == System.Xml.XmlNodeType.Element)
					{
						System.String namespaceURI = Utils.getNonNullString(node.NamespaceURI);
						System.String localName = Utils.getNonNullString(node.LocalName);
						// An element is copied unless it is in the XML Schema namespace with a
						// local name that XBRLStringManager lists as supported, because supported
						// components are already written from the model.
						if (! XBRLStringManager.isXmlSchemaNsURI(namespaceURI) || ! XBRLStringManager.isSupportedSchemaComponentLocalName(localName))
						{
							// Namespace declarations inherited from ancestors are first embedded
							// on the source element, so the imported copy keeps the bindings its
							// names and content rely on.
							XMLUtils.embedNamespaceDeclsOfAncestor((System.Xml.XmlElement) node);
							// The node is imported deeply into the output document, appended after
							// all generated components, then namespace-optimized.
							System.Xml.XmlNode newNode = doc.ImportNode(node, true);
							elem.AppendChild(newNode);
							System.Xml.XmlElement invalidNode = XMLUtils.optimizeNamespace(newNode, m_nodeTypeResolver);
							if (invalidNode != null)
							{
								reportError_ERROR_INVALID_NODE(schema, invalidNode);
							}
						}
					}
				}
			}
		}
	}
}
