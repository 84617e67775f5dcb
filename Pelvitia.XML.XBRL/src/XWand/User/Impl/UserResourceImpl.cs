/*
 * Represents a user-defined resource: a namespace and local name pair, arbitrary XML child content
 * kept in a DocumentFragmentHolder, and the resource anchors that point at it. setName rejects
 * namespaces flagged by XBRLStringManager.isPhNsURI, validates both parts when a validator is
 * present, and may replace them with interned normalised forms. Child content can be replaced with
 * optional validation, and the previous content is restored if that check throws. Checks run only
 * when a validator and a taxonomy set exist and the taxonomy set is not marked modified.
 */
using System;
using System.Xml;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.User.wrapper;

namespace Pelvitia.XML.XBRL.XWand.User.Impl
{
	/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserResource" /> 
	[Serializable()]
	public class UserResourceImpl : ResourceImpl, UserResource, DocumentFragmentHolder
	{
		protected internal TaxonomySet m_taxonomySet;
		private String m_namespaceURI;
		private String m_localName;
		private DocumentFragmentHolder m_docFragHolder;
		private AnchorListImpl m_anchorList;

		public virtual String NamespaceURI 
		{ 
			get 
			{
				return m_namespaceURI;
			}
		}
		public virtual String LocalName 
		{ 
			get 
			{
				return m_localName;
			}
		}
		public virtual String ChildNodesAsString 
		{ 
			get 
			{
				// The string and element views both come from the one holder, so setting either
				// one changes what the other returns.
				return m_docFragHolder.ElementsAsString;
			}			
			set 
			{
				m_docFragHolder.ElementsAsString = value;
			}
		}

		public override ResourceEnumType ResourceType 
		{ 
			get 
			{
				return ResourceEnumType.RESOURCE_TYPE_UNSPECIFIED;
			}
		}

		public UserResourceImpl(
			TaxonomySetImpl taxonomySet, XBRLValidator validator, XBRLDataProperties xdProps)
			: base(validator, xdProps)
		{
			m_taxonomySet  = taxonomySet;
			// The holder is tied to the taxonomy set passed in.
			m_docFragHolder = new DocumentFragmentHolderImpl(taxonomySet);
			m_anchorList    = new AnchorListImpl();
		}

		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserResource.setName(String, String)" />
		public virtual void setName(String namespaceURI, String localName)
		{
			// A flagged namespace raises error 4118 with the namespace as its only message
			// argument.
			if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI))
			{
				String[] msgArgs = { namespaceURI };
				throw new XBRLIllegalArgumentException(4118, msgArgs);
			}

			if (m_validator != null)
			{
				String normalizedValue;
				// A normalised value replaces the input only when validation returns one and
				// NormalizeValueEnabled is on; otherwise the caller's value is stored unchanged.
				// Interning lets equal names share a single string instance.
				normalizedValue = m_validator.validate(namespaceURI,
					XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
				if (normalizedValue != null && m_xdProps.NormalizeValueEnabled)
				{
					namespaceURI = String.Intern(normalizedValue);
				}
				normalizedValue = m_validator.validateNCName(localName);
				if (normalizedValue != null && m_xdProps.NormalizeValueEnabled)
				{
					localName = String.Intern(normalizedValue);
				}
			}
			m_namespaceURI = namespaceURI;
			m_localName    = localName;
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserResource.ChildNodes" />
		public virtual XmlDocumentFragment ChildNodes 
		{ 
			get 
			{
				return m_docFragHolder.Elements;
			}			
			set 
			{
				setChildNodes(value, true);
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserResource.setChildNodes(XmlDocumentFragment, bool)" />
		public virtual void setChildNodes(XmlDocumentFragment nodes, bool validation)
		{
			// The old fragment is kept so a failed check can put it back and leave the resource
			// unchanged; a null fragment is stored without any check.
			XmlDocumentFragment oldElm = m_docFragHolder.Elements;
			m_docFragHolder.Elements = nodes;
			if (validation && nodes != null)
			{
				try 
				{
					checkChildren();
				}
				catch (System.SystemException e) 
				{
					m_docFragHolder.Elements = oldElm;
					throw e;
				}
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserResource.validateChildNodes()" />
		public virtual void validateChildNodes()
		{
			checkChildren();
		}
		protected internal virtual void checkChildren()
		{
			TaxonomySetImpl taxonomySet_impl = (TaxonomySetImpl) m_taxonomySet;
			// Checking is skipped with no error when there is no validator, no taxonomy set, or
			// the taxonomy set reports it is modified, and also when no resource anchor is found
			// for this resource.
			if (m_validator != null && taxonomySet_impl != null && !taxonomySet_impl.isModified())
			{
				ResourceAnchor resourceAnchor = LinkbaseUtils.getResourceAnchorByResource(taxonomySet_impl, this);
				if (resourceAnchor != null)
				{
					checkChildren_sub(resourceAnchor);
				}
			}
		}
		private void checkChildren_sub(ResourceAnchor resourceAnchor)
		{
			// Anchors without a definition locator or without a label are not validated.
			if(resourceAnchor.DefinitionLocator == null || resourceAnchor.DefinitionLocator.Label == null)
				return;
			
			XmlElement definitionElement = resourceAnchor.ResourceAsElement;
			if (definitionElement != null)
				ValidationUtils.validate(resourceAnchor.OwnerDocument, definitionElement, m_validator);
			
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserResource.checkChildren(ResourceAnchor)" />
		public virtual void checkChildren(ResourceAnchor resourceAnchor)
		{
			// Skips the anchor lookup and validates against the anchor the caller supplies, under
			// the same validator and taxonomy-set conditions.
			TaxonomySetImpl taxonomySet_impl = (TaxonomySetImpl) m_taxonomySet;
			if (m_validator != null && taxonomySet_impl != null && !taxonomySet_impl.isModified())
			{
				checkChildren_sub(resourceAnchor);
			}
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.DocumentFragmentHolder.Elements" />
		public virtual XmlDocumentFragment Elements
		{
			get { return m_docFragHolder.Elements; }
			set { m_docFragHolder.Elements = value; }
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.DocumentFragmentHolder.ElementsAsString" />
		public virtual String ElementsAsString
		{
			get { return m_docFragHolder.ElementsAsString; }
			set { m_docFragHolder.ElementsAsString = value; }
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.DocumentFragmentHolder.hasElements()" />
		public virtual bool hasElements()
		{
			return m_docFragHolder.hasElements();
		}
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.DocumentFragmentHolder.hasString()" />
		public virtual bool hasString()
		{
			return m_docFragHolder.hasString();
		}

		public AnchorList OwnerResourceAnchors
		{ 
			get 
			{
				return m_anchorList;
			}
		}
		/// <summary>
		/// The anchor list is kept up to date only by callers of these add and remove methods.
		/// </summary>
		public void addOwnerResourceAnchor(ResourceAnchor anchor)
		{
			m_anchorList.add(anchor);
		}
		public bool removeOwnerResourceAnchor(ResourceAnchor anchor)
		{
			return m_anchorList.remove(anchor);
		}
	}
}
