/*
 * Title with an element name, a language and a document fragment of child elements, tied to the
 * XBRL document that created it. When the related taxonomy set has a validator, the name and
 * language are validated on set. With value normalizing enabled, the validated forms are interned
 * and stored. Fragment storage is delegated to a holder built from the instance or from the
 * related taxonomy set, and setting TitleElements validates the fragment first.
 */
using System;
using System.Xml;

using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;



namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class TitleImpl : Title, DocumentFragmentHolder
	{
		public string NamespaceURI
		{
			get
			{
				return namespaceURI;
			}
		}

		public string LocalName
		{
			get
			{
				return localName;
			}
		}

		public string Language
		{
			get
			{
				return lang;
			}
			// With no validator, or when validation returns null or normalizing is off, the value
			// is stored as given.
			set
			{
				XBRLValidator validator = Validator;
				XBRLDataProperties xdProps = DataProperties;
				if(validator != null)
				{
					string _lang
						= validator.validate(value,
												 XBRLValidator.XML_SCHEMA_NS_URI, "language");

					if(_lang != null && xdProps.NormalizeValueEnabled)
						value = String.Intern(_lang);
				}

				lang = value;
			}
		}

		public XmlDocumentFragment TitleElements
		{
			get
			{
				return Elements;
			}
			set
			{
				if(value != null)
					checkChildren(value);

				Elements = value;
			}
		}

		/// <summary>
		/// Passes straight to the holder without the checkChildren validation the TitleElements
		/// setter runs.
		/// </summary>
		public System.String TitleElementsAsString
		{
			get
			{
				return ElementsAsString;
			}
			
			set
			{
				ElementsAsString = value;
			}
		}		
		
		/// <summary>
		/// Looked up from the document on every access rather than cached.
		/// </summary>
		internal TaxonomySetImpl TaxonomySet
		{
			get
			{
				TaxonomySetImpl tSet
					= XBRLUtils.getRelatedTaxonomySet(m_xbrlDoc);
				return tSet;
			}
		}

		internal XBRLValidator Validator
		{
			get
			{
				return TaxonomySet.Validator;
			}
		}

		internal XBRLDataProperties DataProperties
		{
			get
			{
				return TaxonomySet.DataProperties;
			}
		}
		
		private DocumentFragmentHolder m_docFragHolder;

		private string namespaceURI;
		private string localName;
		private string lang;
		private XBRLDocument m_xbrlDoc;

		public TitleImpl(XBRLDocument xbrlDoc)
		{
			m_xbrlDoc = xbrlDoc;

			// Instance documents get a holder bound to the instance, and other documents get one
			// bound to their related taxonomy set.
			m_docFragHolder
				= xbrlDoc is InstanceImpl
				? new DocumentFragmentHolderImpl((InstanceImpl)xbrlDoc)
				: new DocumentFragmentHolderImpl(XBRLUtils.getRelatedTaxonomySet(xbrlDoc));
		}

		public void setName(string namespaceURI, string localName)
		{
			// A namespace that XBRLStringManager.isPhNsURI accepts is rejected with
			// XBRLIllegalArgumentException 4118 before any validation.
			if(namespaceURI != null
			&& XBRLStringManager.isPhNsURI(namespaceURI))
			{
				string[] objs = new string[]{namespaceURI};
				throw new XBRLIllegalArgumentException(4118, objs);
			}

			XBRLValidator validator = Validator;
			XBRLDataProperties xdProps = DataProperties;
			if(validator != null)
			{
				string _namespaceURI
					= validator.validate(namespaceURI,
											XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");

				string _localName = validator.validateNCName(localName);

				if(_namespaceURI != null && xdProps.NormalizeValueEnabled)
					namespaceURI = String.Intern(_namespaceURI);

				if(_localName != null && xdProps.NormalizeValueEnabled)
					localName = String.Intern(_localName);
			}

			this.namespaceURI		= namespaceURI;
			this.localName			= localName;
		}

		/// <summary>
		/// Validates only when a validator and document exist and the taxonomy set reports no
		/// modification; otherwise the fragment is accepted unchecked.
		/// </summary>
		internal void checkChildren(XmlDocumentFragment node)
		{
			TaxonomySetImpl tSet = TaxonomySet;

			XBRLValidator validator = Validator;
			if(validator != null && m_xbrlDoc != null && !tSet.isModified())
			{
				ValidationUtils.validateTitle(m_xbrlDoc, node,
								validator, NamespaceURI, LocalName);
			}
		}

		#region DocumentFragmentHolder Members

		public XmlDocumentFragment Elements
		{
			get
			{
				return m_docFragHolder.Elements;
			}

			set
			{
				m_docFragHolder.Elements = value;
			}
		}

		public string ElementsAsString
		{
			get
			{
				return m_docFragHolder.ElementsAsString;
			}

			set
			{
				m_docFragHolder.ElementsAsString = value;
			}
		}

		public bool hasElements()
		{
			return m_docFragHolder.hasElements();
		}
		
		
		public bool hasString()
		{
			return m_docFragHolder.hasString();
		}

		#endregion DocumentFragmentHolder Members
				
		/// <summary>
		/// The setter parses the text into a fragment and goes through TitleElements, so the same
		/// validation applies; null clears the elements.
		/// </summary>
		public string TitleElementsAsXmlText
		{
			get
			{
				if(TitleElements == null)
					return null;
				return TitleElements.OuterXml;
			}

			set
			{
				if(value == null)
					TitleElements = null;
				else
					TitleElements = XMLUtils.getDocumentFragment(value);
			}
		}
	}
}
