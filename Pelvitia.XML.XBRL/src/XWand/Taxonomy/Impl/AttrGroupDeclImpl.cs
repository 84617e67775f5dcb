/*
 * Attribute group declaration inside an XML schema. It holds a name, ordered lists of attribute
 * declarations and attribute group references, an optional any-attribute wildcard, and annotations
 * kept by an AnnotationHolderImpl. Namespace and prefix are not stored but derived from the owning
 * schema on each read. Changes set a local modified flag. Setting it to true also marks the schema
 * modified through XMLSchemaUtils; setting it to false clears the flags of every child. isModified
 * combines the taxonomy set's state, the local flag and the children's states, and it stores a
 * positive result it finds.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;
using FSupport = Pelvitia.XML.XBRL.Support;


namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
 [Serializable]
 public sealed class AttrGroupDeclImpl : AttrGroupDecl, AnnotationHolder, ModificationStatus
 {
  #region Private member variables
  
  AnnotationHolder m_annHolder;
  string m_name;
  XMLSchema m_schema;
  AnyAttr m_anyAttr;
  AttrDeclListImpl m_attrDeclList;
  AttrGroupRefListImpl m_attrGroupRefList;
  /// <summary>
  /// Read by isModified only after the owning taxonomy set reports itself modified.
  /// </summary>
  bool m_modified;
  #endregion


  #region Public member properties

  public AnnotationList Annotations
  {
   get
   { 
    return m_annHolder.Annotations;
   }
  }

  public string Namespace
  {
   get
   { 
    // Uses the including schema's target namespace, so a change there changes this value.
    return OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
   }
  }

  public string Prefix
  {
   get
   { 
    return OwnerXMLSchema.getNamespacePrefix(Namespace);
   }
  }

  public string Name
  {
   get
   { 
    return m_name;
   }
   
   set
   {
    XBRLValidator validator = Validator;
    XBRLDataProperties dataProp = DataProperties;
    if (validator != null)
    {
     // Validates the value as an NCName; a non-null result replaces it only when normalization is
     // enabled.
     string o = validator.validateNCName(value, false);
     if (o != null && dataProp.NormalizeValueEnabled)
      value = o;
    }
    
    // Once this declaration belongs to the schema, the schema checks the new name before
    // assignment, so an exception from that check leaves the old name in place.
    if (m_schema.AttrGroupDecls.contains(this))
    {
     XMLSchemaInt schemaInt = (XMLSchemaInt) m_schema;
     schemaInt.checkAttrGroupDecl(this, value);
    }     
    
    // Assigning an equal name does not set the modified flag.
    if (!XBRLUtils.equals(m_name, value))
     setModified(true);
    m_name = value;
   }
  }

  public AttrDeclList AttrDecls
  {
   get
   {
    if (m_attrDeclList != null)
     return m_attrDeclList;
    // Lazy creation with a second null check under a lock on this instance, so concurrent first
    // reads end up with a single list.
    lock(this)
    {
     if (m_attrDeclList == null)
      m_attrDeclList = new AttrDeclListImpl();
     return m_attrDeclList;
    }
   }
  }

  public AttrGroupRefList AttrGroupRefs
  {
   get
   {
    if (m_attrGroupRefList != null)
     return m_attrGroupRefList;
    lock(this)
    {
     if (m_attrGroupRefList == null)
      m_attrGroupRefList = new AttrGroupRefListImpl();
     return m_attrGroupRefList;
    }
   }
  }
         
  public AnyAttr AnyAttr
  {
   get
   { 
    return m_anyAttr;
   }
   
   set
   {
    // Reference comparison: assigning the same object again does not set the flag.
    if (m_anyAttr != value)
     setModified(true);
    m_anyAttr = value;
   }
  }

  public XMLSchema OwnerXMLSchema
  {
   get
   { 
    return m_schema;
   }
  }
  #endregion

  #region Protected member properties
  
  internal XBRLValidator Validator
  {
   get
   {
    return ((XMLSchemaInt) m_schema).Validator;
   }
  }

  internal XBRLDataProperties DataProperties
  {
   get
   {
    return ((XMLSchemaInt) m_schema).DataProperties;
   }
  }
  #endregion
                                                
   #region Public constructor
  public AttrGroupDeclImpl(XMLSchema schema)
  {
   m_schema = schema;
   m_modified = false;
   m_annHolder = new AnnotationHolderImpl();
  }
  #endregion

  #region Public methods

  public void addAnnotation(Annotation annotation)
  {
   m_annHolder.addAnnotation(annotation);
  }

  public void insertAnnotation(Annotation annotation, Annotation ref_Renamed)
  {
   m_annHolder.insertAnnotation(annotation, ref_Renamed);
  }

  public bool removeAnnotation(Annotation annotation)
  {
   return m_annHolder.removeAnnotation(annotation);
  }

  public void addAttrDecl(AttrDecl attrDecl)
  {
   insertAttrDecl(attrDecl, null);
  }

  /// <summary>
  /// Rules: null throws, a declaration from another schema throws 4138, and a reference not in the
  /// list throws 4099. Another entry with the same non-null name throws 4151, carrying the name and
  /// the clashing entry. A declaration already present is moved without setting the flag; a new one
  /// sets it.
  /// </summary>
  public void insertAttrDecl(AttrDecl attrDecl, AttrDecl ref_Renamed)
  {
   if (attrDecl == null)
    throw new NullReferenceException();
   if (m_attrDeclList == null)
    m_attrDeclList = new AttrDeclListImpl();
   if ((attrDecl.OwnerXMLSchema != OwnerXMLSchema))
    throw new XBRLDataException(4138, null, null);
   if ((ref_Renamed != null) && (!m_attrDeclList.contains(ref_Renamed)))
    throw new XBRLDataException(4099, null, null);
   string name = attrDecl.Name;
   if (name != null)
   {
    int i = 0;
    int size = m_attrDeclList.size();
    for (; i < size; i++)
    {
     AttrDecl that = m_attrDeclList.@get(i);
     // Skips the declaration itself, so re-inserting an existing entry does not clash with its own
     // name.
     if ((that != attrDecl) && name.Equals(that.Name))
     {
      string[] args = new string[] {name};
      object[] args2 = new object[] {that};				
      throw new XBRLDataException(4151, args, args2);
     }
    }
   }
   if (m_attrDeclList.contains(attrDecl))
   {
    // Inserting an entry before itself changes nothing.
    if (attrDecl == ref_Renamed)
     return;
    m_attrDeclList.remove(attrDecl);
   }
   else
   {
    setModified(true);
   }
   // The position is looked up after the removal above. With [A,B,C], inserting B before C removes
   // B to give [A,C], then finds C at 1 and yields [A,B,C]. An index taken before the removal (2)
   // would give [A,C,B]. A null reference appends at the end.
   int at = ref_Renamed == null ? m_attrDeclList.size() : m_attrDeclList.indexOf(ref_Renamed);				
   m_attrDeclList.add(at, attrDecl);
  }

  public bool removeAttrDecl(AttrDecl attrDecl)
  {
   if (attrDecl == null)
    return false;
   if (m_attrDeclList == null)
    m_attrDeclList = new AttrDeclListImpl();
   // The flag is set only when something was actually removed; a null argument returns false.
   bool exists = m_attrDeclList.remove(attrDecl);
   if (exists) 		
    setModified(true);
   return exists;
  }
         
  public void addAttrGroupRef(AttrGroupRef attrGroupRef)
  {
   insertAttrGroupRef(attrGroupRef, null);
  }
  
  /// <summary>
  /// Same ordering and move rules as insertAttrDecl, without the schema and name checks.
  /// </summary>
  public void insertAttrGroupRef(AttrGroupRef attrGroupRef, AttrGroupRef ref_Renamed)
  {
   if (attrGroupRef == null)
    throw new NullReferenceException();
   if (m_attrGroupRefList == null)
    m_attrGroupRefList = new AttrGroupRefListImpl();
   if ((ref_Renamed != null) && (!m_attrGroupRefList.contains(ref_Renamed)))
    throw new XBRLDataException(4099, null, null);
   if (m_attrGroupRefList.contains(attrGroupRef))
   {
    if (attrGroupRef == ref_Renamed)
     return;
    m_attrGroupRefList.remove(attrGroupRef);
   }
   else
   {
    setModified(true);
   }
   int at = ref_Renamed == null ? m_attrGroupRefList.size() : m_attrGroupRefList.indexOf(ref_Renamed);				
   m_attrGroupRefList.add(at, attrGroupRef);
  }

  public bool removeAttrGroupRef(AttrGroupRef attrGroupRef)
  {
   if (attrGroupRef == null)
    return false;
   if (m_attrGroupRefList == null)
    m_attrGroupRefList = new AttrGroupRefListImpl();
   bool exists = m_attrGroupRefList.remove(attrGroupRef);
   if (exists) 		
    setModified(true);
   return exists;
  }

  /// <summary>
  /// Gets a value indicating whether this object is modified.
  /// </summary>
  /// <returns>true if this object is modified.</returns>
  public bool isModified()
  {
    return isModified(null);
  }


  /// <summary>
  /// Gets a value indicating whether this object is modified.
  /// </summary>
  /// <param name="procSet">processing set.</param>
  /// <returns>true if this object is modified.</returns>
  public bool isModified(FSupport.SetSupport procSet)
  {
   XMLSchema schema = OwnerXMLSchema;
   TaxonomySetImpl taxonomySet = (TaxonomySetImpl) schema.OwnerTaxonomySet;
   if (!taxonomySet.isModified(procSet))
    return false;

   if (m_modified)
    return true;

   // Reading through the properties creates empty lists when none exist yet.
   AttrDeclList attrDecls = AttrDecls;
   int i = 0;
   int size = attrDecls.size();
   for (; i < size; i++)
   {
    AttrDecl ad = attrDecls.@get(i);
    if (XMLSchemaUtils.isModified(ad, procSet))
    {
     setModified(true);
     return true;
    }
   }

   AttrGroupRefList attrGroupRefs = AttrGroupRefs;
   i = 0;
   size = attrGroupRefs.size();
   for (; i < size; i++)
   {
    AttrGroupRef a = attrGroupRefs.@get(i);
    if (XMLSchemaUtils.isModified(a, procSet))
    {
     setModified(true);
     return true;
    }
   }

   AnyAttr anyAttr = AnyAttr;
   if (XMLSchemaUtils.isModified(anyAttr, procSet))
   {
    setModified(true);
    return true;
   }

   return false;
  }

  public void setModified(bool modified)
  {
   setModified(modified, null);
  }

  public void setModified(bool modified, FSupport.SetSupport procSet)
  {
   // Setting true twice returns early, so the schema is not marked again; setting false always
   // proceeds.
   if (modified && (modified == m_modified))
    return;

   XMLSchema schema = OwnerXMLSchema;
   TaxonomySetImpl taxonomySet = (TaxonomySetImpl) schema.OwnerTaxonomySet;
   // While the taxonomy set is loading, the call records nothing and the flag keeps its value.
   if (taxonomySet.isLoading())
    return;

   m_modified = modified;

   if (modified)
   {
    // Setting true spreads upward to the schema; setting false spreads downward to the children
    // and leaves the schema alone.
    XMLSchemaUtils.setModified(schema, true, procSet);
   }
   else
   {
    AttrDeclList attrDecls = AttrDecls;
    int i = 0;
    int size = attrDecls.size();
    for (; i < size; i++)
    {
     AttrDecl ad = attrDecls.@get(i);
     XMLSchemaUtils.setModified(ad, false, procSet);
    }

    AttrGroupRefList attrGroupRefs = AttrGroupRefs;
    i = 0;
    size = attrGroupRefs.size();
    for (; i < size; i++)
    {
     AttrGroupRef a = attrGroupRefs.@get(i);
     XMLSchemaUtils.setModified(a, false, procSet);
    }

    AnyAttr anyAttr = AnyAttr;
    XMLSchemaUtils.setModified(anyAttr, false, procSet);
   }
  }

  public override string ToString()
  {
   string namespace_Renamed = Utils.getNonNullString(Namespace);
   string name = Utils.getNonNullString(Name);
   // For namespace "a" and name "g" this yields "{a}g"; an empty name falls back to the default
   // object text.
   if (name.Length > 0)
    return "{" + namespace_Renamed + "}" + name;
   return base.ToString();
  }
  #endregion
 }
}
