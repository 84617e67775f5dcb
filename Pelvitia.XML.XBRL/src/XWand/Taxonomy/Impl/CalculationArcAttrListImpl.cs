/*
 * Attribute list for calculation arcs. A no-namespace weight attribute is accepted as valid but
 * refused as settable through this list. CalculationArcImpl keeps that value in its Weight
 * property. All other names defer to ArcAttrListImpl.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
 [Serializable]
 public sealed class CalculationArcAttrListImpl: ArcAttrListImpl
 {
  #region Private static member variables
  /// <summary>
  /// Both sets hold only the weight word, filled by the static constructor.
  /// </summary>
  static readonly HashSetSupport phLNSet;
  static readonly HashSetSupport okLNSet;
  #endregion

  #region Public constructor
  public CalculationArcAttrListImpl(CalculationArcImpl arc):base(arc)
  { }
  #endregion
        
  #region Public methods
  public override bool isSettableAttribute(string namespaceURI, string localName)
  {
   // The check applies only with an empty namespace; a null local name or any other name falls
   // through to the base rule.
   if (isEmpty(namespaceURI) && (localName != null) && phLNSet.Contains(localName))
    return false;
   return base.isSettableAttribute(namespaceURI, localName);
  }

  public override bool isValidAttribute(string namespaceURI, string localName)
  {
   // Without this override the base rule decides whether weight is valid.
   if (isEmpty(namespaceURI) && (localName != null) && okLNSet.Contains(localName))
    return true;
   return base.isValidAttribute(namespaceURI, localName);
  }
  #endregion


  static CalculationArcAttrListImpl()
  {
   phLNSet = new HashSetSupport();
   okLNSet = new HashSetSupport();
   phLNSet.Add(XBRLWords_Fields.W_WEIGHT);
   okLNSet.Add(XBRLWords_Fields.W_WEIGHT);
  }
 }
}
