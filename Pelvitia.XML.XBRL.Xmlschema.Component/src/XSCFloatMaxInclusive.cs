using System;
using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xmlschema.Component;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

    /// <summary>
    /// <h5>Description</h5>
    /// <p>
    /// This is the component interface for the schema component <code>maxInclusive</code> that is the facet of the XSCFloatDerivedTypeDefinition type.<br>
    /// This component is the descendant (inheritance) of the XSCMaxInclusive component.<br>
    /// </p>
    /// </summary> 
    /// <seealso>XSCFloatDerivedTypeDefinition</seealso>
    /// <seealso>XSCMaxInclusive</seealso> 
    public class XSCFloatMaxInclusive : XSCMaxInclusive
    {
      /// <summary>
      /// The maximum value of the maxInclusive facet.
      /// </summary>
      protected internal Single m_value;

	  /// <summary>
      /// Creates the XSCFloatMaxInclusive.
	  /// </summary>
      internal XSCFloatMaxInclusive()
      {
      }

      /// <summary>
      /// Sets the maximum value of the comparing value.
      /// </summary>
      /// <param name="value">The maximum value of the comparing value.</param>
      internal virtual void setValue(Single value)
      {
         // Stores the limit without checks; the derived type validates it before building this
         // facet.
         m_value = value;
      }

      /// <summary>
	  /// Gets the maximum value of the comparing value. See the method of the interface XSCFloatDerivedTypeDefinition <code>getFacets()</code> for the specific information on how to get the XSCFloatMaxInclusive component.
      /// </summary>
	  /// <returns>The maximum value of the maxInclusive facet.</returns>
      public virtual Single getValue()
      {
         // A copy taken when getFacets built the list; changing it does not change the type.
         return(m_value);
      }

      /// <summary>
	  /// Gets the value type of the <code>maxInclusive</code> facet of this component.<br>
      /// For this component, the return value is always the float value type (2).
	  /// </summary>
	  /// <returns>The value type of the <code>maxInclusive</code> facet.</returns>
      public override int getValueType()
      {
         // 2 is the float value type, shared with the other float facets and enumerations.
         return(2);
      }

      /// <summary>
	  /// Gets the float value of the <code>maxInclusive</code> facet.
	  /// </summary>
	  /// <returns>The float value of the <code>maxInclusive</code> facet.</returns>
      public override Single getFloatValue()
      {
         // Same value as getValue, through the base accessor.
         return(getValue());
      }

    }
}
