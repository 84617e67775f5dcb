using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	/// <summary>A generator for {@link Label} resource link element.</summary>

	public sealed class LabelLinkMaker:TaxonomyResourceLinkMaker
	{
		protected internal override LinkType LinkType
		{
			get{return LinkType.LINK_TYPE_LABEL;}
			
		}
		/// <summary>
		/// Every label resource must carry a language.
		/// </summary>
		protected internal override bool LanguageRequired
		{
			get{
				return true;
			}
			
		}
		protected internal override bool LanguageProhibited
		{
			get{
				return false;
			}
			
		}
		/// <summary>
		/// Label links may not use an override attribute.
		/// </summary>
		protected internal override bool OverrideProhibited
		{
			get{
				return true;
			}
			
		}
		/// <summary>Constructs a {@link LabelLinkMaker} object.</summary>
		///
		/// <param name="parser">
		/// a document builder used to create a DOM representation of
		/// the link from the {@link Label} resource link object.
		/// </param>
		/// <param name="transformer">
		/// an transformer used to set namespace to the children elements
		/// of the root node of the {@link Label} resource link object
		/// </param>
		/// <param name="errHandler">an XBRL error handler</param>
		/// <param name="entResolver">an XBRL entity resolver</param>
		public LabelLinkMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver):base(parser, transformer, errHandler, entResolver)
		{
		}
		protected internal override void  addInfoToResource(Locator loc, Resource resource, XmlElement resElem)
		{
			
			XBRLDocument xDoc = loc.OwnerXLinkDecl.OwnerDocument;
			Label label = (Label) resource;
			XmlDocument resElemDoc = resElem.OwnerDocument;
			
			// Markup takes precedence over plain text. A label holding neither leaves resElem with
			// no children.
			if (((DocumentFragmentHolder) label).hasElements())
			{
				XmlDocumentFragment xDocFrag = label.LabelElements;
				try
				{
					// Assigning the fragment back runs the setter's own processing. A failure
					// there is reported, but the fragment is still imported below.
					label.LabelElements = xDocFrag;
				}
				catch (System.SystemException xbrlExc)
				{
					dataModelCreationError(xbrlExc, xDocFrag);
				}
				
				// The fragment can be null even when the label reports elements, so the loop is
				// guarded.
				if (xDocFrag != null)
				{
					for (XmlNode refChild = xDocFrag.FirstChild; refChild != null; refChild = refChild.NextSibling)
					{
						// Nodes must be imported into resElem's document before they can be
						// appended. The deep import copies each child's whole subtree.
						XmlNode observedNode = resElemDoc.ImportNode(refChild, true);
						resElem.AppendChild(observedNode);
						// A non-null result is the element whose namespace could not be resolved.
						// It is reported, but the node stays appended and the remaining siblings
						// are still processed.
						XmlElement errElem = XMLUtils.optimizeNamespace(observedNode, m_nodeTypeResolver);
						if (errElem != null)
						{
							reportError_ERROR_INVALID_NODE(xDoc, errElem);
						}
					}
				}
			}
			else if (((DocumentFragmentHolder) label).hasString())
			{
				// With no markup, the string is written as one text node, so any angle brackets in
				// it come out escaped rather than as elements.
				XmlText textNode = resElemDoc.CreateTextNode(label.LabelElementsAsString);
				resElem.AppendChild(textNode);
			}
		}
		protected internal override System.String getLocatorName(Locator loc)
		{
			return XBRLWords_Fields.W_LOC;
		}
		protected internal override System.String getArcName(Arc arc)
		{
			return XBRLWords_Fields.W_LABELARC;
		}
		protected internal override System.String getResourceName(Resource resource)
		{
			return XBRLWords_Fields.W_LABEL;
		}
		protected internal override System.String getXLinkDeclName(XLinkDecl xlDecl)
		{
			return XBRLWords_Fields.W_LABELLINK;
		}
		
		protected internal override ResourceLink getResourceLink(TaxonomySet taxonomySet)
		{
			return taxonomySet.LabelLink;
		}
		protected internal override System.String getName(Resource resource)
		{
			// A label resource is identified by its text, so two labels with equal text yield the
			// same name.
			return ((Label) resource).LabelElementsAsString;
		}
	}
}
