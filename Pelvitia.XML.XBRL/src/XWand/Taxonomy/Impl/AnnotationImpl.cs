/*
 * Abstract base for a schema annotation part that carries a source URI and a block of XML content.
 * The XML content is delegated to a DocumentFragmentHolder built for the schema's owning taxonomy
 * set. Subclasses supply the annotation type and a checkChildren hook. The AnnotationElements
 * setters run that hook before anything is stored, while Elements writes straight to the holder.
 * The validator and data properties are read from the owning schema through its XMLSchemaInt view.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;
using XMLUtils = Pelvitia.XML.XBRL.XWand.Util.XMLUtils;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
 [Serializable]
 public abstract class AnnotationImpl: Annotation, DocumentFragmentHolder
 {

  #region Private member variables

  /// <summary>
  /// Every Elements, ElementsAsString, hasElements and hasString call is passed through to this
  /// holder.
  /// </summary>
  DocumentFragmentHolder m_docFragHolder;
  
  string m_source = null;

  #endregion


  #region Protected member variables

  /// <summary>
  /// Set once by the constructor; the Validator and DataProperties casts require it to implement
  /// XMLSchemaInt.
  /// </summary>
  protected internal XMLSchema m_schema;

  #endregion

  #region Public abstract methods

  public abstract AnnotationType AnnotationType { get; }
  #endregion

  #region Protected methods
  /// <summary>
  /// Called by the AnnotationElements setter before the fragment is stored, so an exception thrown
  /// here leaves the previous content in place.
  /// </summary>
  protected internal abstract void checkChildren(XmlDocumentFragment node);
  #endregion

  public virtual string Source
  {
   get
   { 
    return m_source;
   }

   set
   {
    XBRLValidator validator = Validator;
    XBRLDataProperties dataProp = DataProperties;
    // With no validator the value is stored exactly as given; with one, it is checked as an XML
    // Schema anyURI.
    if (validator != null)
    {
     string o = validator.validate(value, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI" );
     // A non-null result from the validator replaces the input only when normalization is enabled,
     // and it is interned first.
     if (o != null && dataProp.NormalizeValueEnabled)
      value = string.Intern(o);
    }
    m_source = value;
   }
  }
  
  public virtual XmlDocumentFragment AnnotationElements
  { 
   get
   { 
    return Elements;
   } 
   set
   {
    // A null fragment skips the check and goes straight to the holder.
    if (value != null)
     checkChildren(value);
    Elements = value;
   }
  }

  public virtual string AnnotationElementsAsString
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

  protected internal virtual XBRLValidator Validator
  {
   get
   {
    return ((XMLSchemaInt) m_schema).Validator;
   }
  }

  protected internal virtual XBRLDataProperties DataProperties
  {
   get
   {
    return ((XMLSchemaInt) m_schema).DataProperties;
   }
  }

  public AnnotationImpl (XMLSchema schema)
  {
    m_schema = schema;
    // The owning taxonomy set must be a TaxonomySetImpl, or this cast throws.
    m_docFragHolder = new DocumentFragmentHolderImpl((TaxonomySetImpl)schema.OwnerTaxonomySet);
  }
  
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

  public string AnnotationElementsAsXmlText
  {
   get
   {
    if (AnnotationElements == null)
     return null;
    return AnnotationElements.OuterXml;
   } 
   set
   {
    // The text is parsed into a fragment and assigned through AnnotationElements, so checkChildren
    // runs on it as well.
    if (value == null)
     AnnotationElements = null;
    else
     AnnotationElements = XMLUtils.getDocumentFragment(value);     
   }
  }
 }
}
