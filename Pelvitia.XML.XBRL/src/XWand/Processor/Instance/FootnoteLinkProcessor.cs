/*
 * Turns the footnote resources of an XBRL linkbase footnote link into Footnote objects on an
 * instance. The base class passes in the instance already cast, calls createResource for each
 * resource, and uses getResourceLink to find the instance's footnote link. A declaration is
 * accepted only when it is a footnoteLink element in the XBRL linkbase namespace. The string-based
 * canProcess overload refuses everything. Footnotes report language as required and never
 * prohibited.
 */
using System;
using System.Xml;
using System.Collections;

using Pelvitia.XML.XLink.Dataset;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Processor.Common;


namespace Pelvitia.XML.XBRL.XWand.Processor.Instance
{
	/**
	 * This class processes XBRL footnotes and footnote links for XBRL document processing.
	 * Instance is used mainly to add footnotes from footnote link to the XBRL instance object.
	 */
	public sealed class FootnoteLinkProcessor : InstanceResourceLinkProcessor
	{
		/***************************************************
		 *
		 *    Constructor
		 *
		 **************************************************/

		public FootnoteLinkProcessor(
				DocumentBuilder		parser,
				Transformer			transformer,
				XBRLErrorHandler	errHandler,
				XBRLEntityResolver	entResolver,
				QNameResolver		qNameResolver
				) : base(
						parser, 
						transformer, 
						errHandler,
						entResolver,
						qNameResolver
						)
		{
		}

		/***************************************************
		 *
		 *    Overriding Methods
		 *
		 **************************************************/
		protected internal override bool LanguageRequired
		{
			get { return true; }
		}

		protected internal override bool LanguageProhibited
		{
			get { return false; }
		}
	
		public override string Name
		{
			get { return NAME_FOOTNOTE; }
		}

		public override LinkType LinkType
		{
			get { return LinkType.LINK_TYPE_FOOTNOTE; }
		}

		public override void clear()
		{
			base.clear();
		}

		protected internal override bool isTargetXLinkDecl(XmlElement elem)
		{
			return (
					XBRLStringManager.isXbrlLinkbaseNsURI(elem.NamespaceURI) &&
					XBRLStringManager.isLocalNameFootnoteLink(elem.LocalName)
					);
		}

		public override bool canProcess(string role, string href, string mode)
		{
			// The role/href/mode overload returns false for any input, so this processor can only
			// be chosen through the declaration overload below.
			return false;
		}

		public override bool canProcess(XLinkDeclaration xlDecl)
		{
			XmlNode defNode = xlDecl.Definition;
			String ns  = defNode.NamespaceURI;
			String ln  = defNode.LocalName;

			// The null checks run first, so a definition node without a namespace or local name is
			// rejected before the string manager sees it.
			return (
					ns != null && ln != null &&	
					XBRLStringManager.isLocalNameFootnoteLink(ln) &&
					XBRLStringManager.isXbrlLinkbaseNsURI(ns)
					);
		}

		protected internal override Resource createResource(
					Pelvitia.XML.XBRL.XWand.Instance.Instance instance, XmlNode resNode, XBRLDocument xbrlDoc, 
					RoleRefChecker roleRefChecker, SetSupport dupPrefixSet
					)
		{
			Footnote footnote = instance.createFootnote();

			// Resources that are empty or hold only text are stored as a plain string. Only
			// element content takes the fragment path below.
			if (XMLUtils.hasTextOnly(resNode) || !resNode.HasChildNodes) {
				footnote.FootnoteElementsAsString = XMLUtils.getString(resNode);
			}
			else {
				// Each child is imported into m_doc, so the fragment belongs to that document.
				// Nodes that isImportableNode rejects, such as whatever it filters out, are
				// dropped.
				XmlDocumentFragment docFrag = m_doc.CreateDocumentFragment();
				// Namespace bindings are collected, including those inherited from ancestor
				// elements, and embedded in the instance. This keeps prefixes used inside the
				// footnote resolvable once the content leaves the linkbase.
				IDictionary declMap = XMLUtils.getNamespaceBindMap(resNode, true /* inheritedBinds */);
				XBRLUtils.embedNamespaceBinds(instance, declMap, errHandler);

				for (XmlNode node = resNode.FirstChild; node != null; node = node.NextSibling) {
					if (XMLUtils.isImportableNode(node)) {
						XmlNode tmpNode = m_doc.ImportNode(node, true);
						docFrag.AppendChild(tmpNode);
					}
				}

				XBRLValidator xbrlValidator = ((TaxonomySetImpl)instance.TaxonomySet).Validator;
				// Prefixes in the fragment may be rewritten, with dupPrefixSet, declMap and the
				// taxonomy set's validator deciding when this is needed.
				XBRLUtils.changePrefixIfNeeded(xbrlDoc, docFrag, dupPrefixSet, 
								declMap, xbrlValidator, errHandler, m_qNameResolver);

				// If assigning the fragment throws a SystemException, it is reported through
				// dataModelCreationError and the footnote is still returned, without its elements
				// set.
				try	{
					footnote.FootnoteElements = docFrag;
				}
				catch (SystemException e) {
					dataModelCreationError(e, resNode);
				}
			}

			return footnote;
		}

		protected internal override ResourceLink getResourceLink(Pelvitia.XML.XBRL.XWand.Instance.Instance instance)
		{
			return instance.FootnoteLink;
		}
	}
}
