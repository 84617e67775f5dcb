
namespace Pelvitia.XML.XBRL.Xmlschema.Component {
	/// <summary>Class XSCDecimalMinExclusive.</summary>
	public class XSCDecimalMinExclusive:XSCMinExclusive {
		/// <summary>Declaring XSCDecimalMinExclusive.m_value.</summary>
        protected internal decimal m_value;

		/// <summary>Constructor.</summary>
		internal XSCDecimalMinExclusive():base() {
		}
		
		/// <summary>Method setting attributes.</summary>
		/// <param name="minValue">The min value to set.</param>
		internal virtual void setValue(decimal minValue)
		{
			// Exclusive lower bound: a value must be strictly greater, so with 0 stored, 0 itself
			// fails and 0.01 passes.
			m_value = minValue;
		}
		
		/// <summary>Method that get values.</summary>
		/// <returns>XSCDecimalMinExclusive.m_value.</returns>
        public virtual decimal getValue() {
			return m_value;
		}
		
		/// <summary>Method that get Value Type.</summary>
		/// <returns>4</returns>
		public override int getValueType() {
			// Returns the same type code 4 as the other decimal facets, marking a decimal bound.
			return 4;
		}
		
		/// <summary>Method that get Decimal Value.</summary>
		/// <returns>value to return.</returns>
		public override decimal getDecimalValue() {
			// Routes through the virtual getValue, so overrides of getValue apply here too.
			return getValue();
		}
	}
}
