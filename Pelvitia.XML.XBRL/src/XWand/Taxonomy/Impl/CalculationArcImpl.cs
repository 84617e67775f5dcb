/*
 * Calculation arc carrying a decimal weight that starts at 1.0. The Weight setter maps null to
 * 1.0, rejects a value that compares equal to zero, marks the weight as specified and reports an
 * attribute change. UserAttrs lazily builds a CalculationArcAttrListImpl, so weight cannot be set
 * as a generic attribute. Cloning copies the weight, and the weight is part of the arc's
 * signature.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Math;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
 [Serializable]
 public sealed class CalculationArcImpl : ArcImpl, CalculationArc
 {
  #region Private static readonly member variables
  static readonly BigDecimal ONE = new BigDecimal("1.0");
  static readonly BigDecimal ZERO = new BigDecimal("0.0");
  #endregion

  #region Public static member variables
  public static readonly string[] CALCULATION_ARCROLE_VALUES = new string[] { CalculationArc_Fields.ARCROLE_SUMMATION_ITEM };
  #endregion

  #region Private member variables
  /// <summary>
  /// Set directly by the constructor, so a new arc has weight 1.0 while WeightSpecified stays
  /// false.
  /// </summary>
  BigDecimal weight;
  bool m_isWeightSpecified;
  #endregion

  #region Public member properties
  public BigDecimal Weight
  {
   get
   {
    return weight;
   }
  
   set
   {
    // Passing null resets to 1.0 but still counts as specified and triggers attrChanged.
    if (value == null)
     weight = ONE;
    else if (value.compareTo(ZERO) == 0)
    {
     String[] details = null;
     // The exception is thrown before the flag and attrChanged, so a rejected zero leaves the arc
     // unchanged.
     throw new XBRLIllegalArgumentException(4115, details);
    }
    else
     weight = value;
    m_isWeightSpecified = true;
    attrChanged();
   }
  }

  public bool WeightSpecified
  {
   get
   {
    return m_isWeightSpecified;
   }

   set
   {
    // Only the flag changes: the weight keeps its value and attrChanged is not called.
    m_isWeightSpecified = value;
   }                                                            
  }

  public override UserAttrList UserAttrs
  {
   get
   {
    if (m_atts != null)
     return m_atts;
    // Same double-checked lazy creation as the other list properties; the list is tied to this
    // arc.
    lock(this)
    {
     if (m_atts == null)
      m_atts = new CalculationArcAttrListImpl(this);
     return m_atts;
    }
   }
  }

  public override LinkType ArcType
  {
   get
   {
    return Pelvitia.XML.XBRL.XWand.Common.LinkType.LINK_TYPE_CALCULATION;
   }
  }

  #endregion

  #region Protected internal properties

  protected internal override string ExpandedName
  {
   get
   {   
    return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG+XBRLWords_Fields.W_CALCULATIONARC;
   }
  }
  #endregion

  #region Public override properties
  public override string NamespaceURI
  {
   get
   { 
    return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI;
   }
  }

  public override string LocalName
  {
   get
   { 
    return XBRLWords_Fields.W_CALCULATIONARC;
   }
  }
  #endregion

  #region Public constructor
  public CalculationArcImpl(XLinkDeclInt xlDecl):base(xlDecl)
  {
   weight = ONE;
  }
  #endregion

  #region Public methods
  public override Arc clone(XLinkDecl xlDecl)
  {
   CalculationArc ca = (CalculationArc)base.clone(xlDecl);
   // Copies through the property, so the clone reports WeightSpecified true and fires attrChanged
   // even when this arc still has its default weight.
   ca.Weight = Weight;
   return ca;
  }
  #endregion

  #region Protected internal methods
  protected internal override string getSignature_sub(string xlDeclSig, string uaSig)
  {
   // Appends "^" and the weight to the base signature, so arcs that differ only in weight produce
   // different signatures.
   return base.getSignature_sub(xlDeclSig, uaSig) + "^" + Utils.ToStringNoTrailingZero(Weight);
  }
  #endregion

 }
}
