using System;
using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xmlschema.Component;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

    /// <summary>
    /// <h5>Description</h5>
    /// <p>
    /// This is the component interface for the schema component <code>maxExclusive</code> that is the facet of the XSCFloatDerivedTypeDefinition type.<br>
    /// This component is the descendant (inheritance) of the XSCMaxExclusive component.<br>
    /// </p>
    /// </summary> 
    /// <seealso>XSCFloatDerivedTypeDefinition</seealso> 
    /// <seealso>XSCMaxExclusive</seealso> 
    public class XSCFloatMaxExclusive : XSCMaxExclusive
    {
      /// <summary>
      /// The maximum value of the maxExclusive facet.
      /// </summary>
      protected internal Single m_value;

	  /// <summary>
      /// Creates the XSCFloatMaxExclusive.
	  /// </summary>
      internal XSCFloatMaxExclusive()
      {
      }

      /// <summary>
      /// Sets the maximum value of the comparing value.
      /// </summary>
      /// <param name="value">The maximum value of the comparing value.</param>
      internal virtual void setValue(Single value)
      {
         // Stores the limit without checks; ordering rules are enforced by the derived type before
         // the facet is built.
         m_value = value;
      }

      /// <summary>
	  /// Gets the maximum value of the comparing value. See the method of the interface XSCFloatDerivedTypeDefinition <code>getFacets()</code> for the specific information on how to get the XSCFloatMaxExclusive component.
      /// </summary>
	  /// <returns>The maximum value of the maxExclusive facet.</returns>
      public virtual Single getValue()
      {
         // A copy of the derived type's limit taken when getFacets built the list.
         return(m_value);
      }

      /// <summary>
	  /// Gets the value type of the <code>maxExclusive</code> facet of this component.<br>
      /// For this component, the return value is always the float value type (2).
	  /// </summary>
	  /// <returns>The value type of the <code>maxExclusive</code> facet.</returns>
      public override int getValueType()
      {
         // 2 is the float value type, the same code the derived type uses for enumeration facets.
         return(2);
      }

      /// <summary>
	  /// Gets the float value of the <code>maxExclusive</code> facet.
	  /// </summary>
	  /// <returns>The float value of the <code>maxExclusive</code> facet.</returns>
      public override Single getFloatValue()
      {
         // Same value as getValue, exposed through the base facet's float accessor.
         return(getValue());
      }

    }
}
