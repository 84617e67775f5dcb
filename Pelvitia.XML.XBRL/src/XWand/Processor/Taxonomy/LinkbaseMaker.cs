/*
 * Builds the XML document of a taxonomy linkbase. It writes the root element itself and hands each
 * kind of extended link to one of six link makers that it owns. Every setter passes its value to
 * the base and to the makers, so they all share one parser, transformer, error handler, resolver
 * and set of output settings. The node type resolver exists only while a call to process runs. The
 * makers fill shared sets of role and arcrole URIs, from which roleRef and arcroleRef elements are
 * then inserted ahead of the links.
 */
using static Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;
using static Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;
using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Processor.user;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	/// <summary>
	/// Makes the document of a linkbase: the link:linkbase root with its attributes and
	/// documentation, the extended links of every kind, and the roleRef and arcroleRef elements
	/// for the roles and arcroles the links use.
	/// </summary>
	public sealed class LinkbaseMaker : MakerBase
	{
		/// <summary>
		/// One maker per link kind. Each is created in the constructor with the same collaborators
		/// as the base, and the setters below keep them in step with it.
		/// </summary>
		private PresentationLinkMaker plMaker;
		private CalculationLinkMaker clMaker;
		private DefinitionLinkMaker dlMaker;
		private LabelLinkMaker llMaker;
		private ReferenceLinkMaker rlMaker;
		private UserRelationLinkMaker ulMaker;
		/// <summary>
		/// Set only for the duration of process, and stays null there when the linkbase has no
		/// validator.
		/// </summary>
		private XMLUtils.NodeTypeResolver m_nodeTypeResolver;

		public LinkbaseMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
			: base(parser, transformer, errHandler, entResolver)
		{
			plMaker = new PresentationLinkMaker(parser, transformer, errHandler, entResolver);
			clMaker = new CalculationLinkMaker(parser, transformer, errHandler, entResolver);
			dlMaker = new DefinitionLinkMaker(parser, transformer, errHandler, entResolver);
			llMaker = new LabelLinkMaker(parser, transformer, errHandler, entResolver);
			rlMaker = new ReferenceLinkMaker(parser, transformer, errHandler, entResolver);
			ulMaker = new UserRelationLinkMaker(parser, transformer, errHandler, entResolver);
		}

		/// <summary>
		/// A new setting must be forwarded to all six makers in the same way, or they go on writing
		/// with their old value.
		/// </summary>
		public override DocumentBuilder DocumentBuilder
		{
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

		public override Transformer Transformer
		{
			set
			{
				base.Transformer = value;
				plMaker.Transformer = value;
				clMaker.Transformer = value;
				dlMaker.Transformer = value;
				llMaker.Transformer = value;
				rlMaker.Transformer = value;
				ulMaker.Transformer = value;
			}
		}

		public override XBRLErrorHandler ErrorHandler
		{
			set
			{
				base.ErrorHandler = value;
				plMaker.ErrorHandler = value;
				clMaker.ErrorHandler = value;
				dlMaker.ErrorHandler = value;
				llMaker.ErrorHandler = value;
				rlMaker.ErrorHandler = value;
				ulMaker.ErrorHandler = value;
			}
		}

		public override XBRLEntityResolver EntityResolver
		{
			set
			{
				base.EntityResolver = value;
				plMaker.EntityResolver = value;
				clMaker.EntityResolver = value;
				dlMaker.EntityResolver = value;
				llMaker.EntityResolver = value;
				rlMaker.EntityResolver = value;
				ulMaker.EntityResolver = value;
			}
		}

		public override bool XMLBase
		{
			set
			{
				base.XMLBase = value;
				plMaker.XMLBase = value;
				clMaker.XMLBase = value;
				dlMaker.XMLBase = value;
				llMaker.XMLBase = value;
				rlMaker.XMLBase = value;
				ulMaker.XMLBase = value;
			}
		}

		/// <summary>Whether the relation links are checked for cycles their arcroles do not allow.</summary>
		public bool CheckCycles
		{
			// Only the four relation-link makers receive this value; the label and reference
			// makers do not check cycles. The property has no getter.
			set
			{
				plMaker.CheckCycles = value;
				clMaker.CheckCycles = value;
				dlMaker.CheckCycles = value;
				ulMaker.CheckCycles = value;
			}
		}

		public override IList Comments
		{
			set
			{
				base.Comments = value;
				plMaker.Comments = value;
				clMaker.Comments = value;
				dlMaker.Comments = value;
				llMaker.Comments = value;
				rlMaker.Comments = value;
				ulMaker.Comments = value;
			}
		}

		public override bool OutputRelativePath
		{
			set
			{
				base.OutputRelativePath = value;
				plMaker.OutputRelativePath = value;
				clMaker.OutputRelativePath = value;
				dlMaker.OutputRelativePath = value;
				llMaker.OutputRelativePath = value;
				rlMaker.OutputRelativePath = value;
				ulMaker.OutputRelativePath = value;
			}
		}

		public override bool OutputVerboseXML
		{
			set
			{
				base.OutputVerboseXML = value;
				plMaker.OutputVerboseXML = value;
				clMaker.OutputVerboseXML = value;
				dlMaker.OutputVerboseXML = value;
				llMaker.OutputVerboseXML = value;
				rlMaker.OutputVerboseXML = value;
				ulMaker.OutputVerboseXML = value;
			}
		}

		public override bool ReportMessage
		{
			set
			{
				base.ReportMessage = value;
				plMaker.ReportMessage = value;
				clMaker.ReportMessage = value;
				dlMaker.ReportMessage = value;
				llMaker.ReportMessage = value;
				rlMaker.ReportMessage = value;
				ulMaker.ReportMessage = value;
			}
		}

		public override bool EmbedCopyrightEnabled
		{
			set
			{
				base.EmbedCopyrightEnabled = value;
				plMaker.EmbedCopyrightEnabled = value;
				clMaker.EmbedCopyrightEnabled = value;
				dlMaker.EmbedCopyrightEnabled = value;
				llMaker.EmbedCopyrightEnabled = value;
				rlMaker.EmbedCopyrightEnabled = value;
				ulMaker.EmbedCopyrightEnabled = value;
			}
		}

		public override bool OmitDefaultAttribute
		{
			set
			{
				base.OmitDefaultAttribute = value;
				plMaker.OmitDefaultAttribute = value;
				clMaker.OmitDefaultAttribute = value;
				dlMaker.OmitDefaultAttribute = value;
				llMaker.OmitDefaultAttribute = value;
				rlMaker.OmitDefaultAttribute = value;
				ulMaker.OmitDefaultAttribute = value;
			}
		}

		public override short XLinkElementOrder
		{
			// The getter reads only the base; the setter keeps the makers equal to it.
			get
			{
				return base.XLinkElementOrder;
			}
			set
			{
				base.XLinkElementOrder = value;
				plMaker.XLinkElementOrder = value;
				clMaker.XLinkElementOrder = value;
				dlMaker.XLinkElementOrder = value;
				llMaker.XLinkElementOrder = value;
				rlMaker.XLinkElementOrder = value;
				ulMaker.XLinkElementOrder = value;
			}
		}

		protected internal override XMLUtils.NodeTypeResolver NodeTypeResolver
		{
			get { return m_nodeTypeResolver; }
		}

		/// <summary>Makes the document of the linkbase.</summary>
		public XmlDocument process(Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase linkbase)
		{
			XBRLValidator validator = XBRLUtils.getValidator(linkbase);
			if (validator != null)
			{
				m_nodeTypeResolver = new NodeTypeResolverImpl(validator);
			}
			try
			{
				return process_sub(linkbase);
			}
			finally
			{
				// Cleared in finally, even when writing throws, so a later call for a linkbase
				// without a validator does not use the resolver built for an earlier one.
				m_nodeTypeResolver = null;
			}
		}

		private XmlDocument process_sub(Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase linkbase)
		{
			string sysId = linkbase.SystemId;
			if (sysId == null || sysId.Length == 0)
			{
				// An empty system id is treated like a missing one; whether writing goes on past
				// this point rests on fatalError and the error handler.
				fatalError(new XBRLProcessorException(XBRLCodeAndSeverity.ERROR_UNKNOWN_XMLSTREAM_PRODUCER, null, new object[] { linkbase }));
			}

			XmlDocument doc;
			// This parser is the one given to all six makers, so document creation is serialized
			// on it.
			lock (parser)
			{
				doc = parser.newDocument();
			}
			embedProlog(doc, linkbase);

			XmlElement root = createElementNS(linkbase, doc, XBRL_LINKBASE_NS_URI, W_LINKBASE);
			doc.AppendChild(root);

			string schemaLocation = linkbase.SchemaLocation;
			if (schemaLocation != null)
			{
				string xsiPrefix = getXmlSchemaInstancePrefix(linkbase);
				// The xsi prefix is declared on the root before xsi:schemaLocation is set on it.
				setAttributeNS(linkbase, root, XMLNS_NS_URI, xsiPrefix, XML_SCHEMA_INSTANCE_NS_URI);
				setAttributeNS(linkbase, root, XML_SCHEMA_INSTANCE_NS_URI, W_SCHEMALOCATION, XMLUtils.normalizeAndEscapeSchemaLocation(schemaLocation));
			}
			if (linkbase.Id != null)
			{
				setAttributeNS(linkbase, root, W_EMPTY, W_ID, linkbase.Id);
			}
			if (linkbase.Language != null)
			{
				XMLUtils.SetAttribute(root, W_XML_LANG, XML_NS_URI, linkbase.Language);
			}
			if (linkbase.BaseURI != null)
			{
				XMLUtils.SetAttribute(root, W_XML_BASE, XML_NS_URI, Utils.toEscapedURIString(linkbase.BaseURI));
			}
			embedNamespaceDeclarations(linkbase, root);

			XBRLUtils.embedDocumentations(linkbase, linkbase, root, m_nodeTypeResolver, errHandler);

			// The comment only marks where roleRef and arcroleRef elements go, before the links.
			XmlNode comment = doc.CreateComment("remove me");
			root.AppendChild(comment);
			// Sorted sets, so roleRef and arcroleRef elements come out in URI order rather than in
			// the order the links use them.
			SetSupport roleURIs = new TreeSetSupport();
			SetSupport arcroleURIs = new TreeSetSupport();
			SetSupport procXlDeclSet = new HashSetSupport();
			// Each maker writes its links under root and records the roles and arcroles they use
			// into the shared sets. The sets are complete only after all six have run, which is
			// why the refs are made afterwards. The same procXlDeclSet instance is handed to every
			// maker.
			plMaker.embedLinks(linkbase, root, roleURIs, arcroleURIs, procXlDeclSet);
			clMaker.embedLinks(linkbase, root, roleURIs, arcroleURIs, procXlDeclSet);
			dlMaker.embedLinks(linkbase, root, roleURIs, arcroleURIs, procXlDeclSet);
			llMaker.embedLinks(linkbase, root, roleURIs, arcroleURIs, procXlDeclSet);
			rlMaker.embedLinks(linkbase, root, roleURIs, arcroleURIs, procXlDeclSet);
			ulMaker.embedLinks(linkbase, root, roleURIs, arcroleURIs, procXlDeclSet);
			// Both calls receive the marker comment so the refs can be placed relative to it, that
			// is, ahead of the links already written.
			embedRoleRefs(linkbase, root, comment, roleURIs);
			embedArcroleRefs(linkbase, root, comment, arcroleURIs);
			// The marker is removed once the refs are placed; leaving it would write the comment
			// into the output.
			root.RemoveChild(comment);

			// Prefixes registered while the links were written are declared too.
			embedNamespaceDeclarations(linkbase, root);
			return doc;
		}
	}
}
