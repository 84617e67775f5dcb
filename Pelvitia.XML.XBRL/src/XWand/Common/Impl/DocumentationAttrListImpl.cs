namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	using System;
	using Helper;
	using Common.Internal;
	using Taxonomy;
	using Taxonomy.Internal;
	using Taxonomy.Impl;
	
	using XBRLWords = XWand.Helper.XBRLWords_Fields;
	using XBRLValidator = XWand.Helper.XBRLValidator;
	using XBRLNamespaceURIs = XWand.Helper.XBRLNamespaceURIs_Fields;

	/// <summary>
	/// An implmentation of an documentation element's attribute list.
	/// </summary>
	[Serializable]
	public sealed class DocumentationAttrListImpl : UserAttrListImpl
	{
		/// <summary>
		/// Reserved names in the XML namespace, so xml:lang cannot be set directly.
		/// </summary>
		private static readonly Support.HashSetSupport phXmlLNSet;

		private TaxonomySet m_taxonomySet;
		private XBRLDocument m_xbrlDoc;

		static DocumentationAttrListImpl()
		{
			phXmlLNSet = new Support.HashSetSupport();

			// these attributes must be reserved.
			phXmlLNSet.Add(XBRLWords.W_LANG);
		}

		/// <summary>
		/// Constructs the object.
		/// </summary>
		/// <param name="taxonomySet">a TaxonomySet object</param>
		/// <param name="xbrlDoc">a XBRLDocument object</param>
		public DocumentationAttrListImpl(TaxonomySet taxonomySet, XBRLDocument xbrlDoc)
		{
			m_taxonomySet = taxonomySet;
			m_xbrlDoc = xbrlDoc;
		}

		#region Implementation for UserAttrListImpl
		/// <summary>
		/// This implements "Property: __OwnerNamespaceURI__" in UserAttrListImpl.
		/// </summary>
		protected internal override System.String OwnerNamespaceURI
		{
			get
			{
				return XBRLNamespaceURIs.XBRL_LINKBASE_NS_URI;
			}
		}
		
		/// <summary>
		/// Returns the local name of the owner.
		/// </summary>
		protected internal override System.String OwnerLocalName
		{
			get
			{
				return XBRLWords.W_DOCUMENTATION;
			}
		}

		/// <summary>
		/// Returns the data handling properties for this object.
		/// </summary>
		/// <value>the data handling properties for this object</value>
		protected internal override XBRLDataProperties DataProperties
		{
			get
			{
				// This cast assumes the taxonomy set passed in is a TaxonomySetImpl; any other
				// kind throws InvalidCastException.
				return ((TaxonomySetImpl)m_taxonomySet).DataProperties;
			}
		}

		/// <summary>
		/// Returns the value validator in this object.
		/// </summary>
		/// <value>the value validator in this object</value>
		protected internal override XBRLValidator Validator
		{
			get
			{
				return ((TaxonomySetImpl)m_taxonomySet).Validator;
			}
		}
		
		/// <summary>
		/// Returns the XBRLDocument object that this object is contained in.
		/// </summary>
		protected internal override XBRLDocument OwnerDocument
		{
			get
			{
				return m_xbrlDoc;
			}
		}
		
		/// <summary>
		/// Returns a set of taxonomies that the owning object is belong to.
		/// </summary>
		protected internal override TaxonomySet TaxonomySet
		{
			get
			{
				return m_taxonomySet;
			}
		}
		#endregion

		#region Implementation for UserAttrList
		/// <summary>
		/// Indicates whether the specified attribute is allowed to set.
		/// </summary>
		/// <param name="namespaceURI">a namespace URI of the attribute</param>
		/// <param name="localName">a local name of the attribute</param>
		/// <returns>true if the user is allowed to set the attribute named namespaceURI + '#' + localName</returns>
		/// <remarks>
		/// <para>If namespaceURI is a XML namespace and localName is "lang", false is returned.</para>
		/// </remarks>
		public override bool isSettableAttribute(System.String namespaceURI, System.String localName)
		{
			// Only xml:lang is blocked here. Everything else defers to the base rule.
			if (XBRLStringManager.isXmlNsURI(namespaceURI)
				&& localName != null
				&& phXmlLNSet.Contains(localName))
			{
				return false;
			}
			else
			{
				return base.isSettableAttribute(namespaceURI, localName);
			}
		}

		/// <summary>
		/// Indicates whether the specified attribute is allowed to create by the user's class.
		/// </summary>
		/// <param name="namespaceURI">a namespace URI of the attribute</param>
		/// <param name="localName">a local name of the attribute</param>
		/// <returns>true if the user is allowed to create the attribute namespaceURI + '#' + localName via methods in Common API</returns>
		/// <remarks>
		/// <para>If namespaceURI is an empty namespace, it is a illegal attribute and false is returned.</para>
		/// </remarks>
		public override bool isValidAttribute(System.String namespaceURI, System.String localName)
		{
			// Unlike arcs, documentation allows no attribute in the empty namespace.
			if (XBRLStringManager.isXbrlXLinkNsURI(namespaceURI)
				|| isEmpty(namespaceURI))
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		#endregion
	}
}
