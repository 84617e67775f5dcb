/*
 * Appinfo annotation: reports the appinfo type and validates new content through ValidationUtils.
 * That validation runs only when a validator exists and the related taxonomy set exists and is
 * unmodified.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
 [Serializable]
 public sealed class AppinfoImpl : AnnotationImpl, Appinfo
 {
  #region Public override properties
  public override AnnotationType AnnotationType
  {
   get 
   { 
    return Pelvitia.XML.XBRL.XWand.Taxonomy.AnnotationType.ANNOTATION_TYPE_APPINFO;
   }
  }
  #endregion

  #region Public constructor
  public AppinfoImpl (XMLSchema schema):base(schema)
  {

  }
  #endregion


  #region Protected internal override methods
  protected internal override void checkChildren(XmlDocumentFragment node)
  {
   TaxonomySetImpl taxonomySet = XBRLUtils.getRelatedTaxonomySet(m_schema);
   XBRLValidator validator = Validator;
   // Validation is skipped when there is no validator, no related taxonomy set, or the set reports
   // itself modified.
   if (validator != null && taxonomySet != null && !taxonomySet.isModified())
   {
    ValidationUtils.validateAppinfo(m_schema, node, validator);
   }
  }
  #endregion
 }
}
