using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xmlschema.Component;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// <h5>Description</h5>
    /// <p>
    /// This is the component interface for the schema component <code>fractionDigits</code> that is one of the XSCDecimalDerivedTypeDefinition type facet.<br>
    /// This is the component class that shows the constraint facet of the length of the decimal part of the XSCDecimalDerivedTypeDefinition component.<br>
    /// The component has the following information:
    /// <ul>
    /// <li><b><code>value</code></b><br>
    ///  int value that indicates the component to which this facet belongs to (XSCFractionDigits) and the length of the decimals.
    ///  See the method of interface XSCDecimalDerivedTypeDefinition <code>getFacets()</code> for the specific information on how to get the XSCFractionDigits component.<br>
    ///  Further specific information on how to get the value from the XSCFractionDigits component is shown in the sentence below.<br>
    ///  See the method of interface XSCFractionDigits <code>getValue()</code> for the specific information on how to get its value.<br>
    /// </li>
    /// <li><b><code>fixed</code></b><br>
    ///  The boolean flag value that shows whether the XSCFractionDigits component is fixed or not.
    ///  {<code>true</code> means that the fixed attribute is fixed or "1", and <code>false</code> means that it is missing or its value is "0"}<br>
    ///  More information on the value can be fetched from the following methods:<br>
    ///  above method <code>getFacets()</code> to get the XSCFractionDigits component and the method of interface XSCFractionDigits <code>isFixed()</code>
    /// </li>
    /// <li>
    ///  <b><code>annotation</code></b><br>
    ///  The XSCAnnotation component which stores the annotation of this facet.<br>
    ///  See the method of interface XSCDecimalDerivedTypeDefinition<code>getFacets()</code> for the specific information on how to get the XSCFractionDigits component.<br>
    ///  Further specific information on how to get the XSCAnnotation component from the XSCFractionDigits component is shown in the sentence below.
    ///  See the method of interface XSCFractionDigits <code>getAnnotation()</code> for the specific information on how to get the XSCAnnotation component.<br>
    /// </li>
    /// </ul>
    /// </p>
    /// </summary>
    /// <seealso>XSCDecimalDerivedTypeDefinition</seealso>
    /// <seealso>XSCConstraintFacet</seealso>
    public class XSCFractionDigits : XSCConstraintFacet
    {
      /// <summary>
      /// The Annotation of the fractionDigits facet.
      /// </summary>
      protected internal XSCAnnotation m_Annotation = null;

      /// <summary>
      /// The maximum length value for the decimal.
      /// </summary>
      protected internal int m_value;

      /// <summary>
      /// The value that shows whether the fractionDigits facet is fixed or not.
      /// </summary>
      protected internal bool m_fixed;


	  /// <summary>
      /// Creates the XSCFractionDigits.
	  /// </summary>
      public XSCFractionDigits()
      {
      }

      /// <summary>
      /// Sets the maximum length value for the decimal of this component.
      /// </summary>
      /// <param name="value">The maximum length value for the decimal.</param>
      internal virtual void setValue(int value)
      {
         // No range check is made here, so negative values are stored as given; any limit is left
         // to the code that builds this facet.
         m_value = value;
      }

      /// <summary>
	  /// Gets the maximum length for the decimal that this component has. See the method of interface XSCDecimalDerivedTypeDefinition <code>getFacets()</code> for the specific information on how to get the XSCFractionDigits component.
      /// </summary>
	  /// <returns>The number of the length for the maximum decimal.</returns>
      public virtual int getValue()
      {
         // The largest number of digits allowed after the decimal point; for example 2 allows 1.25
         // and rejects 1.255.
         return(m_value);
      }

      /// <summary>
      /// Sets whether the fractionDigits facet is fixed or not.
      /// </summary>
      /// <param name="fixed">True if the fractionDigits facet is fixed, false if the fractionDigits facet is not fixed.</param>
      internal virtual void setFixed(bool @fixed)
      {
         // Only records the flag; enforcing that a fixed value is not changed by a further
         // restriction is done elsewhere.
         m_fixed = @fixed;
      }

      /// <summary>
	  ///  Gets whether this component is fixed or not. See the method of interface  XSCDecimalDerivedTypeDefinition <code>getFacets()</code> for the specific information on how to get the XSCFractionDigits component.
      /// </summary>
	  /// <returns>True if this component is fixed, false if this component is not fixed.</returns>
      public virtual bool isFixed()
      {
         // Reports the stored flag.
         return(m_fixed);
      }

      /// <summary>
      /// Sets the annotation to this component.
      /// </summary>
      /// <param name="annotation">The annotation of the fractionDigits facet.</param>
      internal virtual void setAnnotation(XSCAnnotation annotation)
      {
         // A null annotation is accepted and means the facet has none.
         m_Annotation = annotation;
      }

      /// <summary>
	  /// Gets the annotation of the <code>fractionDigits</code> facet. See the method of interface XSCDecimalDerivedTypeDefinition <code>getFacets()</code> for the specific information on how to get the XSCFractionDigits component.
      /// </summary>
	  /// <returns>The annotation of the <code>fractionDigits</code> facet.</returns>
      public virtual XSCAnnotation getAnnotation()
      {
         // May return null when no annotation was given.
         return(m_Annotation);
      }

      /// <summary>
	  /// Gets the constraint facet type of this component.
	  /// </summary>
	  /// <returns>The constraint facet type of this component.</returns>
      public override int getFacetType()
      {
         // 12 is the facet type code for fractionDigits; callers tell facets apart by this number,
         // so it must not overlap with another facet class.
         return 12;
      }

    }
}
