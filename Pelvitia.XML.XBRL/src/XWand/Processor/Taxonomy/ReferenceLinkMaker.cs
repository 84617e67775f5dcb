/*
 * Supplies the reference-specific pieces of the resource-link writer in its base class. The
 * properties and name getters tell the base which link type, element names and taxonomy link to
 * use, and that references take no language and cannot be overridden. addInfoToResource adds each
 * part of a reference as a child of the resource element. getName turns a reference into one text
 * key built from all its parts.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
	/// <summary>
	/// Writes the reference links of a taxonomy: each reference is a link:reference element
	/// whose parts are written as child elements in their own namespaces.
	/// </summary>
	public sealed class ReferenceLinkMaker : TaxonomyResourceLinkMaker
	{
		protected internal override LinkType LinkType
		{
			get { return LinkType.LINK_TYPE_REFERENCE; }
		}

		protected internal override bool LanguageRequired
		{
			get { return false; }
		}

		/// <summary>
		/// LanguageRequired is false and this is true, so references are marked as never carrying a
		/// language.
		/// </summary>
		protected internal override bool LanguageProhibited
		{
			get { return true; }
		}

		protected internal override bool OverrideProhibited
		{
			get { return true; }
		}

		public ReferenceLinkMaker(DocumentBuilder parser, Transformer transformer, XBRLErrorHandler errHandler, XBRLEntityResolver entResolver)
			: base(parser, transformer, errHandler, entResolver)
		{
		}

		/// <summary>Writes the parts of the reference in their order.</summary>
		protected internal override void addInfoToResource(Locator loc, Resource resource, XmlElement resElem)
		{
			// The XBRL document that owns the locator's link declaration is passed to
			// createElementNS together with the XmlDocument that owns resElem, so the part
			// elements are created in the same DOM as the resource element.
			XBRLDocument xDoc = loc.OwnerXLinkDecl.OwnerDocument;
			Reference reference = (Reference)resource;
			XmlDocument doc = resElem.OwnerDocument;
			PartList parts = reference.Parts;
			for (int i = 0, n = parts.size(); i < n; i++)
			{
				Part part = parts.get(i);
				// getNonNullString is applied so that a part without a namespace URI is still
				// passed as a string rather than null.
				XmlElement partElem = createElementNS(xDoc, doc, Util.Utils.getNonNullString(part.NamespaceURI), part.LocalName);
				// A part with a null value yields an empty element. Parts are appended in list
				// order, which keeps the reference's part order in the output.
				if (part.Value != null)
				{
					partElem.AppendChild(doc.CreateTextNode(part.Value));
				}
				resElem.AppendChild(partElem);
			}
		}

		protected internal override String getLocatorName(Locator loc)
		{
			return XBRLWords_Fields.W_LOC;
		}

		protected internal override String getArcName(Arc arc)
		{
			return XBRLWords_Fields.W_REFERENCEARC;
		}

		protected internal override String getResourceName(Resource resource)
		{
			return XBRLWords_Fields.W_REFERENCE;
		}

		protected internal override String getXLinkDeclName(XLinkDecl xlDecl)
		{
			return XBRLWords_Fields.W_REFERENCELINK;
		}

		protected internal override ResourceLink getResourceLink(TaxonomySet taxonomySet)
		{
			return taxonomySet.ReferenceLink;
		}

		/// <summary>A reference is named by its parts, "ns:name=value" in order.</summary>
		protected internal override String getName(Resource resource)
		{
			// A reference with no parts yields an empty string.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			PartList parts = ((Reference)resource).Parts;
			for (int i = 0, n = parts.size(); i < n; i++)
			{
				Part part = parts.get(i);
				// Example: parts {u1}a=1 and {u2}b=x give "{u1}a=1 {u2}b=x". StringBuilder appends
				// nothing for a null string, so a part with no namespace or value shows as "{}a=".
				if (i > 0) sb.Append(' ');
				sb.Append('{').Append(part.NamespaceURI).Append('}').Append(part.LocalName).Append('=').Append(part.Value);
			}
			return sb.ToString();
		}
	}
}
